/*
 * Each test opens its own KeyboardLink, writes keyboard text to the serial line and checks either
 * the client's selection or the actions recorded in ActionsManager.InvokedActions. Every message
 * here ends in "a"; the last test shows that a message without it is not handed on until the next
 * "a" arrives.
 */
using VideoOS.RemoteClient.Application.Actions;
using VideoOS.RemoteClient.Application.Controllers;
using VideoOS.RemoteClient.Application.Data.ContentTypes;
using VideoOS.RemoteClient.Plugin.KeyboardPluginBase.Actions;
using Xunit;

namespace KeyboardPlugin.Tests
{
    /// <summary>
    /// Each key's work, from the keyboard's bytes on the serial line to the client.
    /// </summary>
    public class SerialLinkTests
    {
        [Fact]
        public void CameraKeyPutsTheCameraWithThatShortcutInTheSelectedItem()
        {
            using (KeyboardLink keyboard = new KeyboardLink())
            {
                // The camera with shortcut "12" is Cameras[3], since the shortcuts run 1, 2, 3,
                // 12.
                keyboard.Send("12#a");
                Assert.Equal(keyboard.Client.Cameras[3].DeviceId, keyboard.Client.Item.CameraId);
            }
        }

        [Fact]
        public void MonitorKeySelectsTheViewWithThatShortcut()
        {
            using (KeyboardLink keyboard = new KeyboardLink())
            {
                // Views[1] is the view with shortcut "2".
                keyboard.Send("2Ma");
                Assert.Same(keyboard.Client.Views[1], keyboard.Client.Controllers.ApplicationController.SelectedView);
            }
        }

        [Fact]
        public void NextAndPreviousStepFromTheSelectedCameraAndViewAndRestartWhenTheSelectionChanges()
        {
            using (KeyboardLink keyboard = new KeyboardLink())
            {
                TestClient client = keyboard.Client;
                ApplicationController application = client.Controllers.ApplicationController;
                // The step keys are remapped to the next/previous camera and monitor actions
                // before any text is sent.
                keyboard.Map("NEXT", typeof(SelectNextCameraAction));
                keyboard.Map("LAST", typeof(SelectPreviousCameraAction));
                keyboard.Map("TOURSEQUENCE", typeof(SelectNextMonitorAction));
                keyboard.Map("CAMERA_HOLD", typeof(SelectPreviousMonitorAction));

                // Starting on Cameras[0], two steps forward and one back end on Cameras[1].
                keyboard.Send("2a2a1a");
                Assert.Equal(client.Cameras[1].DeviceId, client.Item.CameraId);
                CameraContentType.CameraViewItem other = new CameraContentType.CameraViewItem { CameraId = client.Cameras[2].DeviceId };
                // Selecting another item showing Cameras[2] makes the next step back start from
                // that camera, landing on Cameras[1] in the new item.
                application.SelectedViewItem = other;
                keyboard.Send("1a");
                Assert.Equal(client.Cameras[1].DeviceId, other.CameraId);

                // The same holds for views: from Views[0], two steps forward and one back give
                // Views[1], and after reselecting Views[0] one step forward gives Views[1] again.
                keyboard.Send("SaSaHa");
                Assert.Same(client.Views[1], application.SelectedView);
                application.SelectedView = client.Views[0];
                keyboard.Send("Sa");
                Assert.Same(client.Views[1], application.SelectedView);
            }
        }

        [Fact]
        public void JoystickMovesTheCameraAndItsRestStops()
        {
            using (KeyboardLink keyboard = new KeyboardLink())
            {
                keyboard.Send("3L2Ta");
                keyboard.Send("0La");
                // The moving message records one PtzMove with a negative first value for Left and
                // 1 for zoom, and "0L" records the all-zero move that stops the camera.
                Assert.Equal(new[] { "Ptz.PtzMove(-0.375, 0, 1)", "Ptz.PtzMove(0, 0, 0)" }, ActionsManager.InvokedActions);
            }
        }

        [Fact]
        public void PresetKeyGoesToThePresetInPtzModeOnly()
        {
            using (KeyboardLink keyboard = new KeyboardLink())
            {
                keyboard.Send("5\\a");
                // Outside PtzAdjust mode the preset key records nothing; after switching mode the
                // same text records Ptz.PtzPreset(5).
                Assert.Empty(ActionsManager.InvokedActions);
                keyboard.Client.Controllers.ApplicationController.ApplicationMode = ApplicationController.ApplicationModeType.PtzAdjust;
                keyboard.Send("5\\a");
                Assert.Equal(new[] { "Ptz.PtzPreset(5)" }, ActionsManager.InvokedActions);
            }
        }

        [Fact]
        public void FocusAndAuxKeysAskTheClientOnPressOnly()
        {
            using (KeyboardLink keyboard = new KeyboardLink())
            {
                keyboard.Send("1Na");
                keyboard.Send("0Na");
                keyboard.Send("1Aa");
                // The "0N" release records nothing, so only the NEAR and AUX1 presses reach the
                // client.
                Assert.Equal(new[] { "Ptz.PtzFocusUp", "Ptz.PtzAux1" }, ActionsManager.InvokedActions);
            }
        }

        [Fact]
        public void F1KeysShowLiveBrowseAndSetup()
        {
            using (KeyboardLink keyboard = new KeyboardLink())
            {
                keyboard.Send("1%a");
                keyboard.Send("Ja");
                keyboard.Send("Ka");
                Assert.Equal(new[] { "Application.ShowLive", "Application.ShowBrowse", "Application.ShowSetup" }, ActionsManager.InvokedActions);
            }
        }

        [Fact]
        public void PlayKeyAsksToPlayForward()
        {
            using (KeyboardLink keyboard = new KeyboardLink())
            {
                keyboard.Send("1,5,Va");
                Assert.Equal(new[] { "Browse.PlayForward" }, ActionsManager.InvokedActions);
            }
        }

        [Fact]
        public void GenericCommandRunsTheActionOfItsSlotAndNothingForAnEmptySlot()
        {
            using (KeyboardLink keyboard = new KeyboardLink())
            {
                // Only slot "12" has an action; the "7" slot is empty and "7_a" records nothing.
                keyboard.Config.SetKeyNameActionNameMapping("12", "Application.ShowLive");
                keyboard.Send("12_a");
                keyboard.Send("7_a");
                Assert.Equal(new[] { "Application.ShowLive" }, ActionsManager.InvokedActions);
            }
        }

        [Fact]
        public void MessagesAreHandledOnceWhenCompleteInOrderAndUnknownOnesDropped()
        {
            using (KeyboardLink keyboard = new KeyboardLink())
            {
                // "1%" without its ending is not delivered; "aJa" completes it and adds J, giving
                // two messages.
                keyboard.Send("1%");
                Assert.Equal(0, keyboard.Received);
                keyboard.Send("aJa");
                Assert.Equal(2, keyboard.Received);
                // "99X" is dropped without counting, so only "1N" raises Received to three.
                keyboard.Send("99Xa1Na");
                Assert.Equal(3, keyboard.Received);
                Assert.Equal(new[] { "Application.ShowLive", "Application.ShowBrowse", "Ptz.PtzFocusUp" }, ActionsManager.InvokedActions);
            }
        }
    }
}
