using System.Collections.Generic;
using System.Windows;
using BEA01.Dto;
using BEA01.Dto.request;
using BEA01.Models;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.DepositPay;
using Newtonsoft.Json;
using BN_Base.Net;

namespace BEA01.Iservices.BEA01Service
{
    /// <summary>
    /// Thin client for the bea01 routes. Every method posts req with HttpType.Post through
    /// NetUtil.httpRequest and hands back the result unchanged. Nothing here validates input,
    /// retries or caches, so timeouts, errors and null replies behave however NetUtil handles them.
    /// </summary>
    public class BEA01Service : IBEA01Service
    {
		#region Member Variables
		#endregion

		#region Constructor

		/// <summary>
		/// The service has no fields, so calls share no state through this object.
		/// </summary>
		public BEA01Service()
		{
		}

		#endregion

		#region Implement Methods

		#region Method
		
		//获取支付方式列表
		public List<Models.BillOperatorModel.PayMethodModel> GetPaymentMethods(object req)
		{
			// Route strings are matched on the server and must stay exactly as written, including
			// spelling. A changed route fails at run time, not at compile time.
			return NetUtil.httpRequest<List<Models.BillOperatorModel.PayMethodModel>>("bea01/getpaymentmethods", HttpType.Post, req);
		}

		//通过卡号或卡UID查询挂单信息
		public OrderInfo GetOrderListByCardNoOrUid(object req)
		{
			return NetUtil.httpRequest<OrderInfo>("bea01/getorderlistbycardnooruid", HttpType.Post, req);
		}

		//提交订单
		public object SettleAccount(object req)
		{
			// Uses the untyped overload, so the caller gets an object and must cast or inspect it;
			// its shape depends on the server reply.
			return NetUtil.httpRequest("bea01/settleaccount", HttpType.Post, req);
		}

		//返回订单
		public string ConfirmOrder(ConfirmOrderReq req)
		{
			// Unlike the other calls, this one takes the typed ConfirmOrderReq, so the request
			// shape is fixed at compile time. The reply is returned as a raw string.
			return NetUtil.httpRequest<string>("bea01/confirmorder", HttpType.Post, req);
		}

		#region Member card

		/// <summary>
		/// 获取会员卡列表
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public VIPCardListRes GetVIPCardList(object req)
		{
			return NetUtil.httpRequest<VIPCardListRes>("bea01/getvipcardlist", HttpType.Post, req);
		}

		/// <summary>
		/// 发送验证码
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public Models.VIPSmsModel SendSmsCardVcode(object req)
		{
			return NetUtil.httpRequest<Models.VIPSmsModel>("bea01/sendsmscardvcode", HttpType.Post, req);
		}

		/// <summary>
		/// 验证验证码是否匹配
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public bool CheckMemberCardVcode(object req)
		{
			// The bool is taken straight from the reply; this method adds no check of its own.
			return NetUtil.httpRequest<bool>("bea01/checkmembercardvcode", HttpType.Post, req);
		}
		
		/// <summary>
		/// 密码验证
		/// </summary>
		/// <param name="req"></param>
		public void CheckMemberCardPwd(object req)
		{
			// No value comes back, so a caller cannot read a pass or fail result from the return.
			// A rejection surfaces only as NetUtil reports it.
			NetUtil.httpRequest("bea01/checkmembercardpwd", HttpType.Post, req);
		}

		#endregion

		#region 优惠券

		/// <summary>
		/// req defaults to null so callers may omit it; the null is passed to NetUtil unchanged.
		/// </summary>
		public CoupListRes GetCoupList(object req=null)
		{
			return NetUtil.httpRequest<CoupListRes>("bea01/getcouplist", HttpType.Post, req);
		}

		public ECoupListRes GetECoupList(object req)
		{
			return NetUtil.httpRequest<ECoupListRes>("bea01/getecouplist", HttpType.Post, req);
		}

		#endregion

		#region Staff

		/// <summary>
		/// 查询员工
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public StaffSearchRes GetStaffList(object req)
		{
			return NetUtil.httpRequest<StaffSearchRes>("bea01/getstafflist", HttpType.Post, req);
		}

		#endregion

		#region Deal

		public GroupCardsRes GetGroupRoomCard(object req)
		{
			return NetUtil.httpRequest<GroupCardsRes>("bea01/getgrouproomcard", HttpType.Post, req);
		}

		public DealStaffAndRoomRes GetOnServerListById(object req)
		{

			return NetUtil.httpRequest<DealStaffAndRoomRes>("bea01/getonserverlistbyid", HttpType.Post, req);
		}

		/// <summary>
		/// GetOnServerListById and this method post to different routes but share the
		/// DealStaffAndRoomRes result type, so both replies must fit that shape.
		/// </summary>
		public DealStaffAndRoomRes GetOnServerListByNew(object req)
		{
			return NetUtil.httpRequest<DealStaffAndRoomRes>("bea01/getonserverlistbynew", HttpType.Post, req);
		}

