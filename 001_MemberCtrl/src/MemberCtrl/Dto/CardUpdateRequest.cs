using System.Collections.Generic;
using MemberCtrl.Models;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Dto
{
    /// <summary>
    /// 售卡/充值的请求
    /// </summary>
    public class CardUpdateRequest
    {
        /// <summary>
        /// 卡种
        /// </summary>
        public MemberTypeModel Pare { get; set; }

        /// <summary>
        /// 充送规则
        /// </summary>
        public RcgGiveModel Rcg { get; set; }

        public TotalInfoModel Info { get; set; }

        /// <summary>
        /// 各支付方式的金额
        /// </summary>
        public List<PayInfoModel> Pay { get; set; }

        /// <summary>
        /// 会员 (已有会员时有其卡)
        /// </summary>
        public MemberInfoModel First { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// 单次权限及其项目
        /// </summary>
        public MemberAuthViewModel Manual { get; set; }

        /// <summary>
        /// 天/次/时项目
        /// </summary>
        public List<MemberItemsViewModel> Amount { get; set; }

        /// <summary>
        /// 业绩员工 (工号, 逗号分隔)
        /// </summary>
        public string StaffPerformance { get; set; }
    }

    /// <summary>
    /// 按卡查到的会员
    /// </summary>
    public class HandleTypeInfo
    {
        public MemberInfoModel MemberInfo { get; set; }
    }
}
