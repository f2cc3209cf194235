/*
 * Response wrapper carrying a list of UnDealOrderRoom entries; roomList is null until a caller
 * assigns one, so readers should check it before use.
 */
using System.Collections.Generic; 
using FoodCtrl.Models;

namespace FoodCtrl.Dto  
{
    public class UnDealOrderRes
    {
        private List<UnDealOrderRoom> roomList_ = null;

        public List<UnDealOrderRoom> roomList
        {
            get
            {
                return this.roomList_;
            }
            set
            {
                this.roomList_ = value;
            }
        }
    }
}
