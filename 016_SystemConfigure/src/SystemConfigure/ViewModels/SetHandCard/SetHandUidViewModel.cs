/*
 * Lists hand cards for a configuration screen and lets the user look one up by number or name. The
 * constructor loads the cards from the BAA00 service into SourceHandCards, leaving out manage,
 * terminal and staff cards, and wraps each one in a HandCardViewModel that turns its fields into
 * display strings. A submitted search reloads that full list, then narrows it to exact matches and
 * selects the first one. Clearing empties the input and reloads.
 */
using BAA00.IServices;
using BAA00.Models;
using BAA00.Services;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils.Models;
using BN_Utils.Utils;
using BN_Utils.Utils.HandCard;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace SystemConfigure.ViewModels.SetHandCard
{
    /// <summary>
    /// Read-only display wrapper over one CardUidModel: with no card set, CardNo, CardName and Rfid
    /// give null, while TypeName and Status give an empty string.
    /// </summary>
    public class HandCardViewModel : BaseViewModel
    {
        CardUidModel _cardUidModel = null;

        public CardUidModel cardUidModel
        {
            get
            {
                return _cardUidModel;
            }

            set
            {
                _cardUidModel = value;
            }
        }

        public string CardNo { get { return _cardUidModel?.CardNo; } }
        public string CardName { get { return _cardUidModel?.CardName; } }

        /// <summary>
        /// Enum.GetName turns the stored integer into the name of the CardTypeENUM member with that
        /// value, or null if no member has it.
        /// </summary>
        public string TypeName { get { return _cardUidModel != null ? Enum.GetName(typeof(CardTypeENUM), _cardUidModel.CardType) : ""; } }

        public string Status { get { return _cardUidModel != null ? Enum.GetName(typeof(CardStatusENUM), _cardUidModel.CardStatus) : ""; } }


        public string Rfid { get { return _cardUidModel?._Id; } }
    }


    public class SetHandUidViewModel : BaseViewModel, IHandCardExecute
    {
        /// <summary>
        /// Replaced as a whole by InitData and OnSubmitInput rather than edited in place, so
        /// bindings update through the SourceHandCards change notification.
        /// </summary>
        ObservableCollection<HandCardViewModel> _ListHandCards = new ObservableCollection<HandCardViewModel>();

        public IBAA00Service baa00Service;

        public ObservableCollection<HandCardViewModel> SourceHandCards
        {
            get => _ListHandCards;
            set
            {
                _ListHandCards = value;
                RaisePropertyChanged("SourceHandCards");
            }
        }

        private HandCardViewModel _SelectItem;
        public HandCardViewModel SelectItem
        {
            get => _SelectItem;
            set
            {
                _SelectItem = value;
                RaisePropertyChanged("SelectItem");

                // Picking a row copies its card number into the search box; a null selection
                // leaves the box unchanged.
                if (value != null)
                    InputCardNo = value.CardNo;
            }
        }

        private string _InputCardNo;
        public string InputCardNo
        {
            get { return _InputCardNo; }
            set
            {
                _InputCardNo = value;
                RaisePropertyChanged("InputCardNo");
            }
        }


        private string _IsShowClear = Visibility.Hidden.ToString();
        public string IsShowClear
        {
            get => _IsShowClear;
            set
            {
                _IsShowClear = value;
                RaisePropertyChanged("IsShowClear");
            }
        }


        private bool _IsShowDetail = true;
        public bool IsShowDetail
        {
            get { return true; }
            set
            {
                _IsShowDetail = value;
                RaisePropertyChanged("IsShowDetail");
            }
        }

        private string _IsVisDetail = Visibility.Collapsed.ToString();
        public string IsVisDetail
        {
            get { return _IsVisDetail; }
            set
            {
                _IsVisDetail = value;
                RaisePropertyChanged("IsVisDetail");
            }
        }


        private DelegateCommand _OnSubmitInputCommand;
        public DelegateCommand OnSubmitInputCommand
        {
            // Created on first read; the command parameter is passed on as a string, or as null if
            // it is not a string.
            get =>
                _OnSubmitInputCommand ?? (_OnSubmitInputCommand = new DelegateCommand(data => OnSubmitInput(data as string)));
            set
            {
                _OnSubmitInputCommand = value;
            }
        }
        private DelegateCommand _OnClickClearCommand;
        public DelegateCommand OnClickClearCommand
        {
            get =>
                _OnClickClearCommand ?? (_OnClickClearCommand = new DelegateCommand(data => OnClickClear(data)));
            set
            {
                _OnClickClearCommand = value;
            }
        }

        public SetHandUidViewModel()
        {
            // The service is created before InitData runs, since InitData reads from it straight
            // away.
            baa00Service = new BAA00Service();

            IsShowDetail = false;

            InitData();
        }
        #region 初始化数据
        public void InitData()
        {
            // Blocks until the async call returns; a null result is treated as an empty list.
            List<CardUidModel> __lstCardUidModels = baa00Service.GetCardUids().GetAwaiter().GetResult();

            if (__lstCardUidModels == null)
                __lstCardUidModels = new List<CardUidModel>();

            List<HandCardViewModel> __lstSCardViewModels = new List<HandCardViewModel>();
            // Sorted by card number before filtering, so the bound list keeps that order.
            foreach (var item in __lstCardUidModels.OrderBy(x => x.CardNo))
            {
                // Cards of these three types are skipped, compared on the integer CardType.
                if (item.CardType == (int)CardTypeENUM.ManageCard || item.CardType == (int)CardTypeENUM.TerminalCard || item.CardType == (int)CardTypeENUM.StaffCard)
                    continue;

                __lstSCardViewModels.Add(new HandCardViewModel()
                {
                    cardUidModel = item
                });
            }


            SourceHandCards = new ObservableCollection<HandCardViewModel>(__lstSCardViewModels);
        }
        #endregion

        #region 模拟刷卡

        public bool Execute(Dictionary<string, object> parameters)
        {
           
            return true;
        }
        #endregion

        public void OnUIClosed()
        {
            
        }

        void OnSubmitInput(string d = null)
        {
            List<HandCardViewModel> __List = new List<HandCardViewModel>();

            // Reloading first means each search runs over the full card list, not over the matches
            // left by the previous search.
            InitData();

            if (InputCardNo == null || InputCardNo.Length == 0)
            {
                // Writes the field, not the property, so no SelectItem notification is raised, and
                // the full reloaded list stays shown.
                _SelectItem = null;
                InputCardNo = "";
                return;
            }

            // Matching is exact and case-sensitive on either number or name; for example, input
            // "A01" matches a card whose CardNo is "A01" but not one numbered "A010".
            foreach (var item in SourceHandCards.Where(o => o.CardNo == InputCardNo || o.CardName == InputCardNo))
                __List.Add(item);

            if (__List.Count == 0)
            {
                _SelectItem = null;
                InputCardNo = "";
                return;
            }
            // Going through the property raises the notification and rewrites InputCardNo with the
            // match's CardNo, so a search by name leaves the number in the box.
            SelectItem = __List.FirstOrDefault();

           
            SourceHandCards = new ObservableCollection<HandCardViewModel>(__List);
        }
        /// <summary>
        /// The input is emptied first, so OnSubmitInput takes its empty-input branch: the full list
        /// is reloaded and the selection is dropped.
        /// </summary>
        void OnClickClear(object d)
        {
            //清除查询条件
            InputCardNo = "";
            //重新查询
            OnSubmitInput(d as string);
        }
    }
}
