/*
 * A dialog view model that lists card numbers for a room and closes its window once one is chosen.
 * The constructor wraps each string of cardList in a RoomCardSettle for binding. Setting
 * SelectCard asks for confirmation through Msg.Show, sets the view's DialogResult to true only on
 * OK, and then closes the view.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;

using BBA01.Views;

using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Base.ViewModels.DialogUI;
using BN_Base.Views.Msg;

namespace BBA01.ViewModels
{
    public class SelectSettleCardViewModel : BaseViewModel
    {
        #region 绑定属性

        public String RoomNo
        {
            get { return _RoomNo; }
            set
            {
                if (_RoomNo != value)
                {
                    _RoomNo = value;
                    Notice("RoomNo");
                }
            }
        }
        private String _RoomNo;

        /// <summary>
        /// Notice fires only when a different collection is assigned; adds made to the existing
        /// collection are announced by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<RoomCardSettle> SourceCardList //房间对应的优惠卡类型
        {
            get
            {
                return _SourceCardList;
            }
            set
            {
                if (_SourceCardList != value)
                {
                    _SourceCardList = value;
                    Notice("SourceCardList");
                }
            }
        }
        private ObservableCollection<RoomCardSettle> _SourceCardList;

        /// <summary>
        /// Write-only: the setter acts as the selection handler rather than storing a value.
        /// </summary>
        public RoomCardSettle SelectCard //选中的优惠卡类型
        {
            set
            {
                // A null selection is treated like a cancel and sets DialogResult to false.
                if (value != null) 
                { 
                   MessageBoxResult MsgResult =Msg.Show("", "请您确认是否选择：\n "+ value.cardNo + "？");
                    if (MsgResult == MessageBoxResult.OK)
                    {
                        view.DialogResult = true; //点确认按钮返回true
                    }
                    else
                    {
                        view.DialogResult = false;
                    }
                }
                else
                {
                    view.DialogResult = false;
                }
                // Close is reached on every path, so any assignment to SelectCard ends the dialog.
                view.Close();
            }
        }

        /// <summary>
        /// Set by the constructor; SelectCard's setter uses it to return the result and close.
        /// </summary>
        public SelectSettleCardView view { get; set; }
        #endregion

        #region 命令

        #endregion

        /// <summary>
        /// cardList is read through Length with no null check, so it must not be null; an empty
        /// array gives an empty list.
        /// </summary>
        public SelectSettleCardViewModel(SelectSettleCardView view,String roomNo,String[] cardList)
        {
            this.view = view;
            this.RoomNo = roomNo;
            SourceCardList = new ObservableCollection<RoomCardSettle>();

            // For cardList {"A","B"}, two RoomCardSettle items with cardNo "A" and "B" are added
            // in array order.
            for (int i = 0; i < cardList.Length; i++)
            {
                RoomCardSettle roomCardSettle = new RoomCardSettle();
                roomCardSettle.cardNo = cardList[i];
                SourceCardList.Add(roomCardSettle);
            }
        }
    }


    /// <summary>
    /// Holds a single card number so each list row can bind to cardNo.
    /// </summary>
    public class RoomCardSettle
    {
        #region 绑定属性
        public string cardNo { get; set; }
        #endregion
    }
}
