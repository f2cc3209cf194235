/*
 * Loads the usage detail lines of one member usage record, given its id, into a collection for the
 * detail view. The constructor sets a wait cursor, calls LoadUserDetail synchronously on the
 * calling thread, then clears the cursor, so construction blocks until the service returns. A
 * missing id, a null or failed response, and an exception each end in ShowErrMsg, which sets the
 * error and status texts.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using MemberCtrl.Dto;
using MemberCtrl.IServices;
using MemberCtrl.Models;
using MemberCtrl.Views;
using w = System.Windows;
using MemberService = MemberCtrl.IServices.MemberService.MemberService;

namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 会员使用详情ViewModel
    /// </summary>
    public class MemberUserDetailViewModel : BaseViewModel
    {
        private ObservableCollection<MemberUseDetailModel> _sourceUseDetail;

        public ObservableCollection<MemberUseDetailModel> SourceUseDetail
        {
            get { return _sourceUseDetail; }
            set { _sourceUseDetail = value; }
        }

        private IMemberService _memberService;

        public IMemberService memberService
        {
            get { return _memberService; }
            set { _memberService = value; }
        }

        private MemberUseDetailView _view;

        public MemberUseDetailView view
        {
            get { return _view; }
            set { _view = value; }
        }

        /// <summary>
        /// req must be a non-empty string holding the record id; anything else stops before
        /// SourceUseDetail is created, leaving it null.
        /// </summary>
        public MemberUserDetailViewModel(MemberUseDetailView view, object req)
        {
            _view = view;
            memberService = new MemberService();

            _view.Dispatcher.Invoke(() => { _view.Cursor = System.Windows.Input.Cursors.Wait; });
            
            LoadUserDetail(req);

            w::Application.Current.Dispatcher.Invoke(() => _view.Cursor = null);
        }

        void LoadUserDetail(object d)
        {
            String id = d as String;

            if (String.IsNullOrEmpty(id))
            {
                ShowErrMsg("初始化会员使用详情模块失败：会员使用记录缺失");
                return;
            }

            ErrMessage = String.Empty;
            StatusMessage = "正在加载...";

            // Created before the service call, so after a failed response or an exception the view
            // gets an empty collection rather than null.
            SourceUseDetail=new ObservableCollection<MemberUseDetailModel>();

            try
            {
                MemberUseDetailRes res = memberService.GetMemberUserDetail(id);

                if (res != null)
                {
                    if (res.IsSuccess)
                    {
                        res.Data.ForEach(model =>
                        {
                            SourceUseDetail.Add(model);
                        });
                    }
                    else
                    {
                        // Shows the service's own message here, while a thrown exception becomes
                        // the generic connection error instead.
                        ShowErrMsg(res.Message);
                    }
                }
                else
                {
                    ShowErrMsg("初始化会员使用详情数据异常");
                }
            }
            catch (Exception)
            {
                ShowErrMsg(Constants.ERR_CONNECT_SERVER);
            }
        }

        /// <summary>
        /// Unlike the search view model's version, this leaves SourceUseDetail as it is.
        /// </summary>
        void ShowErrMsg(string msg, bool isFlg = false)
        {
            ErrMessage = msg;
            StatusMessage = "操作异常！";

            if (isFlg)
            {
                w::MessageBox.Show(msg, "异常提醒", w::MessageBoxButton.OK, w::MessageBoxImage.Error);
            }
        }
    }
}