		public void EndServer(object req)
		{
			NetUtil.httpRequest("bea01/endserver", HttpType.Post, req);
		}

		public void PreSett(object req)
		{
			NetUtil.httpRequest("bea01/presett", HttpType.Post, req);
		}

		public void ChargeOrderBack(object req)
		{
			NetUtil.httpRequest("bea01/chargeorderback", HttpType.Post, req);
		}

		public void LeaveRoom(object req)
		{
			NetUtil.httpRequest("bea01/leaveroom", HttpType.Post, req);
		}

		/// <summary>
		/// LeaveRoom and this method post to separate routes with the same request unchanged, so
		/// choosing one over the other only picks the server handler.
		/// </summary>
		public void LeaveRoomNew(object req)
		{
			NetUtil.httpRequest("bea01/leaveroomnew", HttpType.Post, req);
		}

		public Models.BillOperatorModel.HandCardDetailModel GetHardInfo(object req)
		{
			return NetUtil.httpRequest<Models.BillOperatorModel.HandCardDetailModel>("bea01/gethardinfo", HttpType.Post, req);
		}

		public void TransferAct(object req)
		{
			NetUtil.httpRequest("bea01/transferact", HttpType.Post, req);
		}

		#endregion

		#region 已结单

		/// <summary>
		/// 获取已结单信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public QueryBillListRes GetPayOrderList(object req)
		{
			return NetUtil.httpRequest<QueryBillListRes>("bea01/getpayorderlist", HttpType.Post, req);
		}

		/// <summary>
		/// 获取已结单订单详情
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public OrderDetailListRes GetOrderDetail(object req)
		{
			return NetUtil.httpRequest<OrderDetailListRes>("bea01/getorderdetail", HttpType.Post, req);
		}

		/// <summary>
		/// 重新打印订单
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public string ReprintOrder(object req)
		{
			return NetUtil.httpRequest<string>("bea01/reprintorder", HttpType.Post, req);
		}
		/// <summary>
		/// 作废
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public string CancelBill(object req)
		{
			return NetUtil.httpRequest<string>("bea01/cancelbill", HttpType.Post, req);
		}
		/// <summary>
		/// 已结单页面汇总信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public CashierReport GetPayInfoRecords(object req)
		{
			// The returned report's lists may be null. Read them through its RecentOrderDataModel
			// and CouponDetailDataModel views to get an empty list instead.
			return NetUtil.httpRequest<CashierReport>("bea01/getpayinforecords", HttpType.Post, req);
		}

		#endregion
		
		#region 在线支付相关

		/// <summary>
		/// 获取在线支付异常记录
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public ExcpetPayRes GetOnlinePaymentList(object req)
		{
			return NetUtil.httpRequest<ExcpetPayRes>("bea01/getonlinepaymentlist", HttpType.Post, req);
		}

		/// <summary>
		///获取异常支付退款
		/// </summary>
		/// <param name="req"></param>
		public void RefundOnlinePayment(object req)
		{
			// Returns nothing, so the caller gets no refund result back from this method.
			NetUtil.httpRequest("bea01/refundonlinepayment", HttpType.Post, req);
		}

		#endregion

		/// <summary>
		/// 获取赊账列表
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public GetCreditListRes GetCreditList(object req)
		{
			return NetUtil.httpRequest<GetCreditListRes>("bea01/getcreditlist", HttpType.Post, req);
		}

		/// <summary>
		/// 获取转账记录列表
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public ReTransferRes GetTransOrderList(object req)
		{
			return NetUtil.httpRequest<ReTransferRes>("bea01/gettransorderlist", HttpType.Post, req);
		}

		/// <summary>
		/// 取消挂单转账
		/// </summary>
		/// <param name="req"></param>
		public void CancelTransAct(object req)
		{
			NetUtil.httpRequest("bea01/canceltransact", HttpType.Post, req);
		}

		/// <summary>
		/// 获取订单押金列表
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public List<DepositModel> GetOrderDepositList(object req)
		{
			// List results are returned as NetUtil produces them; a null reply is not replaced
			// with an empty list here.
			return NetUtil.httpRequest<List<DepositModel>>("bea01/getorderdepositlist", HttpType.Post, req);
		}

		/// <summary>
		/// 获取订单菜单信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public MergeOrderRes GetMegeOrderList(object req)
		{
			return NetUtil.httpRequest<MergeOrderRes>("bea01/getmegeorderlist", HttpType.Post, req);
		}

		/// <summary>
		/// 获取员工业绩信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public JsServiceItemRes GetStaffInfoByStaffNoOrStaffUid(object req)
		{
			return NetUtil.httpRequest<JsServiceItemRes>("bea01/getstaffinfobystaffnoorstaffuid", HttpType.Post, req);
		}

		/// <summary>
		/// 换台
		/// </summary>
		/// <param name="req"></param>
		public void ChangeItem(object req)
		{
			NetUtil.httpRequest("bea01/changeitem", HttpType.Post, req);
		}

