/*
 * Web promotion kinds; only None, the zero default, is declared.
 */
namespace jalneLio.Service.Contracts.Front.Data
{
    public enum BraratroWebPromotionType
    {
        None = 0,
    }
}
