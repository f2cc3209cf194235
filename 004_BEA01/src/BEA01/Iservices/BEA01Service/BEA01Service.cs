using System.Collections.Generic;
using System.Windows;
using BCA01.Common;
using BCA01.Common.Helper;
using BCA01.Common.Util;
using BEA01.Common;
using BEA01.Common.Constant;
using BEA01.Common.Json;
using BEA01.Common.Util;
using BEA01.Dal.BEA01;
using BEA01.Dal.Models;
using BEA01.Dal.Models.BEA01;
using BEA01.Dao;
using BEA01.Dao.Bean;
using BEA01.Dto;
using BEA01.Dto.request;
using BEA01.HttpProcessor.BnService;
using BEA01.Iservices.JPushService;
using BEA01.Models;
using BEA01.Models.BillOperatorModel;
using BEA01.Models.DepositPay;
using BEA01.SocketService;
using BN.Services.BusinessServices;
using BN.Services.CloudApiCommon.Common;
using Common.Data;
using Dao.Dal.BN3.BEA01;
using MessageBoxDlgs;
using Models.BEA01.Ao;
using Newtonsoft.Json;
using DevicePrinterHelper = BEA01.Common.Helper.DevicePrinterHelper;

namespace BEA01.Iservices.BEA01Service
{
    public class BEA01Service : IBEA01Service
    {
		#region Member Variables
		#endregion

		#region Constructor

		public BEA01Service()
		{
		}

		#endregion

		#region Implement Methods

		#region Method
		
		//获取支付方式列表
		public List<Models.BillOperatorModel.PayMethodModel> GetPaymentMethods(object req)
		{
			return new Models.PayMethodModel().GetPaymentMethods();
		}

		//通过卡号或卡UID查询挂单信息
		public OrderInfo GetOrderListByCardNoOrUid(object req)
		{
			return new ConfirmOrderModel().GetOrderListByCardNoOrUid(req.@as<string>());
		}

		//提交订单
		public object SettleAccount(object req)
		{
			return new ConfirmOrderModel().SettleAccount(req);
		}

		//返回订单
		public string ConfirmOrder(ConfirmOrderReq req)
		{
			return new OrderManageModel().ConfirmOrder(req);
		}

		#region Member card

		/// <summary>
		/// 获取会员卡列表
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public VIPCardListRes GetVIPCardList(object req)
		{
			return new VipCardModel().VIPCardList(req);
		}

		/// <summary>
		/// 发送验证码
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public Models.VIPSmsModel SendSmsCardVcode(object req)
		{
			return new VipCardModel().SendSmsCardVcode(req);
		}

		/// <summary>
		/// 验证验证码是否匹配
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public bool CheckMemberCardVcode(object req)
		{
			return new VipCardModel().CheckMemberCardVcode(req);
		}
		
		/// <summary>
		/// 密码验证
		/// </summary>
		/// <param name="req"></param>
		public void CheckMemberCardPwd(object req)
		{
			new VipCardModel().CheckMemberCardPwd(req);
		}

		#endregion

		#region 优惠券

		public CoupListRes GetCoupList(object req=null)
		{
			return new CouponModel().GetCoupList();
		}

		public ECoupListRes GetECoupList(object req)
		{
			return new CouponModel().GetECoupList(req);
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
			return new JsOneServiceModel().GetStaffList(req.@as<StaffSearchReq>());
		}

		#endregion

		#region Deal

		public GroupCardsRes GetGroupRoomCard(object req)
		{
			return new DealModel().GetGroupRoomCard(req);
		}

		public DealStaffAndRoomRes GetOnServerListById(object req)
		{

			return new DealModel().GetOnServerListById(req);
		}

		public DealStaffAndRoomRes GetOnServerListByNew(object req)
		{
			return new DealModel().GetOnServerListByNew(req);
		}

		public void EndServer(object req)
		{
			new DealModel().EndServer(req);
		}

		public void PreSett(object req)
		{
			new DealModel().PreSett(req);
		}

		public void ChargeOrderBack(object req)
		{
			new DealModel().ChargeOrderBack(req);
		}

		public void LeaveRoom(object req)
		{
			new DealModel().LeaveRoom(req);
		}

		public void LeaveRoomNew(object req)
		{
			new DealModel().LeaveRoomNew(req);
		}

		public Models.BillOperatorModel.HandCardDetailModel GetHardInfo(object req)
		{
			return new DealModel().GetHardInfo(req);
		}

		public void TransferAct(object req)
		{
			new DealModel().TransferAct(req);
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
			return new InvoiceorderModel().GetPayOrderList(req);
		}

		/// <summary>
		/// 获取已结单订单详情
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public OrderDetailListRes GetOrderDetail(object req)
		{
			return new InvoiceorderModel().GetOrderDetail(req);
		}

		/// <summary>
		/// 重新打印订单
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public string ReprintOrder(object req)
		{
			return new InvoiceorderModel().ReprintOrder(req);
		}
		/// <summary>
		/// 作废
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public string CancelBill(object req)
		{
			return new InvoiceorderModel().CancelBill(req);
		}
		/// <summary>
		/// 已结单页面汇总信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public CashierReport GetPayInfoRecords(object req)
		{
			return new InvoiceorderModel().GetPayInfoRecords(req);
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
			return new InvoiceorderModel().GetOnlinePaymentList(req);
		}

		/// <summary>
		///获取异常支付退款
		/// </summary>
		/// <param name="req"></param>
		public void RefundOnlinePayment(object req)
		{
			new InvoiceorderModel().RefundOnlinePayment(req);
		}

