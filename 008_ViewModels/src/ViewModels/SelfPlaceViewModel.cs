/*
 * Holds one self-service ordering entry for display: icon, name, colour and code values, a
 * selection flag and a number read from application settings.
 */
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

        public bool IsSelected { get; set; }
        /// <summary>
        /// 点单号
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 编号 (设置 self_place_fk_bj)
        /// </summary>
        public string No { get; set; }
        public MaterialDesignThemes.Wpf.PackIconKind Icon { get; set; }
        /// <summary>
        /// 收到 mqtt 更新后重读编号
        /// </summary>
        public void MQttUpdateSelfPlace()
        {
            // Reads the appSettings key on each call, and a missing key yields null; this class
            // raises no change events, so bound views do not see the new No on their own.
            No = System.Configuration.ConfigurationManager.AppSettings["self_place_fk_bj"];
        }
    }
}
