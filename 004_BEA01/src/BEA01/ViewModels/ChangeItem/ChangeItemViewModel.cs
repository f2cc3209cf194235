/*
 * Loads a list of replacement items from the central server and replaces one order line with the
 * item the operator picks. The constructor keeps the view and the order line, then fetches and
 * ranks the item list at once. Submitting takes one of two paths. The "TPT" id is saved locally
 * and rewrites the matching line in BIllModel.Inst. Any other id asks the central server for a new
 * price, updates the remote database, writes before and after records and sets a change flag. Both
 * paths end by reloading the order detail. Every message, including success, goes through the
 * RootDialog popup in ShowErrMsg.
 */
using BEA01.Iservices;
using BEA01.Models.BillOperatorModel;
using BEA01.ViewModels.ClearHandCard;
using BEA01.Views;
using BN_Base.Commands;
using BN_Base.Utils;
using BN_Utils.Utils.HandCard;
using BN_Base.ViewModels;
using MaterialDesignThemes.Wpf;
using MessageBoxDlg;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using BEA01Service = BEA01.Iservices.BEA01Service.BEA01Service;

namespace BEA01.ViewModels.ChangeItem
{
    /// <summary>
    /// 更换商品模块视图模型
    /// </summary>
    public class ChangeItemViewModel : BaseViewModel
    {
        #region 变量区域

        /// <summary>
        /// 源更换商品选项模型
        /// </summary>
        private ObservableCollection<ItemViewModel> _sourceItems;

        /// <summary>
        /// 已选择的更换商品选项模型
        /// </summary>
        private ItemViewModel _selectItem;

        /// <summary>
        /// 母模块视图
        /// </summary>
        private ChangeItemView _view;

        /// <summary>
        /// 被替换商品选项模型
        /// </summary>
        private OrderItemModel _itemModel;

        /// <summary>
        /// 订单id
        /// </summary>
        private string _orderId;

        /// <summary>
        /// 芥蝶接口
        /// </summary>
        private IBEA01Service _bea01Service;

        /// <summary>
        /// 确定命令
        /// </summary>
        private DelegateCommand _emptyCommand;
        #endregion

        #region 属性区域
        /// <summary>
        /// 源更换商品选项模型
        /// </summary>
        public ObservableCollection<ItemViewModel> SourceItems { get => _sourceItems; set => Set(ref _sourceItems, value); }

        /// <summary>
        /// 已选择的更换商品选项模型
        /// </summary>
        public ItemViewModel SelectItem { get => _selectItem; set => Set(ref _selectItem, value); }

        /// <summary>
        /// 母模块视图
        /// </summary>
        public ChangeItemView view { get => _view; set => Set(ref _view, value); }

        /// <summary>
        /// 被替换商品选项模型
        /// </summary>
        public OrderItemModel ItemModel { get => _itemModel; set => Set(ref _itemModel, value); }

        /// <summary>
        /// 订单id
        /// </summary>
        public string OrderId { get => _orderId; set => Set(ref _orderId, value); }

        /// <summary>
        /// 芥蝶接口
        /// </summary>
        public IBEA01Service bea01Service { get => _bea01Service; set => Set(ref _bea01Service, value); }

        /// <summary>
        /// 确定命令
        /// </summary>   
        public DelegateCommand OnClickSubmitCommand { get => _emptyCommand; set => Set(ref _emptyCommand, value); }

        #endregion
        #region 方法区域
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="view"></param>
        /// <param name="itemModel"></param>
        public ChangeItemViewModel(ChangeItemView view, OrderItemModel itemModel)
        {
            //初始化芥蝶接口
            bea01Service = new BEA01Service();
            this.view = view;
            ItemModel = itemModel;
            // The order id is the line's cardId; when itemModel is null, OrderId stays null.
            OrderId = itemModel?.cardId;

            // The can-execute delegate always returns true, so the button is never disabled; an
            // empty selection is rejected inside OnClickSubmit instead.
            OnClickSubmitCommand = new DelegateCommand(OnClickSubmit, (d) => { return true; });
            //初始化数据
            GetJsServerItems(Global.staffModel.员工ID);

        }

