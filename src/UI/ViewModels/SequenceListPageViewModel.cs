/*
 * Backs the sequence list. Its commands ask for a name and open the new sequence for editing,
 * delete a sequence after asking, open a tapped sequence, and import one from a .bc2s file, all
 * through the creation manager.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using BrickController2.CreationManagement;
using Xamarin.Forms;

namespace BrickController2.UI.ViewModels
{
    public class SequenceListPageViewModel : PageViewModelBase
    {
        private readonly CreationManager _creationManager;

        public SequenceListPageViewModel(CreationManager creationManager)
        {
            _creationManager = creationManager;

            AddSequenceCommand = new Command(async () => await AskNameAsync("Sequence", string.Empty, name => NavigationService.NavigateToAsync<SequencePageViewModel>(_creationManager.AddSequence(name))));
            DeleteSequenceCommand = new Command<Sequence>(async sequence => await DeleteAsync(sequence.Name, () => _creationManager.Delete(Sequences, sequence)));
            SequenceTappedCommand = new Command<Sequence>(async sequence => await NavigationService.NavigateToAsync<SequencePageViewModel>(sequence));
            ImportSequenceCommand = new Command(async () => await ImportAsync(".bc2s", path => _creationManager.ImportSequence(path)));
        }

        /// <summary>
        /// Returns the creation manager's own collection rather than a copy, so changes the manager
        /// makes to it show on the page without a refresh.
        /// </summary>
        public ObservableCollection<Sequence> Sequences => _creationManager.Sequences;

        public ICommand AddSequenceCommand { get; }
        public ICommand DeleteSequenceCommand { get; }
        public ICommand SequenceTappedCommand { get; }
        public ICommand ImportSequenceCommand { get; }
    }
}
