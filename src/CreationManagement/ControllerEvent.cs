/*
 * One controller input, picked out by event type and code, with the actions it drives. It is saved
 * only as part of its profile's JSON text.
 */
using System.Collections.ObjectModel;
using BrickController2.PlatformServices.GameController;

namespace BrickController2.CreationManagement
{
    public class ControllerEvent
    {
        public GameControllerEventType EventType { get; set; }
        public string EventCode { get; set; }
        public ObservableCollection<ControllerAction> ControllerActions { get; set; } = new ObservableCollection<ControllerAction>();
    }
}
