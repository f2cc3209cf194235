/*
 * Holds a staff type's id and name; FuncCode and FuncName alias the same two stored values.
 */
namespace BDA01.ViewModels.ShowMode2
{
    public class SelStaffTypeViewMode
    {
        public string TypeId { get; set; }
        public string TypeName { get; set; }
        public string FuncCode { get => TypeId; set => TypeId = value; }
        public string FuncName { get => TypeName; set => TypeName = value; }
    }
}
