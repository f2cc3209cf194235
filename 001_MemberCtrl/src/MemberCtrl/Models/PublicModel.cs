using Newtonsoft.Json;

namespace MemberCtrl.Models
{
    /// <summary>
    /// 支付方式模型
    /// </summary>
    public class PayMethodModel
    {
        /// <summary>
        /// 支付名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string icons { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public string backcolor { get; set; }

        /// <summary>
        /// 前景色
        /// </summary>
        public string forecolor { get; set; }

        /// <summary>
        /// 已拥有
        /// </summary>
        public string isHave { get; set; }

        /// <summary>
        /// 超过储值金额
        /// </summary>
        public string isExceedMoney { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 支付类型
        /// </summary>
        public string payType { get; set; }

        /// <summary>
        /// 在场返还
        /// </summary>
        public string isReceived { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        [JsonIgnore] public bool IsSelected { get; set; }

        /// <summary>
        /// 输入的金额
        /// </summary>
        [JsonIgnore] public double _amount;
        /// <summary>
        /// payMoney reads and writes the public field _amount. Both are JsonIgnore, so the entered
        /// amount never appears in JSON.
        /// </summary>
        [JsonIgnore] public double payMoney { get => _amount; set => _amount = value; }

        [JsonIgnore] public string PayName { get => name; set => name = value; }
        [JsonIgnore] public string IconCode => icons;
        [JsonIgnore] public string Pay2Id => id;
        [JsonIgnore] public string PayMethod => payType;
        /// <summary>
        /// Only the exact string "1" gives 是. Null, "0" or "true" all give 否.
        /// </summary>
        [JsonIgnore] public string IdentityControl => "1".Equals(isCardPhoneValid) ? "是" : "否";
        /// <summary>
        /// Status is always 0 and does not depend on any field.
        /// </summary>
        [JsonIgnore] public int Status => 0;
        /// <summary>
        /// This gives 1 only when isNoCardPhoneValid is exactly "1", otherwise 0.
        /// </summary>
        [JsonIgnore] public int ShowIdentity => "1".Equals(isNoCardPhoneValid) ? 1 : 0;

        /// <summary>
        /// 无卡消费
        /// </summary>
        public string isNoCardPay { get; set; }

        /// <summary>
        /// 无卡消费会员认证方式
        /// </summary>
        public string noCardValidMethod { get; set; }

        /// <summary>
        /// 无卡消费会员认证方式名称
        /// </summary>
        public string noCardValidMethodName { get; set; }

        /// <summary>
        /// 无卡消费手机号验证
        /// </summary>
        public string isNoCardPhoneValid { get; set; }

        /// <summary>
        /// 会员刷卡验证手机
        /// </summary>
        public string isCardPhoneValid { get; set; }
    }

    /// <summary>
    /// 销售记录详情
    /// </summary>
    public class SaleListModel
    {
        public string id { get; set; }

        /// <summary>
        /// 流水号（充值、消费、赠送记录的编码，取决于积分ioType）
        /// </summary>
        public string recordNo { get; set; }

        /// <summary>
        /// 会员卡（可以为空，没有会员卡信息，则为散客或为修改的开卡、发卡、补卡等消费记录）
        /// </summary>
        public string cardId { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string cardNo { get; set; }

        /// <summary>
        /// 卡类型
        /// </summary>
        public string cardTypeName { get; set; }

        /// <summary>
        /// 会员姓名（冗余会员资料姓名，不允许修改）
        /// </summary>
        public string memeberName { get; set; }

        /// <summary>
        /// 会员手机号
        /// </summary>
        public string phone { get; set; }

        /// <summary>
        /// ioType类型：1充值、2赠送、3消费、4结转、5转换、99其余
        /// </summary>
        public int ioType { get; set; }

        /// <summary>
        /// 类型描述
        /// </summary>
        public string ioTypeName { get; set; }

        /// <summary>
        /// 发生时间
        /// </summary>
        public string happenTime { get; set; }

        /// <summary>
        /// 操作员（用ID关联操作员id、姓名，操作员可以删除，但姓名冗余不可以删除，是操作记录员）
        /// </summary>
        public string staffName { get; set; }

        /// <summary>
        /// 实收（不包括赠送、积分的唯一实际收取金额）
        /// </summary>
        public double payAmout { get; set; }

        /// <summary>
        /// 赠送
        /// </summary>
        public double donation { get; set; }

        /// <summary>
        /// 余额
        /// </summary>
        public double amount { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public string payTypeName { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string createrName { get; set; }

        /// <summary>
        /// 操作员ID
        /// </summary>
        public string OperId { get; set; }

        /// <summary>
        /// 营业员ID
        /// </summary>
        public string StaffId { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 记录类型: 0 销售, 1 退款
        /// </summary>
        public int RecordType { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        [JsonIgnore] public int RecordId { get; set; }
        /// <summary>
        /// The aliases write through to the JSON properties, so editing one changes what is
        /// serialized.
        /// </summary>
        [JsonIgnore] public string MemberNo { get => cardNo; set => cardNo = value; }
        [JsonIgnore] public string RecordNo { get => recordNo; set => recordNo = value; }
        /// <summary>
        /// The JSON key is memeberName as spelled. Renaming the property would stop it matching the
        /// key.
        /// </summary>
        [JsonIgnore] public string MemberName { get => memeberName; set => memeberName = value; }
        [JsonIgnore] public string MemberPhone { get => phone; set => phone = value; }
        [JsonIgnore] public string RecordTime { get => happenTime; set => happenTime = value; }
        /// <summary>
        /// CardAmt maps to payAmout, the amount actually received, not to amount, which is the
        /// balance.
        /// </summary>
        [JsonIgnore] public double CardAmt { get => payAmout; set => payAmout = value; }
        [JsonIgnore] public string OperName { get => createrName; set => createrName = value; }
        [JsonIgnore] public string StaffName { get => staffName; set => staffName = value; }
    }

    /// <summary>
    /// 会员账户总消费信息
    /// </summary>
    public class TotalInfoModel
    {
        /// <summary>
        /// 账户总总额
        /// </summary>
        public double totalAmount { get; set; }

        /// <summary>
        /// 账户已经消费了
        /// </summary>
        public double payAmount { get; set; }

        /// <summary>
        /// 账户里面还剩多少
        /// </summary>
        public double noPayAmount { get; set; }

        /// <summary>
        /// 面值 (充值 + 赠送)
        /// </summary>
        [JsonIgnore] public decimal FaceValue { get; set; }

        /// <summary>
        /// 实收 (充值)
        /// </summary>
        [JsonIgnore] public decimal RealMoney { get; set; }

        /// <summary>
        /// 受赠金额: 卡所得 (充值 + 赠送)
        /// </summary>
        [JsonIgnore] public decimal OffMoney { get; set; }

        /// <summary>
        /// 折扣 (百分比)
        /// </summary>
        [JsonIgnore] public decimal DisCountRate { get; set; } = 100;

        /// <summary>
        /// 应付总额 (实收)
        /// </summary>
        [JsonIgnore] public decimal Total => RealMoney;

        /// <summary>
        /// 各支付方式的待付款 (按支付概览中的序号)
        /// </summary>
        [JsonIgnore] public object[] ChargePay { get; set; } = new object[20];

        /// <summary>
        /// 按充送规则计算
        /// </summary>
        public static TotalInfoModel FromRule(RcgGiveModel rule)
        {
            // A null rule leaves RealMoney and OffMoney at 0, so every derived total is 0.
            // DisCountRate stays 100, and ChargePay keeps its 20 empty slots.
            var total = new TotalInfoModel();
            if (rule != null)
            {
                // For example, payAmt 100 and giveAmt 20 give RealMoney 100 and OffMoney 120. The
                // sum is taken in double before the cast to decimal.
                total.RealMoney = (decimal)rule.payAmt;
                total.OffMoney = (decimal)(rule.payAmt + rule.giveAmt);
            }
            // The derived totals are copies, not computed properties, so ToMIs must run after
            // RealMoney and OffMoney are set, or the totals stay stale.
            total.ToMIs();
            return total;
        }

        /// <summary>
        /// 重算: 面值 = 受赠金额; 账户总额、已付与未付
        /// </summary>
        public void ToMIs()
        {
            // Any earlier FaceValue is overwritten. Whoever changes OffMoney or RealMoney must
            // call ToMIs again.
            FaceValue = OffMoney;
            totalAmount = (double)FaceValue;
            payAmount = (double)RealMoney;
            // With 120 received and 100 paid, noPayAmount is 20, which is the given amount.
            noPayAmount = totalAmount - payAmount;
        }
    }

    /// <summary>
    /// 会员项目使用次数
    /// </summary>
    public class VIPItemCountModel
    {
        /// <summary>
        /// 服务项目或产品或卡类型名称
        /// </summary>
        public string serverItemName { get; set; }

        /// <summary>
        /// 期初次数（卡为期初余额次数，服务项目产品项目为期初可做次数）
        /// </summary>
        public int totalNum { get; set; }

        /// <summary>
        /// 套餐名称
        /// </summary>
        public string pkgName { get; set; }
    }

    /// <summary>
    /// 会员卡赠送临时对象
    /// </summary>
    public class RcgGiveModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 充值规则ID
        /// </summary>
        public string typeId { get; set; }

        /// <summary>
        /// 充值
        /// </summary>
        public double payAmt { get; set; }

        /// <summary>
        /// 赠送金额
        /// </summary>
        public double giveAmt { get; set; }
        /// <summary>
        /// 是否自定义金额 ("1")
        /// </summary>
        public string IsSelfDefine { get; set; }

        /// <summary>
        /// 是否已授权 ("1"; 服务端未给出时为已授权)
        /// </summary>
        public string IsAuth { get; set; } = "1";

        /// <summary>
        /// 是否登记人脸 ("1")
        /// </summary>
        public string EnableFaceFlg { get; set; }

        /// <summary>
        /// 状态 (1 已选用)
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 额外赠送
        /// </summary>
        public decimal Extra { get; set; }

        /// <summary>
        /// The aliases write through to payAmt and giveAmt, so TotalMoney follows them.
        /// </summary>
        [JsonIgnore] public string RcgId => id;
        [JsonIgnore] public double PayMoney { get => payAmt; set => payAmt = value; }
        [JsonIgnore] public double GiveMoney { get => giveAmt; set => giveAmt = value; }
        /// <summary>
        /// Extra is not part of TotalMoney, and neither is it part of FromRule's totals.
        /// </summary>
        [JsonIgnore] public double TotalMoney => payAmt + giveAmt;
    }
}
