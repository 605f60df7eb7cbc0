/*
 * Named group of controller events inside a creation. Renaming raises PropertyChanged, while edits
 * to the event list reach the database only when the owning creation is updated.
 */
using System.Collections.ObjectModel;
using BrickController2.Helpers;

namespace BrickController2.CreationManagement
{
    public class ControllerProfile : NotifyPropertyChangedSource
    {
        private string _name;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public ObservableCollection<ControllerEvent> ControllerEvents { get; set; } = new ObservableCollection<ControllerEvent>();
    }
}
