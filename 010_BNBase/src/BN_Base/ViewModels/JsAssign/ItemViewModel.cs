/*
 * Bindable service item with a name and an id, each stored through the base class's SetProperty.
 */
namespace BN_Base.ViewModels.JsAssign
{
    /// <summary>
    /// 服务项目
    /// </summary>
    public class ItemViewModel : BaseViewModel
    {
        private string name;
        public string Name { get { return this.name; } set { SetProperty(ref this.name, value); } }

        private string id;
        public string Id { get { return this.id; } set { SetProperty(ref this.id, value); } }
    }
}
