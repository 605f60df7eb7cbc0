// Stand-in for the phone's shared storage: a real folder.
using System.IO;
using BrickController2.PlatformServices.SharedFileStorage;

namespace StandInHost
{
    public class SharedFileStorageService : ISharedFileStorageService
    {
        public SharedFileStorageService(string directory)
        {
            SharedStorageDirectory = Directory.CreateDirectory(directory).FullName;
        }

        public bool IsSharedStorageAvailable => Directory.Exists(SharedStorageDirectory);
        public string SharedStorageDirectory { get; }
    }
}