        /// <summary>
        /// 点击确定
        /// </summary>
        /// <param name="obj"></param>
        async public void OnClickSubmit(object obj)
        {
            if (SelectItem == null)
            {
                ShowErrMsg("请选择要更换的商品");
                return;
            }

            // The "TPT" id never calls the central server. SaveTPTZuoFa returns either an error
            // marker (null or empty, "ErrFoodPLU", "Err") or a code that is written into the bill
            // line.
            if ("TPT".Equals(SelectItem.ItemId))
            {
                var result = CBEA01SaveData.SaveTPTZuoFa(bea01Service);
                if (string.IsNullOrEmpty(result))
                {
                    ShowErrMsg("操作失败，请联系店长！");
                    return;
                }
                else if ("ErrFoodPLU".Equals(result))
                {
                    ShowErrMsg("无该商品，请重新选择商品或更换条码");
                    return;
                }
                else if ("Err".Equals(result))
                {
                    ShowErrMsg("请检查参数配置");
                    return;
                }
                // The bill line whose 订单条码 matches ItemModel gets the returned code and WY赠菜 = 1.
                // ItemModel itself also gets 打厂 = "WY", but the bill line does not.
                BIllModel.Inst.订单商品.Where(w => w.订单条码 == ItemModel.订单条码).FirstOrDefault().四位代码 = result;
                ItemModel.WY赠菜 = 1;
                ItemModel.打厂 = "WY";
                BIllModel.Inst.订单商品.Where(w => w.订单条码 == ItemModel.订单条码).FirstOrDefault().WY赠菜 = 1;
            }
            else
            {
                //推到JS服务器需要上传的参数
                Dictionary<string, object> jsServerParameters = new Dictionary<string, object>(16);
                jsServerParameters.Add("pwd", JLY_Parameter.签名编码);
                jsServerParameters.Add("versions", JLY_Parameter.JLY_Version);
                jsServerParameters.Add("masterNumber", OrderId);
                jsServerParameters.Add("foodNum", ItemModel.订单条码);
                jsServerParameters.Add("foodPLU", SelectItem.ItemId);
                // The price is looked up per staff member, so staffID is the line's staffNo, not
                // the logged-in employee.
                jsServerParameters.Add("staffID", ItemModel.staffNo);//该项目的员工 (按员工取新价格)
                jsServerParameters.Add("storeNum", Global.restaurantId);

                //推到JS服务器
                var jsServerResult = bea01Service.PushDataToCentreServer<string>(JLY_Parameter.OrderUpdateFoodInfoApiUrl, jsServerParameters);
                if (jsServerResult.OperationIsSuccess == false) //失败弹出提示框
                {
                    ShowErrMsg(jsServerResult.ErrMessage);
                    return;
                }
                else //成功获取更换后的商品价格
                {
                    // The reply is parsed as dynamic JSON. A missing or null foodPrice becomes
                    // "0": {"foodPrice":12.5} gives 12.5, and {} gives 0.
                    var krRsult = JsonConvert.DeserializeObject<dynamic>(jsServerResult.Data);
                    string newprice = krRsult.foodPrice == null ? "0" : krRsult.foodPrice.ToString();
                    // The remote item id and price change is recorded as OperationType.换菜. If it
                    // fails, nothing else is written.
                    if (bea01Service.UpData_ItemID(SelectItem.ItemId, Convert.ToDouble(newprice), ItemModel.订单条码, Global.accountBookId, OrderId,OperationType.换菜) == false)
                    {
                        ShowErrMsg("更换远程数据库商品失败");
                        return;
                    }

                    // These view fields are set before the change records and the flag are
                    // written, so they stay set even when the flag update below fails.
                    view.iIsUpdateCP = 1;
                    view.BeforeGCP = ItemModel.标签商品名;
                    view.AfterGCP = SelectItem.ItemName;
                    #region 修改为更换电子秤程序的方式

                    // Both records are keyed by Global.fullPimaryKey and the line's 订单条码. Their
                    // return values are ignored; only UpdataItemChangeFlag decides whether to
                    // stop.
                    bea01Service.InsertItemBeforeChange(Global.fullPimaryKey, ItemModel.予下四位, ItemModel.标签商品名, ItemModel.订单条码);
                    bea01Service.InsertItemAfterChange(Global.fullPimaryKey, SelectItem.ItemId, SelectItem.ItemName, ItemModel.订单条码);

                    if (bea01Service.UpdataItemChangeFlag(Global.fullPimaryKey, ItemModel.订单条码) == false)
                    {
                        //弹出提示
                        ShowErrMsg("更换商品失败");
                        return;
                    }
                    #endregion
                }
            }

            // Both paths reach this reload, which queries the order date as yyyy-MM-dd. Only a
            // true result shows the completion message; false ends silently.
            if (await CBIllComm.GetOrderDetail(bea01Service, OrderId, Convert.ToDateTime(BIllModel.Inst.下单时间).ToString("yyyy-MM-dd"))==true)
            {
                //更换完成查单成功。弹出提示框
                ShowErrMsg("更换完成。");
                return;
            }
            return;
        }

