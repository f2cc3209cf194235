/*
 * Backs the item change dialog. The constructor loads the service item list for
 * Comm.Common.storeId into SourceItems. The submit command copies the dialog's id, name and price
 * text into the dynamic ItemModel, sends it with the mode to the service, and then closes the view
 * through its dispatcher.
 */
using BN_Base.Commands;
using BN_Base.IServices;
using BN_Base.IServices.BNBaseService;
using BN_Base.Views;
using BN_Base.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Windows;

namespace BN_Base.ViewModels.ChangeItem
{
    public class ChangeItemViewModel : BaseViewModel
    {

        public ObservableCollection<ItemViewModel> SourceItems
        {
            get;
            set;
        }

        public ItemViewModel SelectItem
        {
            get;
            set;

        }

        public ChangeItemView view
        {
            get;
            set;
        }

        /// <summary>
        /// 商品model
        /// </summary>
        public dynamic ItemModel
        {
            get;
            set;
        }


        public IBNBaseService bnService
        {
            get;
            set;

        }
        // 修改菜品还是酒水
        public int mode
        {
            get;
            set;
        }

        public DelegateCommand OnClickSubmitCommand
        {
            get;
            set;
        }



        /// <summary>
        /// A failure while loading the list is shown in a message box rather than thrown, so the
        /// view model is still built, with an empty SourceItems.
        /// </summary>
        public ChangeItemViewModel(ChangeItemView view, dynamic itemModel, int mode = 0)
        {
            SourceItems = new ObservableCollection<ItemViewModel>();

            this.view = view;
            SelectItem = new ItemViewModel();

            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit);

            bnService = new BNBaseService();

            this.ItemModel = itemModel;
            this.mode = mode;
            try
            {

                // The store id is what gets sent as the staff_no parameter of the list request.
                GetJsServerItems(Comm.Common.storeId);

            }
            catch (Exception ex)
            {
                ShowErrMsg(ex.Message);
            }





        }

        /// <summary>
        /// All three values are assigned as text through dynamic binding, so a model that cannot
        /// take itemId, itemName or itemPrice throws a runtime binder error here.
        /// </summary>
        public async void OnClickSubmit(object obj)
        {
            ItemModel.itemId = view.curItemId.Text;
            ItemModel.itemName = view.curItemName.Text;
            ItemModel.itemPrice = view.curItemPrice.Text;




            //先删除，再插入
            bnService.ChangeItem(new { item = (object)this.ItemModel, mode });

            // The empty task completes at once, but its continuation runs off the UI thread, so
            // the close must be marshalled through the view's Dispatcher.
            Task task = Task.Factory.StartNew(() =>
            {
                return;
            }).ContinueWith((t1) =>
            {

                Action frm = new Action(delegate { view.Close(); });
                view.Dispatcher.Invoke(frm);

                return;
            });
            await task;





        }

        /// <summary>
        /// SourceItems is replaced with a new collection only when the response has a type list. A
        /// null service, null response or null list leaves it as it was.
        /// </summary>
        public void GetJsServerItems(string staffNo)
        {

            if (null != bnService)
            {

                JSItemListRes br;


                Dictionary<string, Object> vals = new Dictionary<string, Object>();
                vals.Add("staff_no", staffNo);


                br = bnService.GetJsServiceItemList(vals);


                if (null != br?.typeList)
                {
                    List<ItemViewModel> ItemList = new List<ItemViewModel>();

                    foreach (var item in br.typeList)
                    {
                        ItemViewModel ivm = new ItemViewModel();
                        ivm.ItemId = item.id;
                        ivm.ItemName = item.name;
                        ivm.ItemPrice = Convert.ToDouble(item.price);
                        ItemList.Add(ivm);

                    }

                    SourceItems = new ObservableCollection<ItemViewModel>(ItemList);
                }
            }

        }

        public void ShowErrMsg(string msg)
        {

            MessageBox.Show(msg, "错误", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
