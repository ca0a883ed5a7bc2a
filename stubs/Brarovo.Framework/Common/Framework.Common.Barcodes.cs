// Stand-in for the product's shared framework library (Brarovo.Framework.Common.Barcodes): EAN-13 barcodes of products.
using System;
using System.Globalization;
using System.Linq;

namespace Brarovo.Framework.Common.Barcodes
{
    public sealed class BarcodeEan13
    {
        public BarcodeEan13(string barcode)
        {
            if (!IsValid(barcode))
                throw new ArgumentException("Not an EAN-13 barcode: " + barcode, nameof(barcode));
            Barcode = barcode;
        }

        public string Barcode { get; }

        public static bool IsValid(string barcode) =>
            barcode != null && barcode.Length == 13 && barcode.All(char.IsDigit) && barcode[12] - '0' == CheckDigit(barcode.Substring(0, 12));

        /// <summary>The check digit of the first 12 digits (weights 1 and 3 from the left).</summary>
        public static int CheckDigit(string twelveDigits)
        {
            var sum = twelveDigits.Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 3)).Sum();
            return (10 - sum % 10) % 10;
        }

        internal static BarcodeEan13 FromTwelveDigits(string twelveDigits) => new BarcodeEan13(twelveDigits + CheckDigit(twelveDigits));

        public override string ToString() => Barcode;
    }

    /// <summary>In-store barcodes: prefix 2, the product number in 5 digits, then the weight in grams or the piece count in 5 digits.</summary>
    public static class ProductBarcodeExtensions
    {
        public static BarcodeEan13 CreateWeightProductBarcode(this string productNum, decimal weightKilograms) =>
            Create(productNum, (long)Math.Round(weightKilograms * 1000));

        public static BarcodeEan13 CreatePieceProductBarcode(this string productNum, int count) => Create(productNum, count);

        private static BarcodeEan13 Create(string productNum, long value)
        {
            var digits = new string((productNum ?? string.Empty).Where(char.IsDigit).ToArray());
            if (digits.Length == 0 || digits.Length > 5 || value < 0 || value > 99999)
                return null;
            return BarcodeEan13.FromTwelveDigits("2" + digits.PadLeft(5, '0') + value.ToString("00000", CultureInfo.InvariantCulture) + "0");
        }
    }
}
