namespace BDA01.Enums
{
    /// <summary>
    /// 批量操作的默认类型; 本店可做的操作由 OPERBRANCH 给出 (IntranetClient)
    /// </summary>
    public enum OPER_TYPE
    {
        SAVE_ACCOUNT = 1,
        REDUCE_ACCOUNT = 2,
        FIXED_ACCOUNT = 3,
        SAVE_FEE = 4
    }
}
