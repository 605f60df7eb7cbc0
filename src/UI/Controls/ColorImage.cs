/*
 * Image with an extra bindable Color property, defaulting to Color.Default, that styles and
 * bindings can set.
 */
using Xamarin.Forms;

namespace BrickController2.UI.Controls
{
    public class ColorImage : Image
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(ColorImage), Color.Default);

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }
    }
}
