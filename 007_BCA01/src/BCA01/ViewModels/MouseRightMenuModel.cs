/*
 * Handles the commands of an order line's right-click menu, where the command parameter's string
 * selects a refund quantity, a price change, or moving the row up or down. Each menu entry holds
 * its display name, code and icon plus the order line it acts on, and the constructor wires the
 * single command to the dispatcher. The refund and price branches open modal dialogs owned by the
 * main window, and their callbacks recalculate the main view model's total when they report a
 * result. Row moves are handed to the main view model.
 */
using BCA01.Views;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.Views;
using System;

namespace BCA01.ViewModels
{
    public class MouseRightMenuViewModel : BaseViewModel
    {
        #region 属性
        /// <summary>
        /// Display fields of one menu entry; each setter raises a change notification so a bound
        /// menu item refreshes.
        /// </summary>
        string _FuncName;

        public string FuncName
        {
            get { return _FuncName; }
            set { _FuncName = value; OnPropertyChanged(); }
        }
        string _FuncCode;

        public string FuncCode
        {
            get { return _FuncCode; }
            set { _FuncCode = value; OnPropertyChanged(); }
        }
        string _FuncIcon;

        public string FuncIcon
        {
            get { return _FuncIcon; }
            set { _FuncIcon = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// The order line this menu acts on; every branch of the click handler reaches orderModel
        /// and mainViewModel through it.
        /// </summary>
        OrderItemViewModel _viewModel;

        public OrderItemViewModel viewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; OnPropertyChanged(); }
        }
       
