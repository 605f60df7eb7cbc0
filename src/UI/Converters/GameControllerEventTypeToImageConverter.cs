/*
 * Picks the icon for a controller input type: Axis gets the axis image, and every other type gets
 * the button image, built through ImageResourceExtension.
 */
using System;
using System.Globalization;
using BrickController2.PlatformServices.GameController;
using BrickController2.UI.MarkupExtensions;

namespace BrickController2.UI.Converters
{
    public class GameControllerEventTypeToImageConverter : ConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var source = (GameControllerEventType)value == GameControllerEventType.Axis ? "ic_axis.png" : "ic_button.png";
            return new ImageResourceExtension { Source = source }.ProvideValue(null);
        }
    }
}
