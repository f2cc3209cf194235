/*
 * Groups an id and a name with a list of TpCont entries; all three are plain read-write
 * properties.
 */
using BN_Base.Model.ChgTpItem;
using System.Collections.Generic;

namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 台位点钟明细
    /// </summary>
    public class TpDetailModel
    {
        private string _id;
        private string _name;
        /// <summary>
        /// The list stays null until assigned. The getter returns the stored list itself, so adding
        /// items to it changes this model.
        /// </summary>
        private List<TpCont> _contList;
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        public List<TpCont> contList
        {
            get { return _contList; }
            set { _contList = value; }
        }
    }
}
