/*
 * Plain data classes whose members are all public get/set auto-properties with no logic;
 * TransferHisModel carries totals plus a list of TransferDetail lines, and the other two classes
 * stand alone.
 */
using System.Collections.Generic;

namespace BN_Base.Model
{
    public class TransferHisModel
    {

        public string createtime { get; set; }

        public string oldCardno { get; set; }

        public string cardno { get; set; }

        public string operMan { get; set; }

        public string deviceName { get; set; }

        /// <summary>
        /// allNum and allAmt are stored separately; nothing here derives them from tranInfo or
        /// keeps them in step with it.
        /// </summary>
        public double allNum { get; set; }

        public double allAmt { get; set; }


        /// <summary>
        /// No initializer, so the list is null until assigned; check it before enumerating.
        /// </summary>
        public List<TransferDetail> tranInfo { get; set; }
    }

    public class TransferDetail
    {


        public string srcCardno { get; set; }

        public string serverItemName { get; set; }

        public double num { get; set; }

        public double amount { get; set; }

        public string dissipate { get; set; }

        public string pushMan { get; set; }
    }
    public class ModAuthModel
    {
        public string funcVal { get; set; }

        public string authName { get; set; }

        /// <summary>
        /// pid is a string here but an int in RoleAuthModel, so matching the two needs a
        /// conversion.
        /// </summary>
        public string pid { get; set; }

        public string id { get; set; }

        public int authflg { get; set; }

        public bool isAuthen { get; set; }

        public string apiUrl { get; set; }
    }


    public class PlanConfigModel
    {
        /// <summary>
        /// None of these int settings is limited to a range or enum, so any value is accepted.
        /// </summary>
        public int planMod { get; set; }

        public int isNeedPunch { get; set; }
        
        public int isPush { get; set; }
       
        public int assignType { get; set; }

        public string roundsRankType { get; set; }

        public int selFrist { get; set; }

        public int isWarn { get; set; }

        public int warnTime { get; set; }
    }
}
