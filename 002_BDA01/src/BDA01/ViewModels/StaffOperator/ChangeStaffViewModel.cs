/*
 * Loads one staff member's detail record through the service, copies its flags into bindable
 * boolean properties, and on submit sends a dictionary of field updates back through the same
 * service. The submit command picks one of three paths: IsBack set, or else IsEnabled cleared,
 * each asks for confirmation and then writes the same fixed set of values; otherwise only the
 * three IsMan, IsWoman and IsOther flags are sent. The constructor, the command and RefreshData
 * all read or replace the shared _staffModel.
 */
using BDA01.IServices;
using BDA01Service = BDA01.IServices.BDA01Service.BDA01Service;
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using static utils.AppCommon;
using static Utility.Common.CommonHelper;
using static Utility.Common.HttpHelper;

using BDA01.Models;
using BN_Base.Commands;
using BN_Base.ViewModels;
using Utility.Common;
using BDA01.Views;

namespace BDA01.ViewModels.StaffOperator {
    public class ChangeStaffViewModel : BaseViewModel {
        /// <summary>
        /// These three flags form the whole update in the default submit path; RefreshData
        /// overwrites them whenever a model has been loaded.
        /// </summary>
        public bool IsMan { get; set; } = true;
        public bool IsWoman { get; set; } = true;
        public bool IsOther { get; set; } = true;

        public bool IsSame { get; set; } = true;

        public bool IsDType { get; set; } = true;
        public bool IsXType { get; set; } = true;
        public bool IsCType { get; set; } = true;
        public bool IsJType { get; set; } = true;

        /// <summary>
        /// These two flags choose the submit path, and IsBack is tested first, so when both apply
        /// only the first prompt appears.
        /// </summary>
        public bool IsBack { get; set; } = true;
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// Holds an empty string when no number was given; the submit command uses the
        /// constructor's staffNo argument rather than this property.
        /// </summary>
        public string StaffNo { get; set; } = null;

        public ChangeStaffView view { get; set; }

        private IBDA01Service _iBDA01Service { get; set; } = new BDA01Service();
        public DelegateCommand OnClickSubmitCommand { get; set; }

        private StaffDetailModel _staffModel { get; set; }

        public ChangeStaffViewModel(ChangeStaffView view, StaffDetailModel staffModel, string staffNo = null, string typeId = null) {
            this.view = view;

            OnClickSubmitCommand = new DelegateCommand(async (o) => {
                // Stays true in the default branch, so that path saves without asking; choosing
                // Cancel in a prompt sets it false and nothing is sent.
                bool isContinue = true;
                var dicT = new Dictionary<string, object>();
                if (this.IsBack) {
                    isContinue = MessageBoxResult.OK == MessageBox.Show("会撤销Q1申请，其他教职工将不能自动打Q1，确认撤销Q1申请吗?", "BDA01", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                    if (isContinue) {
                        dicT["PersonBN_B0001"] = "辞退";
                        dicT["IsHeightQ1_B0011"] = false;
                        dicT["QH_B0027"] = "不同意";

                        dicT["XG_B0030"] = 11;
                        dicT["XG_B0035"] = 255;
                    }
                }
                else if (!this.IsEnabled) {
                    isContinue = MessageBoxResult.OK == MessageBox.Show("禁用职工，不能自动打卡，确认禁用职工吧?", "BDA01", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                    if (isContinue) {
                        dicT["PersonBN_B0001"] = "辞退";
                        dicT["IsHeightQ1_B0011"] = false;
                        dicT["QH_B0027"] = "不同意";

                        dicT["XG_B0030"] = 11;
                        dicT["XG_B0035"] = 255;
                    }
                }
                else {
                    dicT["IsMan_B0021"] = this.IsMan;
                    dicT["IsWoman_B0022"] = this.IsWoman;
                    dicT["IsOther_B0023"] = this.IsOther;
                }

                if (isContinue) {
                    await _iBDA01Service.ChangeStaffInfo(staffNo, dicT);
                    // The cache refresh runs only when OK is chosen here; Cancel still keeps the
                    // change already saved above.
                    if (MessageBoxResult.OK == MessageBox.Show("保存成功,设置在下一个周日生效! 请及时同步人员配置", "BDA01", MessageBoxButton.OKCancel, MessageBoxImage.Information))
                        await _iBDA01Service.SetDataBaseCache(dataBaseFlag: DataBaseFlag.StaffPay);

                    // With a staff number the window closes; otherwise the record is fetched again
                    // and the properties are refreshed in place.
                    if (null != staffNo)
                        view.Close();
                    else {
                        _staffModel = await _iBDA01Service.GetStaffDetailInfo(staffNo, typeId);
                        RefreshData(null);
                    }
                }
            });

            // Blocking on Result makes the detail available before RefreshData reads it in the
            // next step.
            _staffModel = _iBDA01Service.GetStaffDetailInfo(staffNo, typeId).Result;
            RefreshData(null);

            this.StaffNo = staffNo ?? "";
            // These run after RefreshData, so all four type flags end up false even when the
            // loaded record would have set them true.
            this.IsDType = false;
            this.IsXType = false;
            this.IsCType = false;
            this.IsJType = false;
        }


        /// <summary>
        /// With no model loaded nothing changes, and the properties keep their current values.
        /// </summary>
        private async void RefreshData(object o) {
            if (null != _staffModel) {
                this.IsMan = _staffModel.thisModel.IsMan_B0021;
                this.IsWoman = _staffModel.thisModel.IsWoman_B0022;
                this.IsOther = _staffModel.thisModel.IsOther_B0023;

                // Each flag is true only when the stored field equals the named enum member cast
                // to sbyte.
                this.IsDType = _staffModel.thisModel.D == (sbyte)EmumDType.普通岗;
                this.IsXType = _staffModel.thisModel.X == (sbyte)EmumXType.行政;
                this.IsCType = _staffModel.thisModel.C == (sbyte)EmumCType.行政;
                this.IsJType = _staffModel.thisModel.J == (sbyte)EmumJType.编外;
                this.IsBack = _staffModel.thisModel.PersonBN == (sbyte)StaffPosition.辞退;

                // Reset to true first so a false from an earlier load does not persist; either
                // condition below clears it again.
                this.IsEnabled = true;
                if (_staffModel.thisModel.PersonBN == (sbyte)StaffPosition.离职 ||
                    _staffModel.thisModel.StaffWatchBN == (sbyte)StaffWatchBN.禁用
                )
                    this.IsEnabled = false;
            }
        }

        private bool CanSubmit(object o) => true;

        /// <summary>
        /// Ignores its argument and reapplies the current _staffModel without fetching it again.
        /// </summary>
        private void OnStaffChanged(string o)
            => RefreshData(null);
    }
}
