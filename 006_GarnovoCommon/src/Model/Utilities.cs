using System;
using System.Globalization;
using System.Linq;

namespace GarnovoCommon.Model
{
    public static class Utilities
    {
        /// <summary>
        /// Only the digits of the text, e.g. "00-950" gives "00950"; null gives an empty string.
        /// </summary>
        public static string GetOnlyNumbers(string text)
        {
            return new string((text ?? string.Empty).Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// Reads a number written with a comma or a point; empty text gives 0.
        /// </summary>
        public static decimal ConvertToDecimal(this string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return 0m;
            }
            return decimal.Parse(text.Trim().Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        public static decimal ConvertToDecimal(this float value)
        {
            return Convert.ToDecimal(value);
        }
    }
}
