/*
 * Edits one creation: renaming it, adding, opening, deleting and importing its controller
 * profiles, exporting it and starting play. Each change mutates the creation in place and persists
 * it with CreationManager.Update.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrickController2.CreationManagement;
using Xamarin.Forms;

namespace BrickController2.UI.ViewModels
{
    public class CreationPageViewModel : PageViewModelBase
    {
        private readonly CreationManager _creationManager;

        public CreationPageViewModel(CreationManager creationManager, Creation creation)
        {
            _creationManager = creationManager;
            Creation = creation;

            RenameCreationCommand = new Command(async () => await AskNameAsync("Creation", Creation.Name, name =>
            {
                Creation.Name = name;
                _creationManager.Update(Creation);
            }));
            // The trimmed name goes to AddControllerProfile; a cancelled or blank name adds
            // nothing.
            AddControllerProfileCommand = new Command(async () => await AskNameAsync("ControllerProfile", string.Empty, AddControllerProfile));
            // Asks for confirmation using the profile's name, then removes the profile and
            // persists the creation.
            DeleteControllerProfileCommand = new Command<ControllerProfile>(async profile => await DeleteAsync(profile.Name, () =>
            {
                Creation.ControllerProfiles.Remove(profile);
                _creationManager.Update(Creation);
            }));
            ControllerProfileTappedCommand = new Command<ControllerProfile>(async profile => await NavigationService.NavigateToAsync<ControllerProfilePageViewModel>(Creation, profile));
            // Asks for a file name that defaults to the creation name and writes the file to
            // shared storage with the .bc2c extension, e.g. "Car" becomes Car.bc2c.
            ExportCreationCommand = new Command(async () => await ExportAsync(Creation.Name, ".bc2c", path => _creationManager.Export(Creation, path)));
            // Imports a chosen .bc2p file into this creation.
            ImportControllerProfileCommand = new Command(async () => await ImportAsync(".bc2p", path => _creationManager.ImportControllerProfile(Creation, path)));
            PlayCommand = new Command(async () => await PlayAsync());
        }

        public Creation Creation { get; }

        public ICommand RenameCreationCommand { get; }
        public ICommand AddControllerProfileCommand { get; }
        public ICommand DeleteControllerProfileCommand { get; }
        public ICommand ControllerProfileTappedCommand { get; }
        public ICommand ExportCreationCommand { get; }
        public ICommand ImportControllerProfileCommand { get; }
        public ICommand PlayCommand { get; }

        private void AddControllerProfile(string name)
        {
            // The new profile is added, persisted and then opened on its own page for editing.
            var profile = new ControllerProfile { Name = name };
            Creation.ControllerProfiles.Add(profile);
            _creationManager.Update(Creation);
            NavigationService.NavigateToAsync<ControllerProfilePageViewModel>(Creation, profile);
        }

        private async Task PlayAsync()
        {
            // Play uses the first profile; a creation with no profiles does nothing.
            var profile = Creation.ControllerProfiles.FirstOrDefault();
            if (profile != null)
            {
                await NavigationService.NavigateToAsync<PlayerPageViewModel>(Creation, profile);
            }
        }
    }
}
