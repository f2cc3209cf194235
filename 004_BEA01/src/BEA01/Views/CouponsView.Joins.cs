/*
 * Builds the view from XAML and hides the inherited Triggers with the list from
 * PayDialogTrigger.CancelRelay.
 */
using System.Collections.Generic;

namespace BEA01.Views
{
    public partial class CouponsView
    {
        /// <summary>
        /// 每张券的明细视图
        /// </summary>
        public CouponsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 取消时交回选择
        /// </summary>
        public new List<PayDialogTrigger> Triggers { get; } = PayDialogTrigger.CancelRelay();
    }
}
