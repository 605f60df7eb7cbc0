using System.IO;
using System.Linq;
using BrickController2;
using BrickController2.CreationManagement;
using BrickController2.DeviceManagement;
using BrickController2.PlatformServices.GameController;
using BrickController2.UI.Controls;
using BrickController2.UI.Pages;
using BrickController2.UI.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;
using static BrickController2.PlatformServices.GameController.GameControllerEventType;

namespace Tests
{
    public class AppTests : AppTest
    {
        private DevicePageViewModel OpenDevice(DeviceType deviceType)
        {
            Tap("NavigateToDevices");
            Tap("Scan");
            Tap("DeviceTapped", ViewModel<DeviceListPageViewModel>().Devices.Single(d => d.DeviceType == deviceType));
            return ViewModel<DevicePageViewModel>();
        }

        private ControllerProfilePageViewModel OpenProfile()
        {
            OpenDevice(DeviceType.BuWizz);
            // Opening a device first scans, so the device pickers of later actions have the
            // scanned devices to offer; the two Backs return to the creation list.
            Back();
            Back();
            Enter("AddCreation", "Truck");
            Enter("AddControllerProfile", "Default");
            return ViewModel<ControllerProfilePageViewModel>();
        }

        private void AddAction(GameControllerEventType eventType, string eventCode, int device, int channel, bool invert)
        {
            Tap("AddControllerEvent");
            // The input sent while the new event waits for one gives that event its type and code.
            Host.GameController.Send(eventType, eventCode, 1);
            var pickers = Elements(Page).OfType<Picker>().ToList();
            // Picking the other device first (index 0 for 1, index 1 for 0) makes the last
            // assignment a real change, because setting a picker to its current index raises no
            // change. The channel is set in between.
            pickers[0].SelectedIndex = 1 - device;
            pickers[1].SelectedIndex = channel;
            pickers[0].SelectedIndex = device;
            Elements(Page).OfType<Switch>().Single().IsToggled = invert;
            Tap("SaveControllerAction");
        }

        private Creation StoredCreation()
        {
            // The restarted app reads only what was stored. SingleOrDefault gives null when no
            // creation is stored and throws if there is more than one.
            Restart();
            return ViewModel<CreationListPageViewModel>().Creations.SingleOrDefault();
        }

        [Fact]
        public void StartShowsTheCreationListWhoseButtonsOpenTheirPages()
        {
            Assert.Equal("Creations", Page.Title);
            Tap("NavigateToAbout");
            Assert.Contains(Elements(Page).OfType<Label>(), label => label.Text == typeof(App).Assembly.GetName().Version.ToString());
            Back();
            Tap("NavigateToSequences");
            Assert.IsType<SequenceListPage>(Page);
            Back();
            Tap("OpenSettingsPage");
            Assert.IsType<SettingsPage>(Page);
        }

        [Fact]
        public void CreationIsAddedRenamedGivenProfilesAndDeletedAfterAsking()
        {
            // A blank name is refused with an error dialog, which has to be dismissed before the
            // next add.
            Enter("AddCreation", " ");
            Assert.Contains("can not be empty", DialogText);
            Answer("Ok");
            Enter("AddCreation", "Truck");
            var creation = ViewModel<CreationPageViewModel>().Creation;
            Enter("RenameCreation", "Crane");
            Enter("AddControllerProfile", "Spare");
            Back();
            // Adding the profile opens its page, so Back returns to the creation page, where the
            // new profile is the first one.
            Tap("ControllerProfileTapped", creation.ControllerProfiles[0]);
            Assert.Equal("Spare", ViewModel<ControllerProfilePageViewModel>().ControllerProfile.Name);
            Back();
            // Confirm answers Yes by default, so the profile is deleted, and the restart shows
            // that the rename and the delete were both stored.
            Confirm("DeleteControllerProfile", creation.ControllerProfiles[0]);
            creation = StoredCreation();
            Assert.Equal("Crane", creation.Name);
            Assert.Empty(creation.ControllerProfiles);
            // Answering No keeps the creation; only the confirmed delete leaves nothing stored.
            Confirm("DeleteCreation", creation, "No");
            Confirm("DeleteCreation", creation);
            Assert.Null(StoredCreation());
        }

        [Fact]
        public void ExportedCreationImportsWholeAndABrokenFileIsReported()
        {
            Tap("ImportCreation");
            Assert.Contains("No files", DialogText);
            Answer("Ok");
            Enter("AddCreation", "Truck");
            var creation = ViewModel<CreationPageViewModel>().Creation;
            creation.ControllerProfiles.Add(new ControllerProfile { ControllerEvents = { new ControllerEvent { ControllerActions = { new ControllerAction { Channel = 2 } } } } });
            Enter("ExportCreation", "truck");
            Back();
            // A truncated JSON file is offered under its name without the extension and reports a
            // failure when picked.
            File.WriteAllText(SharedFile("broken.bc2c"), "{ \"Name\": ");
            Tap("ImportCreation");
            Answer("broken");
            Assert.Contains("Failed", DialogText);
            Answer("Ok");
            Tap("ImportCreation");
            Answer("truck");
            var imported = ViewModel<CreationListPageViewModel>().Creations.Last();
            // The import must keep the name and serialize its profiles the same as the export, yet
            // receive a new Id.
            Assert.Equal((creation.Name, JsonConvert.SerializeObject(creation.ControllerProfiles)), (imported.Name, JsonConvert.SerializeObject(imported.ControllerProfiles)));
            Assert.NotEqual(creation.Id, imported.Id);
        }

