/*
 * Coupon import modes; only None, the zero default, is declared.
 */
namespace jalneLio.Service.Contracts.Data.Coupons
{
    public enum ImportCouponsMode
    {
        None = 0,
    }
}
