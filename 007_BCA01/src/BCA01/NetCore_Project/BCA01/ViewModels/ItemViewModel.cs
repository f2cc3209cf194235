using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BN_Base.Commands;
using BN_Base.Services;
using BN_Base.ViewModels;
using BCA01.Services;
using BCA01.Views;
using BN_Utils;
using System.Windows;
using BCA01.Enums;
using BN_Base;
using BN_Base.UIExtension;
using Newtonsoft.Json;
using BN_Base.Converter;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;

namespace BCA01.ViewModels
{
    public class ItemViewModel : BaseViewModel
    {
        public string ItemName { get; set; }

        public double ItemNum { get; set; }

        public double ItemPrice { get; set; }

        public double ItemAmount { get; set; }

        public string StaffNo { get; set; }

        public string TextIcon { get; set; }

        public string OrderNo { get; set; }

        public string ItemId { get; set; }

        public int OrderType { get; set; }

        public string Type { get; set; }

        public string Status { get; set; }

        public int IsDeskNo { get; set; }

        public string OverFlg { get; set; }

        public string PushNo { get; set; }

        public string Remark { get; set; }

        public int SellFlg { get; set; }

        public string DeskNo { get; set; }

        public List<long> TagIds { get; set; }

        public ObservableCollection<MouseMenuViewModel> SourceMouseRightMenu { get; set; }

        public DelegateCommand OnDeleteItemCommand { get; set; }

        public DelegateCommand OnSelectItemCommand { get; set; }

        public BCA01MainViewModel viewModel { get; set; }

        public ItemViewModel(BCA01MainViewModel viewModel)
        {
            this.viewModel = viewModel;
            OnSelectItemCommand = new DelegateCommand(OnSelectItem);

        }

        private void OnDeleteItem(object d)
        {
         
        }

        public void OnSelectItem(object obj)
        {

        }

        public void InitMouseMenu()
        {

        }

        private void LoadDish()
        {
        }
    }
}
