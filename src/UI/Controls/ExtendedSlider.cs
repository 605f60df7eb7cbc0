/*
 * Slider that runs a bindable command, with a null parameter, when the user finishes dragging, if
 * a command is bound.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BrickController2.UI.Controls
{
    public class ExtendedSlider : Slider
    {
        public static readonly BindableProperty TouchUpCommandProperty = BindableProperty.Create(nameof(TouchUpCommand), typeof(ICommand), typeof(ExtendedSlider));

        public ExtendedSlider()
        {
            DragCompleted += (sender, e) => TouchUpCommand?.Execute(null);
        }

        public ICommand TouchUpCommand
        {
            get => (ICommand)GetValue(TouchUpCommandProperty);
            set => SetValue(TouchUpCommandProperty, value);
        }
    }
}
