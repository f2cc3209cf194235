/*
 * Wraps one member card for display in a card list and builds the actions a user can take on it.
 * The card data and a host view model come in through the constructor. The host is either an
 * OrderSettlementViewModel or a VipItemPayViewModel, and the actions are forwarded to it. A left
 * click goes through SelectVipItemFunc. OnSelectVipItemFunc rebuilds SourceMouseRightMenu from
 * SourceItemCounts and from the items already in use for this card's MemberRecId, which come from
 * VIPCardHelp.GetVIPCardUsedItems.
 */
using BEA01.Models;
using MemberCtrl.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using BN_Base.Commands;
using BEA01.Models.BillOperatorModel;
using BEA01.Dto;
using Utility.Tool.Controls;

namespace BEA01.ViewModels.VIPCardPay
{
    public class VIPCardViewModel : BN_Base.ViewModels.BaseViewModel
    {
        private ObservableCollection<VIPItemCountModel> _sourceItemCounts;
        private VIPCardInfo _vipCardInfo;
        private string _memberNo;
        private string _memberName;
        private string _phone;
        private string _memberType;
        private string _storeName;
        private System.String _memberCount;
        private string _statusIcon;
        private string _backColor;
        private string _foreColor;
        private string _remark;
        private List<Dictionary<string, object>> _useCoupons;
        /// <summary>
        /// 会员卡信息项
        /// </summary>
        public VIPCardInfo vipCardInfo
        {
            get { return _vipCardInfo; }
            set { SetProperty(ref _vipCardInfo, value); }
        }
        /// <summary>
        /// 会员卡拥有的权益项
        /// </summary>
        public ObservableCollection<VIPItemCountModel> SourceItemCounts
        {
            get { return _sourceItemCounts; }
            set { SetProperty(ref _sourceItemCounts, value); }
        }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string MemberNo
        {
            get { return _memberNo; }
            set { SetProperty(ref _memberNo, value); }
        }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string MemberName
        {
            get { return _memberName; }
        }
        /// <summary>
        /// 会员联系电话
        /// </summary>
        public string Phone
        {
            get { return _phone; }
        }

        /// <summary>
        /// 会员类型
        /// </summary>
        public string MemberType
        {
            get { return _memberType; }
        }

        /// <summary>
        /// 归属门店
        /// </summary>
        public string StoreName
        {
            get { return _storeName; }
        }

        private double _memberBalance;
        /// <summary>
        /// 储值余额
        /// </summary>
        public double MemberBalance
        {
            get { return _memberBalance; }
        }

        private string _memberBalanceDetail;
        /// <summary>
        /// 会员卡总余额及详情
        /// </summary>
        public string MemberBalanceDetail
        {
            get { return _memberBalanceDetail; }
        }

        /// <summary>
        /// 权益数
        /// </summary>
        public String MemberCount
        {
            get { return _memberCount; }
            set { SetProperty(ref _memberCount, value); }
        }
        /// <summary>
        /// 可用标志
        /// </summary>
        public string StatusIcon
        {
            get { return _statusIcon; }
        }
        /// <summary>
        /// 外部提供背影色
        /// </summary>
        public string BackColor
        {
            get { return _backColor; }
            set { SetProperty(ref _backColor, value); }
        }

        /// <summary>
        ///外部提供前景色
        /// </summary>
        public string ForeColor
        {
            get { return _foreColor; }
            set { SetProperty(ref _foreColor, value); }
        }

        /// <summary>
        /// 不可用原因
        /// </summary>
        public string Remark
        {
            get { return _remark; }
        }

        /// <summary>
        /// 命令 ：选中权益卡
        /// </summary>
        public DelegateCommand OnSelectVipItemCommand { get; set; }
        /// <summary>
        /// 已经订购的权益项ID的字典集合：【用户优惠券Id:优惠券Id】
        /// </summary>
        public List<Dictionary<String, Object>> UseCoupons
        {
            get { return _useCoupons; }
            set { SetProperty(ref _useCoupons, value); }
        } 

        private ObservableCollection<MouseRightMenuViewModel> _sourceMouseRightMenu;
        /// <summary>
        /// 鼠标右键菜单数据源
        /// </summary>
        public ObservableCollection<MouseRightMenuViewModel> SourceMouseRightMenu
        {
            get { return _sourceMouseRightMenu; }
            set { SetProperty(ref _sourceMouseRightMenu, value); }
        }
        
