/*
 * Holds per-day price data for a stay, grouped into blocks: each KfPlanChgViewModel owns a list of
 * DateInfo entries, and each DateInfo carries one day's display text, selection flag, date text,
 * price, actual price, day-of-month text and defId. KfPlanViewModel builds these blocks from a
 * room plan's price list and sums the checked entries.
 */
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using System.Collections.Generic;

namespace BBA01.ViewModels.KfMode
{
    public class KfPlanChgViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts as an empty list rather than null, so KfPlanViewModel can read info.Count and
        /// call Add on a new block without a null check.
        /// </summary>
        private List<DateInfo> _info = new List<DateInfo>();

        public List<DateInfo> info
        {
            get { return _info; }
            set { _info = value; }
        }
    }

    public class DateInfo : BaseViewModel
    {
        private string _IsShow;
        private bool _IsChecked;
        private string _Date;
        private double _Price;
        private double _ActPrice;
        /// <summary>
        /// Day of month as unpadded text, such as "5" for the fifth. KfPlanViewModel joins these
        /// with commas into its dateList.
        /// </summary>
        private string _PricDay;
        private string _defId;
        public string IsShow
        {
            get
            {
                return _IsShow;
            }

            set
            {
                _IsShow = value;
            }
        }
        //选中状态
        public bool IsChecked { get { return _IsChecked; } set { _IsChecked = value; } }
        public string Date
        {
            get
            {
                return _Date;
            }

            set
            {
                _Date = value;
            }
        }

        public double Price
        {
            get
            {
                return _Price;
            }

            set
            {
                _Price = value;
            }
        }

        public double ActPrice
        {
            get
            {
                return _ActPrice;
            }

            set
            {
                _ActPrice = value;
            }
        }

        public string PricDay
        {
            get
            {
                return _PricDay;
            }

            set
            {
                _PricDay = value;
            }
        }

        public string defId
        {
            get
            {
                return _defId;
            }

            set
            {
                _defId = value;
            }
        }
    }
}