        [Fact]
        public void InputsGetActionsOnPickedDevicesAndChannelsAndUnknownOnesAreMarked()
        {
            var vm = OpenProfile();
            // Both actions land on the single X event; device indexes 1 and 0 are expected to show
            // the device names listed below.
            AddAction(Axis, "X", 1, 2, true);
            AddAction(Axis, "X", 0, 3, false);
            Tap("AddControllerEvent");
            // A cancelled add leaves no new event, so one event remains.
            Answer("Cancel");
            var items = vm.ControllerEvents.Single();
            Assert.Equal(new[] { "X BuWizz2 2 Inv", "X BuWizz 3 Non-inv" }, items.Select(a => $"{a.ControllerEvent.EventCode} {a.DeviceName} {a.Channel} {a.InvertName}"));
            Tap("ControllerActionTapped", items[0]);
            Elements(Page).OfType<Switch>().Single().IsToggled = false;
            Tap("SaveControllerAction");
            // One added action names an unknown device and the other a channel too high for its
            // device. Calling OnAppearing again revalidates the actions, and only these two are
            // expected to be invalid.
            vm.ControllerProfile.ControllerEvents[0].ControllerActions.Add(new ControllerAction { DeviceId = "gone" });
            vm.ControllerProfile.ControllerEvents[0].ControllerActions.Add(new ControllerAction { DeviceId = "00:80:E1:00:00:01", Channel = 4 });
            vm.OnAppearing();
            Assert.Equal(new[] { true, true, false, false }, vm.ControllerEvents.Single().Select(a => a.ControllerActionValid));
            // The restart checks that turning off the first action's invert switch was stored.
            Assert.False(StoredCreation().ControllerProfiles[0].ControllerEvents[0].ControllerActions[0].IsInvert);
        }

        [Fact]
        public void ProfileIsExportedAndImportedAndItsEventsDeletedAfterAsking()
        {
            var vm = OpenProfile();
            AddAction(Axis, "A", 1, 3, true);
            AddAction(Axis, "B", 1, 0, false);
            // The export is taken before the deletes, so the imported profile still has the first
            // event's action.
            Enter("ExportControllerProfile", "default");
            Confirm("DeleteControllerAction", vm.ControllerProfile.ControllerEvents[0].ControllerActions[0]);
            Confirm("DeleteControllerEvent", vm.ControllerProfile.ControllerEvents[1]);
            // Deleting the first event's only action and then the whole second event leaves one
            // event with no actions.
            Assert.Empty(vm.ControllerEvents.Single());
            Back();
            Tap("ImportControllerProfile");
            Answer("default");
            // The import becomes the creation's second profile.
            var action = ViewModel<CreationPageViewModel>().Creation.ControllerProfiles[1].ControllerEvents[0].ControllerActions.Single();
            Assert.Equal(("00:80:E1:00:00:02", 3, true), (action.DeviceId, action.Channel, action.IsInvert));
        }

        [Fact]
        public void ControllerInputDrivesTheMappedOutputsWhilePlaying()
        {
            OpenProfile();
            AddAction(Axis, "X", 1, 0, false);
            AddAction(Axis, "X", 1, 2, true);
            Tap("Play");
            Assert.IsType<PlayerPage>(Page);
            Host.GameController.Send(Axis, "X", 0.4f);
            // One X axis event updates both mapped actions, channel 0 as is and channel 2
            // inverted, and the expected bytes are the last write that results.
            Assert.Equal("103300CD0000", LastWrite);
            var writes = Host.BluetoothLE.Writes.Count;
            // A Button input with the same code matches no event because the type differs, so
            // nothing is written.
            Host.GameController.Send(GameControllerEventType.Button, "X", 1);
            Assert.Equal(writes, Host.BluetoothLE.Writes.Count);
            Back();
            // After Back, the player page has unsubscribed and written its zero outputs, so
            // further input leaves the last write unchanged.
            Host.GameController.Send(Axis, "X", 1);
            Assert.Equal("100000000000", LastWrite);
        }

        [Fact]
        public void ScannedDevicesShowTheirDetailsAndAreRenamed()
        {
            var device = OpenDevice(DeviceType.BuWizz2).Device;
            // Opening the device connects it and reads its details from the simulated
            // characteristics.
            Assert.Equal((DeviceState.Connected, "75", "1.2.16", "2.0"), (device.DeviceState, device.BatteryVoltage, device.FirmwareVersion, device.HardwareVersion));
            Enter("Rename", "Loader");
            Back();
            // Leaving the device page disconnects the device.
            Assert.Equal(DeviceState.Disconnected, device.DeviceState);
            Tap("Scan");
            Restart();
            Tap("NavigateToDevices");
            // The new name is still there after the restart, so it was stored.
            Assert.Equal(new[] { "BuWizz BuWizz", "BuWizz2 Loader" }, ViewModel<DeviceListPageViewModel>().Devices.Select(d => $"{d.DeviceType} {d.Name}"));
        }

