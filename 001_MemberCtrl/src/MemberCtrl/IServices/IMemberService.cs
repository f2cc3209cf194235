using BN_Base.Dto;
using MemberCtrl.Dto;
using MemberCtrl.Models;
using MemberCtrl.Models.Face;
using System.Collections.Generic;

namespace MemberCtrl.IServices
{
    public interface IMemberService
    {
        /// <summary>
        /// 会员卡信息查询
        /// </summary>
        MemberQueryRes GetMemberInfo(object req);

        /// <summary>
        /// 修改会员卡信息
        /// </summary>
        void EditMemberCardInfo(object req);

        /// <summary>
        /// 挂失
        /// </summary>
        void LostCard(object req);

        /// <summary>
        /// 取消挂失
        /// </summary>
        void CancelLostCard(object req);

        /// <summary>
        /// 获取会员类型列表
        /// </summary>
        MemberTypeList GetMemberTypeList(object req = null);

        /// <summary>
        /// 删除会员类型
        /// </summary>
        void DeleteMemberType(object req);

        /// <summary>
        /// 获取卡种信息
        /// </summary>
        CardTypeInfo GetCardTypeInfo(object req);

        /// <summary>
        /// 获取职员查询列表
        /// </summary>
        StaffSearchRes GetStaffList(object req);

        /// <summary>
        /// 获取会员有效支付方式
        /// </summary>
        List<PayMethodModel> GetPaymentMethods(object req);

        /// <summary>
        /// 卡销售
        /// </summary>
        PayInfoRes SaleCard(object req);

        /// <summary>
        /// 余额充值
        /// </summary>
        PayInfoRes RechargeCard(object req);

        /// <summary>
        /// 会员卡转卡
        /// </summary>
        void ChangeCard(object req);

        /// <summary>
        /// 获取会员卡详情
        /// </summary>
        MemberCardDetailRes GetMemberCardDetail(object req);

        /// <summary>
        /// 换卡的卡费
        /// </summary>
        object GetCardFee(object req);

        /// <summary>
        /// 收取换卡的卡费
        /// </summary>
        void PayCardFee(object req);

        /// <summary>
        /// 余额转换
        /// </summary>
        void TransferBalance(object req);

        /// <summary>
        /// 会员卡销售退款列表
        /// </summary>
        SaleListRes GetCardSaleList(object req);

        /// <summary>
        /// 获取卡销售退款详情
        /// </summary>
        string GetSellRechgDetail(object req);

        /// <summary>
        /// 会员卡余额退款
        /// </summary>
        void RefundMember(object req);

        /// <summary>
        /// 会员卡销售退款
        /// </summary>
        void BackMember(object req);

        /// <summary>
        /// 会员卡使用记录
        /// </summary>
        MemberUseRes GetMemberUseList(object req);

        /// <summary>
        /// 会员卡使用详情
        /// </summary>
        MemberUseDetailRes GetMemberUseDetail(object req);

        /// <summary>
        /// 获取充值金额
        /// </summary>
        object GetCustomizeAmount();

        /// <summary>
        /// 获取卡类型列表
        /// </summary>
        object GetCardTypeSelList();

        /// <summary>
        /// 打开注册摄像头
        /// </summary>
        FaceRegisterModel OpenMCFaceRegister(object req);

        /// <summary>
        /// 关闭注册摄像头
        /// </summary>
        void CloseMCFaceRegister(object req);

        /// <summary>
        /// 查询会员人脸注册情况
        /// </summary>
        MCFaceInfoModel QueryMCFaceRegister(object req);

        /// <summary>
        /// 打开验证
        /// </summary>
        void StartFaceAuth(object req);

        /// <summary>
        /// 查询验证结果
        /// </summary>
        MCFaceAuthModel QueryMCValidateResult(object req);

        /// <summary>
        /// 关闭验证
        /// </summary>
        void StopFaceAuth(object req);
    }
}
