/*
 * Pairs a function name with a function code for a room operation; both are plain string
 * properties that store and return exactly what is set, with no checks.
 */
namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 病房操作的viewMode
    /// </summary>
    public class KfRoomOperViewModel
    {
        #region 字段
        private string _funcName;
        private string _funcCode;


        #endregion 字段

        #region 属性
        public string FuncName
        {
            get { return _funcName; }
            set { _funcName = value; }
        }

        public string FuncCode
        {
            get { return _funcCode; }
            set { _funcCode = value; }
        }

        #endregion 属性


    }
}
