using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using MaterialDesignThemes.Wpf;
using MemberCtrl.Models;
using MemberCtrl.Views;
using Utility.Tool.Controls;

namespace MemberCtrl.ViewModels
{
    public class MemberYjStaffViewModel : BaseViewModel
    {
        private string _staffNo;

        /// <summary>
        /// 【员工编号】、【员工名称】
        /// </summary>
        public string StaffNo
        {
            get => _staffNo;
            set => Set(ref _staffNo, value);
        }

        private string _strRatio;

        /// <summary>
        /// 【业绩分摊比例文本】
        /// </summary>
        public string StrRatio
        {
            get => _strRatio;
            set => Set(ref _strRatio, value);
        }

        private double _amountRatio = 0;

        /// <summary>
        /// 【业绩分摊比例数值】
        /// </summary>
        public double AmountRatio
        {
            get => _amountRatio;
            set => Set(ref _amountRatio, value);
        }

        /// <summary>
        /// 卡按钮名称
        /// </summary>
        public string BtnContent
        {
            get { return "添加"; }
        }

        private string _icon;

        /// <summary>
        /// 卡图标
        /// </summary>
        public string Icon
        {
            get => _icon;
            set => Set(ref _icon, value);
        }

        private string _iconColor;

        /// <summary>
        /// 卡图标颜色
        /// </summary>
        public string IconColor
        {
            get => _iconColor;
            set => Set(ref _iconColor, value);
        }

        private string _isRatioVisibly;

        public string IsRatioVisibly
        {
            get => _isRatioVisibly;
            set => Set(ref _isRatioVisibly, value);
        }

        private string _funcCode;

        /// <summary>
        /// 权限
        /// </summary>
        public string FuncCode
        {
            get => _funcCode;
            set => Set(ref _funcCode, value);
        }

        private DelegateCommand _onClickBtnCommand;

        /// <summary>
        /// 按钮点击事件
        /// </summary>
        public DelegateCommand OnClickBtnCommand
        {
            get => _onClickBtnCommand;
            set => Set(ref _onClickBtnCommand, value);
        }

        private DelegateCommand _onSelectStaffCommand;

        /// <summary>
        /// 员工方法，用于选中事件
        /// </summary>
        public DelegateCommand OnSelectStaffCommand
        {
            get => _onSelectStaffCommand;
            set => Set(ref _onSelectStaffCommand, value);
        }


        private object _viewModel;

        /// <summary>
        /// 父窗口viewmodel
        /// </summary>
        public object viewModel
        {
            get => _viewModel;
            set => Set(ref _viewModel, value);
        }

        /// <summary>
        /// 计入业绩
        /// </summary>
        public bool SelectYj { get; set; } = true;

        /// <summary>
        /// 员工工号
        /// </summary>
        public string Staffcode { get; set; }

