using System.Collections.Generic;
using BEA01.Dto;
using BEA01.Dto.request;
using BEA01.Models;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.DepositPay;
using BEA01.Models.ServiceEval;
using MessageBoxDlg;

namespace BEA01.Iservices
{
    /// <summary>
    /// Every request except ConfirmOrder is passed as dynamic, so the compiler never checks its
    /// shape. A field that a caller leaves out, or spells differently, only shows up when an
    /// implementation reads it at runtime, where C# raises a RuntimeBinderException. When changing
    /// what an implementation reads from req, find each caller and check which fields it actually
    /// sets. GetCoupList is the only member with an optional request, so implementations must
    /// handle a null req. C# takes an optional argument's default from the static type at the call
    /// site. A call through this interface therefore always passes null, whatever default an
    /// implementing class declares for that parameter. CheckMemberCardVcode returns a bool, but
    /// CheckMemberCardPwd and the other void members return nothing, so a caller gets no success or
    /// failure value from them. Several summaries pair a member with a code in brackets. Keep a
    /// code with its member when moving or renaming one.
    /// </summary>
    public interface IBEA01Service
    {
        /// <summary>
        /// 获取支付方式
        /// </summary>
        List<PayMethodModel> GetPaymentMethods(dynamic req);

        /// <summary>
        /// 获取账单（根据卡号）
        /// </summary>
        OrderInfo GetOrderListByCardNoOrUid(dynamic req);

        /// <summary>
        /// 账单结算
        /// </summary>
        dynamic SettleAccount(dynamic req);

        /// <summary>
        /// 确认开单
        /// </summary>
        string ConfirmOrder(ConfirmOrderReq req);

        /// <summary>
        /// 获取卡包列表
        /// </summary>
        VIPCardListRes GetVIPCardList(dynamic req);
        /// <summary>
        /// 发送会员卡短信验证码
        /// </summary>
        VIPSmsModel SendSmsCardVcode(dynamic req);

        /// <summary>
        /// 校验会员卡和验证码是否有效
        /// </summary>
        /// <returns>true 有效,  false  无效</returns>
        bool CheckMemberCardVcode(dynamic req);

        /// <summary>
        /// 校验会员卡是否有效
        /// </summary>
        void CheckMemberCardPwd(dynamic req);

        /// <summary>
        /// 获取优惠券列表
        /// </summary>
        CoupListRes GetCoupList(dynamic req = null);
        /// <summary>
        /// 获取电子序列卡信息
        /// </summary>
        ECoupListRes GetECoupList(dynamic req);
        /// <summary>
        /// 获取员工搜索列表
        /// </summary>
        StaffSearchRes GetStaffList(dynamic req);

        /// <summary>
        /// 获取对应的房间卡信息
        /// </summary>
        GroupCardsRes GetGroupRoomCard(dynamic req);


        /// <summary>
        /// 获取在钟列表（BAD02）
        /// </summary>
        DealStaffAndRoomRes GetOnServerListById(dynamic req);

        /// <summary>
        /// 获取在钟列表（BAD02）
        /// </summary>
        DealStaffAndRoomRes GetOnServerListByNew(dynamic req);

        /// <summary>
        /// 操作上钟下钟
        /// </summary>
        void EndServer(dynamic req);

        /// <summary>
        /// 服务预结（BACD0）
        /// </summary>
        void PreSett(dynamic req);

        /// <summary>
        /// 房钟离房（BAD16）
        /// </summary>
        void LeaveRoom(dynamic req);
        
        /// <summary>
        /// 退房充值（BACAC）
        /// </summary>
        void ChargeOrderBack(dynamic req);


        /// <summary>
        /// 根据硬卡获取开单信息(BAD1F)
        /// </summary>
        HandCardDetailModel GetHardInfo(dynamic req);

        /// <summary>
        /// 服务转账 (BA91F)
        /// </summary>
        void TransferAct(dynamic req);

        /// <summary>
        /// 查询账单清单 (BAFFD)
        /// </summary>
        QueryBillListRes GetPayOrderList(dynamic req);

        /// <summary>
        /// 获取订单详情（按付款单号） (BA30F)
        /// </summary>
        OrderDetailListRes GetOrderDetail(dynamic req);
        /// <summary>
        /// 重打付款小票 (BA609)
        /// </summary>
        string ReprintOrder(dynamic req);
        /// <summary>
        /// 作废付款 (BA609)
        /// </summary>
        string CancelBill(dynamic req);

