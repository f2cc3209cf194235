/*
 * Runs the card-replacement screen. The card reader passes the new card's UID to MemberExecute.
 * That method settles any card-rent fee, looks the member up and fills in CardNo. The submit
 * command then sends the member card id, the old card id and the new UID to the member service. On
 * success it revokes through the card service, re-fetches the member card and navigates to the
 * search page with the refreshed detail. CardUid links the two paths, and submit refuses to run
 * until MemberExecute has set it.
 */
using BN_Base.Commands;
using BN_Base.Model;
using BN_Base.ViewModels;
using MemberCtrl.Models;
using BN_Utils.HttpConnect;
using MemberCtrl.Views;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using MemberCtrl.IServices;
using BN_Utils.Utils.MemberCard;
using MemberDetailModel = MemberCtrl.Models.MemberCardDetailModel;
using MemberService = MemberCtrl.IServices.MemberService.MemberService;

namespace MemberCtrl.ViewModels
{
    /// <summary>
    /// 换卡
    /// </summary>
    public class MemberChangeViewModel : BaseViewModel, IMemberCardExecute
    {
        private string _MemberCardId; 
        public string MemberCardId
        {
            get => _MemberCardId;
            set { _MemberCardId = value; RaisePropertyChanged(); }
        }

        private string _CardNo;
        public string CardNo
        {
            get => _CardNo;
            set
            {
                _CardNo =value;
                RaisePropertyChanged();
            }
        }

        private string _Remark;
        public string Remark
        {
            get => _Remark;
            set { _Remark = value; RaisePropertyChanged(); }
        }

        private bool _IsEnable=true;
        public bool IsEnable
        {
            get => _IsEnable;
            set { _IsEnable = value; RaisePropertyChanged(); }
        }

        private string _CardUid;
        public string CardUid
        {
            get => _CardUid;
            set { _CardUid = value; RaisePropertyChanged(); }
        }

        private string _OldCardId;
        public string OldCardId
        {
            get => _OldCardId;
            set { _OldCardId = value; RaisePropertyChanged(); }
        }

        private MemberChangeView _view;
        public MemberChangeView view
        {
            get => _view;
            set
            {
                _view = value;
                RaisePropertyChanged();
            }
        }


        private IMemberService _memberService;
        public IMemberService memberService
        {
            get => _memberService;
            set
            {
                _memberService = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// This is the caller's navigation dictionary, held by reference. Submit overwrites its
        /// "data" entry and hands the same object back to the window.
        /// </summary>
        private readonly Dictionary<string, object> parameters;

        public DelegateCommand OnClickSubmitCommand { get; set; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public  MemberChangeViewModel(MemberChangeView view, string oldCardId, Dictionary<string, object> pData)
        {
            this.view = view;
            memberService = new MemberService();
            // The direct casts throw if the "MemberCardId" or "CardNo" key is missing or does not
            // hold a string.
            MemberCardId = (string)pData["MemberCardId"];
            CardNo = (string)pData["CardNo"];
            // The backing field is assigned directly, so no change notification is raised for
            // OldCardId.
            _OldCardId = oldCardId;

            parameters = pData;

            OnClickSubmitCommand = new DelegateCommand(async (d) =>
            {
                // An empty or null UID means no card has been read yet, so nothing is sent to the
                // server.
                if (string.IsNullOrEmpty(CardUid))
                {
                    ShowErrMsg("请放卡后才可执行换卡操作");
                    return;
                }
                HttpResult result = await memberService.Change_Card_MembersApiMembersChangeCardMcardIdPostAsync(MemberCardId, _OldCardId, CardUid);
                if (!result.success)
                {
                    ShowErrMsg(result.msg);
                    return;
                }
                else
                {
                    // Revocation runs only after the server accepted the change. If it fails, the
                    // success message and the navigation are both skipped.
                    var revokeResult = BN_Utils.Ctrls.RevokeCardCtrl.RevokeCardService(true);
                    if (!revokeResult.success)
                    {
                        MessageBox.Show(revokeResult.msg);
                        return;
                    }

                    MessageBox.Show("更换卡片成功");                   
                    //跳回会员详情界面进行更新页面
                    string renewResult = await memberService.GetMember_CardMcardIdAsync(MemberCardId);
                    Dictionary<string, object> mParameters = parameters;
                    MemberDetailModel model = JsonConvert.DeserializeObject<MemberDetailModel>(renewResult);
                    mParameters["data"] = model;
                    BN_Window.instance.Show(mParameters, "SearchPage");
                }
                // This is reached only on the success path, because every failure branch returns
                // earlier.
                OnShowMsg();
            });
            if (ParamCtrl.instance.CardID != null)
                CardUid = "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MemberExecute(string cardUid)
        {
            // CardUid is set before the null check, so a null read also clears an earlier UID and
            // blocks submit.
            CardUid = cardUid;
            // Invoke runs the body synchronously on the UI thread, so the blocking service calls
            // below hold the UI until they return.
            view.Dispatcher.Invoke(() =>
            {
                if (cardUid == null)
                {
                    return;
                }

                ParamCtrl.instance.CardID = cardUid;

                // Only an active view runs the fee check and member lookup. An inactive view just
                // records the UID.
                if (view.IsActive)
                {
                    ShowMsg("读卡中...");
                    bool flag = false;
                    // While the fee check fails with errorCode "CardRent_01", each pass revokes,
                    // calls the rent-hours service and checks again. Success or any other error
                    // ends the loop.
                    while (!flag)
                    {
                        HttpResult pdRes = memberService.GetRentHoursCtrl_CardFeeApi_CardFee_(MemberCardId, _OldCardId);
                        if (!pdRes.success && pdRes.errorCode == "CardRent_01")
                        {
                            HttpResult revokeRes = BN_Utils.Ctrls.RevokeCardCtrl.RevokeCardService(true);
                            if (!revokeRes.success)
                            {
                                ShowErrMsg("系统忙,请稍后在试");
                                return;
                            }

                            HttpResult rentHoursRes = memberService.RentHoursCtrl_CardFeeApi_CardFee_(MemberCardId, _OldCardId);
                            if (!rentHoursRes.success)
                            {
                                ShowErrMsg("系统忙,请稍后在试");
                                return;
                            }

                            continue;
                        }
                        flag = true;
                    }

                    // A null value is reported as an error. An empty string stops quietly and
                    // leaves the reading message shown. Otherwise cardCode replaces CardNo.
                    HttpResult result = memberService.GetMemberByCardIdApiMembersMcardIdGet(MemberCardId, cardUid);              
                    if (!result.success)
                    {
                        ShowErrMsg(result.msg);
                        return;
                    }
                    else
                    {
                        if (result.value == null)
                        {
                            ShowErrMsg("返回的结果为空");
                            return;
                        }
                        else
                        {
                            if (result.value == "")
                            {
                                return;
                            }
                            SimpleMemberModel model = JsonConvert.DeserializeObject<SimpleMemberModel>(result.value);
                            CardNo = model.cardCode;
                        }
                    }
                    ShowMsg("");
                }
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowErrMsg(string msg)
        {
            // Routes the text through the base ShowMsg in red. The two false flags are defined by
            // that method.
            ShowMsg(msg, false, false, "Red");
        }
    }
}
