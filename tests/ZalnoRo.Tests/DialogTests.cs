// The menu's dialogs: 声音调试 (WaveForm) against the sound stand-in and the box, AT调试 (ATForm).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Beetle.SDK;
using NAudio.Wave;
using Xunit;

namespace ZalnoRo.Tests
{
    /// <summary>
    /// Drives the menu's sound and AT dialogs on the UI thread of a program started for each test,
    /// then reads back through the SDK what reached the box. Open and Close pair a waiting menu
    /// click with a non-waiting item click and a poll, because the item opens a modal dialog that
    /// would hold up Invoke until it closed. Start lays out the bus before App is built, so the
    /// program finds the box and a headset when it starts. Raise calls a control's protected On…
    /// method by reflection where setting a property alone raises no mouse or drop-down event.
    /// </summary>
    public class DialogTests
    {
        static TForm Open<TForm>(App app, string menuItem) where TForm : Form
        {
            // Invoke waits for the handler to return, which suits the menu button; the item click
            // on the next line must not wait, since ShowDialog keeps its handler running until the
            // dialog closes.
            app.On(() => ((Button)app.Control("menuButton")).PerformClick());
            app.Click(app.Form, menuItem);
            return app.Dialog<TForm>();
        }

        static void Close(App app, Form dialog)
        {
            app.Click(dialog, "closeButton");
            // Visible is read through Invoke so the check runs on the UI thread; Until polls every
            // 100 ms for up to 10 s.
            Isolated.Until(() => !app.On(() => dialog.Visible), "the dialog to close");
        }

