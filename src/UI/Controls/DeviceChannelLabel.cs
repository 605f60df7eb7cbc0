/*
 * Label whose text follows a bindable zero-based channel number. The device type is held alongside
 * it as a second bindable value.
 */
using BrickController2.DeviceManagement;
using Xamarin.Forms;

namespace BrickController2.UI.Controls
{
    // Both device types name their channels by number from 1.
    public class DeviceChannelLabel : Label
    {
        public static readonly BindableProperty DeviceTypeProperty = BindableProperty.Create(nameof(DeviceType), typeof(DeviceType), typeof(DeviceChannelLabel), DeviceType.BuWizz);
        /// <summary>
        /// Shows the channel counted from one, e.g. 0 → "1". The -1 default fires no change, so the
        /// text stays empty until a channel is set.
        /// </summary>
        public static readonly BindableProperty ChannelProperty = BindableProperty.Create(nameof(Channel), typeof(int), typeof(DeviceChannelLabel), -1, propertyChanged: (bindable, oldValue, newValue) => ((Label)bindable).Text = ((int)newValue + 1).ToString());

        public DeviceType DeviceType
        {
            get => (DeviceType)GetValue(DeviceTypeProperty);
            set => SetValue(DeviceTypeProperty, value);
        }

        public int Channel
        {
            get => (int)GetValue(ChannelProperty);
            set => SetValue(ChannelProperty, value);
        }
    }
}
