/*
 * A list of action rows that also carries the controller event the rows belong to; the profile
 * page builds one per event.
 */
using System.Collections.Generic;
using BrickController2.CreationManagement;

namespace BrickController2.UI.ViewModels
{
    public class ControllerEventViewModel : List<ControllerActionViewModel>
    {
        public ControllerEventViewModel(ControllerEvent controllerEvent, IEnumerable<ControllerActionViewModel> actions)
            : base(actions)
        {
            ControllerEvent = controllerEvent;
        }

        public ControllerEvent ControllerEvent { get; }
    }
}
