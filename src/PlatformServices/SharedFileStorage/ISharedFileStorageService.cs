/*
 * Reports whether shared storage exists and the directory it uses.
 */
namespace BrickController2.PlatformServices.SharedFileStorage
{
    public interface ISharedFileStorageService
    {
        bool IsSharedStorageAvailable { get; }
        string SharedStorageDirectory { get; }
    }
}
