/*
 * Returns true when the bound value's text equals the converter parameter, such as theme value
 * "Dark" with parameter "Dark".
 */
using System;
using System.Globalization;

namespace BrickController2.UI.Converters
{
    public class ThemeStyleToBoolConverter : ConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() == (string)parameter;
        }
    }
}
