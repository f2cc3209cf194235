/*
 * Forwards the BAA01 module's hand-card operations to remote routes under "baa01/" through
 * NetUtil.httpRequest, always with HttpType.Post. Each method makes exactly one request and keeps
 * no state, so calls need no particular order. A request body is either the caller's object passed
 * through untouched, null for parameterless queries, or an anonymous object built from the
 * method's parameters. Results come back as the requested type. Only BatchHandCards inspects its
 * result, and four methods wrap the blocking call in Task.Run so they can hand back a Task.
 */
using DRAROTRA.Dto;
using System;
using System.Collections.Generic;
using DRAROTRA.Models;
using BN_Base.Model.ChgTpItem;
using BN_Base.Net;
using System.Threading.Tasks;

namespace DRAROTRA.IServices.BAA01Service
{
    public class BAA01Service : IBAA01Service
    {
        /// <summary>
        /// 根据分类查询下拉列表
        /// </summary>
        public SelectList GetSelectList()
        {
            // Parameterless queries send null as the body, so the route alone decides what data
            // comes back.
            return NetUtil.httpRequest<SelectList>("baa01/getselectlist", HttpType.Post, null);
        }

        /// <summary>
        /// 扫码
        /// </summary>
        public HandCardList GetHandCardList(Object req)
        {
            // req is passed through untyped, so the caller must build an object whose shape the
            // route expects; nothing here checks it.
            return NetUtil.httpRequest<HandCardList>("baa01/gethandcardlist", HttpType.Post, req);
        }

        /// <summary>
        /// 手牌保存
        /// </summary>
        public HandCardDetailModel SaveHardCards(Object req)
        {
            return NetUtil.httpRequest<HandCardDetailModel>("baa01/savehardcards", HttpType.Post, req);
        }

        /// <summary>
        /// 手牌批量执行
        /// </summary>
        public Boolean BatchHandCards(Object req)
        {
            // The route's answer is read into the BatchHandCard DTO rather than into a bare
            // Boolean, unlike ChangeHardCard.
            BatchHandCard res = NetUtil.httpRequest<BatchHandCard>("baa01/batchhandcards", HttpType.Post, req);
            // A null response counts as failure: false is returned instead of dereferencing res,
            // so a missing body and flg = false look the same to the caller.
            return res != null && res.flg;
        }

        /// <summary>
        /// 手牌：线上操作
        /// </summary>
        public OperatorData SetHandCardStatus(Object req)
        {
            return NetUtil.httpRequest<OperatorData>("baa01/sethandcardstatus", HttpType.Post, req);
        }

        /// <summary>
        /// 超时手卡
        /// </summary>
        public List<HandCardOverTimeModel> GetOvertimeHardCardList()
        {
            return NetUtil.httpRequest<List<HandCardOverTimeModel>>("baa01/getovertimehardcardlist", HttpType.Post, null);
        }

        /// <summary>
        /// 溢出手卡
        /// </summary>
        public List<HandCardExcessModel> GetExcessHardCardList()
        {
            return NetUtil.httpRequest<List<HandCardExcessModel>>("baa01/getexcesshardcardlist", HttpType.Post, null);
        }

        /// <summary>
        /// 手牌详情：卡号查询
        /// </summary>
        public HandCardDetailModel GetHardInfo(Object req)
        {
            return NetUtil.httpRequest<HandCardDetailModel>("baa01/gethardinfo", HttpType.Post, req);
        }

        /// <summary>
        /// 手牌详情
        /// </summary>
        public HandCardDetail GetHardDetail(Object req)
        {
            return NetUtil.httpRequest<HandCardDetail>("baa01/getharddetail", HttpType.Post, req);
        }

        /// <summary>
        /// 手牌详情 : 查询商品
        /// </summary>
        public List<GoodsItemModel> GetItemList()
        {
            return NetUtil.httpRequest<List<GoodsItemModel>>("baa01/getitemlist", HttpType.Post, null);
        }

        /// <summary>
        /// 手牌详情 : 免检卡
        /// </summary>
        public void FastEnter(Object req)
        {
            // Uses the non-generic overload, so nothing from the response reaches the caller; the
            // other void methods work the same way.
            NetUtil.httpRequest("baa01/fastenter", HttpType.Post, req);
        }

