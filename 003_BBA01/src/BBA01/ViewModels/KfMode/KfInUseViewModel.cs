/*
 * Wraps one KfInUseModel for display and selection. Checking it, either through the setter or
 * through a one-time auto-check that the getter applies in check mode, publishes the room number
 * over Messenger.Default so other view models react.
 */
using System.Collections.Generic;
using BBA01.Models;
using BN_Base.Messaging;

namespace BBA01.ViewModels.KfMode
{
    public class KfInUseViewModel : BN_Base.ViewModels.BaseViewModel
    {

        private KfInUseModel _Model;
        private bool _IsChecked;
        /// <summary>
        /// Set once the check-mode auto-check has run, so its two messages go out at most once per
        /// instance.
        /// </summary>
        private bool _CheckModeApplied;

        public KfInUseModel model
        {
            get { return _Model; }
            set { _Model = value;
                OnPropertyChanged("model");
            }
        }

        /// <summary>
        /// 入住日期時間
        /// </summary>
        public string RoomTime
        {
            get { return LangTran.dt(model.entryTime); }
        }

        public string StatusVal
        {
            get { return model.custName; }
        }

        public string BackColor
        {
            get { return "#FFFFFFFF"; }
        }

        public bool IsChecked
        {
            get
            {
                // Runs on the first read while string_KfModel is "check". The change is not
                // announced through OnPropertyChanged; the getter simply returns true.
                if (!_CheckModeApplied && CommVariable.string_KfModel == "check")
                {
                    _CheckModeApplied = true;
                    _IsChecked = true;
                    Messenger.Default.Send(new KeyValuePair<string, object>("PlusGroupKey", model.roomNo));
                    Messenger.Default.Send(new KeyValuePair<string, object>("SendIncludeBtn", true));
                }
                return _IsChecked;
            }
            set { _IsChecked = value;
                // Only checking sends GetRoomData. Unchecking sends nothing but still raises the
                // change notice.
                if (value)
                {
                    Messenger.Default.Send(new KeyValuePair<string, object>("GetRoomData", model.roomNo));
                }
                    OnPropertyChanged("IsChecked");
            }
        }

        public KfInUseViewModel(KfInUseModel model)
        {
            this.model = model;
        }

    }
}
