#region using

using System.Windows;
using Utility.Tool;

#endregion

namespace BEA01.Dto
{
    /// <summary>
    /// Print hint for a hand card. shopPrintType is 0 unless set, and the words and images may be
    /// null.
    /// </summary>
    public class HandCardAreaDto
    {
        /// <summary>
        /// 卡号
        /// </summary>
        public string cardno{get;set;}

        /// <summary>
        /// 鞋柜名称
        /// </summary>
        public string shoeName{get;set;}

        /// <summary>
        ///  店铺维护打印方式 
        /// </summary>
        public int shopPrintType {get;set;} = 0;

        /// <summary>
        ///  店铺维护打印文字
        /// </summary>
        public string shopWords {get;set;}

        /// <summary>
        ///  店铺维护打印图片
        /// </summary>
        public string shopImgs {get;set;}

    }
}