		/// <summary>
		/// 赊账还款
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public string CreditRepayment(object req)
		{
			return NetUtil.httpRequest<string>("bea01/creditrepayment", HttpType.Post, req);
		}

		/// <summary>
		/// 获取套包票列表
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public List<TpDetailModel> GetPkgTktsList(object req)
		{
			return NetUtil.httpRequest<List<TpDetailModel>>("bea01/getpkgtktslist", HttpType.Post, req);
		}

		/// <summary>
		/// 重打二维码相关
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public List<QrCodeInfo> RePrintQrCode(object req)
		{
			return NetUtil.httpRequest<List<QrCodeInfo>>("bea01/reprintqrcode", HttpType.Post, req);
		}

		/// <summary>
		/// 修改服务人员信息
		/// </summary>
		/// <param name="req"></param>
		public void EditAchiMan(object req)
		{
			NetUtil.httpRequest("bea01/editachiman", HttpType.Post, req);
		}

		/// <summary>
		/// 退码功能
		/// </summary>
		/// <param name="req"></param>
		public void ClearHardOrderDeposit(object req)
		{
			NetUtil.httpRequest("bea01/clearhardorderdeposit", HttpType.Post, req);
		}

		#region 停车券相关

		/// <summary>
		/// 获取停车券信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public ParkingTicketRes GetParkingTicketMode(object req)
		{
			return NetUtil.httpRequest<ParkingTicketRes>("bea01/getparkingticketmode", HttpType.Post, req);
		}

		/// <summary>
		/// 注册停车券
		/// </summary>
		/// <param name="req"></param>
		public void SaveParkingTicketInfo(object req)
		{
			NetUtil.httpRequest("bea01/saveparkingticketinfo", HttpType.Post, req);
		}

		#endregion

		/// <summary>
		/// 获取房台单信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public OrderInfo GetOrderListByRoom(object req)
		{
			return NetUtil.httpRequest<OrderInfo>("bea01/getorderlistbyroom", HttpType.Post, req);
		}

		/// <summary>
		/// 获取房台订单
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public KfRoomDetailModel GetRoomDetail(object req)
		{
			return NetUtil.httpRequest<KfRoomDetailModel>("bea01/getroomdetail", HttpType.Post, req);
		}

		/// <summary>
		/// 转台
		/// </summary>
		/// <param name="req"></param>
		public void TransferRoomAct(object req)
		{
			NetUtil.httpRequest("bea01/transferroomact", HttpType.Post, req);
		}

		/// <summary>
		/// 取消台转账
		/// </summary>
		/// <param name="req"></param>
		public void CancelTransRoomAct(object req)
		{
			NetUtil.httpRequest("bea01/canceltransroomact", HttpType.Post, req);
		}

		/// <summary>
		/// 获取订单信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public Models.ServiceEval.ServiceEvalModel GetNotAssessItemByHardCard(object req)
		{
			return NetUtil.httpRequest<Models.ServiceEval.ServiceEvalModel>("bea01/getnotassessitembyhardcard", HttpType.Post, req);
		}

		/// <summary>
		/// 评价技师
		/// </summary>
		/// <param name="req"></param>
		public void AssessStaffItemOrders(object req)
		{
			NetUtil.httpRequest("bea01/assessstaffitemorders", HttpType.Post, req);
		}

		/// <summary>
		/// KFRoom 结算订单
		/// </summary>
		/// <param name="req"></param>
		public void KfRoomSettFee(object req)
		{
			NetUtil.httpRequest("bea01/kfroomsettfee", HttpType.Post, req);
		}

		/// <summary>
		/// 解除工牌关系
		/// </summary>
		/// <param name="req"></param>
		public void CancelServer(object req)
		{
			NetUtil.httpRequest("bea01/cancelserver", HttpType.Post, req);
		}

		/// <summary>
		/// 获取第三方支付密钥
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public string GetOnlinePayInfo(object req)
		{
			// The string is passed back as received and is neither parsed nor stored here.
			return NetUtil.httpRequest<string>("bea01/getonlinepayinfo", HttpType.Post, req);
		}

		/// <summary>
		/// 按顺序获取员工项目信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public JsCanDoRes GetStaffItemList(object req)
		{
			return NetUtil.httpRequest<JsCanDoRes>("bea01/getstaffitemlist", HttpType.Post, req);
		}

		/// <summary>
		/// 转账
		/// </summary>
		/// <param name="req"></param>
		public void TransferDeposit(object req)
		{
			NetUtil.httpRequest("bea01/transferdeposit", HttpType.Post, req);
		}

		/// <summary>
		/// 房台转账
		/// </summary>
		/// <param name="req"></param>
		public void TransferRoomDeposit(object req)
		{
			NetUtil.httpRequest("bea01/transferroomdeposit", HttpType.Post, req);
		}

		#endregion

		#endregion


	    /// <summary>
	    /// 购物金交易 (SaleCredit) 结果中是否成功的键
	    /// </summary>
	    public const string Result_Is_OK = "isOk";
	}
}
