/*
 * Exposes one member's detail record for binding; most values are read and written directly on the
 * wrapped model, sex is mapped to two flags, and dates are shown as yyyy-MM-dd.
 */
using BN_Base.ViewModels;
using MemberCtrl.Models;
using System;

namespace MemberCtrl.ViewModels
{
    //会员详细信息
    public class MemberInfoViewModel : BaseViewModel
    {
        private MemberInfoModel _model;
        public MemberInfoModel model { get => _model; set => Set(ref _model, value); }
        
        public String BirthDay
        {
            get => model.BirthDay;
            set
            {
                // Text that does not parse is ignored and raises no notification.
                if (DateTime.TryParse(value, out DateTime dateTime))
                {
                    this.model.BirthDay = $"{dateTime:yyyy-MM-dd}";
                    UpdatePropertys(nameof(BirthDay));
                }
            }
        }

        public String OpenDate => $"{model.OpenDate:yyyy-MM-dd}";


        /// <summary>
        /// Always reads false; setting it stores nothing and only raises a change notification.
        /// </summary>
        public Boolean IsSendMessage { get => false; set => OnPropertyChanged(); }
        public String Address { get => model.Address; set => Set(ref model.Address, value); }
        /// <summary>
        /// Sex is 1 for man, 0 for woman and -1 for neither: with Sex 1, setting Man false finds
        /// WoMan false, so Sex becomes -1.
        /// </summary>
        public Boolean Man { get => model.Sex == 1; set => Set(ref model.Sex, value == true ? 1 : WoMan == true ? 0 : -1); }
        public Boolean WoMan { get => model.Sex == 0; set => Set(ref model.Sex, value == true ? 0 : Man == true ? 1 : -1); }
        public String StartDate { get => $"{model.StartDate:yyyy-MM-dd}"; set => Set(ref model.StartDate, value); }
        public String EndDate { get => $"{model.EndDate:yyyy-MM-dd}"; set => Set(ref model.EndDate, value); }
        public String IdCardNo { get => model.IdCardNo; set => Set(ref model.IdCardNo, value); }
        public String Remark { get => model.Remark; set => Set(ref model.Remark, value); }


        public MemberInfoViewModel(MemberInfoModel model)
        {
            this.model = model;
        }
    }
}
