/*
 * Builds a short list of actions for a dish, a menu item or an order and routes the chosen action
 * back. The constructor stores the operation type, the item object and the window, then calls
 * InitFuns. InitFuns picks entries by OperType and by values read from the item through
 * reflection, such as remark, orderStatus, changeChargeFlag, dishType and dishCode. At most three
 * entries are listed, and one extra OpenItme entry is appended when more exist. Clicking an entry
 * calls DealFunc, which passes the code to DealMethod, and the entry then closes the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using BCA01.Core.Bll;
using BCA01.Core;
using BCA01.Views;
using BN_Base.ViewModels;
using BN_Base.Commands;
using BCA01.Models;
using BN.Utils;
using Utility.Tool.Controls;
using BCA01.Options;

namespace BCA01.ViewModels
{
    /// <summary>
    /// 操作功能类
    /// </summary>
    public class TFuncViewModel : BaseViewModel
    {
        /// <summary>
        /// 列表数据集
        /// </summary>
        private ObservableCollection<FuncViewModel> _sourceFuncs;
        public ObservableCollection<FuncViewModel> SourceFuncs
        {
            get { return _sourceFuncs; }
            set
            {
                _sourceFuncs = value;
                // Replacing the whole collection raises a change so bindings pick up the new
                // instance, while items added later are reported by the ObservableCollection
                // itself.
                this.RaisePropertyChanged(() => this.SourceFuncs);
            }
        }

        /// <summary>
        /// 列表选择项
        /// </summary>
        private FuncViewModel _selectFunc;
        public FuncViewModel SelectFunc
        {
            get { return _selectFunc; }
            set
            {
                _selectFunc = value;
                this.RaisePropertyChanged(() => this.SelectFunc);
            }
        }

        /// <summary>
        /// 当前对应的窗口
        /// </summary>
        private TFuncView _view;
        public TFuncView view
        {
            get { return _view; }
            set { _view = value;
                this.RaisePropertyChanged(() => this.view);
            }
        }

        /// <summary>
        /// 点击取消的按钮命令
        /// </summary>
        private DelegateCommand _onClickCancelCommand;
        public DelegateCommand OnClickCancelCommand
        {
            set { _onClickCancelCommand = value; }
            get
            {
                return _onClickCancelCommand;
            }
        }

        /// <summary>
        /// 传递过来的item数据集合
        /// </summary>
        private object _itemModel;
        public object ItemModel
        {
            get { return _itemModel; }
            set { _itemModel = value;
                this.RaisePropertyChanged(() => this.ItemModel);
            }
        }

        /// <summary>
        /// 当前的操作类型
        /// </summary>
        private int _operType;
        /// <summary>
        /// OperType raises no change notification, and InitFuns reads it, so it must be set before
        /// InitFuns runs.
        /// </summary>
        public int OperType
        {
            get { return _operType; }
            set { _operType = value; }
        }
        

        /// <summary>
        /// 初始化
        /// </summary>
        public TFuncViewModel(TFuncView view, object itemModel, int type)
        {
            // InitFuns reads OperType and ItemModel, so both are stored before it is called.
            this.OperType = type;
            this.ItemModel = itemModel;
            this.view = view;
            // Tab stops stay off while the list is open, and DealFunc turns them back on when an
            // entry is chosen. Cancelling closes the window without restoring them.
            view.IsTabStop = false;
            //绑定的取消按钮
            this.OnClickCancelCommand = new DelegateCommand(o => { view.Close(); });
            // InitFuns adds to this collection rather than replacing it, so the collection must
            // exist before InitFuns is called.
            this.SourceFuncs = new ObservableCollection<FuncViewModel>();   
            //数据初始化
            InitFuns();
        }

        //初始化每个功能
        public void InitFuns()
        {
            var itemModel = this.ItemModel;
            List<FuncViewModel> list = new List<FuncViewModel>();
            // An OperType outside 0 to 3 leaves the list empty, so no entries are shown.
            if (this.OperType == 0)//点餐
            {
                list.Add(new FuncViewModel(this)
                {
                    FuncName = "捞菜",
                    FuncCode = (int)PortalEnum.PortalStyle.TogetMarine,
                });
                list.Add(new FuncViewModel(this)
                {
                    FuncName = "多头",
                    FuncCode = (int)PortalEnum.PortalStyle.SponsorMarine,
                });
                list.Add(new FuncViewModel(this)
                {
                    FuncName = "改价",
                    FuncCode = (int)PortalEnum.PortalStyle.ChangePrice,
                });
            }
            else if (this.OperType == 1)//菜单
            {
                // The menu item must expose a remark property holding an int, because GetValue
                // returns a boxed object and the cast unboxes it. A missing property or a
                // different type throws.
                int remark = (int)itemModel.GetType().GetProperty("remark").GetValue(itemModel);
                if (remark == (int)DishesRemark.Zclj || remark == (int)DishesRemark.Zdcc)
                {
                    list.Add(new FuncViewModel(this)
                    {
                        FuncName = "复制套餐",
                        FuncCode = (int)PortalEnum.PortalStyle.CopyPackageMarine,
                    });
                    // The item's dishCode is looked up through the dish business object to get its
                    // category code, which is compared with the configured intention category.
                    string curCategoryCode = (string)BllFactory.CreateMProDish().GetModel((string)itemModel.GetType().GetProperty("dishCode").GetValue(itemModel)).categoryCode;
                    string intentionCategoryCode = ConfigHelper.GetConfig("IntentionCategoryCode");
                    // Both conditions must hold: the intention object reports intention data, and
                    // the dish's category string equals the configured code exactly.
                    if (BllFactory.CreateBIntention().IsHasIntention() && curCategoryCode== intentionCategoryCode)
                    {
                        list.Add(new FuncViewModel(this)
                        {
                            FuncName = "意向信息",
                            FuncCode = (int)PortalEnum.PortalStyle.IntentionMarineMessage,
                        });
                    }
                }

            }
            else if (this.OperType == 2)//已点菜品
            {
                list.Add(new FuncViewModel(this)
                {
                    FuncName = "复制",
                    FuncCode = (int)PortalEnum.PortalStyle.CopyMarine,
                });
                list.Add(new FuncViewModel(this)
                {
                    FuncName = "批量修改",
                    FuncCode = (int)PortalEnum.PortalStyle.BatchUpdateMealMarine,
                });
                // For ordered dishes the item wraps the chosen dish in selectDishModel, and
                // status, charge flag, dish type and code are all read from that inner object.
                var model = this.ItemModel.GetType().GetProperty("selectDishModel").GetValue(this.ItemModel);
                var status = (int)model.GetType().GetProperty("orderStatus").GetValue(model);
                // Statuses are compared as integers. Anything above Stay can get the active-dish
                // actions, exactly Stay gets undo, and anything below Stay gets neither.
                if (status > (int)OrderStatus.Stay)
                {
                    bool flag = (bool)model.GetType().GetProperty("changeChargeFlag").GetValue(model);
                    if (!flag)//是否是不通过结账改价标准的
                    {
                        list.Add(new FuncViewModel(this)
                        {
                            FuncName = "批量停-起菜",
                            FuncCode = (int)PortalEnum.PortalStyle.StopOrDispatchDishMarine,
                        });
                        list.Add(new FuncViewModel(this)
                        {
                            FuncName = "退餐",
                            FuncCode = (int)PortalEnum.PortalStyle.CancelMarine,
                        });
                        list.Add(new FuncViewModel(this)
                        {
                            FuncName = "催菜",
                            FuncCode = (int)PortalEnum.PortalStyle.PromptMarine,
                        });
                    }
                }
                else if (status == (int)OrderStatus.Stay)//暂存菜
                {
                    list.Add(new FuncViewModel(this)
                    {
                        FuncName = "撤销",
                        FuncCode = (int)PortalEnum.PortalStyle.UndoMarine,
                    });
                }
                // The dish type check runs whatever the status branch above decided.
                var dishType = (int)model.GetType().GetProperty("dishType").GetValue(model);
                if (dishType == (int)DishType.BuckleAsk)//口味
                {
                    // Taste editing is offered only for BuckleAsk dishes whose numeric status is
                    // below Tasting.
                    if (status < (int)OrderStatus.Tasting)
                    {
                        list.Add(new FuncViewModel(this)
                        {
                            FuncName = "修改口味",
                            FuncCode = (int)PortalEnum.PortalStyle.AddTaste,
                        });
                    }
                }
                // Contains is a substring match, so any dish code that holds the configured
                // package code anywhere gets the expand/combine entry.
                if (((string)model.GetType().GetProperty("dishCode").GetValue(model)).Contains(ConfigHelper.GetConfig("taocanCode")))
                {
                    list.Add(new FuncViewModel(this)
                    {
                        FuncName = "展开/合并",
                        FuncCode = (int)PortalEnum.PortalStyle.ExpandCombine,
                    });
                }
            }
            else if (this.OperType == 3)//已下单订单
            {
                list.Add(new FuncViewModel(this)
                {
                    FuncName = "批量修改",
                    FuncCode = (int)PortalEnum.PortalStyle.BatchUpdateMealMarine,
                });
            }
            // Example: an ordered dish past Stay with the flag false has at least five entries
            // (copy, batch edit, stop/dispatch, cancel, prompt). The first three are listed and
            // the rest trigger the extra entry. With exactly three entries nothing is appended.
            var smore = list.Take(3);
            var sless = list.Skip(3);
            foreach (var item in smore)
            {
                this.SourceFuncs.Add(item);
            }
            if (sless.Count() != 0)
            {
                // The extra entry's OpenItme code goes through DealMethod like any other code, and
                // the skipped entries are not kept by this view model.
                this.SourceFuncs.Add(new FuncViewModel(this) { FuncName = "更多", FuncCode = (int)PortalEnum.PortalStyle.OpenItme });
            }

        }

        /// <summary>
        /// 处理点击项
        /// </summary>
        public void DealFunc(FuncViewModel value)
        {
            // Tab stops are turned back on before the action runs, and the calling button closes
            // the window after this returns.
            view.IsTabStop = true;
            // DealMethod receives this view model and the numeric code, and the code selects the
            // action.
            DealMethod(this, value.FuncCode);
        }

        /// <summary>
        /// 处理自定义方法
        /// </summary>
        private void DealUndoMarine(object d)
        {
            // OperType is read from the passed object, while the item and the window come from
            // this instance.
            TFuncViewModel viewModel = d as TFuncViewModel;
            var itemModel = this.ItemModel as OrderItemModel;
            List<ItemViewModel> selectList = null;
            if (viewModel.OperType == 2)
            {
                // For ordered dishes only the single dish in selectDishModel is considered, and a
                // missing one leaves the list null.
                var selectDish = itemModel.GetType().GetProperty("selectDishModel").GetValue(itemModel) as ItemViewModel;
                selectList = selectDish != null ? new List<ItemViewModel> { selectDish } : null;
            }
            else
            {
                // Otherwise the list comes from Selectvm and is null if Selectvm is not a
                // List<ItemViewModel>.
                selectList = itemModel.Selectvm as List<ItemViewModel>;
            }
            // The undo permission is checked only when the login's dish config returns false, and
            // a true result skips the check.
            if (!Funs.getConfig(PublicData.LoginId, false, "dish"))
            {
                if (!Funs.getE2(E2Names.Canchuan_Revoke_ZCJ))
                {
                    FlowableMessageBox.ShowMessage("非常抱歉，您有没有撤销暂存菜的权限，请联系管理员。");
                    return;
                }
            }
            if (selectList != null)
            {
                // Only dishes still in Stay status are passed on, and an empty result is still
                // passed to SBackItem.
                selectList = selectList.Where(o => o.OrderStatus == (int)OrderStatus.Stay).ToList();
                //判断是不是退餐申请操作
                itemModel.SBackItem(new List<ItemViewModel>(selectList), itemModel.TableCode, this.view.Context, false);
                // The window closes only when a selection list existed. With a null list nothing
                // is sent and the window stays open.
                view.Close();
            }

        }
    }
}
