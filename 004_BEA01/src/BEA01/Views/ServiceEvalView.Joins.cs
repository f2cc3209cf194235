/*
 * Prepares and sends service evaluations. BoxOperatorService fills any order without an evaluation
 * with the first item's id, and ServiceEvalService sends the whole model. Orders left blank stay
 * blank unless EvalBox runs before Send.
 */
using System.Linq;
using BEA01.Iservices;
using BEA01.Models.ServiceEval;

namespace BEA01.Views
{
    public partial class ServiceEvalView
    {
        /// <summary>
        /// 评价项的选择 (选中一项时重新读取手牌未评价的服务)
        /// </summary>
        public ViewModels.ServiceEval.ServiceEvalViewModel evalViewModel { get; }
    }

    /// <summary>
    /// 评价框: 未选评价的项目默认第一个评价
    /// </summary>
    public class BoxOperatorService
    {
        public static BoxOperatorService instance { get; } = new BoxOperatorService();

        /// <summary>
        /// Returns the same shared instance.
        /// </summary>
        public BoxOperatorService GetBoxOper()
        {
            return this;
        }

        public void EvalBox(ServiceEvalModel model)
        {
            // With no items, first is null and blank orders stay blank. Orders that already have
            // an id are never changed.
            string first = model?.assessInfos?.FirstOrDefault()?.id;
            foreach (AssessOrder order in model?.assessOrders ?? new System.Collections.Generic.List<AssessOrder>())
            {
                if (string.IsNullOrEmpty(order.assessId))
                {
                    order.assessId = first;
                }
            }
        }
    }

    /// <summary>
    /// 送出评价 (AssessStaffItemOrders)
    /// </summary>
    public class ServiceEvalService
    {
        public void Send(ServiceEvalModel model)
        {
            new BEA01.Iservices.BEA01Service.BEA01Service().AssessStaffItemOrders(model);
        }
    }
}
