// Stand-in for the product's shared framework library (Brarovo.Framework.Common.Phone): phone numbers in international form.
using System.Linq;

namespace Brarovo.Framework.Common.Phone
{
    public static class PhoneExtensions
    {
        /// <summary>
        /// The number as "+" and digits: a number written with "+" keeps its country code, a local number (leading 0 or
        /// no code) gets the venue's country phone code. The culture and default country are not needed for that.
        /// </summary>
        public static string Normalize(this string phone, string cultureName, string defaultCountryIso2Name, string countryPhoneCode)
        {
            if (string.IsNullOrWhiteSpace(phone))
                return phone;
            var digits = new string(phone.Where(char.IsDigit).ToArray());
            if (phone.TrimStart().StartsWith("+"))
                return "+" + digits;
            var code = new string((countryPhoneCode ?? string.Empty).Where(char.IsDigit).ToArray());
            if (code.Length > 0 && !digits.StartsWith(code))
                digits = code + digits.TrimStart('0');
            return "+" + digits;
        }
    }
}
