/*
 * Holds the data for one menu entry: icon, display name, code, colour and an attached object of
 * any type.
 */
using System.Runtime.CompilerServices;

namespace BN_Base.ViewModels {
    /// <summary>
    /// It has no base class and raises no PropertyChanged, so changing a property after binding
    /// does not update the UI.
    /// </summary>
    public class MenuFuncVm {
        private string icon;
        private string name;
        private string code;
        private string color;
        private object obj;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuFuncVm() { }

        public string Icon {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return icon; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { icon = value; }
        }

        public string Name {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return name; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { name = value; }
        }

        public string Code {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return code; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { code = value; }
        }

        public string Color {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return color; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { color = value; }
        }

        /// <summary>
        /// This untyped payload must be cast back to whatever type was stored by the code that
        /// reads it.
        /// </summary>
        public object Obj {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return obj; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { obj = value; }
        }
    }
}
