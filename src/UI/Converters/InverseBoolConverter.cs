/*
 * Negates a bool binding value; any other type fails the cast.
 */
using System;
using System.Globalization;

namespace BrickController2.UI.Converters
{
    public class InverseBoolConverter : ConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
