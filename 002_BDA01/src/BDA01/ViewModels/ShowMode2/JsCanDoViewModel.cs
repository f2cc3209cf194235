/*
 * Loads the items one staff member can perform and exposes them to JsCanDoView through
 * SourceJsItem. All loading happens once, in the constructor, which creates its own BDA01Service
 * instead of receiving one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BDA01.IServices;
using BDA01.Models;
using BDA01.Views;
using BN_Base.ViewModels;
using BN_Base.ViewModels.JsAssign;
using Newtonsoft.Json;

namespace BDA01.ViewModels.ShowMode2
{
    public class JsCanDoViewModel : BaseViewModel
    {
        private ObservableCollection<JsCanDoModel> _sourceJsItem;
        private IBDA01Service _iBda01Service;
        private JsCanDoView _view;

        public ObservableCollection<JsCanDoModel> SourceJsItem
        {
            get => _sourceJsItem;
            set => _sourceJsItem = value;
        }

        public IBDA01Service bda01Service
        {
            get => _iBda01Service;
            set => _iBda01Service = value;
        }

        public JsCanDoView view
        {
            get => _view;
            set => _view = value;
        }


        public JsCanDoViewModel(JsCanDoView view, string staffId)
        {
            this.view = view;
            //设置数据源
            SourceJsItem = new ObservableCollection<JsCanDoModel>();
            bda01Service = new IServices.BDA01Service.BDA01Service();
            // The staffId is sent as an anonymous object with a property named staffId. A null
            // response or a null itemList gives an empty list, so SourceJsItem is never null.
            List<JsCanDoModel> result = bda01Service.GetStaffItemList(new { staffId })?.itemList ?? new List<JsCanDoModel>();

            // Items are added in the order the service returned them.
            for (var i = 0; i < result.Count; i++)
            {
                SourceJsItem.Add(result[i]);
            }
        }
    }
}
