using System.Collections.Generic;

namespace BEA01.Dto
{
    /// <summary>
    /// 获取打印打印返datasinfo对象
    /// </summary>
    public class RemotePrintRes
    {
        /// <summary>
        /// 操作人编码
        /// </summary>
        public string operatorCode { set; get; } 
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createTime { set; get; }  
        /// <summary>
        /// 订单号
        /// </summary>
        public string orderno { set; get; }     
        /// <summary>
        /// 订单ID
        /// </summary>
        public string orderId { set; get; }     
        /// <summary>
        /// 打印列表
        /// </summary>
        public List<RemotePrintInfo> printlist { set; get; }
        /// <summary>
        /// 二维码信息
        /// </summary>
        public List<QrCodeInfo> qrCodeInfos { set; get; }
    }


    /// <summary>
    /// 打印列表
    /// </summary>
    public class RemotePrintInfo
    {
        /// <summary>
        /// 优惠卡号ID打印小票时为空
        /// </summary>
        public string cardNos { set; get; }
        /// <summary>
        /// 名称
        /// </summary>
        public string name { set; get; }
        /// <summary>
        /// 打印机列表
        /// </summary>
        public  List<RemotePrintDevice> devicelist { set; get; }

    }


    /// <summary>
    /// 打印机列表
    /// </summary>
    public class RemotePrintDevice
    {
        /// <summary>
        /// 打印机ip
        /// </summary>
        public string ip { set; get; }
        /// <summary>
        /// 打印机  名称
        /// </summary>
        public string name { set; get; }

    }


    /// <summary>
    /// 打印二维码
    /// </summary>
    public class QrCodeInfo
    {
        /// <summary>
        /// 二维码数据
        /// </summary>
        public string qrData { set; get; }
        /// <summary>
        /// 二维码卡号
        /// </summary>
        public string hardCardNo { set; get; }
        /// <summary>
        /// 二维码过期时间
        /// </summary>
        public string expirationDate { set; get; }
    }
}
