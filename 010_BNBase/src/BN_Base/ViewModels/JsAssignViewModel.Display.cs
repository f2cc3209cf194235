/*
 * Exposes an assignment's minute counts for the sync display. Reads return 0 when no model exists,
 * and writes create the model on demand.
 */
using BN_Base.Model;

namespace BN_Base.ViewModels
{
    /// <summary>
    /// 同步屏上的派工: 时长显示为 时:分
    /// </summary>
    public partial class JsAssignViewModel
    {
        public int AllottedMins
        {
            get { return model?.AllottedMins ?? 0; }
            // A write before any model is set creates an empty JsAssignModel to hold the value.
            set { (model ?? (model = new JsAssignModel())).AllottedMins = value; }
        }

        public int UnUsedMins
        {
            get { return model?.UnUsedMins ?? 0; }
            set { (model ?? (model = new JsAssignModel())).UnUsedMins = value; }
        }

        /// <summary>
        /// These text forms are set by the caller and are not derived from the minute counts.
        /// </summary>
        public string AllottedMinsVal { get; set; }

        public string UnUsedMinsVal { get; set; }
    }
}
