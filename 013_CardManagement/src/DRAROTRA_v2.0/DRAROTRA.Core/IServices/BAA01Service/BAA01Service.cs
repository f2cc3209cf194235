using DRAROTRA.Dto;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DRAROTRA.Models;
using BN_Base.Model.ChgTpItem;

namespace DRAROTRA.IServices.BAA01Service
{
    public class BAA01Service : IBAA01Service
    {
        /// <summary>
        /// 根据分类查询下拉列表
        /// </summary>
        public SelectList GetSelectList()
        {
            return null;
        }

        /// <summary>
        /// 扫码
        /// </summary>
        public HandCardList GetHandCardList(Object req)
        {
            return null;
        }

        /// <summary>
        /// 手牌保存
        /// </summary>
        public HandCardDetailModel SaveHardCards(Object req)
        {
            return null;
        }

        /// <summary>
        /// 手牌批量执行
        /// </summary>
        public Boolean BatchHandCards(Object req)
        {
            return true;
        }

        /// <summary>
        /// 手牌：线上操作
        /// </summary>
        public OperatorData SetHandCardStatus(Object req)
        {
            return null;
        }

        /// <summary>
        /// 超时手卡
        /// </summary>
        public List<HandCardOverTimeModel> GetOvertimeHardCardList()
        {
            return null;
        }

        /// <summary>
        /// 溢出手卡
        /// </summary>
        public List<HandCardExcessModel> GetExcessHardCardList()
        {
            return null;
        }

        /// <summary>
        /// 手牌详情：卡号查询
        /// </summary>
        public HandCardDetailModel GetHardInfo(Object req)
        {
            return null;
        }

        /// <summary>
        /// 手牌详情
        /// </summary>
        public HandCardDetail GetHardDetail(Object req)
        {
            return null;
        }

        /// <summary>
        /// 手牌详情 : 查询商品
        /// </summary>
        public List<GoodsItemModel> GetItemList()
        {
            return null;
        }

        /// <summary>
        /// 手牌详情 : 免检卡
        /// </summary>
        public void FastEnter(Object req)
        {
        }

        /// <summary>
        /// 手牌详情 : 卡转卡
        /// </summary>
        public Boolean ChangeHardCard(Object req)
        {
            return true;
        }

        /// <summary>
        /// 手牌详情 : 限制说明
        /// </summary>
        public void SetLimitRemark(Object req)
        {
        }

        /// <summary>
        /// 取消扎推卡存款
        /// </summary>
        public QueryCardBill GetCardConsumeInfo(Object req)
        {
            return null;
        }

        /// <summary>
        /// 附加功能：应收合计
        /// </summary>
        public BN_Base.Dto.TodaySumRes GetTodaySum()
        {
            return null;
        }

        /// <summary>
        /// 所有组
        /// </summary>
        public List<GroupHandCardModel> GetHardCardGroupList(Object req)
        {
            return null;
        }

        /// <summary>
        /// 特殊卡种
        /// </summary>
        public List<SpecialCardTypeModel> GetSpecialTypeList(Object req)
        {
            return null;
        }

        /// <summary>
        /// 卡种
        /// </summary>
        public List<BN_Base.Model.TodaySum.HandCardTypeCountModel> GetHandCardTypeList()
        {
            return null;
        }

        /// <summary>
        /// 支付方式下拉
        /// </summary>
        public List<PayMethodModel> GetPaymentMethods(Object req)
        {
            return null;
        }

        /// <summary>
        /// 手牌保存
        /// </summary>
        public String SaveHardOrderDeposit(Object req)
        {
            return null;
        }

        /// <summary>
        /// 手牌保存 : 套票列表
        /// </summary>
        public List<TpDetailModel> GetPkgTktsList(Object req)
        {
            return null;
        }

        /// <summary>
        /// 手牌保存 : 套票开卡
        /// </summary>
        public TpCardModel OpenPkgCards(Object req)
        {
            return null;
        }

        /// <summary>
        /// 手牌保存 : 成人数
        /// </summary>
        public void EditAchiMan(Object req)
        {
        }
    }
}
