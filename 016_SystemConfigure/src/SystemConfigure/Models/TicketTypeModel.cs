namespace SystemConfigure.Models {
    /// <summary>
    /// 小票种类 (ticket/getWastebook 的一项)
    /// </summary>
    public class TicketTypeModel {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 0 不打印, 2 本机打印, 其他由服务端打印
        /// </summary>
        public int lx { get; set; }

        public bool isPrint { get; set; }
    }
}
