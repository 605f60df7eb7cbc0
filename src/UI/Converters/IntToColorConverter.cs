/*
 * Maps an int to one of five colors by its absolute value modulo 5, e.g. 7 → 2 → Blue, and -3 → 3
 * → Orange.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BrickController2.UI.Converters
{
    public class IntToColorConverter : ConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var colors = new[] { Color.Red, Color.Green, Color.Blue, Color.Orange, Color.Purple };
            return colors[Math.Abs((int)value) % colors.Length];
        }
    }
}