        /// <summary>
        /// 手牌详情 : 卡转卡
        /// </summary>
        public Boolean ChangeHardCard(Object req)
        {
            // The Boolean is requested directly from httpRequest, with no null check like the one
            // in BatchHandCards.
            return NetUtil.httpRequest<Boolean>("baa01/changehardcard", HttpType.Post, req);
        }

        /// <summary>
        /// 手牌详情 : 限制说明
        /// </summary>
        public void SetLimitRemark(Object req)
        {
            NetUtil.httpRequest("baa01/setlimitremark", HttpType.Post, req);
        }

        /// <summary>
        /// 取消扎推卡存款
        /// </summary>
        public QueryCardBill GetCardConsumeInfo(Object req)
        {
            return NetUtil.httpRequest<QueryCardBill>("baa01/getcardconsumeinfo", HttpType.Post, req);
        }

        /// <summary>
        /// 附加功能：应收合计
        /// </summary>
        public BN_Base.Dto.TodaySumRes GetTodaySum()
        {
            // TodaySumRes is named with its full BN_Base.Dto namespace because that namespace is
            // not imported above.
            return NetUtil.httpRequest<BN_Base.Dto.TodaySumRes>("baa01/gettodaysum", HttpType.Post, null);
        }

        /// <summary>
        /// 所有组
        /// </summary>
        public List<GroupHandCardModel> GetHardCardGroupList(Object req)
        {
            // The list comes straight from the response; this layer adds no sorting or filtering.
            return NetUtil.httpRequest<List<GroupHandCardModel>>("baa01/gethardcardgrouplist", HttpType.Post, req);
        }

        /// <summary>
        /// 特殊卡种
        /// </summary>
        public List<SpecialCardTypeModel> GetSpecialTypeList(Object req)
        {
            return NetUtil.httpRequest<List<SpecialCardTypeModel>>("baa01/getspecialtypelist", HttpType.Post, req);
        }

        /// <summary>
        /// 卡种
        /// </summary>
        public List<BN_Base.Model.TodaySum.HandCardTypeCountModel> GetHandCardTypeList()
        {
            return NetUtil.httpRequest<List<BN_Base.Model.TodaySum.HandCardTypeCountModel>>("baa01/gethandcardtypelist", HttpType.Post, null);
        }

        /// <summary>
        /// 支付方式下拉
        /// </summary>
        public List<PayMethodModel> GetPaymentMethods(Object req)
        {
            return NetUtil.httpRequest<List<PayMethodModel>>("baa01/getpaymentmethods", HttpType.Post, req);
        }

        /// <summary>
        /// 手牌保存
        /// </summary>
        public String SaveHardOrderDeposit(Object req)
        {
            // Shares its summary with SaveHardCards but posts to a different route and returns a
            // String rather than a HandCardDetailModel.
            return NetUtil.httpRequest<String>("baa01/savehardorderdeposit", HttpType.Post, req);
        }

        /// <summary>
        /// 手牌保存 : 套票列表
        /// </summary>
        public List<TpDetailModel> GetPkgTktsList(Object req)
        {
            return NetUtil.httpRequest<List<TpDetailModel>>("baa01/getpkgtktslist", HttpType.Post, req);
        }

        /// <summary>
        /// 手牌保存 : 套票开卡
        /// </summary>
        public TpCardModel OpenPkgCards(Object req)
        {
            return NetUtil.httpRequest<TpCardModel>("baa01/openpkgcards", HttpType.Post, req);
        }

        /// <summary>
        /// 手牌保存 : 成人数
        /// </summary>
        public void EditAchiMan(Object req)
        {
            NetUtil.httpRequest("baa01/editachiman", HttpType.Post, req);
        }

        /// <summary>
        /// 取消读卡 : 仅读
        /// </summary>
        public void CancelAsReadingReadOnlyMode(String cardId)
        {
            // The anonymous object takes its member name from the parameter, so renaming cardId
            // also renames the field sent in the body.
            NetUtil.httpRequest("baa01/cancelasreadingreadonlymode", HttpType.Post, new { cardId });
        }

        /// <summary>
        /// 取消读卡 : 全部
        /// </summary>
        public void CancelAsReadingAllMode(String cardId, String cardUid)
        {
            // Sends both identifiers, where the read-only variant sends only cardId.
            NetUtil.httpRequest("baa01/cancelasreadingallmode", HttpType.Post, new { cardId, cardUid });
        }

