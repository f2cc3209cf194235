/*
 * Groups a list of Depo records under one uid string, and only stores and returns both values.
 */
using System.Collections.Generic;

namespace BBA01.Models
{
    public class DepoInfos
    {
        private string _uid;
        /// <summary>
        /// This stays null until the list is assigned, so callers must check it before iterating or
        /// adding.
        /// </summary>
        private List<Depo> _depo;
        public string uid
        {
            get
            {
                return _uid;
            }
            set
            {
                _uid = value;
            }
        }
        public List<Depo> depo
        {
            get
            {
                return _depo;
            }
            set
            {
                _depo = value;
            }
        }
    }
}