        /// <summary>
        /// Host view model, typed as object. The code here acts on it only as an
        /// OrderSettlementViewModel or a VipItemPayViewModel, casting it at call time.
        /// </summary>
        private object _vipViewModel;
        /// <summary>
        /// ViewModel
        /// </summary>
        public object vipViewModel
        {
            get { return _vipViewModel; }
            set { SetProperty(ref _vipViewModel, value); }
        }

        /// <summary>
        /// Only the host, the card and the command are set here. SourceItemCounts stays null until
        /// it is assigned through its property, and OnSelectVipItemFunc reads it.
        /// </summary>
        public VIPCardViewModel(object vipViewModel,VIPCardInfo vipCardInfo)
        {
            this.vipViewModel = vipViewModel;
            this.vipCardInfo = vipCardInfo;
            
            // The command passes its parameter straight to SelectVipItemFunc, which treats it as a
            // ListBox.
            OnSelectVipItemCommand = new DelegateCommand(SelectVipItemFunc);
        }

        /// <summary>
        /// 处理左键选中权益卡
        /// </summary>
        public void SelectVipItemFunc(object obj)
        {
            // Hands this card to the host, then clears IsSelected on the ListBoxItem found under
            // the list. If the host is neither type, nothing happens.
            if (vipViewModel is OrderSettlementViewModel)
            { 
                (vipViewModel as OrderSettlementViewModel).UseVipItemFunc(this);//鼠标左键
                (obj as ListBox).GetChildOfType<ListBoxItem>().IsSelected = false;
            }
            else if(this.vipViewModel is VipItemPayViewModel)
            {  
                (vipViewModel as VipItemPayViewModel).SelectVipHandler(this);//鼠标左键
                (obj as ListBox).GetChildOfType<ListBoxItem>().IsSelected = false;
            } 
        }