        public MemberYjStaffViewModel(object viewModel)
        {
            this.viewModel = viewModel;
            this.OnClickBtnCommand = new DelegateCommand(this.OnClickBtn);
            this.OnSelectStaffCommand = new DelegateCommand(this.OnSelectStaff);
        }

        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="obj"></param>
        public void OnClickBtn(object obj)
        {
            int type = int.Parse(obj.ToString());
            dynamic parentVm = this.viewModel;

            if (type == 0)
            {
                if (Icon == IConst.AddIcon)
                {
                    IsRatioVisibly = "False";

                    if (OnSelectStaffCommand != null)
                    {
                        parentVm.Yjlist.Insert(int.Parse(StaffNo), null);
                    }
                    else
                    {
                        parentVm.Yjlist.Add(null);
                    }
                    
                }
                else
                {
                    // 产品管理-晋升
                    if (FuncCode == PermissionConst.ProductPromote)
                    {
                        parentVm.CtrEnable = false;
                        parentVm.SalerList.Remove(this);

                        foreach (var item in parentVm.Yjlist)
                        {
                            if (item != null) 
                            {
                                item.AmountRatio = 100;
                            }
                        }
                        return;
                    }

                    IsRatioVisibly = "True";

                    if (OnSelectStaffCommand == null)
                    {
                        parentVm.Yjlist.Remove(this);
                    }
                    else
                    {
                        parentVm.Yjlist.Insert(int.Parse(StaffNo), null);
                        parentVm.Yjlist.Remove(this);
                    }
                    
                }

                parentVm.FloatingBtn.IsChecked = false;
                parentVm.ctrValidate.Visibility = Visibility.Visible;
            }
            else
            {

                // 产品管理-晋升-点击紫色 补员
                if (Icon == IConst.Purple) 
                {
                    parentVm.CtrEnable = false;
                    parentVm.Yjlist.Add(null);
                    parentVm.FloatingBtn.IsChecked = false;

                    if (parentVm.Yjlist.Count == 1) 
                    {
                        parentVm.ctrValidate.Visibility = Visibility.Hidden;
                    }
                    return;
                }

                // 产品管理-晋升-点击深紫色 选人
                if (FuncCode == PermissionConst.ProductPromote)
                {
                    parentVm.SalerList.Remove(this);
                    return;
                }
            }


            parentVm.Yjlist.Add(null);
            parentVm.SalerList.Add(this);
            parentVm.FloatingBtn.IsChecked = false;

            parentVm.ctrValidate.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 员工方法，用于选中事件
        /// </summary>
        /// <param name="obj"></param>
        public void OnSelectStaff(object obj) 
        {
            dynamic transformVm;
            dynamic upgradeVm;
            switch (FuncCode)
            {
                case "M3012": //会籍转移
                    transformVm = viewModel;
                    if (transformVm.Yjlist != null && transformVm.Yjlist.Count > 0 && transformVm.Yjlist.Count >= int.Parse(StaffNo))
                    {
                        if (Enumerable.ElementAtOrDefault(transformVm.Yjlist, int.Parse(StaffNo)) != null)
                        {
                            dynamic StaffInfo = Enumerable.ElementAtOrDefault(transformVm.SalerList, int.Parse(StaffNo));
                            transformVm.SalerList.RemoveAt(int.Parse(StaffNo));
                            StaffInfo.StrRatio = transformVm.Yjlist[int.Parse(StaffNo)].Name;
                            StaffInfo.IsRatioVisibly = "False";//不显示占比
                            StaffInfo.OnSelectStaffCommand = null;
                            transformVm.SalerList.Insert(int.Parse(StaffNo), StaffInfo);
                            for (int i = 0; i < transformVm.SalerList.Count; i++)
                            {
                                transformVm.SalerList[i].StaffNo = i.ToString();
                            }
                        }
                    }

                    if (transformVm.Yjlist != null && transformVm.Yjlist.Count > 0)
                    {
                        transformVm.Yjlist.RemoveAt(int.Parse(StaffNo));
                        for (int i = 0; i < transformVm.SalerList.Count; i++)
                        {
                            transformVm.SalerList[i].StaffNo = i.ToString();
                        }
                    }

                    break;
                case "M3014": //会籍升级申请
                    upgradeVm = viewModel;
                    if (upgradeVm.Yjlist != null && upgradeVm.Yjlist.Count > 0 && upgradeVm.Yjlist.Count >= int.Parse(StaffNo))
                    {
                        if (Enumerable.ElementAtOrDefault(upgradeVm.Yjlist, int.Parse(StaffNo)) != null)
                        {
                            dynamic StaffInfo2 = Enumerable.ElementAtOrDefault(upgradeVm.SalerList, int.Parse(StaffNo));
                            upgradeVm.SalerList.RemoveAt(int.Parse(StaffNo));
                            StaffInfo2.StrRatio = upgradeVm.Yjlist[int.Parse(StaffNo)].Name;
                            StaffInfo2.IsRatioVisibly = "False";//不显示占比
                            StaffInfo2.OnSelectStaffCommand = null;
                            upgradeVm.SalerList.Insert(int.Parse(StaffNo), StaffInfo2);
                            for (int i = 0; i < upgradeVm.SalerList.Count; i++)
                            {
                                upgradeVm.SalerList[i].StaffNo = i.ToString();
                            }
                        }
                    }

                    if (upgradeVm.Yjlist != null && upgradeVm.Yjlist.Count > 0)
                    {
                        upgradeVm.Yjlist.RemoveAt(int.Parse(StaffNo));
                        for (int i = 0; i < upgradeVm.SalerList.Count; i++)
                        {
                            upgradeVm.SalerList[i].StaffNo = i.ToString();
                        }
                    }
                    break;
            }
        }
    }
}