		#endregion

		/// <summary>
		/// 获取赊账列表
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public GetCreditListRes GetCreditList(object req)
		{
			return new InvoiceorderModel().GetCreditList(req);
		}

		/// <summary>
		/// 获取转账记录列表
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public ReTransferRes GetTransOrderList(object req)
		{
			return new InvoiceorderModel().GetTransOrderList(req);
		}

		/// <summary>
		/// 取消挂单转账
		/// </summary>
		/// <param name="req"></param>
		public void CancelTransAct(object req)
		{
			new InvoiceorderModel().CancelTransAct(req);
		}

		/// <summary>
		/// 获取订单押金列表
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public List<DepositModel> GetOrderDepositList(object req)
		{
			return new DepositModel().GetOrderDepositList(req);
		}

		/// <summary>
		/// 获取订单菜单信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public MergeOrderRes GetMegeOrderList(object req)
		{
			return new MergeOrderModel().GetMegeOrderList(req);
		}

		/// <summary>
		/// 获取员工业绩信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public JsServiceItemRes GetStaffInfoByStaffNoOrStaffUid(object req)
		{
			return new JsOneServiceModel().GetStaffInfoByStaffNoOrStaffUid(req);
		}

		/// <summary>
		/// 换台
		/// </summary>
		/// <param name="req"></param>
		public void ChangeItem(object req)
		{
			new JsOneServiceModel().ChangeItem(req);
		}

		/// <summary>
		/// 赊账还款
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public string CreditRepayment(object req)
		{
			return new CreditRecordModel().CreditRepayment(req);
		}

		/// <summary>
		/// 获取套包票列表
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public List<TpDetailModel> GetPkgTktsList(object req)
		{
			return new PkgModel().GetPkgTktsList(req);
		}

		/// <summary>
		/// 重打二维码相关
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public List<QrCodeInfo> RePrintQrCode(object req)
		{
			return new PkgModel().RePrintQrCode(req);
		}

		/// <summary>
		/// 修改服务人员信息
		/// </summary>
		/// <param name="req"></param>
		public void EditAchiMan(object req)
		{
			new AchievementManageModel().EditAchiMan(req);
		}

		/// <summary>
		/// 退码功能
		/// </summary>
		/// <param name="req"></param>
		public void ClearHardOrderDeposit(object req)
		{
			new AchievementManageModel().ClearHardOrderDeposit(req);
		}

		#region 停车券相关

		/// <summary>
		/// 获取停车券信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public ParkingTicketRes GetParkingTicketMode(object req)
		{
			return new ParkingPlateModel().GetParkingTicketMode(req);
		}

		/// <summary>
		/// 注册停车券
		/// </summary>
		/// <param name="req"></param>
		public void SaveParkingTicketInfo(object req)
		{
			new ParkingPlateModel().SaveParkingTicketInfo(req);
		}

		#endregion

		/// <summary>
		/// 获取房台单信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public OrderInfo GetOrderListByRoom(object req)
		{
			return new QuickOrderBillModel().GetOrderListByRoom(req);
		}

		/// <summary>
		/// 获取房台订单
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public KfRoomDetailModel GetRoomDetail(object req)
		{
			return new KfRoomModel().GetRoomDetail(req);
		}

		/// <summary>
		/// 转台
		/// </summary>
		/// <param name="req"></param>
		public void TransferRoomAct(object req)
		{
			new KfRoomModel().TransferRoomAct(req);
		}

		/// <summary>
		/// 取消台转账
		/// </summary>
		/// <param name="req"></param>
		public void CancelTransRoomAct(object req)
		{
			new KfRoomModel().CancelTransRoomAct(req);
		}

		/// <summary>
		/// 获取订单信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public Models.ServiceEval.ServiceEvalModel GetNotAssessItemByHardCard(object req)
		{
			return new JsEvalModel().GetNotAssessItemByHardCard(req);
		}

		/// <summary>
		/// 评价技师
		/// </summary>
		/// <param name="req"></param>
		public void AssessStaffItemOrders(object req)
		{
			new JsEvalModel().AssessStaffItemOrders(req);
		}

		/// <summary>
		/// KFRoom 结算订单
		/// </summary>
		/// <param name="req"></param>
		public void KfRoomSettFee(object req)
		{
			new KfRoomModel().KfRoomSettFee(req);
		}

		/// <summary>
		/// 解除工牌关系
		/// </summary>
		/// <param name="req"></param>
		public void CancelServer(object req)
		{
			new DealModel().CancelServer(req);
		}

		/// <summary>
		/// 获取第三方支付密钥
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public string GetOnlinePayInfo(object req)
		{
			return new InvoiceorderModel().GetOnlinePayInfo(req);
		}

		/// <summary>
		/// 按顺序获取员工项目信息
		/// </summary>
		/// <param name="req"></param>
		/// <returns></returns>
		public JsCanDoRes GetStaffItemList(object req)
		{
			return new JsOneServiceModel().GetStaffItemList(req);
		}

		/// <summary>
		/// 转账
		/// </summary>
		/// <param name="req"></param>
		public void TransferDeposit(object req)
		{
			new InvoiceorderModel().TransferDeposit(req);
		}

		/// <summary>
		/// 房台转账
		/// </summary>
		/// <param name="req"></param>
		public void TransferRoomDeposit(object req)
		{
			new InvoiceorderModel().TransferRoomDeposit(req);
		}

		#endregion

		#endregion

	}
}