        /// <summary>
        /// 获取或刷新可更换商品列表
        /// </summary>
        public void GetJsServerItems(string staffId)
        {
            //推到JS服务器需要上传的参数
            Dictionary<string, object> jsServerParameters = new Dictionary<string, object>(16);
            jsServerParameters.Add("pwd", JLY_Parameter.签名编码);
            jsServerParameters.Add("versions", JLY_Parameter.JLY_Version);
            // The menu is requested for the order's date and Global.treePluId, formatted the same
            // way as the reload in OnClickSubmit.
            jsServerParameters.Add("date", Convert.ToDateTime(BIllModel.Inst.下单时间).ToString("yyyy-MM-dd"));
            jsServerParameters.Add("foodTreeID", Global.treePluId);

            //推到JS服务器
            var jsServerResult = bea01Service.PushDataToCentreServer<string>(JLY_Parameter.OrderGetFoodMenuApiUrl, jsServerParameters);
            if (jsServerResult.OperationIsSuccess == false)//推到JS服务器失败
            {
                //弹出对应提示框
                ShowErrMsg(jsServerResult.ErrMessage);
            }
            else //成功就转换对应的数据
            {
                //转换数据
                var tticsRsult = JsonConvert.DeserializeObject<List<ChangeItemModel>>(jsServerResult.Data);
                // A JSON body of "null" deserializes to null and leaves SourceItems as it was.
                if (tticsRsult == null)
                {
                    return;
                }

                List<ItemViewModel> ItemData = new List<ItemViewModel>(20);
                foreach (var item in tticsRsult)
                {
                    ItemData.Add(new ItemViewModel
                    {
                        ItemId = item.Id,
                        ItemName = item.Name,
                        ItemPrice = item.Price == null ? 0 : Convert.ToDouble(item.Price)
                    });
                }
                // A new collection replaces the old one, so bindings see a single property change
                // instead of many item events.
                SourceItems = new ObservableCollection<ItemViewModel>(
                    Comm.GetDataWithNumRank(ItemData));

                //启动一个异步任务在第一条数据等于提示信息时将其删除
                ThreadPool.QueueUserWorkItem(obj =>
                {
                    // The work is queued on the thread pool and then marshalled back through
                    // Invoke. This ensures the collection and SelectItem change on the UI thread,
                    // after the assignment above has finished.
                    dynamic dispather = Application.Current.Dispatcher;
                    dispather.Invoke(new Action(() =>
                    {
                        // Only the first entry whose name matches "选择" under StringAgileCompare is
                        // removed. SelectItem then becomes index 1 when at least two entries
                        // remain: with A, B, C left, B is chosen; with one entry left, it is null.
                        IEnumerable<ItemViewModel> list = SourceItems.Where(w => "选择".StringAgileCompare(w.ItemName));
                        if (list != null && list.Count() > 0)
                        {
                            SourceItems.Remove(list.FirstOrDefault());
                        }
                        //第一个选项执行Commond
                        SelectItem = SourceItems.Count >= 2? SourceItems[1]:null;
                    }));
                });
                TaskManage.Inst.AddPublishTask(() => { Thread.Sleep(300); }, null);

            }
        }

        /// <summary>
        /// 弹窗错误提示信息
        /// </summary>
        public void ShowErrMsg(string msg)
        {
            Dictionary<string, object> keyValues = new Dictionary<string, object>();

            keyValues.Add("msg", msg);
            // The owner is the main view, so the dialog is tied to the main window rather than to
            // this module's view.
            keyValues.Add("owner", ViewModelLocator.MainVM.view);

            // The dialog opens with a placeholder HandCardMove. Once it is open, the content is
            // swapped for one bound to a HandCardMoveViewModel that gets the open event args, this
            // view model and the message.
            DialogHost.Show(new HandCardMove() { NoHandCard = true }
            , "RootDialog"
            , (object s, DialogOpenedEventArgs d) =>
            {
                HandCardMoveViewModel vm = new HandCardMoveViewModel(d, this, keyValues);
                d.Session.UpdateContent(new HandCardMove() { DataContext = vm });
            }, (object s, DialogClosingEventArgs d) =>
            {
                GC.SuppressFinalize(typeof(ClearCardViewModel));
            });
            
        }
        #endregion
    }
}
