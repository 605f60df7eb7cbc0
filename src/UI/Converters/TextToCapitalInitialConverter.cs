/*
 * Turns a string into its first character in upper case, e.g. "brick" becomes "B"; null, empty or
 * non-string values give an empty string.
 */
using System;
using System.Globalization;

namespace BrickController2.UI.Converters
{
    public class TextToCapitalInitialConverter : ConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            return string.IsNullOrEmpty(text) ? string.Empty : text.Substring(0, 1).ToUpperInvariant();
        }
    }
}
