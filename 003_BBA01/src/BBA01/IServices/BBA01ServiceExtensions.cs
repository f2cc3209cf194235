/*
 * Extension methods that adapt IBBA01Service to the call shapes the room screens use. Most forward
 * to one or two service methods, build the request as an anonymous object or a dictionary, and
 * turn a null list into an empty one. Some catch exceptions and turn them into a failed result
 * (ResponseResult through Reply, ServiceReply through Call, RespJson in the detail query), while
 * others let exceptions reach the caller. Several guest-registration helpers return fixed results
 * without calling the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BBA01.Models;
using DRAROTRA.Models;
using BBA01.ViewModels.KfMode;
using DRAROTRA.ViewModels.Deposit;
using Newtonsoft.Json;

namespace BBA01.IServices
{
    /// <summary>
    /// 房态界面对 IBBA01Service 的其他调用写法 => 接口方法
    /// </summary>
    public static class BBA01ServiceExtensions
    {
        /// <summary>
        /// 楼层列表 (GetRoomFloorSum)
        /// </summary>
        public static List<RoomFloorModel> GetRoomFloor(this IBBA01Service service)
        {
            // A null response or a null floor list both give an empty list, so callers can iterate
            // without checks.
            return service.GetRoomFloorSum()?.floorList ?? new List<RoomFloorModel>();
        }

        /// <summary>
        /// 房型列表 (GetRoomTypeSum)
        /// </summary>
        public static List<RoomTypeModel> GetRoomType(this IBBA01Service service)
        {
            return service.GetRoomTypeSum()?.roomTypeList ?? new List<RoomTypeModel>();
        }

        /// <summary>
        /// 支付方式按钮 (GetPaymentMethods)
        /// </summary>
        public static List<PaymethodViewModel> GetPaymethodAll(this IBBA01Service service, object req)
        {
            // Each payment method is wrapped in a new view model; a null response gives an empty
            // list.
            return (service.GetPaymentMethods(req) ?? new List<DRAROTRA.Models.PayMethodModel>())
                .Select(m => new PaymethodViewModel { PaymethodModel = m }).ToList();
        }

        /// <summary>
        /// 房间的呼叫列表 (GetRoomCallingList)
        /// </summary>
        public static ResponseResult GetRoomCallingDetail(this IBBA01Service service, object req)
        {
            // On success Data is the list, with null replaced by an empty list, so Data is never
            // null; on failure Success is false and Message holds the exception text.
            return Reply(() => service.GetRoomCallingList(req) ?? new List<RoomCallingInfoModel>());
        }

        /// <summary>
        /// 处理一条呼叫 (CallStaffService); 成功时 Data 为界面认的更新成功文字
        /// </summary>
        public static ResponseResult DealRoomCalling(this IBBA01Service service, object req)
        {
            return Reply(() =>
            {
                // Success means only that CallStaffService did not throw; nothing it returns is
                // used.
                service.CallStaffService(req);
                return "房间CallingInfo成功更新";
            });
        }

        /// <summary>
        /// 房间已点的订单 (GetRoomConsList), 结果交给回调
        /// </summary>
        public static void GetRoomConsList(this IBBA01Service service, string roomId, string roomUid, Action<ServiceReply<List<QueryRoomOrderModel>>> callback)
        {
            // The callback runs at once on the caller's thread, with Code 1 and the list, or with
            // Code 0 and the error message.
            callback(Call(() => service.GetRoomConsList(new { roomId = roomId, roomUid = roomUid }) ?? new List<QueryRoomOrderModel>()));
        }

        /// <summary>
        /// 调整排队顺序 (ChgPushMan): type 0 向前, 1 向后
        /// </summary>
        public static void ChangeRoomPushNo(this IBBA01Service service, object req, string type, Action<ServiceReply<object>> callback)
        {
            callback(Call<object>(() =>
            {
                // The order is nested under "order" next to the direction; the reply's Data is
                // always null and its message on success is "调整成功".
                service.ChgPushMan(new { order = req, type = type });
                return null;
            }, "调整成功"));
        }

        /// <summary>
        /// 房间详情界面的数据 (GetRoomDetail + GetRoomFee): roomDetail, roomFee, cardList
        /// </summary>
        public static RespJson QueryRoomDetailData(this IBBA01Service service, string model)
        {
            try
            {
                // The JSON text becomes one dictionary used as the request for both the detail
                // call and the fee call; malformed JSON lands in the catch and gives code 9999.
                var req = JsonConvert.DeserializeObject<Dictionary<string, object>>(model);
                // A missing detail or missing fees are replaced by empty objects, so the response
                // always holds all three entries.
                RoomDetailModel detail = service.GetRoomDetail(req) ?? new RoomDetailModel();
                List<RoomFeeModel> fees = service.GetRoomFee(req) ?? new List<RoomFeeModel>();
                // Each card becomes a row with a description and two card faces. Null parts print
                // as empty text: cardno "101", name "VIP" and staffNo null give "101 VIP ",
                // trimmed to "101 VIP", while a null name in the middle leaves "101  7" with a
                // double space.
                var cards = (detail.cardlist ?? new List<CardInfo>()).Select(c => new Dictionary<string, object>
                {
                    { SummaryViewConstant.DESC, $"{c.cardno} {c.name} {c.staffNo}".Trim() },
                    { SummaryViewConstant.CARDFACE, new CardFace { CardNo = c.cardno, Title = c.name, Content = c.itemName } },
                    { SummaryViewConstant.CARDBACK, new CardFace { CardNo = c.cardno, Title = c.staffNo, Content = c.startTime } }
                }).ToList();
                return new RespJson
                {
                    code = BusiCodeEnum.Success,
                    data = new Dictionary<string, object> { { "roomDetail", detail }, { "roomFee", fees }, { "cardList", cards } }
                };
            }
            catch (Exception ex)
            {
                // Any failure, parsing included, is reported as code "9999" with the exception
                // message instead of being thrown.
                return new RespJson { code = "9999", message = ex.Message };
            }
        }

        /// <summary>
        /// 房间详情的功能按钮 (按房态)
        /// </summary>
        public static RespJson QueryFuncButtons(this IBBA01Service service, string model)
        {
            // There is no try/catch here, so bad JSON throws to the caller; a missing status key
            // leaves status null, and null is passed to FuncButtons.
            var req = JsonConvert.DeserializeObject<Dictionary<string, object>>(model);
            req.TryGetValue(ParamKeyEnum.RoomStatus.ToString(), out object status);
            return new RespJson { code = BusiCodeEnum.Success, data = ViewModels.RoomDetial1.RoomTimeRule.FuncButtons(status?.ToString()) };
        }

        /// <summary>
        /// 换房: 客户查询 (GetMemberList)
        /// </summary>
        public static List<KfMemberModel> KfGetMemberList_BBA01(this IBBA01Service service, string key)
        {
            return service.GetMemberList(new { key = key }) ?? new List<KfMemberModel>();
        }

        /// <summary>
        /// 换房: 房价方案 (KfGetCustPlanList)
        /// </summary>
        public static List<KfPlanViewModel> GetRoomPlan_BBA01(this IBBA01Service service, string roomTypeNo)
        {
            // Each plan is wrapped in a view model that copies PlanNo and PlanName alongside the
            // model itself.
            return (service.KfGetCustPlanList(new { roomTypeNo = roomTypeNo }) ?? new List<KfRoomPlanModel>())
                .Select(p => new KfPlanViewModel { planModel = p, PlanNo = p.PlanNo, PlanName = p.PlanName }).ToList();
        }

        /// <summary>
        /// 换房: 来店方式 (GetKfCustSrcList)
        /// </summary>
        public static List<KfComeTypeModel> GetListComeType_BBA01(this IBBA01Service service)
        {
            return service.GetKfCustSrcList() ?? new List<KfComeTypeModel>();
        }

        /// <summary>
        /// 换房: 信用凭证 (KfGetCreditList)
        /// </summary>
        public static List<KfCreditModel> KfGetCreditList_BBA01(this IBBA01Service service)
        {
            // The request is null; a null reply gives an empty list, as for the agency and reason
            // lists below.
            return service.KfGetCreditList(null) ?? new List<KfCreditModel>();
        }

        /// <summary>
        /// 换房: 协议单位 (KfGetAngencyList)
        /// </summary>
        public static List<KfAgencyModel> GetAgencyList_BBA01(this IBBA01Service service)
        {
            return service.KfGetAngencyList(null) ?? new List<KfAgencyModel>();
        }

        /// <summary>
        /// 换房: 换房原因 (KfGetChgReason)
        /// </summary>
        public static List<KfChgReasonModel> GetChgReasonList_BBA01(this IBBA01Service service)
        {
            return service.KfGetChgReason(null) ?? new List<KfChgReasonModel>();
        }

        /// <summary>
        /// 换房: 担保类型 (手牌模块的 KFGetListGuarantee)
        /// </summary>
        public static List<SysCodeModel> GetListGuarantee_BBA01(this IBBA01Service service)
        {
            // The guarantee list comes from a new BAA01Service instance, not from this service; a
            // null Result becomes an empty list.
            return new DRAROTRA.IServices.BAA01Service.BAA01Service().KFGetListGuarantee<SysCodeModel>(null).Result ?? new List<SysCodeModel>();
        }

        /// <summary>
        /// 换房提交 (KfChgRoom); 成功返回 1
        /// </summary>
        public static int SingleAssignChange_BBA01(this IBBA01Service service, KfChgRoomSubmitModel model)
        {
            // The return value is 1 whenever KfChgRoom returns; a failure reaches the caller only
            // as an exception.
            service.KfChgRoom(model);
            return 1;
        }

        /// <summary>
        /// 退房 / 退押金后: 停用该房间的门卡 (UpdateRoomLock)
        /// </summary>
        public static void SendDisableCardNotify(this IBBA01Service service, object card, BN_Base.ViewModels.BaseViewModel vm)
        {
            // The room is taken from whichever of the two view model types vm is; for any other
            // type room is null, and the request carries a null uid and room number.
            KfDRoomModel room = (vm as KfCreditViewModel)?.model ?? (vm as KfDetailInfoViewModel)?.model;
            try
            {
                // The card number is sent only when card is a KfEnterInfo; otherwise it is null.
                service.UpdateRoomLock(new { roomUid = room?.RoomUid, roomNo = room?.RoomNo, card = (card as KfEnterInfo)?.cardno, disable = 1 });
            }
            catch (Exception ex)
            {
                // A failure is logged and not rethrown, so the caller carries on.
                BN_Utils.LogHelper.Instance.Error("停用门卡失败", ex);
            }
        }

        /// <summary>
        /// 房卡写好后登记 (SetRoomCard)
        /// </summary>
        public static void SetRfid(this IBBA01Service service, KfMakeRfid rfid, string orderId, bool isAppend)
        {
            // rfid is read without a null check, so it must not be null; its AlixType is sent as
            // type and RfidNo as rfid.
            service.SetRoomCard(new { roomId = rfid.RoomId, endTime = rfid.EndTime, type = rfid.AlixType, rfid = rfid.RfidNo, orderId = orderId, isAppend = isAppend });
        }

        /// <summary>
        /// 住客登记: 国籍 (KfGetCountryList)
        /// </summary>
        public static List<KfCountryModel> GetCountr(this IBBA01Service service, KfCountryModel req)
        {
            // req is ignored and the full country list is returned, as it is for nations below.
            return service.KfGetCountryList() ?? new List<KfCountryModel>();
        }

        /// <summary>
        /// 住客登记: 民族 (KfGetNationList)
        /// </summary>
        public static List<KfNationModel> NationSelect(this IBBA01Service service, KfNationModel req)
        {
            return service.KfGetNationList() ?? new List<KfNationModel>();
        }

        /// <summary>
        /// 住客登记: 省 / 市 / 区 (KfGetAreaList, 按上级地区)
        /// </summary>
        public static List<KfAreaModel> getPronvinceList(this IBBA01Service service, KfAreaModel req)
        {
            // Levels 1, 2 and 3 are used for province, city and district; each asks for the
            // children of req.areacode.
            return Areas(service, req, 1);
        }

        public static List<KfAreaModel> getCityList(this IBBA01Service service, KfAreaModel req)
        {
            return Areas(service, req, 2);
        }

        public static List<KfAreaModel> getDistrctList(this IBBA01Service service, KfAreaModel req)
        {
            return Areas(service, req, 3);
        }

        private static List<KfAreaModel> Areas(IBBA01Service service, KfAreaModel req, int level)
        {
            // req must not be null, since its areacode is read directly.
            return service.KfGetAreaList(new { parentId = req.areacode, level = level }) ?? new List<KfAreaModel>();
        }

        /// <summary>
        /// 住客登记: 提交前的准备 (无需服务端)
        /// </summary>
        public static ResultModel ParamEdit(this IBBA01Service service, Dictionary<string, object> req)
        {
            // Always reports success and ignores req.
            return new ResultModel { Success = true };
        }

        /// <summary>
        /// 住客登记: 提交的结果 (错误信息, 成功为空)
        /// </summary>
        public static ResultModel ParamResult(this IBBA01Service service, string result)
        {
            // A null or empty message means success; any error text gives Success false and
            // carries that text as the message.
            return new ResultModel { Success = string.IsNullOrEmpty(result), Message = result };
        }

        /// <summary>
        /// 住客登记: 提交的进度 (直接提交, 无中间进度)
        /// </summary>
        public static KfProcessModel StartKfOverTime(this IBBA01Service service)
        {
            // This and the next three progress helpers each return a fresh default model without
            // contacting the service.
            return new KfProcessModel();
        }

        public static KfProcessModel StartDSMidCom(this IBBA01Service service)
        {
            return new KfProcessModel();
        }

        public static KfProcessModel GetKfOverTimeProcess(this IBBA01Service service)
        {
            return new KfProcessModel();
        }

        public static KfProcessModel GetDSMidComProcess(this IBBA01Service service)
        {
            return new KfProcessModel();
        }

        /// <summary>
        /// 选房: 该房型的房间 (GetRoomList)
        /// </summary>
        public static System.Threading.Tasks.Task<List<RoomModel>> SelecGrounpByRoomType(this IBBA01Service service, string roomType)
        {
            // The query runs on a thread-pool thread with empty status and floor strings and the
            // given room type, which is passed through even when it is empty.
            return System.Threading.Tasks.Task.Run(() => service.GetRoomList(new { status = "", floor = "", type = roomType }) ?? new List<RoomModel>());
        }

        /// <summary>
        /// 选房: 全部可开的房间 (GetRoomList)
        /// </summary>
        public static System.Threading.Tasks.Task<List<RoomModel>> GetCurOpenRoomSource(this IBBA01Service service)
        {
            // Same room query, with an empty room type string.
            return service.SelecGrounpByRoomType("");
        }

        /// <summary>
        /// 修改房间备注 (SetRemark)
        /// </summary>
        public static void UpdateRoomRemarkAsync(this IBBA01Service service, string roomId, string remark)
        {
            // Runs synchronously and returns nothing to await; roomId and remark are sent as
            // dictionary keys.
            service.SetRemark(new Dictionary<string, object> { { "roomId", roomId }, { "remark", remark } });
        }

        /// <summary>
        /// Runs the call and reports its value as Data with Success true, or Success false with the
        /// exception message; nothing is rethrown.
        /// </summary>
        private static ResponseResult Reply(Func<object> call)
        {
            try
            {
                return new ResponseResult { Success = true, Data = call() };
            }
            catch (Exception ex)
            {
                return new ResponseResult { Success = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Typed counterpart of Reply: Code 1 with okMsg and the value, or Code 0 with the
        /// exception message and Data left at its default.
        /// </summary>
        private static ServiceReply<T> Call<T>(Func<T> call, string okMsg = "")
        {
            try
            {
                return new ServiceReply<T> { Code = 1, Msg = okMsg, Data = call() };
            }
            catch (Exception ex)
            {
                return new ServiceReply<T> { Code = 0, Msg = ex.Message };
            }
        }
    }
}
