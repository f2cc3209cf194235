using System;
using System.IO;
using DRAROTRA.Models;

namespace DRAROTRA
{
    public static class CalcHelper
    {
        /// <summary>
        /// 消费的小计: 单价 × 数量
        /// </summary>
        public static double CalcItemTotalPrice(QueryCardBillModel model)
        {
            return model.price * model.num;
        }
    }

    public static class BarCodeTools
    {
        /// <summary>
        /// 内容的 Code128 条码, base64 PNG
        /// </summary>
        public static string GetBase64BarCode(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return string.Empty;
            }
            var writer = new ZXing.BarcodeWriter { Format = ZXing.BarcodeFormat.CODE_128, Options = new ZXing.Common.EncodingOptions { Width = 240, Height = 60 } };
            using (var bitmap = writer.Write(content))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
