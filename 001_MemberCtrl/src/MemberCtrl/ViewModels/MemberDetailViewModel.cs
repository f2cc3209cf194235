/*
 * Holds the bindable fields of a member detail display. Assigning model copies and reformats its
 * values into these properties, each of which raises a change notification for the view.
 */
using BN_Base.ViewModels;
using BN_Base.Commands;
using System.Windows;
using MemberCtrl.Views;
using BN_Base.Model;
using MemberCtrl.Models;
using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace MemberCtrl.ViewModels
{
    public class MemberDetailViewModel : BaseViewModel
    {

        private MemberCardDetailModel _model;

        /// <summary>
        /// The setter reads straight from the new model, so assigning null throws.
        /// </summary>
        public MemberCardDetailModel model
        {
            get => _model;
            set
            {
                _model = value;
                Name = model.RealName;
                // Man is true only when Gender equals "男" exactly. Any other value, null included,
                // sets WoMan instead.
                Man = model.Gender == "男";
                WoMan = !Man;
                // A null phone shows a fixed placeholder text, while an empty string is kept as
                // is.
                if (model.Phone != null)
                    Phone = model.Phone;
                else
                    Phone = "暂无手机";
                Remark = model.Remark;
                Man = model.Gender == "男";
                WoMan = !Man;
                string day = DateTime.Now.ToString("yyyy-MM-dd");
                // The value 2000-01-01T00:00:00 shows as today's date. Other values keep their
                // first 10 characters, so 1990-05-03T08:00:00 becomes 1990-05-03, and a null or
                // shorter value throws.
                BirthDay = model.BirthDay=="2000-01-01T00:00:00" ? day : model.BirthDay.Substring(0, 10);
                StartDate =model.OpenDate;
                // A null or empty expiry shows today's date in yyyy-MM-dd form. OpenDate is copied
                // into StartDate without reformatting.
                EndDate = string.IsNullOrEmpty(model.ExpireTime)?day: model.ExpireTime;
            }
        }



        private string _Name;
        public string Name
        {
            get => _Name;
            set { _Name = value; RaisePropertyChanged(); }
        }

        private string _Phone;
        public string Phone
        {
            get => _Phone;
            set { _Phone = value; RaisePropertyChanged(); }
        }

        private bool _IsSengMsg;
        public bool IsSengMsg
        {
            get => _IsSengMsg;
            set { _IsSengMsg = value; RaisePropertyChanged(); }
        }

        private string _IdCardNo;
        public string IdCardNo
        {
            get => _IdCardNo;
            set { _IdCardNo = value; RaisePropertyChanged(); }
        }

        private bool _Man;
        public bool Man
        {
            get => _Man;
            set { _Man= value; RaisePropertyChanged(); }
        }

        private bool _WoMan;
        public bool WoMan
        {
            get => _WoMan;
            set { _WoMan = value; RaisePropertyChanged(); }
        }

        private string _StartDate;
        public string StartDate
        {
            get => _StartDate;
            set { _StartDate = value; RaisePropertyChanged(); }
        }

        private string _EndDate;
        public string EndDate
        {
            get => _EndDate;
            set { _EndDate = value; RaisePropertyChanged(); }
        }

        private string _Remark;
        public string Remark
        {
            get => _Remark;
            set { _Remark = value; RaisePropertyChanged(); }
        }


        private string _BirthDay;

        public string BirthDay
        {
            get => _BirthDay;
            set { _BirthDay = value; RaisePropertyChanged(); }
        }

        private string _OpenDate;

        public string OpenDate
        {
            get => _OpenDate;
        }
        public MemberDetailViewModel()
        {

        }
    }
}
