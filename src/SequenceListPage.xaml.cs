/*
 * Builds the sequence list page from compiled XAML, passing background and dialog services to the
 * base page and then the view model.
 */
using BrickController2.UI.Services.Background;
using BrickController2.UI.Services.Dialog;
using BrickController2.UI.ViewModels;
using Xamarin.Forms.Xaml;

namespace BrickController2.UI.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SequenceListPage : PageBase
    {
        public SequenceListPage(
            PageViewModelBase vm,
            IBackgroundService backgroundService,
            IDialogServerHost dialogServerHost)
            : base(backgroundService, dialogServerHost)
        {
            InitializeComponent();

            // Comes after InitializeComponent so XAML elements exist first.
            AfterInitialize(vm);
        }
    }
}
