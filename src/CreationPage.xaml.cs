/*
 * Code-behind for a compiled XAML page: it builds the page's elements, then passes the given view
 * model to the base class's AfterInitialize.
 */
using Autofac;
using BrickController2.DI;
using BrickController2.UI.Services.Background;
using BrickController2.UI.ViewModels;
using BrickController2.UI.Services.Dialog;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrickController2.UI.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreationPage : PageBase
    {
        public CreationPage(PageViewModelBase vm, 
                            IBackgroundService backgroundService,
                            IDialogServerHost dialogServerHost) : base(backgroundService, dialogServerHost)
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the XAML-defined elements already exist when the
            // base class receives the view model.
            AfterInitialize(vm);
        }
    }
}
