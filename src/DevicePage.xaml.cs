/*
 * Builds the XAML-defined page, hands the background and dialog services to the shared page base,
 * then passes the given view model on.
 */
using Autofac;
using BrickController2.UI.Services.Background;
using BrickController2.UI.Services.Dialog;
using BrickController2.UI.ViewModels;
using Xamarin.Forms;

namespace BrickController2.UI.Pages
{
    public partial class DevicePage : PageBase
    {
        public DevicePage(PageViewModelBase vm, IBackgroundService backgroundService, IDialogServerHost dialogServerHost)
            : base(backgroundService, dialogServerHost)
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, so the XAML-built elements already exist when the
            // view model is handed over.
            AfterInitialize(vm);
        }
    }
}
