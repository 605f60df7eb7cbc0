/*
 * Xamarin.Forms ImageButton under the same short name. It adds an ImageSource property that copies
 * each new value into Source.
 */
using Xamarin.Forms;

namespace BrickController2.UI.Controls
{
    public class ImageButton : Xamarin.Forms.ImageButton
    {
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(ImageButton), null, propertyChanged: (bindable, oldValue, newValue) => ((ImageButton)bindable).Source = (ImageSource)newValue);

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }
    }
}
