/*
 * Wraps a JsAssignModel for binding, exposing its colours as "#"-prefixed strings and its staff
 * font size.
 */
using BN_Base.Model;
using System.Runtime.CompilerServices;

namespace BN_Base.ViewModels {
    public partial class JsAssignViewModel : BaseViewModel {

        private JsAssignModel _model;
        public JsAssignModel model {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _model; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _model = value;
            }
        }
        /// <summary>
        /// A stored colour FF0000 becomes "#FF0000". These getters throw if model is null, and
        /// setting model raises no notification, so bound colours are not refreshed.
        /// </summary>
        public string ForeColor { [MethodImpl(MethodImplOptions.NoInlining)] get { return "#" + model.ForeColor; } }
        public string BackColor { [MethodImpl(MethodImplOptions.NoInlining)] get { return "#" + model.BackColor; } }
        public int StaffFontSize { [MethodImpl(MethodImplOptions.NoInlining)] get { return model.StaffFontSize; } }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JsAssignViewModel(JsAssignModel model) {
            this.model = model;
        }
    }
}
