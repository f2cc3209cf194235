/*
 * Turns a room plan into date blocks and totals for a price-change view. The constructor keeps
 * only the price entries dated inside the stay and groups them into KfPlanChgViewModel blocks by
 * the first seven characters of their formatted date. It then walks the blocks to build
 * chgPlanList (year, month and checked days) and adds the checked prices into ChgPrice and
 * ActPrice. It also builds the stay-time label from the plan's in and out times. InitPrice can
 * later replace chgPlanList, but it stores dateList as a list of strings instead of one joined
 * string, so readers must handle both shapes.
 */
using BBA01.Dto;
using BBA01.Models;
using BN_Base;
using BN_Base.Commands;
using BN_Base.ViewModels;
using BN_Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace BBA01.ViewModels.KfMode
{
    public partial class KfPlanViewModel : BaseViewModel
    {
        private KfRoomPlanModel _planModel;
        private double _actPrice;//实际房费原价
        private string _hourPriceChgId;//主钟点房ID
        private ObservableCollection<KfPlanChgViewModel> _sourceDatePlan;//数据来源
        private List<Dictionary<string, object>> _chgPlanList;
        private double _chgPrice;
        private string _chgRoomStayTime;

        /// <summary>
        /// 宾客档案
        /// </summary>
        public KfRoomPlanModel planModel
        {
            get
            {
                return _planModel;
            }

            set
            {
                _planModel = value;
            }
        }
        public double ActPrice
        {
            get
            {
                return _actPrice;
            }

            set
            {
                _actPrice = value;
            }
        }
        public ObservableCollection<KfPlanChgViewModel> SourceDatePlan
        {
            get
            {
                return _sourceDatePlan;
            }

            set
            {
                _sourceDatePlan = value;
            }
        }
        public List<Dictionary<string, object>> chgPlanList
        {
            get
            {
                return _chgPlanList;
            }

            set
            {
                _chgPlanList = value;
            }
        }
        public double ChgPrice
        {
            get
            {
                return _chgPrice;
            }

            set
            {
                _chgPrice = value;
            }
        }
        public string HourRoomStayTime { get; }
        public string ChgRoomStayTime
        {
            get
            {
                return this._chgRoomStayTime;
            }
            set
            {
                this._chgRoomStayTime = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="planModel"></param>
        public KfPlanViewModel(KfRoomPlanModel planModel)
        {
            this.planModel = planModel;
            var list = new List<KfPlanChgViewModel>();
            DateTime inDate=Convert.ToDateTime(planModel.InDate);
            DateTime outDate = Convert.ToDateTime(planModel.OutDate);

            // Entries are taken in the order DrPriceList gives them. Both ends of the stay are
            // inclusive, so a price dated exactly on the out date is kept.
            foreach (var item in planModel.DrPriceList)
            {
                DateTime priceDate = item.priceDate;
                if (priceDate >= inDate && priceDate <= outDate)
                {
                    var d = new DateInfo()
                    {
                        IsShow = Common.formatDateTimeFMTD(priceDate),
                        IsChecked = true,
                        Date = Common.formatDateTimeFMTD(priceDate),
                        Price = item.price,
                        ActPrice = item.price,
                        PricDay = priceDate.Day.ToString(),
                        defId = item.defId
                    };

                    // Reuses the first block that has fewer than 31 entries and is either empty or
                    // has a first entry whose Date shares the same first seven characters.
                    // Otherwise a new block is opened. For example, the 30th and 31st of one month
                    // and the 1st of the next give two blocks if the next month's formatted date
                    // differs in those seven characters. A 32nd entry with the same prefix goes
                    // into a further block.
                    var p = list.Find(e => e.info.Count < 31 && (e.info.Count == 0 || e.info[0].Date.Remove(7) == d.Date.Remove(7)));
                    if (p == null)
                    {
                        p = new KfPlanChgViewModel();;
                        list.Add(p);
                    }

                    p.info.Add(d);
                }
            }
            this.SourceDatePlan = new ObservableCollection<KfPlanChgViewModel>(list);
            var list2 = new List<Dictionary<string, object>>();
            // xp is reset at the top of each block's loop, so it holds only one block's checked
            // total at a time.
            double xp = 0;

            for (var i = 0; i < SourceDatePlan.Count; i++)
            {
                var p = SourceDatePlan[i];
                var count = 0;
                var date = "";
                xp = 0;
                for (var j = 0; j < p.info.Count; j++)
                {
                    var m = p.info[j];
                    if (m.IsChecked)
                    {
                        count++;
                        xp += m.Price;
                        date += m.PricDay + ",";
                    }
                }
                // A block with no checked day adds no dictionary and no price. Every entry above
                // is created checked, so each block built here is counted in full.
                if (date != "")
                {
                    // Year and month come from the block's first entry. Trim drops the trailing
                    // comma, so days 30 and 31 give "30,31".
                    list2.Add(new Dictionary<string, object>() {
                    {"year" , Convert.ToDateTime(p.info[0].Date).Year.ToString()},
                    {"month" , Convert.ToDateTime(p.info[0].Date).Month.ToString()},
                    {"dateList" , date.Trim(new char[] { ',' })}
                });
                    // Both totals are still zero when the constructor starts and collect every
                    // block's sum. With checked prices 200 and 180, ChgPrice and ActPrice each end
                    // at 380.
                    ChgPrice += xp;
                    ActPrice += xp;
                }
            }
            chgPlanList = list2;
            // A plan with an hourly price model gets the FMTDHM form of both times, and any other
            // plan gets FMTD.
            if (planModel.hourPriceModel != null)
            {
                this.ChgRoomStayTime = "钟点房,停留：" + planModel.InDateTime.FMTDHM() + " 至  " + planModel.OutDateTime.FMTDHM();
            }
            else
            {
                this.ChgRoomStayTime = "预计入住,停留：" + planModel.InDateTime.FMTD() + " 至  " + planModel.OutDateTime.FMTD();
            }
        }

        /// <summary>
        /// 主钟点编码
        /// </summary>
        public string HourPriceChgId
        {
            get
            {
                return _hourPriceChgId;
            }

            set
            {
                _hourPriceChgId = value;
            }
        }

        /// <summary>
        /// 初始化价格
        /// </summary>
        /// <param name="priceList"></param>
        public void InitPrice(List<kfPlanPriceDetail> priceList)
        {
            // Replaces the list built by the constructor rather than adding to it. An empty
            // priceList leaves chgPlanList empty.
            this.chgPlanList = new List<Dictionary<string, object>>();
            foreach (var item in priceList)
            {
                var list = new List<string>();
                // Splits on both the ASCII comma and the full-width comma and drops empty pieces,
                // so "1,2，,5" becomes ["1", "2", "5"].
                var sp = item.chgPrice.Split(new char[] { ',', '，' });
                foreach (var s in sp)
                {
                    if (s != "")
                    {
                        list.Add(s);
                    }
                }
                this.chgPlanList.Add(new Dictionary<string, object> { { "year", item.year }, { "month", item.month }, { "dateList", list } });
            }
        }

        private int GetDayWeek(DateTime e)
        {
            int curDay = e.Day;
            int firstWeek = (int)new DateTime(e.Year, e.Month, 1).DayOfWeek + 1;
            double sumWeek = firstWeek + curDay;
            return (int)Math.Ceiling(sumWeek / 7);
        }
    }
}
