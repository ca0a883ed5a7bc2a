// Stand-in for the product's shared framework library (Brarovo.Framework.*): namespace Brarovo.Framework.Common.Currency.
using System.Globalization;

namespace Brarovo.Framework.Common.Currency
{
    public static class CurrencyHelper
    {
        /// <summary>The currency sign of the current culture, as shown after sums.</summary>
        public static string GuiCurrencyName => CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;

        public static string MoneyToString(decimal money) => money.ToString("N2", CultureInfo.CurrentCulture) + " " + GuiCurrencyName;
    }
}
