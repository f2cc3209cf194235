namespace BBA01.ViewModels.OpenRoom2
{
    /// <summary>
    /// 房间的一张手牌 (开房窗口的手牌清单)
    /// </summary>
    public class RCardViewModel
    {
        public string HandCard { get; set; }
    }

    public static class FuncButtonViewModelExtensions
    {
        /// <summary>
        /// 重新加载该功能的界面
        /// </summary>
        public static void OnClick(this FuncButtonViewModel button)
        {
            // OnSelectFuncButton ignores its argument, so null is passed. This sets BtnNm again
            // and reloads the same view into MainFrame.
            button.OnSelectFuncButton(null);
        }
    }
}

namespace BBA01.Models
{
    /// <summary>
    /// 查询结果: 代码, 提示, 数据
    /// </summary>
    public class ResultModel<T>
    {
        public string resCode { get; set; }
        public string resMessage { get; set; }
        public T resObject { get; set; }
    }

    public static class AFResult
    {
        /// <summary>
        /// Both success constants hold the same code, so comparing resCode with either gives the
        /// same result.
        /// </summary>
        public const string QUERY_SUCESSFULLY = "0000";
        public const string API_SUCCESS_CODE = "0000";
        public const string QUERY_NO_DATA = "1001";
    }

    /// <summary>
    /// 房卡 (住客卡) 对应的房间: 入住日, 住客号, 房号
    /// </summary>
    public class CheckOpenCardModel
    {
        /// <summary>
        /// Holds only the day of month of the card's arrive date: ArriveDate 2403151430
        /// (yyMMddHHmm) gives 15.
        /// </summary>
        public int CHKINDT { get; set; }
        public string CGSTNO { get; set; }
        public string CROOM { get; set; }
    }

    /// <summary>
    /// OAC 卡对应的房间: 入住日, 住客号, 住客类别
    /// </summary>
    public class CheckOACCardModel
    {
        /// <summary>
        /// Day of month as two-digit text: the same date gives "15", and a 5th gives "05".
        /// </summary>
        public string CHKINDT { get; set; }
        public string CGSTNO { get; set; }
        public string CKEYGS { get; set; }
    }
}
