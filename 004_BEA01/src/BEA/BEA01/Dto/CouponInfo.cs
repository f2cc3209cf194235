namespace BEA01.Dto
{
    public class CouponInfo
    {
    }
}
