/*
 * Image button with bindable button and image colors. The button color is copied into
 * BackgroundColor when it changes, while the image color is only stored.
 */
using Xamarin.Forms;

namespace BrickController2.UI.Controls
{
    public class FloatingActionButton : ImageButton
    {
        /// <summary>
        /// The Accent default fires no change, so BackgroundColor stays as it is until ButtonColor
        /// is set.
        /// </summary>
        public static readonly BindableProperty ButtonColorProperty = BindableProperty.Create(nameof(ButtonColor), typeof(Color), typeof(FloatingActionButton), Color.Accent, propertyChanged: (bindable, oldValue, newValue) => ((FloatingActionButton)bindable).BackgroundColor = (Color)newValue);
        public static readonly BindableProperty ImageColorProperty = BindableProperty.Create(nameof(ImageColor), typeof(Color), typeof(FloatingActionButton), Color.White);

        public Color ButtonColor
        {
            get => (Color)GetValue(ButtonColorProperty);
            set => SetValue(ButtonColorProperty, value);
        }

        public Color ImageColor
        {
            get => (Color)GetValue(ImageColorProperty);
            set => SetValue(ImageColorProperty, value);
        }
    }
}
