/*
 * Compiled-XAML page whose constructor passes the background and dialog services to the base page,
 * builds its elements, then hands over the view model.
 */
using Xamarin.Forms.Xaml;

namespace BrickController2.UI.Pages {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControllerProfilePage : PageBase {
        
        public ControllerProfilePage(BrickController2.UI.ViewModels.PageViewModelBase vm, BrickController2.UI.Services.Background.IBackgroundService backgroundService, BrickController2.UI.Services.Dialog.IDialogServerHost dialogServerHost) : 
                base(backgroundService, dialogServerHost) {
            this.InitializeComponent();
            // The view model is handed over only after InitializeComponent has built the XAML
            // elements.
            this.AfterInitialize(vm);
        }
    }
}
