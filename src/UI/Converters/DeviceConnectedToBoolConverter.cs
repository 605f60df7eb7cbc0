/*
 * True only for the Connected device state; any value that isn't a DeviceState fails the cast.
 */
using System;
using System.Globalization;
using BrickController2.DeviceManagement;

namespace BrickController2.UI.Converters
{
    public class DeviceConnectedToBoolConverter : ConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (DeviceState)value == DeviceState.Connected;
        }
    }
}
