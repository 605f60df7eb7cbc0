/*
 * Keeps the creations and sequences from SQLite in observable lists and changes both together:
 * add, import and delete write the database first and then the list. Update writes only the row,
 * including the profile or control point JSON that the entities build when read. Import and export
 * move single items as JSON files.
 */
using System.Collections.ObjectModel;
using System.IO;
using Newtonsoft.Json;
using SQLite;

namespace BrickController2.CreationManagement
{
    public class CreationManager
    {
        private readonly SQLiteConnection _database;

        public CreationManager(SQLiteConnection database)
        {
            _database = database;
            // CreateTable keeps a table that already exists, so the rows read next survive
            // restarts.
            _database.CreateTable<Creation>();
            _database.CreateTable<Sequence>();
            Creations = new ObservableCollection<Creation>(_database.Table<Creation>());
            Sequences = new ObservableCollection<Sequence>(_database.Table<Sequence>());
        }

        public ObservableCollection<Creation> Creations { get; }
        public ObservableCollection<Sequence> Sequences { get; }

        public Creation AddCreation(string name)
        {
            return Add(Creations, new Creation { Name = name });
        }

        public Sequence AddSequence(string name)
        {
            return Add(Sequences, new Sequence { Name = name });
        }

        /// <summary>
        /// Also needed after editing profiles or control points, since their JSON column is rebuilt
        /// only when the row is written.
        /// </summary>
        public void Update(object item)
        {
            _database.Update(item);
        }

        public void Delete<T>(ObservableCollection<T> items, T item)
        {
            _database.Delete(item);
            items.Remove(item);
        }

        public Creation ImportCreation(string path)
        {
            return Add(Creations, Import<Creation>(path));
        }

        public Sequence ImportSequence(string path)
        {
            return Add(Sequences, Import<Sequence>(path));
        }

        /// <summary>
        /// The profile lives in the creation's JSON column, so the whole creation row is rewritten
        /// to save it.
        /// </summary>
        public ControllerProfile ImportControllerProfile(Creation creation, string path)
        {
            var profile = Import<ControllerProfile>(path);
            creation.ControllerProfiles.Add(profile);
            Update(creation);
            return profile;
        }

        public void Export(object item, string path)
        {
            // Creations and sequences export their nested lists directly, because their JSON
            // column properties are excluded from JSON.
            File.WriteAllText(path, JsonConvert.SerializeObject(item, Formatting.Indented));
        }

        private T Add<T>(ObservableCollection<T> items, T item)
        {
            // The row is inserted before the item joins the list, so list observers see an item
            // that already has its stored Id.
            _database.Insert(item);
            items.Add(item);
            return item;
        }

        private static T Import<T>(string path)
        {
            // A file holding just null deserializes to null and is rejected, with the path as the
            // message; malformed JSON throws from the deserializer instead.
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) ?? throw new InvalidDataException(path);
        }
    }
}
