/*
 * Builds the creation list page in code rather than markup. The page has a title bar with import
 * and settings buttons, a list of creations whose rows come from a nested template loader, a
 * four-item footer, a floating add button, and a dialogs overlay. Commands and visibility are
 * binding paths resolved against the binding context, while the view model itself is handed to
 * AfterInitialize only after the visual tree exists. Row templates locate the page and its
 * converters by walking a fixed list of ancestors. Static helpers resolve text, images and
 * application styles.
 */
using System.Linq;
using System.Windows.Input;
using BrickController2.PlatformServices.SharedFileStorage;
using BrickController2.UI.Controls;
using BrickController2.UI.Converters;
using BrickController2.UI.MarkupExtensions;
using BrickController2.UI.Services.Background;
using BrickController2.UI.Services.Dialog;
using BrickController2.UI.Services.Navigation;
using BrickController2.UI.Services.Translation;
using BrickController2.UI.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using ImageButton = BrickController2.UI.Controls.ImageButton;

namespace BrickController2.UI.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreationListPage : PageBase
    {
        /// <summary>
        /// Both fields are assigned in InitializeComponent, to the page itself and to the overlay,
        /// which are also registered in the name scope as "Page" and "Dialogs".
        /// </summary>
        private CreationListPage Page;
        private Dialogs Dialogs;

        public CreationListPage(PageViewModelBase vm, IBackgroundService backgroundService, IDialogServerHost dialogServerHost)
            : base(backgroundService, dialogServerHost)
        {
            InitializeComponent();
            AfterInitialize(vm);
        }

        /// <summary>
        /// The name scope entry "Page" and the page's converter resources must exist before any row
        /// is built, because the template loader finds them by name and key. The dialogs overlay is
        /// added to the root layout after the content grid with the same full proportional bounds,
        /// so it covers the content. The add button shares row 0 with the list and anchors to its
        /// bottom end, overlapping it.
        /// </summary>
        private void InitializeComponent()
        {
            var rootLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var dialogs = new Dialogs();

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("Page", this);
            if (StyleId == null)
            {
                StyleId = "Page";
            }
            nameScope.RegisterName("Dialogs", dialogs);
            if (dialogs.StyleId == null)
            {
                dialogs.StyleId = "Dialogs";
            }
            Page = this;
            Dialogs = dialogs;

            Resources = new ResourceDictionary
            {
                { "TextToCapitalInitial", new TextToCapitalInitialConverter() },
                { "IntToColor", new IntToColorConverter() }
            };

            Title = Translate("Creations");
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            SetDynamicResource(BackgroundColorProperty, "PageBackgroundColor");

            // Navigation bar
            var titleLabel = new Label
            {
                Text = Translate("Creations"),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            titleLabel.SetDynamicResource(Label.TextColorProperty, "NavigationBarItemColor");

            var importButton = new ImageButton();
            importButton.SetValue(ImageButton.ImageSourceProperty, ImageResource("ic_import.png"));
            importButton.SetBinding(ImageButton.CommandProperty, "ImportCreationCommand");
            importButton.Style = GetStyle("NavigationBarImageButtonStyle");
            importButton.SetBinding(VisualElement.IsVisibleProperty, "SharedFileStorageService.IsSharedStorageAvailable");

            var settingsButton = new ImageButton();
            settingsButton.SetValue(ImageButton.ImageSourceProperty, ImageResource("ic_settings.png"));
            settingsButton.SetBinding(ImageButton.CommandProperty, "OpenSettingsPageCommand");
            settingsButton.Style = GetStyle("NavigationBarImageButtonStyle");

            var titleButtons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(12, 0),
                Spacing = 12,
                Children = { importButton, settingsButton }
            };

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { titleLabel, titleButtons }
            };
            NavigationPage.SetTitleView(this, titleGrid);

            // Page content
            var contentGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            AbsoluteLayout.SetLayoutBounds(contentGrid, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(contentGrid, AbsoluteLayoutFlags.All);

            var creationsView = new CollectionView
            {
                SelectionMode = SelectionMode.None
            };
            Grid.SetRow(creationsView, 0);
            creationsView.SetBinding(ItemsView.ItemsSourceProperty, "Creations");

            var templateLoader = new CreationTemplateLoader { root = this };
            var itemTemplate = new DataTemplate(templateLoader.LoadDataTemplate);
            templateLoader.parentValues = new object[] { itemTemplate, creationsView, contentGrid, rootLayout, this };
            creationsView.ItemTemplate = itemTemplate;

            creationsView.EmptyView = new Label
            {
                Text = Translate("AddCreations"),
                Style = GetStyle("CollectionViewEmptyLabelStyle")
            };
            contentGrid.Children.Add(creationsView);

            // Footer
            var footerGrid = new Grid
            {
                Style = GetStyle("FooterGridStyle"),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(footerGrid, 1);
            footerGrid.Children.Add(CreateFooterItem(0, "ic_link.png", "Devices", "NavigateToDevicesCommand"));
            footerGrid.Children.Add(CreateFooterItem(1, "ic_console.png", "Controller", "NavigateToControllerTesterCommand"));
            footerGrid.Children.Add(CreateFooterItem(2, "ic_sequence.png", "Sequences", "NavigateToSequencesCommand"));
            footerGrid.Children.Add(CreateFooterItem(3, "ic_info.png", "About", "NavigateToAboutCommand"));
            contentGrid.Children.Add(footerGrid);

            var addButton = new FloatingActionButton
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(10)
            };
            Grid.SetRow(addButton, 0);
            addButton.SetValue(FloatingActionButton.ButtonColorProperty, Color.Red);
            addButton.SetValue(FloatingActionButton.ImageSourceProperty, ImageResource("ic_add.png"));
            addButton.SetValue(FloatingActionButton.ImageColorProperty, Color.White);
            addButton.SetBinding(FloatingActionButton.CommandProperty, "AddCreationCommand");
            contentGrid.Children.Add(addButton);

            rootLayout.Children.Add(contentGrid);

            AbsoluteLayout.SetLayoutBounds(dialogs, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(dialogs, AbsoluteLayoutFlags.All);
            rootLayout.Children.Add(dialogs);

            Content = rootLayout;
        }

        /// <summary>
        /// Returns a borderless, transparent frame placed in the given column of the four-column
        /// footer. For example, column 2 with "NavigateToSequencesCommand" binds that tap command
        /// by path against the inherited binding context.
        /// </summary>
        private static Frame CreateFooterItem(int column, string imageSource, string textKey, string commandPath)
        {
            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);

            var image = new ColorImage
            {
                Source = ImageResource(imageSource),
                Style = GetStyle("FooterColorImageStyle")
            };

            var label = new Label
            {
                Text = Translate(textKey),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };

            var frame = new Frame
            {
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(2),
                BackgroundColor = Color.Transparent,
                HasShadow = false,
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Children = { image, label }
                }
            };
            Grid.SetColumn(frame, column);
            frame.GestureRecognizers.Add(tapGesture);
            return frame;
        }

        private static string Translate(string key)
        {
            // The markup extension is asked for its value with no service provider; see
            // ProvideValue.
            return ProvideValue(new TranslateExtension { Key = key });
        }

        private static ImageSource ImageResource(string source)
        {
            return ProvideValue(new ImageResourceExtension { Source = source });
        }

        private static T ProvideValue<T>(IMarkupExtension<T> extension)
        {
            // The service provider argument is null, so only extensions that do not consult it can
            // be used here.
            return extension.ProvideValue(null);
        }

        private static Style GetStyle(string key)
        {
            // There is no page-level fallback here, unlike FindResource, and the stored value must
            // be a Style for the cast to succeed.
            return (Style)Application.Current.Resources[key];
        }

        /// <summary>
        /// parentValues is assigned after the DataTemplate wrapping LoadDataTemplate is created,
        /// but before the collection view asks for any row.
        /// </summary>
        private sealed class CreationTemplateLoader
        {
            internal CreationListPage root;
            internal object[] parentValues;

            /// <summary>
            /// Each call builds a fresh row. Delete and tap bind to commands on the page's
            /// BindingContext rather than on the row item, and the row item itself is passed as the
            /// command parameter. SwipeMode.Execute runs the delete command on a full left swipe.
            /// </summary>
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

                leftItems.Mode = SwipeMode.Execute;

                deleteItem.Text = Translate("Delete");
                deleteItem.IconImageSource = ImageResource("ic_delete.png");
                deleteItem.SetDynamicResource(SwipeItem.BackgroundColorProperty, "DeleteSwipeItemBackgroundColor");
                deleteItem.SetBinding(MenuItem.CommandProperty, new Binding("BindingContext.DeleteCreationCommand", source: FindByName("Page")));
                deleteItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));

                leftItems.Add(deleteItem);
                swipeView.LeftItems = leftItems;

                grid.Style = (Style)FindResource("CollectionItemGridStyle");

                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CreationTappedCommand", source: FindByName("Page")));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tapGesture);

                iconColumn.Width = GridLength.Auto;
                grid.ColumnDefinitions.Add(iconColumn);
                nameColumn.Width = GridLength.Star;
                grid.ColumnDefinitions.Add(nameColumn);

                Grid.SetColumn(iconFrame, 0);
                iconFrame.WidthRequest = 40.0;
                iconFrame.HeightRequest = 40.0;
                iconFrame.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Id", converter: (IValueConverter)FindResource("IntToColor")));
                // A radius of half the 40-unit size turns the Id-coloured frame into a circle
                // behind the initial.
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
                // Ancestors are searched in the order they were captured: template, collection
                // view, content grid, root layout, page. The first scope containing the name wins,
                // and the result is null if none has it.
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
                // The DataTemplate is not a VisualElement, so the search starts at the collection
                // view and ends at the page, whose Resources hold both converters.
                // "CollectionItemGridStyle" falls through to the application resources, and an
                // unknown key yields null.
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

                return null;
            }
        }
    }
}
