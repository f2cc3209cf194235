/*
 * Closes the booking window after a new booking, unless saving has already closed it.
 */
namespace BN_Base.Views
{
    public partial class JsAppointEditView1
    {
        /// <summary>
        /// 新增预约后的下一步: 关闭本窗口 (保存成功时已关闭)
        /// </summary>
        public void Next()
        {
            // Skipping a hidden window keeps it from being closed a second time.
            if (IsVisible)
            {
                this.closeWindow(true);
            }
        }
    }
}