        async public void OnSelectVipItemFunc(object obj)
        {

            // Entries are added in a fixed order: order, select, cancel order.
            List<MouseRightMenuViewModel> listData = new List<MouseRightMenuViewModel>();

            #region 订购
            // Only items with a positive itemCount and an ItemType of 2 or less can be ordered,
            // and Select wraps each one in a new VIPItemCountModel. The query is lazy, so it runs
            // again each time it is enumerated.
            var myItemCounts = this.SourceItemCounts.Where(p => (int)p["itemCount"] > 0 && (int)p["ItemType"] <= 2).Select(p => new VIPItemCountModel(p));
            // Starts as the same query and gains one extra Where for each matched used entry. Each
            // Where captures its own v, so all exclusions apply together when Count() runs below.
            var f_myItemCounts = myItemCounts;
            var usedItemInfo = VIPCardHelp.GetVIPCardUsedItems();
            // If there is no used-item data, or none for this card, every orderable item stays
            // available.
            if(usedItemInfo != null && usedItemInfo.ContainsKey(this.vipCardInfo.MemberRecId))
            {
                
                foreach (var v in usedItemInfo[this.vipCardInfo.MemberRecId])
                { 
                    // A used entry matches an item by ItemId, but only when the entry's runtime
                    // type is the same as the runtime type of its Model.ItemsInfo.
                    var payingItem = myItemCounts.FirstOrDefault(p => p.ItemId == v.Model.ItemId && v.GetType() == v.Model.ItemsInfo.GetType());
                    if (payingItem != null &&  v is IPayingItem)
                    {
                        (v as IPayingItem).AddUseCount(payingItem);
                        f_myItemCounts = f_myItemCounts.Where(p => !(v as IPayingItem).PayItems.ContainsKey(p));
                    }
                }
            }
            MouseRightMenuViewModel payItem = new MouseRightMenuViewModel
            {
                Text = "订购",
                OnCommand = new DelegateCommand(o =>
                {
                    if ((vipViewModel as OrderSettlementViewModel) != null)
                    {
                        (vipViewModel as OrderSettlementViewModel).UseVipItemFunc(this);
                    }
                    else if ((vipViewModel as VipItemPayViewModel).VipItemPaySource.Where(p => p.MouseRightMenuText == "取消订购").Count() > 0)
                    {
                        MessageBoxDlg.Show("不能进行混单操作！");
                    }
                    else
                    {
                        (vipViewModel as VipItemPayViewModel).PagePersonFunc(this);
                    }
                })
            };
            // The Disabled flag is set when nothing is left to order or when the host's exact type
            // is not OrderSettlementViewModel. Because GetType is compared for equality, a
            // subclass fails this test.
            if (f_myItemCounts.Count() == 0 || !vipViewModel.GetType().Equals(typeof(OrderSettlementViewModel)))
            {
                payItem.Disabled = "Visibility";
            }
            listData.Add(payItem);
            #endregion
            #region 选用

            MouseRightMenuViewModel otherPayItem = new MouseRightMenuViewModel
            {
                Text = "选用",
                OnCommand = new DelegateCommand(o =>
                {
                     (vipViewModel as OrderSettlementViewModel).UseVipItemFunc(this);
                })
            };
            // Uses the same test as the order entry, with no change to the used items in between,
            // so the two entries are disabled together.
            if (f_myItemCounts.Count() == 0 || !vipViewModel.GetType().Equals(typeof(OrderSettlementViewModel)))
            {
                otherPayItem.Disabled = "Visibility";
            }
            listData.Add(otherPayItem);
            #endregion
            #region 取消订购
            MouseRightMenuViewModel cancelPayItem = new MouseRightMenuViewModel
            { 
                Text = "取消订购", 
            };
            // The cancel entry gets a sub-menu only when this card has used items. MemberRecId is
            // also checked for null here before it is used as a key.
            if(usedItemInfo != null  && this.vipCardInfo.MemberRecId != null && usedItemInfo.ContainsKey(this.vipCardInfo.MemberRecId))
            {
                // Kept so the nested commands can compare host rows against the cancel entry's
                // text.
                MouseRightMenuViewModel parent = cancelPayItem;

                List<MouseRightMenuViewModel> cancelItems = new List<MouseRightMenuViewModel>();
                usedItemInfo[this.vipCardInfo.MemberRecId].ToList().ForEach(v=> {
                   foreach(var item in v.Model.PayItems)
                    {   
                        // Only the first pair of each PayItems element is read, and pairs with a
                        // count of zero or less get no sub-item. For example, a pair whose key
                        // Text is "Wash" with value 2 gives the label "Wash x 2".
                        var f_item = item.First();
                        if(f_item.Value >0)
                        cancelItems.Add(new MouseRightMenuViewModel {
                            Text = f_item.Key.Text + " x "+ f_item.Value.ToString() ,
                            OnCommand = new DelegateCommand(o=> {
                                // With a VipItemPayViewModel host, the item is cancelled directly.
                                // Otherwise it is treated as pre-paid when any OrderPrePaidItems
                                // row shows the cancel-order text, and as a selected item in every
                                // other case, including when OrderPrePaidItems is null.
                                if (vipViewModel is VipItemPayViewModel)
                                {
                                    
                                    (vipViewModel as VipItemPayViewModel).CancleOrder(f_item.Key);
                                }
                                else
                                {
                                    if((vipViewModel as OrderSettlementViewModel).OrderPrePaidItems != null && (vipViewModel as OrderSettlementViewModel).OrderPrePaidItems.Where(p => p.MouseRightMenuText == parent.Text).Count() > 0)
                                        (vipViewModel as OrderSettlementViewModel).CancelPrePaidItemFunc(f_item.Key);//订购取消
                                    else
                                        (vipViewModel as OrderSettlementViewModel).CancelUsedItemFunc(f_item.Key);//选用取消
                                }
                            })
                        });
                    } 
                });
                // The cancel entry holds the sub-items itself; its own OnCommand is never set
                // here.
                cancelPayItem.MouseRightMenuViews = cancelItems;
            }
            else
            {
                // No used items for this card means the cancel entry has no sub-menu and is
                // flagged as disabled.
                cancelPayItem.Disabled = "Visibility";
            }
            listData.Add(cancelPayItem);
            #endregion
            // A new collection is assigned through the property setter rather than the old one
            // being edited, so the bound menu receives the whole rebuilt list at once.
            SourceMouseRightMenu = new ObservableCollection<MouseRightMenuViewModel>(listData);
        }
    }
}
