using System;
using System.Windows;

namespace BN_Base.Views
{
    public partial class StaffSearchView
    {
        /// <summary>
        /// 查询员工, 关闭时把选中的工号交给 onResult
        /// </summary>
        public StaffSearchView(Action<string> onResult) : this()
        {
            this.Closed += (s, e) => onResult?.Invoke(this.DialogResult == true ? this.staffNo : null);
        }

        /// <summary>
        /// 按宿主窗口的大小显示
        /// </summary>
        public void InitForm(double width, double height)
        {
            this.Width = width;
            this.Height = height;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// 选中了员工时为 "refresh" (调用方重新读取列表)
        /// </summary>
        public string GetResult()
        {
            return this.DialogResult == true ? "refresh" : null;
        }
    }
}