        /// <summary>
        /// Raises no change notification; the constructor assigns it.
        /// </summary>
        private DelegateCommand _OnClickRightMouseMenuCommand;
        public DelegateCommand OnClickRightMouseMenuCommand
        {
            get
            {
                return _OnClickRightMouseMenuCommand;
            }
            set
            {
                _OnClickRightMouseMenuCommand = value;
            }
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// Stores the line before creating the command, because the handler reads viewModel on
        /// every invocation.
        /// </summary>
        public MouseRightMenuViewModel(OrderItemViewModel viewModel) 
        {            
            this.viewModel = viewModel;
            OnClickRightMouseMenuCommand = new DelegateCommand(OnClickRightMouseMenu);
        }
        #endregion
        /// <summary>
        /// The parameter's string form picks the branch; values matching no case do nothing, and a
        /// null parameter throws on ToString.
        /// </summary>
        private async void OnClickRightMouseMenu(object d)
        {
            var tmpStr = d.ToString();
            switch(tmpStr)
            {
                case "RefundNum":
                    // Lines whose ORD_CLS is 7 get only a message instead of the refund dialog.
                    if (viewModel.orderModel.Obj.ORD_CLS!=7)
                    {
                        var result = viewModel.mainViewModel.HasAuthority("AUTH_REFUND");
                        // A result of 0 puts an extra authorization dialog before the quantity
                        // dialog; any other result opens the quantity dialog directly.
                        if (result == 0)
                        {
                            FuncAuthView view = new FuncAuthView("确定授权？");
                            view.Owner = viewModel.mainViewModel.mainView;
                            view.ShowDialog();
                            // Only a FuncResult that is a boolean true continues; null, false or
                            // another type leaves the refund dialog unopened.
                            if (view.FuncResult is bool ok && ok)
                            {
                                RefundNumView numview = new RefundNumView();
                                numview.DataContext = new RefundNumViewModel(numview);
                                numview.Owner = viewModel.mainViewModel.mainView; 
                                
                                // The total is recomputed only when the dialog's result text
                                // parses as true; a non-null value that is neither true nor false
                                // makes bool.Parse throw.
                                numview.EndCallBack += (obj) =>
                                {
                                    if (obj != null && bool.Parse(obj.ToString()))
                                    {
                                        viewModel.mainViewModel.CalculateTotal();
                                    }
                                };
                                numview.ShowDialog();
                                // The authorization window is closed only after the refund dialog
                                // has returned.
                                view.Close();
                            }
                        }
                        else
                        {
                            RefundNumView numview = new RefundNumView();
                            numview.DataContext = new RefundNumViewModel(numview);
                            numview.Owner = viewModel.mainViewModel.mainView;
                            numview.EndCallBack += (obj) =>
                            {
                                if (obj != null && bool.Parse(obj.ToString()))
                                {
                                    viewModel.mainViewModel.CalculateTotal();
                                }
                            };
                            numview.ShowDialog();
                        }
                    }
                    else
                    {
                        BN_Base.Utils.Msg.MsgBox.ShowModelDialog("提示", "不能再退菜品，请联系售货员");
                    }
                    
                    break;
                case "ModifyPrice":
                    // Gift lines (IS_GIVE 1) keep their price; break leaves the switch before any
                    // dialog opens.
                    if (viewModel.orderModel.Obj.IS_GIVE==1)
                    {
                        BN_Base.Utils.Msg.MsgBox.ShowModelDialog("提示", "赠送菜品不能改价");
                        break;
                    }
                    // When IsModifyPrice returns false the case ends without a message.
                    bool isAuth = viewModel.mainViewModel.IsModifyPrice();
                    //判断当前用户权限
                    if (isAuth)
                    {
                        ChangePriceView priceView = new ChangePriceView();

                        // MaxNum gets the line's minimum retail price and ReFundNum its current
                        // item retail price as the dialog's starting values.
                        priceView.DataContext = new ChangePriceViewModel(priceView)
                        {
                            MaxNum = viewModel.orderModel.RETAIL_PR_MIN,
                            ReFundNum = viewModel.orderModel.Obj.ITEM_RETAIL_PR,
                            view = priceView
                        };
                        // The entered value becomes ACTUAL_PR, the object's RETAIL_PR is zeroed,
                        // and the authorizing employee number is stored as staffCode.
                        priceView.SingleCallBack += (o) =>
                        {
                            var temp = Convert.ToDouble(o);
                            viewModel.orderModel.staffCode = viewModel.mainViewModel.CustAuthInfo.ValidUser.EMP_NO;
                            viewModel.orderModel.Obj.RETAIL_PR = 0;
                            viewModel.orderModel.ACTUAL_PR = temp;
                            // With more than two entries the one at index 2 is removed before type
                            // 3 is appended, so [a,b,c] becomes [a,b,3]; a list of one or two
                            // entries just grows.
                            if (viewModel.orderModel.calculateTypeList.Count > 2)
                                viewModel.orderModel.calculateTypeList.RemoveAt(2);
                            viewModel.orderModel.calculateTypeList.Add(new OrderCalculateTypeViewModel
                            {
                                calculateType = 3
                            });
                            // Recomputes the line after the price fields change, then re-announces
                            // Price and recalculates the total so the row and the summary show the
                            // new price.
                            viewModel.orderModel.setOrderItemPQ();
                            viewModel.OnPropertyChanged("Price");
                            viewModel.mainViewModel.CalculateTotal();
                        };
                        // The IPC dialog window is closed and reopened, and the stored
                        // authorization is replaced by an empty AuthInfoModel.
                        priceView.RequestCallBack += async () =>
                        {
                            IPCListener.CloseWinDialog();
                            await IPCListener.PopWinDialog();
                            this.viewModel.mainViewModel.CustAuthInfo = new Model.AuthInfoModel() { };

                        };
                        priceView.Owner = viewModel.mainViewModel.mainView;
                        priceView.ShowDialog();

                    }
                    break;
                // Row moves pass this line to the main view model, which does the reordering.
                case "MoveRowup":
                    viewModel.mainViewModel.OnClickMoveRowup(viewModel);
                    break;
                case "MoveRowdown":
                    viewModel.mainViewModel.OnClickMoveRowdown(viewModel);
                    break;
            }
        }
    }

}
