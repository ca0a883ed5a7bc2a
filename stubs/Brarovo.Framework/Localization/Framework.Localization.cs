// Stand-in for the product's shared framework library (Brarovo.Framework.*): namespace Brarovo.Framework.Localization.
using System.Globalization;

namespace Brarovo.Framework.Localization
{
    public static class Localizer
    {
        /// <summary>The culture the front-end is localized to.</summary>
        public static CultureInfo Culture => CultureInfo.CurrentUICulture;
    }
}
