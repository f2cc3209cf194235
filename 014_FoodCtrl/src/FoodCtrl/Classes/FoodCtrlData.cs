/*
 * Holds one shared instance with two observable lists, one of order models and one of call models,
 * so bound views are notified as items are added.
 */
using System.Collections.ObjectModel;
using FoodCtrl.Models;

namespace FoodCtrl.Classes
{
    /// <summary>
    /// 本次运行中已处理的点餐和呼叫
    /// </summary>
    public class FoodCtrlData
    {
        public static FoodCtrlData Instance { get; } = new FoodCtrlData();

        public ObservableCollection<UnDealOrderModel> DealOrderList { get; } = new ObservableCollection<UnDealOrderModel>();

        public ObservableCollection<UnDealCallModel> DealCallList { get; } = new ObservableCollection<UnDealCallModel>();
    }
}
