/*
 * Response wrapper that carries a list of UnDealCallRoom entries; the list stays null until a
 * caller assigns one.
 */
using System.Collections.Generic; 
using FoodCtrl.Models;

namespace FoodCtrl.Dto  
{
    public class UnDealCallRes
    {
        private List<UnDealCallRoom> roomList_ = null;

        public List<UnDealCallRoom> roomList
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
