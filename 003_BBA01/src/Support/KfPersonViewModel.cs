/*
 * Plain data for one guest in the room being checked in; it holds no logic.
 */
using BBA01.Models;

namespace BBA01.ViewModels.KfMode
{
    /// <summary>
    /// 入住房间的一位住客: 姓名、电话、证件与订金
    /// </summary>
    public class KfPersonViewModel
    {
        public string Name { get; set; }
        public string Phone { get; set; }
        public SysCodeModel IdType { get; set; }
        public string IdNo { get; set; }
        public double Deposit { get; set; }
    }
}
