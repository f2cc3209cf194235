/*
 * Wraps one recharge-gift model for a list row. The money amounts read and write straight through
 * to the wrapped model, while the colour properties are kept locally. Two text properties turn the
 * model's self-defined flag into a pair of opposite labels.
 */
using System;
using MemberCtrl.Dto;
using MemberCtrl.Models;

namespace MemberCtrl.ViewModels
{
    public class RcgGiveViewModel: BN_Base.ViewModels.BaseViewModel
    {
        private RcgGiveModel _model;

        public RcgGiveModel model
        {
            get { return _model;}
            set { _model = value;}
        }

        public double TotalMoney
        {
            // Reads through model, so a wrapper built with a null model throws here.
            get { return model.TotalMoney;}
        }

        public double GiveMoney
        {
            get { return model.GiveMoney;}
            set { model.GiveMoney = value;}
        }

        public double PayMoney
        {
            get { return model.PayMoney;}
            set { model.PayMoney = value;}
        }

        private string _backColor;


        public string BackColor
        {
            get { return _backColor;}
            set { _backColor = value;}
        }

        private bool _isEnabled;

        public bool IsEnabled
        {
            get{return true;}
            set { _isEnabled = value;}
        }


        private string _foreColor;

        public string ForeColor
        {
            get { return _foreColor;}
            set { _foreColor = value;}
        }

        public string IsSelfDefine
        {
            // Only the exact string "1" counts. "1" gives 自定义 here and empty text in
            // IsNotSelfDefine, while "0", null or "01" give the reverse.
            get { return "1".Equals(model.IsSelfDefine) ? "自定义" : ""; }
        }

        public string IsNotSelfDefine
        {
            get { return "1".Equals(model.IsSelfDefine) ? "" : "自定义"; }
        }

        public RcgGiveViewModel(RcgGiveModel model)
        {
            this.model = model;
        }


    }
}
