/*
 * XAML page; InitializeComponent must precede AfterInitialize, which sets the view model and looks
 * up the loaded element named Dialogs.
 */
using BrickController2.UI.Services.Background;
using BrickController2.UI.Services.Dialog;
using BrickController2.UI.ViewModels;

namespace BrickController2.UI.Pages
{
    public partial class PlayerPage : PageBase
    {
        public PlayerPage(PageViewModelBase vm, IBackgroundService backgroundService, IDialogServerHost dialogServerHost)
            : base(backgroundService, dialogServerHost)
        {
            InitializeComponent();
            AfterInitialize(vm);
        }
    }
}
