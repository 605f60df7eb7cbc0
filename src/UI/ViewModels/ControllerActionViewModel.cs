/*
 * Read-only row data for one controller action, computed once from the action and its device,
 * which may be null.
 */
using BrickController2.CreationManagement;
using BrickController2.DeviceManagement;
using BrickController2.UI.Services.Translation;

namespace BrickController2.UI.ViewModels
{
    public class ControllerActionViewModel
    {
        public ControllerActionViewModel(ControllerEvent controllerEvent, ControllerAction controllerAction, Device device, ITranslationService translationService)
        {
            ControllerEvent = controllerEvent;
            ControllerAction = controllerAction;
            // Valid only when the device exists and the stored channel is below its channel count;
            // channel 3 on a four-channel device passes, channel 4 fails.
            ControllerActionValid = device != null && controllerAction.Channel < device.NumberOfChannels;
            DeviceName = device?.Name ?? translationService.Translate("Missing");
            // Without a device, the type is the DeviceType default.
            DeviceType = device?.DeviceType ?? default;
            InvertName = translationService.Translate(controllerAction.IsInvert ? "Inv" : "NonInv");
        }

        public ControllerEvent ControllerEvent { get; }
        public ControllerAction ControllerAction { get; }
        public bool ControllerActionValid { get; }
        public string DeviceName { get; }
        public DeviceType DeviceType { get; }
        public int Channel => ControllerAction.Channel;
        public string InvertName { get; }
    }
}
