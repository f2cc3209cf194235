/*
 * Presents one KfGroupModel as a bindable row tied to its parent KfDetailViewModel. The
 * constructor stores both. Status, count, customer and available-amount properties are computed
 * from the model on each read, while BackColor and IsFirst are settable state kept here and
 * announced on change.
 */
using BBA01.Models;
using BN_Base.Commands;
using BN_Utils;
using System.Windows;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfDRoomViewModel : BN_Base.ViewModels.BaseViewModel
    {
        private KfGroupModel _Model;
        private KfDetailViewModel _vm;

        public KfGroupModel model
        {
            get { return _Model; }
            // Only "model" is announced. The derived properties read model on each get, so their
            // bindings show a new model only when they re-read.
            set { _Model = value;
                OnPropertyChanged("model");
            }
        }

        /// <summary>
        ///  狀態 顏色
        /// </summary>
        public string StatusColor
        {
            // Status 1 gives the first color, and any other value gives the second.
            get { return model.status == 1 ? "#FF4CAF50" : "#FF9E9E9E"; }
        }

        /// <summary>
        /// 狀態
        /// </summary>
        public string StatusVal
        {
            get { return model.statusVal; }
        }

        /// <summary>
        /// 試住組
        /// </summary>
        public string Num
        {
            // With innum 2 and num 4 this yields "2/4".
            get { return $"{model.innum}/{model.num}"; }
        }

        /// <summary>
        /// 客戶
        /// </summary>
        public string CustName
        {
            get { return model.custName; }
        }

        /// <summary>
        /// 可用額度
        /// </summary>
        public double UseableAmount
        {
            // Not clamped: a deposit of 5000 and a room fee of 1200 give 3800, and a fee above the
            // deposit gives a negative amount.
            get { return model.depositAmount - model.roomFee; }
        }

        /// <summary>
        /// 背景顏色
        /// </summary>
        string _BackColor = "#FFFFFF";
        public string BackColor
        {
            get { return _BackColor; }
            set
            {
                _BackColor = value;
                OnPropertyChanged("BackColor");
            }
        }

        /// <summary>
        /// 主要組
        /// </summary>
        string _IsFirst = "0";
        public string IsFirst
        {
            get { return _IsFirst; }
            set { _IsFirst = value;
                OnPropertyChanged("IsFirst");
                // MainColor depends on IsFirst, so its bindings are told to re-read as well.
                OnPropertyChanged("MainColor");
            }
        }

        /// <summary>
        /// 上層 ViewModel
        /// </summary>
        public KfDetailViewModel vm
        {
            get { return _vm; }
            set { _vm = value; OnPropertyChanged("vm"); }
        }


        /// <summary>
        /// m must not be null, since every derived getter dereferences model.
        /// </summary>
        public KfDRoomViewModel(KfDetailViewModel vm,KfGroupModel m)
        {
            this.vm = vm;
            this.model = m;
        }

    }
}