        [Fact]
        public void OutputsAndLevelsAreSentInEachProtocol()
        {
            // A DeviceType.BuWizz2 device is expected not to count as IsBuWizzDevice, and its page
            // shows four channel labels.
            Assert.False(OpenDevice(DeviceType.BuWizz2).IsBuWizzDevice);
            Assert.Equal(new[] { "1", "2", "3", "4" }, Elements(Page).OfType<DeviceChannelLabel>().Select(label => label.Text));
            Elements(Page).OfType<SegmentedControl>().Last().SelectedIndex = 3;
            Assert.Equal("1104", LastWrite);
            var slider = Elements(Page).OfType<ExtendedSlider>().ElementAt(1);
            slider.Value = -100;
            Assert.Equal("100081000000", LastWrite);
            slider.Value = 40;
            Assert.Equal("100033000000", LastWrite);
            ((ISliderController)slider).SendDragCompleted();
            Assert.Equal("100000000000", LastWrite);
            Back();
            Back();
            var vm = OpenDevice(DeviceType.BuWizz);
            // On this device type the outputs are set through the view model, and the level change
            // then sends the single expected write.
            vm.DeviceOutputs[0].Output = 100;
            vm.DeviceOutputs[1].Output = -40;
            Elements(Page).OfType<SegmentedControl>().First().SelectedIndex = 2;
            Assert.Equal("BF59000040", LastWrite);
        }

        [Fact]
        public void EditedSequenceIsSaved()
        {
            Tap("NavigateToSequences");
            Enter("AddSequence", "Wave");
            Enter("RenameSequence", "Ramp");
            // As the final assertion shows, the page's single switch is bound to Loop.
            Elements(Page).OfType<Switch>().Single().IsToggled = true;
            Tap("AddControlPoint");
            Tap("AddControlPoint");
            var points = ViewModel<SequencePageViewModel>().Sequence.ControlPoints;
            points[1].Value = 0.5f;
            // Deleting the first point leaves the edited one, whose value 0.5 has to survive.
            Tap("DeleteControlPoint", points[0]);
            Back();
            // Back runs OnDisappearing, which stores the sequence, and the restart proves it was
            // saved.
            Restart();
            Tap("NavigateToSequences");
            var sequence = ViewModel<SequenceListPageViewModel>().Sequences.Single();
            Assert.Equal(("Ramp", true, 0.5f), (sequence.Name, sequence.Loop, sequence.ControlPoints.Single().Value));
        }

        [Fact]
        public void SequenceIsImportedAndDeletedAfterAsking()
        {
            // The file sets only a name and one 100 ms control point; the import offers it under
            // its file name without the extension.
            File.WriteAllText(SharedFile("wave.bc2s"), "{ \"Name\": \"Wave\", \"ControlPoints\": [ { \"DurationMs\": 100 } ] }");
            Tap("NavigateToSequences");
            Tap("ImportSequence");
            Answer("wave");
            var sequences = ViewModel<SequenceListPageViewModel>().Sequences;
            Tap("SequenceTapped", sequences[0]);
            Assert.Equal(100, ViewModel<SequencePageViewModel>().Sequence.ControlPoints[0].DurationMs);
            Back();
            Confirm("DeleteSequence", sequences[0]);
            // The list is the manager's own collection, so the delete empties the instance taken
            // before it.
            Assert.Empty(sequences);
        }

        [Fact]
        public void ControllerTesterShowsEachInputsLatestValueWhileShown()
        {
            Tap("NavigateToControllerTester");
            Host.GameController.Send(Axis, "X", 0.1f);
            Host.GameController.Send(GameControllerEventType.Button, "A", 1);
            // A second X axis input replaces the first value, so each input appears once with its
            // latest value.
            Host.GameController.Send(Axis, "X", -0.4f);
            var events = ViewModel<ControllerTesterPageViewModel>().ControllerEvents;
            Back();
            // Input sent after leaving the page is not recorded, so Y never appears.
            Host.GameController.Send(Axis, "Y", 1);
            Assert.Equal(new[] { "Axis X -0.4", "Button A 1" }, events.Select(e => $"{e.EventType} {e.EventCode} {e.Value}"));
        }

        [Fact]
        public void PickedThemeIsAppliedShownAndKept()
        {
            Tap("OpenSettingsPage");
            Tap("SelectTheme");
            Answer("Dark");
            // The settings page shows the picked theme's name on a button.
            Assert.Contains(Elements(Page).OfType<Button>(), button => button.Text == "Dark");
            Restart();
            // After a restart the stored theme is applied to the app's resources.
            Assert.Equal(Color.FromHex("#121212"), Application.Current.Resources["PageBackgroundColor"]);
        }
    }
}
