/*
 * Wraps the member-card backend API with one method per operation. Each method posts its request
 * object to a relative endpoint through NetUtil.httpRequest with HttpType.Post. Methods with a
 * response model use the generic overload to get a typed result, and the rest either discard the
 * reply or return it as an untyped Object. A few methods instead turn the untyped reply back into
 * JSON text, parse it into a JObject and deserialize a single nested property. The class holds no
 * state, so its own code imposes no order on calls.
 */
using System;
using System.Collections.Generic;
using BN_Base.Dto;
using BN_Base.Net;
using MemberCtrl.Dto;
using MemberCtrl.Models;
using MemberCtrl.Models.Face;

namespace MemberCtrl.IServices.MemberService
{
    /// <summary>
    /// Each req is passed straight through without checks, so its fields must already match what
    /// the chosen endpoint expects.
    /// </summary>
    public class MemberService : IMemberService
    {
        /// <summary>
        /// 获取会员卡基本信息
        /// </summary>
        public MemberQueryRes GetMemberInfo(Object req)
        {
            // This posts to the same endpoint as GetMemberCardDetail and differs only in the model
            // the reply is deserialized into, so changing the path here affects both.
            return NetUtil.httpRequest<MemberQueryRes>("mc/getcardinfo", HttpType.Post, req);
        }

        /// <summary>
        /// 编辑会员信息
        /// </summary>
        public void EditMemberCardInfo(Object req)
        {
            // The reply is discarded, so callers get no result value from this method.
            NetUtil.httpRequest("mc/editcardinfo", HttpType.Post, req);
        }

        /// <summary>
        /// 会员卡挂失
        /// </summary>
        public void LostCard(Object req)
        {
            NetUtil.httpRequest("mc/lostcard", HttpType.Post, req);
        }

        /// <summary>
        /// 取消挂失
        /// </summary>
        public void CancelLostCard(Object req)
        {
            NetUtil.httpRequest("mc/cancellostcard", HttpType.Post, req);
        }

        /// <summary>
        /// 获取会员类型列表
        /// </summary>
        public MemberTypeList GetMemberTypeList(Object req = null)
        {
            // Called without an argument, this sends null as the request, as GetCustomizeAmount
            // and GetCardTypeSelList always do.
            return NetUtil.httpRequest<MemberTypeList>("giftqa/gettypelist", HttpType.Post, req);
        }

        /// <summary>
        /// 删除会员类型
        /// </summary>
        public void DeleteMemberType(Object req)
        {
            NetUtil.httpRequest("giftqa/deletetype", HttpType.Post, req);
        }

        /// <summary>
        /// 获取会员类型基本信息
        /// </summary>
        public CardTypeInfo GetCardTypeInfo(Object req)
        {
            return NetUtil.httpRequest<CardTypeInfo>("gift/getcardtypeinfo", HttpType.Post, req);
        }

