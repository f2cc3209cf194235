namespace BNManagerProject.ViewModel
{
    public class SelfPlaceViewModel
    {
        private string _funcIcon;
        private string _funcName;
        private string _funcColor;
        private string _funcCode;

        public string FuncIcon { get => _funcIcon; set => _funcIcon = value; }
        public string FuncName { get => _funcName; set => _funcName = value; }
        public string FuncColor { get => _funcColor; set => _funcColor = value; }
        public string FuncCode { get => _funcCode; set => _funcCode = value; }
    }
}
