using BN_Base.Model;

namespace BEA01.Models.BillOperatorModel
{
    /// <summary>
    /// 结账模型的基类 (属性变更通知)
    /// </summary>
    public class BEA01_BaseModel : BaseModel
    {
    }
}