        // What the mouse does to a control: the protected On… method that raises the event.
        static void Raise(Control control, string method, EventArgs args) =>
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });

        static App Start(string box)
        {
            Bus.Clear();
            // The box file carries the model and SIM lines; the empty "headset" file adds the
            // second recording device that the first test counts.
            Bus.Plug(Bus.Box, box);
            Bus.Plug("headset");
            // App must come after the bus is laid out: its constructor runs the program's entry
            // point and waits up to 30 s for the main window.
            return new App();
        }

        [Fact]
        public void TheSoundDialogListsTheDevicesAndKeepsTheVolumeAndThePlayDevice() => Isolated.Run(TheSoundDialogListsTheDevicesAndKeepsTheVolumeAndThePlayDeviceBody);

        static void TheSoundDialogListsTheDevicesAndKeepsTheVolumeAndThePlayDeviceBody()
        {
            using (var app = Start(Bus.SampleBox))
            {
                var dialog = Open<WaveForm>(app, "menuListWaveButton");
                app.On(() =>
                {
                    var records = (ComboBox)App.Control(dialog, "cmbRecordDeviceComboBox");
                    Assert.Equal(2, records.Items.Count);
                    // The box's sound device is listed first and is the one selected; each item
                    // only has to start with the device name.
                    Assert.StartsWith("USB Phone 0001", (string)records.SelectedItem);
                    Assert.StartsWith("Headset headset", (string)records.Items[1]);
                    var volume = (TrackBar)App.Control(dialog, "InTrackBar");
                    volume.Value = 40;
                    // Setting Value raises no mouse event, so the protected OnMouseUp is called to
                    // run the handler that the box's volume setting depends on.
                    Raise(volume, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    var plays = (ComboBox)App.Control(dialog, "cmbPlayDeviceComboBox");
                    plays.SelectedIndex = 1;
                    // Likewise SelectedIndex alone is not taken as the user's choice;
                    // OnDropDownClosed runs the handler that keeps the play device.
                    Raise(plays, "OnDropDownClosed", EventArgs.Empty);
                });
                IntPtr settings = IntPtr.Zero;
                Assert.True(SmartPhoneBoxSDK.GetVolumeSettings_Multi(Bus.BoxName, ref settings));
                // The box holds the bar's value times 1000: 40 on the bar reads back as 40000.
                Assert.Equal(40000, ((VolumeSettings)Marshal.PtrToStructure(settings, typeof(VolumeSettings))).volume);
                Close(app, dialog);

                // A second opening must show the same volume and play device, so both outlive the
                // first dialog instance.
                dialog = Open<WaveForm>(app, "menuListWaveButton");
                Assert.Equal(40, app.On(() => ((TrackBar)App.Control(dialog, "InTrackBar")).Value));
                Assert.Equal(1, app.On(() => ((ComboBox)App.Control(dialog, "cmbPlayDeviceComboBox")).SelectedIndex));
            }
        }

        [Fact]
        public void TheSoundDialogOpensForABoxWithoutAVolumeScale() => Isolated.Run(TheSoundDialogOpensForABoxWithoutAVolumeScaleBody);

        static void TheSoundDialogOpensForABoxWithoutAVolumeScaleBody()
        {
            // An EV760 box on serial 0001 is named EV760_0001, model plus the bus path's last
            // segment, the same rule that gives Bus.BoxName.
            using (var app = Start("EV760 V3.0.1\nCHN-UNICOM,89860100000000000000,20\n"))
            {
                var dialog = Open<WaveForm>(app, "menuListWaveButton");
                // The output bar is released at its starting value without being moved, so the
                // gain read back from the box must be 0.
                app.On(() => Raise(App.Control(dialog, "OutTrackBar"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                IntPtr settings = IntPtr.Zero;
                Assert.True(SmartPhoneBoxSDK.GetVolumeSettings_Multi("EV760_0001", ref settings));
                Assert.Equal(0, ((VolumeSettings)Marshal.PtrToStructure(settings, typeof(VolumeSettings))).gain);
            }
        }

        [Fact]
        public void TheSoundDialogOpensAfterSayingTheVolumeCouldNotBeRead() => Isolated.Run(TheSoundDialogOpensAfterSayingTheVolumeCouldNotBeReadBody);

        static void TheSoundDialogOpensAfterSayingTheVolumeCouldNotBeReadBody()
        {
            using (var app = Start(Bus.SampleBox))
            {
                // The box goes before the program has heard of it: the dialog's reads fail.
                app.On(() => ((Button)app.Control("menuButton")).PerformClick());
                Bus.Unplug(Bus.Box);
                app.Click(app.Form, "menuListWaveButton");
                // The message box is found by its type name, since its type is not referenced
                // here; the string passed to Until below is only the label of the wait.
                Func<Form> message = () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                Isolated.Until(() => app.On(message) != null, "读取声音大小设置失败!");
                // Closing it lets the menu handler go on, and the sound dialog must still open
                // after the failed read.
                app.On(() => message().Close());
                app.Dialog<WaveForm>();
            }
        }

        [Fact]
        public void TheDefaultRecordingPlaysToItsEndAndARecordingFollows() => Isolated.Run(TheDefaultRecordingPlaysToItsEndAndARecordingFollowsBody);

        static void TheDefaultRecordingPlaysToItsEndAndARecordingFollowsBody()
        {
            using (var app = Start(Bus.SampleBox))
            {
                var dialog = Open<WaveForm>(app, "menuListWaveButton");
                Func<string> text = () => app.On(() => App.Control(dialog, "defaultPlaybutton").Text);
                app.Click(dialog, "defaultPlaybutton");
                // The button's text doubles as the player's state: 停止播放 while playing, back to
                // 播放默认录音 once the file has played out.
                Isolated.Until(() => text() == "停止播放", "playback to start");
                // Audio/default.m4a lasts 2 s: the bar counts its whole seconds plus one.
                Assert.Equal(3, app.On(() => ((ProgressBar)App.Control(dialog, "playProgressBar")).Maximum));
                Isolated.Until(() => text() == "播放默认录音", "playback to end");

                // The closed player's handle is stale: the recorder opened next must not answer to it.
                app.Click(dialog, "recordButton");
                // One second between the two clicks gives the WAV some audio, so its TotalTime can
                // exceed zero.
                Thread.Sleep(1000);
                app.Click(dialog, "recordButton");
                // The file is polled because its header is only complete once the recorder has let
                // go of it.
                Isolated.Until(() => Recorded() > TimeSpan.Zero, "the recording to be written");
            }
        }

        // The WAV's header holds its length once the recording has stopped; until then it may be unreadable.
        static TimeSpan Recorded()
        {
            try
            {
                // Single requires exactly one recorded*.wav in Audio; with none or several it
                // throws InvalidOperationException, which the filter below does not catch, so the
                // wait ends with that error.
                using (var reader = new WaveFileReader(Directory.GetFiles("Audio", "recorded*.wav").Single())) return reader.TotalTime;
            }
            catch (Exception e) when (e is IOException || e is FormatException)
            {
                // Zero keeps Until polling until the header can be read.
                return TimeSpan.Zero;
            }
        }

        [Fact]
        public void TheAtDialogShowsTheBoxsReplies() => Isolated.Run(TheAtDialogShowsTheBoxsRepliesBody);

        static void TheAtDialogShowsTheBoxsRepliesBody()
        {
            using (var app = Start(Bus.SampleBox))
            {
                var dialog = Open<ATForm>(app, "menuListATButton");
                // The whole exchange runs in one Invoke, so the reply box is read right after the
                // send button's handler returns; the test thus expects the reply to be written
                // during the click.
                Func<string, string> send = command => app.On(() =>
                {
                    App.Control(dialog, "commandTextBox").Text = command;
                    ((Button)App.Control(dialog, "sendButton")).PerformClick();
                    return App.Control(dialog, "replyTextBox").Text;
                });
                // 24 is the signal figure on the first SIM line of SampleBox.
                Assert.Contains("+CSQ: 24,99", send("AT+CSQ"));
                Assert.EndsWith("AT+XYZ\r\nERROR\r\n", send("AT+XYZ"));
                var before = app.On(() => App.Control(dialog, "replyTextBox").Text);
                // A command of only a space must leave the reply box as it was and put the prompt
                // into the hint label instead.
                Assert.Equal(before, send(" "));
                Assert.Equal("请输入AT指令", app.On(() => App.Control(dialog, "hintLabel").Text));
            }
        }
    }
}
