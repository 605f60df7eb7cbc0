/*
 * Code-behind for a compiled XAML page that builds its markup controls, then hands the given view
 * model to the shared page base, which also receives the background and dialog services.
 */
using BrickController2.UI.Controls;
using BrickController2.UI.Services.Background;
using BrickController2.UI.Services.Dialog;
using BrickController2.UI.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrickController2.UI.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : PageBase
    {
        public AboutPage(
            PageViewModelBase vm,
            IBackgroundService backgroundService,
            IDialogServerHost dialogServerHost)
            : base(backgroundService, dialogServerHost)
        {
            InitializeComponent();

            // The view model is passed only after InitializeComponent has created the page's XAML
            // controls.
            AfterInitialize(vm);
        }
    }
}
