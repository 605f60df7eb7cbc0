using System.Linq;
using BrickController2.UI.MarkupExtensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BrickController2.UI.Pages
{
    public partial class CreationListPage : PageBase
    {
        private sealed partial class fx
        {
            internal object LoadDataTemplate()
            {
                var deleteItem = new SwipeItem();
                var leftItems = new SwipeItems();
                var tapGesture = new TapGestureRecognizer();
                var iconColumn = new ColumnDefinition();
                var nameColumn = new ColumnDefinition();
                var initialLabel = new Label();
                var iconFrame = new Frame();
                var nameLabel = new Label();
                var grid = new Grid();
                var swipeView = new SwipeView();

                // Execute mode runs the delete as soon as the swipe completes instead of leaving
                // the item shown for a tap.
                leftItems.Mode = SwipeMode.Execute;

                deleteItem.Text = ((IMarkupExtension<string>)new TranslateExtension { Key = "Delete" }).ProvideValue(null);
                deleteItem.IconImageSource = ((IMarkupExtension<ImageSource>)new ImageResourceExtension { Source = "ic_delete.png" }).ProvideValue(null);
                deleteItem.SetDynamicResource(SwipeItem.BackgroundColorProperty, "DeleteSwipeItemBackgroundColor");
                // The delete command lives on the page's view model, not the item, so the binding
                // reaches it through the page found by its x:Name; the parameter is the item
                // itself.
                deleteItem.SetBinding(MenuItem.CommandProperty, new Binding("BindingContext.DeleteCreationCommand", source: FindByName("Page")));
                deleteItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));

                leftItems.Add(deleteItem);
                swipeView.LeftItems = leftItems;

                grid.Style = (Style)FindResource("CollectionItemGridStyle");

                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CreationTappedCommand", source: FindByName("Page")));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tapGesture);

                // The icon column sizes to the 40-unit frame and the name column takes all
                // remaining width.
                iconColumn.Width = GridLength.Auto;
                grid.ColumnDefinitions.Add(iconColumn);
                nameColumn.Width = GridLength.Star;
                grid.ColumnDefinitions.Add(nameColumn);

                Grid.SetColumn(iconFrame, 0);
                iconFrame.WidthRequest = 40.0;
                iconFrame.HeightRequest = 40.0;
                // The circle colour comes from the numeric Id, so an entry keeps its colour across
                // renames.
                iconFrame.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Id", converter: (IValueConverter)FindResource("IntToColor")));
                // Half of the 40-unit width and height, which turns the frame into a circle.
                iconFrame.CornerRadius = 20f;
                iconFrame.Padding = new Thickness(0.0);
                iconFrame.HasShadow = false;
                iconFrame.VerticalOptions = LayoutOptions.Center;

                initialLabel.SetBinding(Label.TextProperty, new Binding("Name", converter: (IValueConverter)FindResource("TextToCapitalInitial")));
                initialLabel.TextColor = Color.White;
                initialLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                initialLabel.HorizontalOptions = LayoutOptions.Center;
                initialLabel.VerticalOptions = LayoutOptions.Center;

                iconFrame.Content = initialLabel;
                grid.Children.Add(iconFrame);

                Grid.SetColumn(nameLabel, 1);
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                nameLabel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
                nameLabel.FontAttributes = FontAttributes.Bold;
                nameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;

                grid.Children.Add(nameLabel);
                swipeView.Content = grid;
                return swipeView;
            }

            private object FindByName(string name)
            {
                // Walks the enclosing elements in parentValues order and returns the first name
                // scope that knows the name; null when none does.
                foreach (var parent in parentValues.OfType<BindableObject>())
                {
                    var found = NameScope.GetNameScope(parent)?.FindByName(name);
                    if (found != null)
                    {
                        return found;
                    }
                }

                return null;
            }

            private object FindResource(string key)
            {
                // Resources on the enclosing elements win over application-wide ones, so a page
                // can override an app style or converter.
                foreach (var parent in parentValues.OfType<VisualElement>())
                {
                    if (parent.Resources != null && parent.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }

                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return appValue;
                }

                // A missing key yields null, so the casts at the call sites receive null rather
                // than throwing here.
                return null;
            }
        }
    }
}
