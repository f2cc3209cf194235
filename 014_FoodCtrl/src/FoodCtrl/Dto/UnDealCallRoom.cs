/*
 * Data object for one room in the UnDealCall result: room and desk numbers, an integer isworn
 * value and that room's UnDealCallModel entries, all stored exactly as set with no validation.
 */
using System.Collections.Generic; 
using FoodCtrl.Models;

namespace FoodCtrl.Dto  
{
    public class UnDealCallRoom
    {
        private string roomNo_ = null;
        private string deskNo_ = null;
        /// <summary>
        /// Defaults to 0 when never assigned; any int is accepted.
        /// </summary>
        private int isworn_ = 0;
        /// <summary>
        /// Null until assigned, unlike the list in DealRoom, so readers must check for null before
        /// iterating.
        /// </summary>
        private List<UnDealCallModel> orderList_ = null;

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

        public string deskNo
        {
            get
            {
                return this.deskNo_;
            }
            set
            {
                this.deskNo_ = value;
            }
        }

        public int isworn
        {
            get
            {
                return this.isworn_;
            }
            set
            {
                this.isworn_ = value;
            }
        }

        public List<UnDealCallModel> orderList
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
