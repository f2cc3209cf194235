/*
 * Adds change tracking properties to the change item window and wires its key and drag handlers.
 */
namespace BEA01.Views
{
    public partial class ChangeItemView
    {
        /// <summary>
        /// 1: 已更换; 更换前后的项目名
        /// </summary>
        public int iIsUpdateCP { get; set; }
        public string BeforeGCP { get; set; }
        public string AfterGCP { get; set; }

        /// <summary>
        /// Each call adds the handlers again, so calling it twice runs each handler twice.
        /// </summary>
        private void UcEvent()
        {
            this.KeyDown += this.Window_KeyDown;
            this.MouseLeftButtonDown += this.MoveWindow;
        }
    }
}
