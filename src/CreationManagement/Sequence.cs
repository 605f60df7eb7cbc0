/*
 * Named sequence of control points stored as one SQLite row. Loop is a plain column, while the
 * points travel in a JSON text column and appear directly in exported JSON.
 */
using System.Collections.ObjectModel;
using BrickController2.Helpers;
using Newtonsoft.Json;
using SQLite;

namespace BrickController2.CreationManagement
{
    public class Sequence : NotifyPropertyChangedSource
    {
        private string _name;

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public bool Loop { get; set; }

        [Ignore]
        public ObservableCollection<SequenceControlPoint> ControlPoints { get; set; } = new ObservableCollection<SequenceControlPoint>();

        [JsonIgnore]
        public string ControlPointsJson
        {
            // Rebuilt from the current points whenever the row is written.
            get => JsonConvert.SerializeObject(ControlPoints);
            set => ControlPoints = JsonConvert.DeserializeObject<ObservableCollection<SequenceControlPoint>>(value);
        }
    }
}
