/*
 * Builds the collections that the recharge screens bind to: card types, payment methods with cash
 * first, and the recharge bonus rules of every card type. Everything comes from the member service
 * on each property read, and nothing is cached. Reading MemberRcgGive costs one type-list call
 * plus one call per card type. Load turns a BnException into a logged null, which every caller
 * replaces with an empty list, so a service failure shows as empty data rather than an exception.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using BN_Base.Comm;
using BN_Utils;
using MemberCtrl.IServices;
using MemberCtrl.Models;
using MemberCtrl.ViewModels;

namespace MemberCtrl.Utils
{
    /// <summary>
    /// 充值用的卡种、支付方式和充送规则 (会员服务)
    /// </summary>
    public static class GlobalData
    {
        /// <summary>
        /// 现金 (支付概览的第一项)
        /// </summary>
        public const string CASH = "现金";
        /// <summary>
        /// The payType that identifies cash, used to pull cash out of the method list and place it
        /// first.
        /// </summary>
        public const string CASH_TYPE = "1";

        public static IMemberService Service { get; set; } = new IServices.MemberService.MemberService();

        /// <summary>
        /// 充值须选营业员: 配置 IsOpenStaff 为 "1"
        /// </summary>
        public static string IsOpenStaff => ConfigurationManager.AppSettings["IsOpenStaff"] ?? "0";

        /// <summary>
        /// 人脸组
        /// </summary>
        public static List<FaceGroup> FaceGroupList { get; set; } = new List<FaceGroup>();

        /// <summary>
        /// 卡种 (GetMemberTypeList); 没有卡种时为一项 "请选择卡种"
        /// </summary>
        public static ObservableCollection<MemberCardInfoViewModel> MemberCardType
        {
            get
            {
                // Each type becomes a card model whose typeId and cardType both hold the type id,
                // and whose cardName is the type name.
                var types = new ObservableCollection<MemberCardInfoViewModel>(MemberTypes()
                    .Select(t => new MemberCardInfoViewModel(new MemberCardModel { typeId = t.typeId, cardType = t.typeId, cardName = t.typeName })));
                if (types.Count == 0)
                {
                    // A placeholder without a type id keeps the selector non-empty when the
                    // service returned no types or failed.
                    types.Add(new MemberCardInfoViewModel(new MemberCardModel { cardName = "请选择卡种" }));
                }
                return types;
            }
        }

        /// <summary>
        /// 会员的支付方式 (GetPaymentMethods), 现金在前
        /// </summary>
        public static ObservableCollection<PayMethodModel> MemberPayMethod
        {
            get
            {
                List<PayMethodModel> methods = Load(() => Service.GetPaymentMethods(null)) ?? new List<PayMethodModel>();
                // All non-cash methods keep their service order.
                var result = new ObservableCollection<PayMethodModel>(methods.Where(m => m.payType != CASH_TYPE));
                // Cash is inserted at index 0 in every case; when the service lists no cash, a
                // synthetic method with id and payType "1" named 现金 is used, so the result starts
                // with cash even after a failed load.
                result.Insert(0, methods.FirstOrDefault(m => m.payType == CASH_TYPE) ?? new PayMethodModel { id = CASH_TYPE, name = CASH, payType = CASH_TYPE });
                return result;
            }
        }

        /// <summary>
        /// 各卡种的充送规则 (GetCardTypeInfo)
        /// </summary>
        public static List<MemberItemsViewModel> MemberRcgGive
        {
            get
            {
                var rules = new List<MemberItemsViewModel>();
                foreach (MemberTypeModel type in MemberTypes())
                {
                    foreach (RcgGiveModel rule in Load(() => Service.GetCardTypeInfo(new { typeId = type.typeId }))?.rcgGiveGrades ?? new List<RcgGiveModel>())
                    {
                        // ItemName joins the two amounts with 送, e.g. payAmt 100 and giveAmt 20
                        // give "100送20".
                        rules.Add(new MemberItemsViewModel { CardTypeId = type.typeId, Rule = rule, ItemName = rule.payAmt + "送" + rule.giveAmt });
                    }
                }
                return rules;
            }
        }

        private static List<MemberTypeModel> MemberTypes()
        {
            return Load(() => Service.GetMemberTypeList())?.typelist ?? new List<MemberTypeModel>();
        }

        /// <summary>
        /// The class constraint lets null signal failure; only BnException is caught, and other
        /// exceptions propagate out of the property getter.
        /// </summary>
        private static T Load<T>(System.Func<T> load) where T : class
        {
            try
            {
                return load();
            }
            catch (BnException ex)
            {
                LogHelper.Error("会员数据读取失败", ex);
                return null;
            }
        }
    }

    /// <summary>
    /// 人脸组
    /// </summary>
    public class FaceGroup
    {
        public string GroupCode { get; set; }
    }
}
