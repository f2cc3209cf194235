/*
 * Holds an appointment type's name and id for binding; both setters notify listeners, TypeName
 * through SetValue and TypeId by calling OnPropertyChanged after assigning the field.
 */
using System.Windows;
using System.Windows.Controls;
using BN_Base.Commands;
using BN_Utils.Common;
using Newtonsoft.Json.Linq;

namespace BN_Base.ViewModels.JsAppoint
{
    public partial class AppointTypeViewModel : BaseViewModel
    {
        private string _typeName;
        public string TypeName
        {
            get { return _typeName; }
            set
            {
                this.SetValue(ref _typeName, value);
            }
        }
        private int _appointTypeId;
        public int TypeId
        {
            get { return _appointTypeId; }
            set
            {
                _appointTypeId = value;
                this.OnPropertyChanged();
            }
        }
    }
}
