/*
 * Creation stored as one SQLite row. Ignore keeps the profiles out of the table, and they are
 * written through a JSON text column instead; exported JSON holds them directly.
 */
using System.Collections.ObjectModel;
using BrickController2.Helpers;
using Newtonsoft.Json;
using SQLite;

namespace BrickController2.CreationManagement
{
    public class Creation : NotifyPropertyChangedSource
    {
        private string _name;

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        [Ignore]
        public ObservableCollection<ControllerProfile> ControllerProfiles { get; set; } = new ObservableCollection<ControllerProfile>();

        // The column that stores the profiles, with their events and actions, in the creation's row.
        [JsonIgnore]
        public string ControllerProfilesJson
        {
            // Serialized on every read, so the stored text reflects the profiles as they are at
            // the moment the row is written.
            get => JsonConvert.SerializeObject(ControllerProfiles);
            // Loading a row replaces the whole collection, so anything still holding the old
            // collection no longer sees changes.
            set => ControllerProfiles = JsonConvert.DeserializeObject<ObservableCollection<ControllerProfile>>(value);
        }
    }
}