        /// <summary>
        /// 结款查询 (BA707)
        /// </summary>
        CashierReport GetPayInfoRecords(dynamic req);

        /// <summary>
        /// 线上支付列表查询 (BAE0E)
        /// </summary>
        ExcpetPayRes GetOnlinePaymentList(dynamic req);

        /// <summary>
        /// 线上支付退款 (BAE25)
        /// </summary>
        void RefundOnlinePayment(dynamic req);

        /// <summary>
        /// 查询挂账列表 (BA22A)
        /// </summary>
        GetCreditListRes GetCreditList(dynamic req);

        /// <summary>
        /// 开单挂账还款(BA22C)
        /// </summary>
        string CreditRepayment(dynamic req);
        /// <summary>
        /// 服务转账查询（BA92E）
        /// </summary>
        ReTransferRes GetTransOrderList(dynamic req);

        /// <summary>
        /// 取消转账（BA917）
        /// </summary>
        void CancelTransAct(dynamic req);

        /// <summary>
        /// 获取该订单关联的储值卡列表（BA926）
        /// </summary>
        List<DepositModel> GetOrderDepositList(dynamic req);

        /// <summary>
        /// 附加开单（BA313）
        /// </summary>
        MergeOrderRes GetMegeOrderList(dynamic req);

        /// <summary>
        /// 根据员工编号或UID获取员工信息（BA913）
        /// </summary>
        JsServiceItemRes GetStaffInfoByStaffNoOrStaffUid(dynamic req);
        
        /// <summary>
        /// 修改项目（BA825）
        /// </summary>
        void ChangeItem(dynamic req);

        /// <summary>
        /// 房钟离房（BA925）
        /// </summary>
        void LeaveRoomNew(dynamic req);

        /// <summary>
        /// 挂账单查询（BA22D）
        /// </summary>
        List<TpDetailModel> GetPkgTktsList(dynamic req);
        /// <summary>
        /// 重打二维码（BA909）
        /// </summary>
        List<QrCodeInfo> RePrintQrCode(dynamic req);
        /// <summary>
        /// 修改成就人计价（BA81F）
        /// </summary>
        void EditAchiMan(dynamic req);

        /// <summary>
        /// 清理硬卡储值信息（BAD1B）
        /// </summary>
        void ClearHardOrderDeposit(dynamic req);
        /// <summary>
        /// 获取停车票票面（BA929）
        /// </summary>
        ParkingTicketRes GetParkingTicketMode(dynamic req);
        /// <summary>
        /// 保存停车信息（BA921）
        /// </summary>
        void SaveParkingTicketInfo(dynamic req);


        /// <summary>
        /// 根据房间获取开单信息(BAD11)
        /// </summary>
        OrderInfo GetOrderListByRoom(dynamic req);

        /// <summary>
        /// 获取房钟支付信息（BACEB）
        /// </summary>
        KfRoomDetailModel GetRoomDetail(dynamic req);
        /// <summary>
        /// 转账（BACF4）
        /// </summary>
        void TransferRoomAct(dynamic req);

        /// <summary>
        /// 房钟转账取消（BA9F5）
        /// </summary>
        void CancelTransRoomAct(dynamic req);
        /// <summary>
        /// 根据硬卡获取未考核项目（BAE21）
        /// </summary>
        ServiceEvalModel GetNotAssessItemByHardCard(dynamic req);

        /// <summary>
        /// 考核员工（BAE22）
        /// </summary>
        void AssessStaffItemOrders(dynamic req);
        /// <summary>
        /// 房钟支付（BAEEF）
        /// </summary>
        void KfRoomSettFee(dynamic req);
        /// <summary>
        /// 下钟操作
        /// </summary>
        void CancelServer(dynamic req);
        /// <summary>
        /// 获取二维码
        /// </summary>
        string GetOnlinePayInfo(dynamic req);
        
        /// <summary>
        /// 获取员工项目列表(BA827)
        /// </summary>
        JsCanDoRes GetStaffItemList(dynamic req);


        /// <summary>
        /// 储值转账（BA82E）
        /// </summary>
        void TransferDeposit(dynamic req);
        /// <summary>
        /// 房钟储值转账（BACBF）
        /// </summary>
        void TransferRoomDeposit(dynamic req);
    }
}
