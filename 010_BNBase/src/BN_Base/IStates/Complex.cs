/*
 * Holds an ordered list of states and keeps the list it is given as is, without copying it.
 */
using System.Collections.Generic;

namespace BN_Base
{
    /// <summary>
    /// 依次进入的一组状态
    /// </summary>
    public class Complex
    {
        public List<IStates.Status> Statuses { get; }

        public Complex(List<IStates.Status> statuses)
        {
            Statuses = statuses;
        }
    }
}
