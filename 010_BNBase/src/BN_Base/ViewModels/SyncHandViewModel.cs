/*
 * Plain row for one hand card on the sync display: card number, a status label and an amount
 * string that defaults to "0". Its setters raise no change notifications.
 */
using System;

namespace BN_Base.ViewModels
{
    public class SyncHandViewModel
    {
        private String cardNo;
        public String CardNo
        {
            get { return cardNo; }
            set { cardNo = value;  }
        }

        private String statusVal;
        public String StatusVal
        {
            get { return statusVal; }
            set { statusVal = value; }
        }

        private String amount = "0";
        public String Amount
        {
            get { return amount; }
            set { amount = value;  }
        }
    }
}
