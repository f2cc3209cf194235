namespace BDA01.ViewModels.ShowMode2
{
    public class SelStaffTypeViewMode
    {
        public string TypeId { get; set; }
        public string TypeName { get; set; }
    }
}
