namespace FoodCtrl.Utils
{
    public static class TextDealUtils
    {
        /// <summary>
        /// 提示文字 (本程序的文字不需替换, 原样返回)
        /// </summary>
        public static string ReplaceData(string text)
        {
            return text;
        }
    }
}
