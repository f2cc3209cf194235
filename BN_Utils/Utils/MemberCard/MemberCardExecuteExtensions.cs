using BN_Utils.Api.MemberCard;

namespace BN_Utils.Utils.MemberCard
{
    /// <summary>
    /// 读卡器的调用写法 => 执行体的方法
    /// </summary>
    public static class MemberCardExecuteExtensions
    {
        /// <summary>
        /// 读卡器交出读卡结果: 成功时交卡号, 失败时交 null
        /// </summary>
        public static void FillingData(this IMemberCardExecute dataExecute, MemberCardActionModel model)
        {
            dataExecute.MemberExecute(model != null && model.isSuccess ? model.CardNo : null);
        }
    }
}
