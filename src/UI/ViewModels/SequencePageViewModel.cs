/*
 * Edits one sequence in place: renaming, adding control points and removing them all change the
 * Sequence object itself, and the creation manager stores it when the page disappears.
 */
using System.Windows.Input;
using BrickController2.CreationManagement;
using Xamarin.Forms;

namespace BrickController2.UI.ViewModels
{
    public class SequencePageViewModel : PageViewModelBase
    {
        private readonly CreationManager _creationManager;

        public SequencePageViewModel(CreationManager creationManager, Sequence sequence)
        {
            _creationManager = creationManager;
            Sequence = sequence;
            RenameSequenceCommand = new Command(async () => await AskNameAsync("Sequence", Sequence.Name, name => Sequence.Name = name));
            // A new control point lasts 1000 ms, and its other fields keep their defaults.
            AddControlPointCommand = new Command(() => Sequence.ControlPoints.Add(new SequenceControlPoint { DurationMs = 1000 }));
            DeleteControlPointCommand = new Command<SequenceControlPoint>(controlPoint => Sequence.ControlPoints.Remove(controlPoint));
        }

        public Sequence Sequence { get; }

        public ICommand RenameSequenceCommand { get; }
        public ICommand AddControlPointCommand { get; }
        public ICommand DeleteControlPointCommand { get; }

        // The page edits the sequence itself, so leaving it is what saves it.
        public override void OnDisappearing()
        {
            _creationManager.Update(Sequence);
        }
    }
}
