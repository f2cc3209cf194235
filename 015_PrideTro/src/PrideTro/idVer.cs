namespace PrideTro
{
    /// <summary>
    /// 版本设置
    /// </summary>
    public static class idVer
    {
        /// <summary>
        /// 卡号后缀 (App.config PinyinMode)
        /// </summary>
        public static string PinyinMode
        {
            get { return App.quene_model.Settings["PinyinMode"]; }
        }
    }
}
