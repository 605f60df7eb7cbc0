/*
 * Main list of creations, with commands to add, open, delete and import creations and to open the
 * settings, devices, controller tester, sequences and about pages. Creations returns the manager's
 * own collection, not a copy.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using BrickController2.CreationManagement;
using Xamarin.Forms;

namespace BrickController2.UI.ViewModels
{
    public class CreationListPageViewModel : PageViewModelBase
    {
        private readonly CreationManager _creationManager;

        public CreationListPageViewModel(CreationManager creationManager)
        {
            _creationManager = creationManager;

            // The trimmed name creates the creation through the manager, and the returned creation
            // opens at once on its page; a cancelled or blank name adds nothing.
            AddCreationCommand = new Command(async () => await AskNameAsync("Creation", string.Empty, name => NavigationService.NavigateToAsync<CreationPageViewModel>(_creationManager.AddCreation(name))));
            CreationTappedCommand = new Command<Creation>(async creation => await NavigationService.NavigateToAsync<CreationPageViewModel>(creation));
            // The manager receives the bound collection along with the creation to remove.
            DeleteCreationCommand = new Command<Creation>(async creation => await DeleteAsync(creation.Name, () => _creationManager.Delete(Creations, creation)));
            // Lists .bc2c files in shared storage and hands the chosen path to the manager; a
            // failing import shows a warning instead of throwing.
            ImportCreationCommand = new Command(async () => await ImportAsync(".bc2c", path => _creationManager.ImportCreation(path)));
            OpenSettingsPageCommand = new Command(async () => await NavigationService.NavigateToAsync<SettingsPageViewModel>());
            NavigateToDevicesCommand = new Command(async () => await NavigationService.NavigateToAsync<DeviceListPageViewModel>());
            NavigateToControllerTesterCommand = new Command(async () => await NavigationService.NavigateToAsync<ControllerTesterPageViewModel>());
            NavigateToSequencesCommand = new Command(async () => await NavigationService.NavigateToAsync<SequenceListPageViewModel>());
            NavigateToAboutCommand = new Command(async () => await NavigationService.NavigateToAsync<AboutPageViewModel>());
        }

        public ObservableCollection<Creation> Creations => _creationManager.Creations;

        public ICommand AddCreationCommand { get; }
        public ICommand CreationTappedCommand { get; }
        public ICommand DeleteCreationCommand { get; }
        public ICommand ImportCreationCommand { get; }
        public ICommand OpenSettingsPageCommand { get; }
        public ICommand NavigateToDevicesCommand { get; }
        public ICommand NavigateToControllerTesterCommand { get; }
        public ICommand NavigateToSequencesCommand { get; }
        public ICommand NavigateToAboutCommand { get; }
    }
}
