/*
 * Base for every page. After the XAML loads, it binds the view model and finds the dialog element.
 * While the page is shown, it registers that dialog server and listens for application sleep and
 * resume. These reach the view model as disappearing and appearing, so it treats going to the
 * background like leaving the page.
 */
using System;
using BrickController2.UI.Services.Background;
using BrickController2.UI.Services.Dialog;
using BrickController2.UI.ViewModels;
using Xamarin.Forms;

namespace BrickController2.UI.Pages
{
    public class PageBase : ContentPage
    {
        private readonly IBackgroundService _backgroundService;
        private readonly IDialogServerHost _dialogServerHost;
        private IDialogServer _dialogServer;

        protected PageBase(IBackgroundService backgroundService, IDialogServerHost dialogServerHost)
        {
            _backgroundService = backgroundService;
            _dialogServerHost = dialogServerHost;
        }

        /// <summary>
        /// Valid only after AfterInitialize has set the binding context.
        /// </summary>
        private PageViewModelBase ViewModel => (PageViewModelBase)BindingContext;

        protected void AfterInitialize(PageViewModelBase vm)
        {
            BindingContext = vm;
            _dialogServer = this.FindByName<IDialogServer>("Dialogs");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscriptions last only while the page is shown, so pages hidden under others in the
            // navigation stack don't react to sleep or resume.
            _dialogServerHost.RegisterDialogServer(_dialogServer);
            _backgroundService.ApplicationSleepEvent += OnApplicationSleep;
            _backgroundService.ApplicationResumeEvent += OnApplicationResume;
            ViewModel.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Teardown runs in the reverse order of OnAppearing.
            ViewModel.OnDisappearing();
            _backgroundService.ApplicationSleepEvent -= OnApplicationSleep;
            _backgroundService.ApplicationResumeEvent -= OnApplicationResume;
            _dialogServerHost.UnregisterDialogServer(_dialogServer);
            base.OnDisappearing();
        }

        private void OnApplicationSleep(object sender, EventArgs e)
        {
            ViewModel.OnDisappearing();
        }

        private void OnApplicationResume(object sender, EventArgs e)
        {
            ViewModel.OnAppearing();
        }
    }
}
