/*
 * Picks the small image for a device type, giving BuWizz2 its own image and every other type the
 * BuWizz image. The source is built through ImageResourceExtension.
 */
using System;
using System.Globalization;
using BrickController2.DeviceManagement;
using BrickController2.UI.MarkupExtensions;

namespace BrickController2.UI.Converters
{
    public class DeviceTypeToSmallImageConverter : ConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var source = (DeviceType)value == DeviceType.BuWizz2 ? "buwizz2_small.png" : "buwizz_small.png";
            return new ImageResourceExtension { Source = source }.ProvideValue(null);
        }
    }
}
