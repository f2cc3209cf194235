using System.Collections.Generic;
using MemberCtrl.Models;

namespace MemberCtrl.Dto
{
    /// <summary>
    /// 使用记录的明细行
    /// </summary>
    public class UseDetailList : List<MemberUseDetailModel>
    {
    }
}