        /// <summary>
        /// 员工查询
        /// </summary>
        public StaffSearchRes GetStaffList(Object req)
        {
            return NetUtil.httpRequest<StaffSearchRes>("miscqa/searchstaff", HttpType.Post, req);
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        public List<PayMethodModel> GetPaymentMethods(Object req)
        {
            // The payment methods sit under the "methodlist" key of the reply. The untyped reply
            // is therefore re-serialized, parsed, and only that array is mapped to PayMethodModel
            // items.
            Object obj = NetUtil.httpRequest("paymgr/getpaymethods", HttpType.Post, req);
            // JObject.Parse needs the serialized reply to be a JSON object at top level, and it
            // throws if the text is an array or a scalar.
            Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.Linq.JObject.Parse(JsonUtil.obj2Str(obj));
            // Indexing a JObject with a key it lacks yields null rather than throwing.
            Object arryObj = jobj["methodlist"];
            // In the second pass, the extracted token is turned into text again and deserialized
            // into the list type.
            return JsonUtil.str2Obj<List<PayMethodModel>>(JsonUtil.obj2Str(arryObj));
        }

        /// <summary>
        /// 售卡
        /// </summary>
        public PayInfoRes SaleCard(Object req)
        {
            return NetUtil.httpRequest<PayInfoRes>("cashier/sellcard", HttpType.Post, req);
        }

        /// <summary>
        /// 卡充值
        /// </summary>
        public PayInfoRes RechargeCard(Object req)
        {
            return NetUtil.httpRequest<PayInfoRes>("cashier/sellrechgcard", HttpType.Post, req);
        }

        /// <summary>
        /// 会员换卡
        /// </summary>
        public void ChangeCard(Object req)
        {
            NetUtil.httpRequest("mc/changecard", HttpType.Post, req);
        }

        /// <summary>
        /// 换卡的卡费
        /// </summary>
        public Object GetCardFee(Object req)
        {
            // The fee reply is returned untyped, so the caller decides how to read its fields
            // before calling PayCardFee.
            return NetUtil.httpRequest("mc/getcardfee", HttpType.Post, req);
        }

        /// <summary>
        /// 收取换卡的卡费
        /// </summary>
        public void PayCardFee(Object req)
        {
            NetUtil.httpRequest("mc/paycardfee", HttpType.Post, req);
        }

        /// <summary>
        /// 会员卡详情
        /// </summary>
        public MemberCardDetailRes GetMemberCardDetail(Object req)
        {
            return NetUtil.httpRequest<MemberCardDetailRes>("mc/getcardinfo", HttpType.Post, req);
        }

        /// <summary>
        /// 转移余额
        /// </summary>
        public void TransferBalance(Object req)
        {
            NetUtil.httpRequest("mc/transferbalance", HttpType.Post, req);
        }

        /// <summary>
        /// 会员销售清单
        /// </summary>
        public SaleListRes GetCardSaleList(Object req)
        {
            return NetUtil.httpRequest<SaleListRes>("mc/getcardsalelist", HttpType.Post, req);
        }

        /// <summary>
        /// 会员卡销售详情
        /// </summary>
        public String GetSellRechgDetail(Object req)
        {
            Object obj = NetUtil.httpRequest("mc/getsellrechgdetail", HttpType.Post, req);
            Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.Linq.JObject.Parse(JsonUtil.obj2Str(obj));
            // The "orderdetail" part is returned as JSON text rather than a model, which leaves
            // its parsing to the caller.
            Object arryObj = jobj["orderdetail"];
            return JsonUtil.obj2Str(arryObj);
        }

        /// <summary>
        /// 会员卡退卡
        /// </summary>
        public void RefundMember(Object req)
        {
            NetUtil.httpRequest("mc/refund", HttpType.Post, req);
        }

        /// <summary>
        /// 会员退个金
        /// </summary>
        public void BackMember(Object req)
        {
            NetUtil.httpRequest("cashier/memberrfd", HttpType.Post, req);
        }

        /// <summary>
        /// 会员卡使用记录
        /// </summary>
        public MemberUseRes GetMemberUseList(Object req)
        {
            return NetUtil.httpRequest<MemberUseRes>("mc/getcardcontillist", HttpType.Post, req);
        }

        /// <summary>
        /// 会员卡使用记录详情
        /// </summary>
        public MemberUseDetailRes GetMemberUseDetail(Object req)
        {
            return NetUtil.httpRequest<MemberUseDetailRes>("mc/getcardcontillistdetail", HttpType.Post, req);
        }

        /// <summary>
        /// 获取个性化金额
        /// </summary>
        public Object GetCustomizeAmount()
        {
            return NetUtil.httpRequest("mc/getcustomizeamount", HttpType.Post, null);
        }

        /// <summary>
        /// 获取卡类型列表
        /// </summary>
        public Object GetCardTypeSelList()
        {
            return NetUtil.httpRequest("mc/getcardtypesellist", HttpType.Post, null);
        }

        /// <summary>
        /// 开始会员人脸注册
        /// </summary>
        public FaceRegisterModel OpenMCFaceRegister(Object req)
        {
            // This starts a face-registration task. QueryMCFaceRegister reads the outcome and
            // CloseMCFaceRegister ends the task, each identified by whatever req carries.
            return NetUtil.httpRequest<FaceRegisterModel>("mc/faceregstaskcreate", HttpType.Post, req);
        }

        /// <summary>
        /// 关闭会员卡人脸注册
        /// </summary>
        public void CloseMCFaceRegister(Object req)
        {
            NetUtil.httpRequest("mc/faceregstaskclose", HttpType.Post, req);
        }

        /// <summary>
        /// 查询会员卡人脸注册结果
        /// </summary>
        public MCFaceInfoModel QueryMCFaceRegister(Object req)
        {
            Object obj = NetUtil.httpRequest("mc/faceregstresultquery", HttpType.Post, req);
            Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.Linq.JObject.Parse(JsonUtil.obj2Str(obj));
            // Only the "faceimginfo" node is mapped to MCFaceInfoModel, and every other field of
            // the reply is dropped.
            return JsonUtil.str2Obj<MCFaceInfoModel>(JsonUtil.obj2Str(jobj["faceimginfo"]));
        }

        /// <summary>
        /// 开始会员人脸识别
        /// </summary>
        public void StartFaceAuth(Object req)
        {
            // This creates a recognition task and discards the reply. The outcome comes separately
            // from QueryMCValidateResult, and StopFaceAuth closes the task.
            NetUtil.httpRequest("mc/faceacntchktaskcreate", HttpType.Post, req);
        }

        /// <summary>
        /// 查询会员识别结果
        /// </summary>
        public MCFaceAuthModel QueryMCValidateResult(Object req)
        {
            Object obj = NetUtil.httpRequest("mc/faceacntchkresultquery", HttpType.Post, req);
            Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.Linq.JObject.Parse(JsonUtil.obj2Str(obj));
            // The recognised card is read from the "membercardinfo" node of the reply, using the
            // same parse-and-extract steps as QueryMCFaceRegister.
            return JsonUtil.str2Obj<MCFaceAuthModel>(JsonUtil.obj2Str(jobj["membercardinfo"]));
        }

        /// <summary>
        /// 关闭会员人脸识别
        /// </summary>
        public void StopFaceAuth(Object req)
        {
            NetUtil.httpRequest("mc/faceacntchktaskclose", HttpType.Post, req);
        }
    }
}
