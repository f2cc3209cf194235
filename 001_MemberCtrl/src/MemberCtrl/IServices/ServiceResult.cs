/*
 * Plain data carriers passed between the member service and the screens. They cover a generic
 * success-or-error wrapper, the number read from a card, a paged card-type query, a card-type
 * list, the member read from a card, a usage-record search and the outcome of one collection. None
 * has behaviour beyond property storage, except that ServiceResult exposes its error text a second
 * time under msg.
 */
using System;
using System.Collections.Generic;
using MemberCtrl.Dto;
using Newtonsoft.Json;

namespace MemberCtrl.IServices
{
    /// <summary>
    /// 一次服务调用的结果: 成功时为 Model, 失败时为 ErrorMsg
    /// </summary>
    public class ServiceResult<T>
    {
        public bool IsSuccess { get; set; }

        public string ErrorMsg { get; set; }

        public T Model { get; set; }

        /// <summary>
        /// Read-only alias of ErrorMsg with no storage of its own, so setting ErrorMsg is the only
        /// way to change it.
        /// </summary>
        public string msg => ErrorMsg;
    }

    /// <summary>
    /// 读到的卡的卡号
    /// </summary>
    public class CardNoResult
    {
        public bool IsSuccess { get; set; }

        public string no { get; set; }

        public string errorMsg { get; set; }

        public string msg { get; set; }
    }

    /// <summary>
    /// 卡种查询条件
    /// </summary>
    public class CardTypeReq
    {
        public bool IsQueryCount { get; set; }

        public int PageIdx { get; set; }

        public int PageSize { get; set; }

        public int State { get; set; }

        public string TypeId { get; set; }
    }

    /// <summary>
    /// 卡种列表
    /// </summary>
    public class CardTypeInfoList
    {
        /// <summary>
        /// Starts as an empty list, so callers can enumerate or add without a null check unless the
        /// setter assigns null.
        /// </summary>
        public List<CardTypeInfo> List { get; set; } = new List<CardTypeInfo>();
    }

    /// <summary>
    /// 读到的会员卡
    /// </summary>
    public class ReadCardMember
    {
        public string MemberCardUid { get; set; }

        public string MemberTypeId { get; set; }

        public string MemberType { get; set; }

        public string MemberNo { get; set; }

        public string Phone { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// 使用记录查询条件
    /// </summary>
    public class MemberUseSearchReq
    {
        /// <summary>
        /// In Newtonsoft.Json the JSON names differ from the property names: MemberNo travels as
        /// cardNo and MemberPhone as phone.
        /// </summary>
        [JsonProperty("cardNo")]
        public string MemberNo { get; set; }

        [JsonProperty("recordNo")]
        public string RecordNo { get; set; }

        [JsonProperty("memberName")]
        public string MemberName { get; set; }

        [JsonProperty("phone")]
        public string MemberPhone { get; set; }
    }

    /// <summary>
    /// 一次收款的结果: 失败时为 Err
    /// </summary>
    public class OpTxStatus
    {
        public Exception Err { get; set; }

        public string Tip { get; set; }
    }
}
