/*
 * Picker whose items come from a comma-separated string. It reports each selection change by
 * running a bindable command with the new index.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BrickController2.UI.Controls
{
    public class SegmentedControl : Picker
    {
        /// <summary>
        /// Split only on commas with no trimming, e.g. "Off, On" → "Off" and " On"; the empty
        /// default fires no change.
        /// </summary>
        public static readonly BindableProperty ItemsCsvProperty = BindableProperty.Create(nameof(ItemsCsv), typeof(string), typeof(SegmentedControl), string.Empty, propertyChanged: (bindable, oldValue, newValue) => ((SegmentedControl)bindable).ItemsSource = ((string)newValue).Split(','));
        public static readonly BindableProperty SelectionChangedCommandProperty = BindableProperty.Create(nameof(SelectionChangedCommand), typeof(ICommand), typeof(SegmentedControl));

        public SegmentedControl()
        {
            // The index is passed as a boxed int; Picker uses -1 when nothing is selected.
            SelectedIndexChanged += (sender, e) => SelectionChangedCommand?.Execute(SelectedIndex);
        }

        public string ItemsCsv
        {
            get => (string)GetValue(ItemsCsvProperty);
            set => SetValue(ItemsCsvProperty, value);
        }

        public ICommand SelectionChangedCommand
        {
            get => (ICommand)GetValue(SelectionChangedCommandProperty);
            set => SetValue(SelectionChangedCommandProperty, value);
        }
    }
}
