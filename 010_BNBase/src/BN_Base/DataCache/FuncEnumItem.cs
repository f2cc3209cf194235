namespace BN_Base.DataCache
{
    /// <summary>
    /// 功能按钮: 功能代码, 代码名, 名称, 快捷键 (System.Windows.Input.Key 的值, 0 为无)
    /// </summary>
    public class FuncEnumItem
    {
        public string FuncCode { get; set; }

        public string FuncCodeName { get; set; }

        public string FuncName { get; set; }

        public int HotKey { get; set; }
    }
}