        /// <summary>
        /// 套票按钮
        /// </summary>
        public void TpButtonFunc()
        {
            NetUtil.httpRequest("baa01/tpbuttonfunc", HttpType.Post, null);
        }

        /// <summary>
        /// 手牌模块设定
        /// </summary>
        public BAA01Model GetBAA01Model()
        {
            return NetUtil.httpRequest<BAA01Model>("baa01/getbaa01model", HttpType.Post, null);
        }

        /// <summary>
        /// 时段内是否有营业日
        /// </summary>
        public Boolean JudgeIsDay(String beginTime, String endTime)
        {
            // beginTime and endTime are sent as the strings given; no format or ordering between
            // them is checked here.
            return NetUtil.httpRequest<Boolean>("baa01/judgeisday", HttpType.Post, new { beginTime, endTime });
        }

        /// <summary>
        /// 系统设定项
        /// </summary>
        public SysSetModel GetSysSetModel(SysSetModel req)
        {
            // The same model type serves both as the request and as the result.
            return NetUtil.httpRequest<SysSetModel>("baa01/getsyssetmodel", HttpType.Post, req);
        }

        /// <summary>
        /// 清除操作记录
        /// </summary>
        public void ClearControlRecord(String code)
        {
            // code is wrapped in an anonymous object so the body carries it as a named member, not
            // as a bare string.
            NetUtil.httpRequest("baa01/clearcontrolrecord", HttpType.Post, new { code });
        }

        /// <summary>
        /// 担保限制列表
        /// </summary>
        public Task<List<T>> KFGetListGuarantee<T>(Object req)
        {
            // Task.Run runs the blocking request on a thread-pool thread, so an exception from it
            // is raised when the caller awaits the task, not at the call. T is supplied by the
            // caller and fixes the element type of the returned list.
            return Task.Run(() => NetUtil.httpRequest<List<T>>("baa01/kfgetlistguarantee", HttpType.Post, req));
        }

        /// <summary>
        /// 预抵票
        /// </summary>
        public Boolean GetComeOutTicketByNo(Boolean isHand, String bookRoomNo)
        {
            // isHand goes into the body as a Boolean member alongside bookRoomNo.
            return NetUtil.httpRequest<Boolean>("baa01/getcomeoutticketbyno", HttpType.Post, new { isHand, bookRoomNo });
        }

        /// <summary>
        /// 营业日
        /// </summary>
        public String GetBusinessDate()
        {
            return NetUtil.httpRequest<String>("baa01/getbusinessdate", HttpType.Post, null);
        }

        /// <summary>
        /// 牌面信息
        /// </summary>
        public RespJson GetFaceDataInfo(Object req)
        {
            // RespJson is returned as is, leaving the caller to read its contents.
            return NetUtil.httpRequest<RespJson>("baa01/getfacedatainfo", HttpType.Post, req);
        }

        /// <summary>
        /// 房间的手牌
        /// </summary>
        public Task<RoomHandCardList> GetHandCardDetailByRoomId(Object req)
        {
            // Wrapped in Task.Run like KFGetListGuarantee, so the caller must await or otherwise
            // observe the task to get the result or any exception.
            return Task.Run(() => NetUtil.httpRequest<RoomHandCardList>("baa01/gethandcarddetailbyroomid", HttpType.Post, req));
        }

        /// <summary>
        /// 联房
        /// </summary>
        public Task<String> HndApiUpdateGroupRoomInfo(String roomNo1, String roomNo2, String groupName)
        {
            // roomNo1, roomNo2 and groupName become the member names of the body; the returned
            // string is whatever the route answers.
            return Task.Run(() => NetUtil.httpRequest<String>("baa01/hndapiupdategrouproominfo", HttpType.Post, new { roomNo1, roomNo2, groupName }));
        }

        /// <summary>
        /// 手牌对应的员工
        /// </summary>
        public Task<HandCardStaffModel> GetStaffByCardNo(String cardNo)
        {
            // Same Task.Run pattern; cardNo is sent as the only member of the body.
            return Task.Run(() => NetUtil.httpRequest<HandCardStaffModel>("baa01/getstaffbycardno", HttpType.Post, new { cardNo }));
        }
    }
}
