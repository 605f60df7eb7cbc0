/*
 * Edits one controller profile of a creation: its name, its controller events and their actions,
 * plus export and play. Each change mutates the profile in place and then persists the owning
 * creation through CreationManager.Update. The displayed ControllerEvents groups are rebuilt from
 * the profile on each appearance and after each removal, not kept in sync item by item. New events
 * come from a controller input captured by the dialog service, and actions are edited on the
 * action page.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrickController2.CreationManagement;
using BrickController2.DeviceManagement;
using Xamarin.Forms;

namespace BrickController2.UI.ViewModels
{
    public class ControllerProfilePageViewModel : PageViewModelBase
    {
        private readonly CreationManager _creationManager;
        private readonly DeviceManager _deviceManager;
        private readonly Creation _creation;

        public ControllerProfilePageViewModel(CreationManager creationManager, DeviceManager deviceManager, Creation creation, ControllerProfile controllerProfile)
        {
            _creationManager = creationManager;
            _deviceManager = deviceManager;
            _creation = creation;
            ControllerProfile = controllerProfile;

            RenameProfileCommand = new Command(async () => await AskNameAsync("ControllerProfile", ControllerProfile.Name, name =>
            {
                ControllerProfile.Name = name;
                _creationManager.Update(_creation);
            }));
            AddControllerEventCommand = new Command(async () => await AddControllerEventAsync());
            // The confirmation names the event by its code.
            DeleteControllerEventCommand = new Command<ControllerEvent>(async controllerEvent => await DeleteAsync(controllerEvent.EventCode, () => Remove(ControllerProfile.ControllerEvents, controllerEvent)));
            // The confirmation names the action's device, or is blank if the device is not found;
            // the action is removed from the first event whose actions contain it.
            DeleteControllerActionCommand = new Command<ControllerAction>(async action => await DeleteAsync(_deviceManager.FindDevice(action.DeviceId)?.Name, () => Remove(ControllerProfile.ControllerEvents.First(e => e.ControllerActions.Contains(action)).ControllerActions, action)));
            // Opens the action page on the existing action, so saving there updates it in place.
            ControllerActionTappedCommand = new Command<ControllerActionViewModel>(async item => await NavigationService.NavigateToAsync<ControllerActionPageViewModel>(_creation, item.ControllerEvent, item.ControllerAction));
            ExportControllerProfileCommand = new Command(async () => await ExportAsync(ControllerProfile.Name, ".bc2p", path => _creationManager.Export(ControllerProfile, path)));
            PlayCommand = new Command(async () => await NavigationService.NavigateToAsync<PlayerPageViewModel>(_creation, ControllerProfile));
        }

        public ControllerProfile ControllerProfile { get; }
        public ObservableCollection<ControllerEventViewModel> ControllerEvents { get; } = new ObservableCollection<ControllerEventViewModel>();

        public ICommand RenameProfileCommand { get; }
        public ICommand AddControllerEventCommand { get; }
        public ICommand DeleteControllerEventCommand { get; }
        public ICommand DeleteControllerActionCommand { get; }
        public ICommand ControllerActionTappedCommand { get; }
        public ICommand ExportControllerProfileCommand { get; }
        public ICommand PlayCommand { get; }

        /// <summary>
        /// Rebuilds the list, since the action page changes the actions while this page is hidden.
        /// </summary>
        public override void OnAppearing()
        {
            ControllerEvents.Clear();
            foreach (var controllerEvent in ControllerProfile.ControllerEvents)
            {
                // Each row looks up its device by id; a device that is not found shows as Missing
                // and is marked invalid.
                ControllerEvents.Add(new ControllerEventViewModel(controllerEvent, controllerEvent.ControllerActions.Select(action => new ControllerActionViewModel(controllerEvent, action, _deviceManager.FindDevice(action.DeviceId), TranslationService))));
            }
        }

        private async Task AddControllerEventAsync()
        {
            var input = await DialogService.ShowGameControllerEventDialogAsync(Translate("Controller"), Translate("PressButtonOrMoveJoystick"));
            // Null means the dialog was cancelled without controller input.
            if (input == null)
            {
                return;
            }

            // Reuses an event with the same type and code, so pressing the same button twice adds
            // actions to one event.
            var controllerEvent = ControllerProfile.ControllerEvents.FirstOrDefault(e => e.EventType == input.EventType && e.EventCode == input.EventCode);
            if (controllerEvent == null)
            {
                controllerEvent = new ControllerEvent { EventType = input.EventType, EventCode = input.EventCode };
                ControllerProfile.ControllerEvents.Add(controllerEvent);
                // A new event is persisted at once, before any action is saved for it.
                _creationManager.Update(_creation);
            }

            // The fresh action is not in the event yet; the action page adds it only on save.
            await NavigationService.NavigateToAsync<ControllerActionPageViewModel>(_creation, controllerEvent, new ControllerAction());
        }

        private void Remove<T>(ICollection<T> items, T item)
        {
            items.Remove(item);
            _creationManager.Update(_creation);
            // Rebuilds the rows so the removed item disappears from the page.
            OnAppearing();
        }
    }
}
