/*
 * Response wrapper for the completed-deliveries endpoint, holding its room list.
 */
using FoodCtrl.Models;
using System.Collections.Generic;

namespace FoodCtrl.Dto
{
    public class DealOrderRes
    {
        public List<DealRoom> list { get; set; }
    }
}
