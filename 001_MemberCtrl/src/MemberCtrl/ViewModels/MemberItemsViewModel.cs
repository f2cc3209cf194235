/*
 * Backs one item entry in a list. Name, counts, enabled state, tooltip and package id raise change
 * notifications, while the rule, card type, use flag, date, selection and visibility are plain
 * properties.
 */
using BN_Base.ViewModels;
using MemberCtrl.Models;
using Newtonsoft.Json;

namespace MemberCtrl.ViewModels
{
    public class MemberItemsViewModel : BaseViewModel
    {
        private string _ItemName;
        public string ItemName
        {
            get => _ItemName;
            set { _ItemName = value; RaisePropertyChanged(); }
        }

        private int _TotalCount;

        public int TotalCount
        {
            get => _TotalCount;
            set { _TotalCount = value; RaisePropertyChanged(); }
        }

        private string _LimitCount;

        public string LimitCount
        {
            get => _LimitCount;
            set { _LimitCount = value; RaisePropertyChanged(); }
        }

        private bool _IsEnabled;

        public bool IsEnabled
        {
            get => _IsEnabled;
            set { _IsEnabled = value; RaisePropertyChanged(); }
        }

        private string _ToolTip;

        public string ToolTip
        {
            get => _ToolTip;
            set { _ToolTip = value; RaisePropertyChanged(); }
        }

        private string _pkgId;

        public string pkgId
        {
            get => _pkgId;
            set { _pkgId = value; RaisePropertyChanged(); }
        }

        //充送规则 (充值时的项目)
        public RcgGiveModel Rule { get; set; }
        public string CardTypeId { get; set; }
        /// <summary>
        /// Both defaults are text values: IsUse starts as "1" and IsVisibility as "Visible".
        /// </summary>
        public string IsUse { get; set; } = "1";
        public string ModifyDate { get; set; }
        public bool IsSelected { get; set; }
        public string IsVisibility { get; set; } = "Visible";

        //转为规则对象
        public T ToM<T>()
        {
            // Converts Rule to T by a JSON round trip, so each call builds a new object and only
            // members with matching JSON names carry over. For a reference-type T, a null Rule
            // gives null.
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(Rule));
        }
    }
}
