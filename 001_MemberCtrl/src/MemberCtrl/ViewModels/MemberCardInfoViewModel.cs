/*
 * Wraps one member card for binding; card fields are read live from the wrapped model, while
 * member name, phone and detail info are held in the wrapper itself. The constructor copies the
 * card's item counts into an observable list, and Injure swaps in a newly read card and
 * re-announces the card-derived properties. Both constructors leave model non-null, because the
 * parameterless one passes a new empty card.
 */
using BN_Base.ViewModels;
using MemberCtrl.Models;
using System;
using System.Collections.ObjectModel;

namespace MemberCtrl.ViewModels
{
    //会员信息表
    public class MemberCardInfoViewModel : BaseViewModel
    {
        #region 字段
        private MemberCardModel _model;
        private ObservableCollection<VIPItemCountModel> _SourceItemCounts;
        private string _MemberName;
        private string _Phone;
        private MemberInfoViewModel _MemberInfo;
        #endregion
        #region 属性
        public MemberCardModel model { get => _model; set => Set(ref _model, value); }
        public ObservableCollection<VIPItemCountModel> SourceItemCounts
        {
            get => _SourceItemCounts; set => Set(ref _SourceItemCounts, value);
        }
        public String CardNo { get => model?.CardNo; set => model.CardNo = value; }
        public String CardType => model?.CardType;
        public String CardTypeName => model?.CardTypeName;
        public String MemberName { get => _MemberName; set => Set(ref _MemberName, value); }
        public String Phone { get => _Phone; set => Set(ref _Phone, value); }
        public String StoreName => model?.StoreName;
        public double Balance => model.Balance;
        public string BackColor
        {
            get => model?.BackColor;
            set
            {
                // The colour is written only when a model exists, but the notification is raised
                // either way, so bound views re-read the getter and get null.
                if (model != null) model.BackColor = value;
                UpdatePropertys(nameof(BackColor));
            }
        }
        public string ForeColor
        {
            get => model?.ForeColor;
            set
            {
                if (model != null) model.ForeColor = value;
                UpdatePropertys(nameof(ForeColor));
            }
        }
        public String Icon => model?.Icon;
        public String CardUid
        {
            get => model?.CardUid;
            set { model.CardUid = value; }
        }
        public String ButtonContent => model?.ButtonContent;

        public MemberInfoViewModel MemberInfo { get => _MemberInfo; set => Set(ref _MemberInfo, value); }
        /// <summary>
        /// With no model, ?. yields null and ?? turns it into 0.
        /// </summary>
        public int MemberCardType => model?.MemberType ?? 0;
        //选用的卡种
        public bool IsUsed { get; set; }
        //该卡种的业绩员工
        public string StaffId { get; set; }
        #endregion 属性

        public MemberCardInfoViewModel() : this(new MemberCardModel())
        {
        }

        //读卡后更新卡信息
        public void Injure(MemberCardModel model)
        {
            this.model = model;
            // Only these names are re-announced. SourceItemCounts is not rebuilt from the new
            // card's items. BackColor, ForeColor, MemberCardType, MemberName and Phone are not
            // raised here.
            UpdatePropertys(nameof(CardNo), nameof(CardType), nameof(CardTypeName), nameof(StoreName), nameof(Balance), nameof(CardUid), nameof(ButtonContent), nameof(Icon));
        }


        public MemberCardInfoViewModel(MemberCardModel model)
        {
            this.SourceItemCounts = new ObservableCollection<VIPItemCountModel>();
            this.model = model;
            // When items is null, SourceItemCounts stays an empty collection rather than null.
            if (this.model.items != null)
            {
                foreach (var infoModel in this.model.items)
                {
                    SourceItemCounts.Add(infoModel);
                }
            }
        }
    }
}
