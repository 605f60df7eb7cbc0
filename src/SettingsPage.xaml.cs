/*
 * Settings page compiled from XAML that passes its background and dialog services to the base
 * page, then hands its view model over once the XAML is loaded.
 */
namespace BrickController2.UI.Pages
{
    using BrickController2.UI.Services.Background;
    using BrickController2.UI.Services.Dialog;
    using BrickController2.UI.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : PageBase
    {
        public SettingsPage(PageViewModelBase vm, IBackgroundService backgroundService, IDialogServerHost dialogServerHost)
            : base(backgroundService, dialogServerHost)
        {
            this.InitializeComponent();
            // Called after InitializeComponent, so the XAML-defined elements already exist when
            // the view model reaches the base page.
            this.AfterInitialize(vm);
        }
    }
}
