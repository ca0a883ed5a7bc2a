/*
 * Mobile service kinds; only None, the zero default, is declared.
 */
namespace jalneLio.Service.Contracts.Data.Mobile
{
    public enum BraratroCard5MobileServiceType
    {
        None = 0,
    }
}
