namespace DRAROTRA.Models
{
    public static class CommonEnums
    {
        /// <summary>
        /// 服务端的处理结果
        /// </summary>
        public enum ServerMessageEnum
        {
            Suc = 0,
            NoStaus = 1,
            Err = 2
        }

        /// <summary>
        /// 持卡人: Neg 有登记的姓名, Ext 无 (不显示姓名)
        /// </summary>
        public enum TpTypeEnum
        {
            Neg = 0,
            Ext = 1
        }

        /// <summary>
        /// 账单行的来源: 持卡人、手环押金、消费
        /// </summary>
        public enum SourceType
        {
            Tourist = 0,
            Hand = 1,
            Bill = 2
        }
    }
}
