/*
 * Plain data object for one room: a room number, a serve-time string and a list of DealOrderModel
 * entries, each property reading and writing its backing field with no checks.
 */
using System.Collections.Generic; 
using FoodCtrl.Models;

namespace FoodCtrl.Dto  
{
    public class DealRoom
    {
        private string roomNo_ = null;
        private string serveTime_ = null;
        /// <summary>
        /// Starts as an empty list, so callers can add orders without creating one first; the
        /// setter can still replace it, even with null.
        /// </summary>
        private List<DealOrderModel> orderList_ = new List<DealOrderModel>();

        public string roomNo
        {
            get
            {
                return this.roomNo_;
            }
            set
            {
                this.roomNo_ = value;
            }
        }

        public string serveTime
        {
            get
            {
                return this.serveTime_;
            }
            set
            {
                this.serveTime_ = value;
            }
        }

        public List<DealOrderModel> orderList
        {
            get
            {
                return this.orderList_;
            }
            set
            {
                this.orderList_ = value;
            }
        }
    }
}
