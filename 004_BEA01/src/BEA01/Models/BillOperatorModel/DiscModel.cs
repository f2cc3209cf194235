using System.Collections.Generic;

namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 优惠券惠信息
    /// </summary>
    public class DiscModel : BEA01_BaseModel
    {
        #region ModelProperty

        /// <summary>
        /// 优惠券ID
        /// </summary>
        public int discId { get; set; }

        /// <summary>
        /// 类型1　手工优惠、2赠送优惠、３折扣优惠、４抹位优惠
        /// </summary>
        public int discType { get; set; }

        /// <summary>
        /// 0 单品级
        /// </summary>
        public int postion { get; set; }

        /// <summary>
        /// 0 已选，1 未选
        /// </summary>
        public int selFlg { get; set; }

        public string discName { get; set; }

        /// <summary>
        /// 优惠券id
        /// </summary>
        public string id { set; get; }

        /// <summary>
        /// 订单id
        /// </summary>
        public string orderId { set; get; }

        /// <summary>
        /// A string, separate from the int discType; this class never converts or syncs one to the
        /// other, so each must be set on its own.
        /// </summary>
        public string inDiscType { set; get; }

        /// <summary>
        /// 非后台返回字段，用于反算三种优惠金额，
        /// 兼容以前的手工折让
        /// </summary>
        public double amount { set; get; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public double discAmt { set; get; }

        /// <summary>
        /// 优惠率,如 85代表 8.5 折
        /// </summary>
        public double discRate { set; get; }

        /// <summary>
        /// 优惠份量
        /// </summary>
        public double discNum { set; get; }

        /// <summary>
        /// 优惠卷的优惠金额 但是根据业务类型的不同，作用也不同
        /// 比如： 如果业务是手工折扣，则它表示折扣的比率（小于等于1、大于0的数）
        /// 如果业务是抹零，则它表示抹掉的金额
        /// 如果业务是赠送，则它表示赠送的金额
        /// </summary>
        public double discAmount { get; set; }

        /// <summary>
        /// 优惠卷类型/名称，比如手工折扣，充值抹零,,,暂时是列出类型ID(int)
        /// </summary>
        public string discTypeName { get; set; }
        /// <summary>
        /// 优惠券而外的值  比如 价格折扣表示折扣 ，次卡存储次数，以便于寄售的判断（方便获取平台上比如开转台价格的时候用到，如果是手工折扣，我们是在下单的状态下直接精确到具体单品的）
        /// </summary>
        public string discTypeVal { get; set; }
        #endregion

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        /// 对应的项目id
        /// </summary>
        public string itemId { get; set; }

        public string itemName { get; set; }

        /// <summary>
        /// 涉及到的商品信息列表
        /// </summary>
        public List<Pkg> pkgs { get; set; }
        /// <summary>
        /// 卡类型
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 卡id
        /// </summary>
        public string cardId { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public string authOperater { get; set; }

        /// <summary>
        /// 标示该优惠券是否为一次性使用
        /// </summary>
        public int isDoubDisc { get; set; }
    }

    /// <summary>
    /// One entry of pkgs, pairing a package id with a quantity. pkgs has no initializer, so a
    /// DiscModel built without setting it holds null rather than an empty list.
    /// </summary>
    public class Pkg
    {
        /// <summary>
        /// A double, so fractional quantities can be stored as well as whole counts.
        /// </summary>
        public double count { get; set; }

        public string pkgId { get; set; }
    }
}
