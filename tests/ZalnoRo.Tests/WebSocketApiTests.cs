// The WebSocket API: a page's commands through Echo, and the box's events that it broadcasts.
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Beetle.SDK;
using Xunit;

namespace ZalnoRo.Tests
{
    /// <summary>
    /// Plays a web page's part over the program's WebSocket: each test starts the program with a
    /// bus, opens a Client, sends commands and reads the reply, while FarEnd plays the other party
    /// of a call and Next takes the broadcasts that follow in order. Client keeps replies and
    /// broadcasts in separate queues, so a Send and a Next can interleave without taking each
    /// other's messages. Replies carry code 1 on success and code 2 with a message on failure. The
    /// last tests unplug and replug boxes and follow the reconnect through the window and Program's
    /// statics.
    /// </summary>
    public class WebSocketApiTests
    {
        static App StartWithBox(string box = Bus.SampleBox, params string[] headsets)
        {
            Bus.Clear();
            Bus.Plug(Bus.Box, box);
            // Headsets are empty device files; with one plugged, an unplugged box still leaves a
            // sound card.
            foreach (var headset in headsets) Bus.Plug(headset);
            return new App();
        }

        [Fact]
        public void CommandsReadAndSwitchTheBox() => Isolated.Run(CommandsReadAndSwitchTheBoxBody);

        static void CommandsReadAndSwitchTheBoxBody()
        {
            using (var app = StartWithBox())
            using (var page = new Client())
            {
                // Initialize reports the first SIM line of SampleBox: its ICCID, and the model
                // taken from the box's first line.
                var init = page.Send(CallMessageType.Initialize);
                Assert.Equal(1, (int)init["code"]);
                Assert.True((bool)init["result"]["success"]);
                Assert.Equal("89860012345678901234", (string)init["result"]["ccid"]);
                Assert.Equal("EV785", (string)init["result"]["cbName"]);
                Assert.True((bool)page.Send(CallMessageType.IsDeviceConnected)["result"]["success"]);
                // A freshly started program has no pending command, so success is false here.
                Assert.False((bool)page.Send(CallMessageType.IsExistUnexecutedCommand)["result"]["success"]);
                Assert.Equal("DEVICE_STATE_IDLE", (string)page.Send(CallMessageType.GetCurrentState)["result"]["state"]);

                // CBNext moves to the second SIM, whose ICCID comes back.
                var next = page.Send(CallMessageType.CBNext);
                Assert.True((bool)next["result"]["cBNext"]);
                Assert.Equal("89860198765432109876", (string)next["result"]["ccid"]);

                page.Send(CallMessageType.CallbackDataToShowOnClient, new { callTime = "01时02分03秒", callCount = "7", successCallCount = "5" });
                // The window appends 次 to the counts, so callCount 7 shows as 7次 while callTime is
                // shown as sent; the labels change after the reply, so the first is polled.
                Isolated.Until(() => app.Text("callNumLabel") == "7次", "the call figures on the window");
                Assert.Equal("01时02分03秒", app.Text("talkTimeLabel"));
                Assert.Equal("5次", app.Text("callSuccessNumLabel"));
            }
        }

        [Fact]
        public void AnOutgoingCallRingsConnectsTakesDtmfAndEnds() => Isolated.Run(AnOutgoingCallRingsConnectsTakesDtmfAndEndsBody);

        static void AnOutgoingCallRingsConnectsTakesDtmfAndEndsBody()
        {
            using (var app = StartWithBox())
            using (var page = new Client())
            {
                // Dial replies at once; the outgoing and ring-back broadcasts follow in that
                // order.
                Assert.True((bool)page.Send(CallMessageType.Dial, new { phoneNumber = "13800000000" })["result"]["success"]);
                page.Next(CallBackMessageType.CallOutGoing);
                page.Next(CallBackMessageType.CallRingBack);
                // While ringing back the state is DIALING, until the far end picks up.
                Assert.Equal("DEVICE_STATE_DIALING", (string)page.Send(CallMessageType.GetCurrentState)["result"]["state"]);
                Assert.True(SmartPhoneBoxSDK.FarEnd("pickup"));
                page.Next(CallBackMessageType.CallConnected);

                Assert.Equal(1, (int)page.Send(CallMessageType.DTMF, new { number = "5" })["code"]);
                // Only one DTMF character per message is accepted: "12" is refused with code 2.
                var tooLong = page.Send(CallMessageType.DTMF, new { number = "12" });
                Assert.Equal(2, (int)tooLong["code"]);
                Assert.Equal("单词发送DTMF字符长度不能大于1!", (string)tooLong["msg"]);

                Assert.True((bool)page.Send(CallMessageType.HungUp, new { phoneNumber = "13800000000" })["result"]["success"]);
                // Hanging up is broadcast with the number, then the call record, then the idle
                // state, and Next requires that order.
                Assert.Equal("13800000000", (string)page.Next(CallBackMessageType.DailinEnd)["phoneNumber"]);
                var record = page.Next(CallBackMessageType.CallRecord, 20);
                Assert.Equal("去电", (string)record["callType"]);
                Assert.Equal("接通", (string)record["connectState"]);
                page.Next(CallBackMessageType.Idel);
                // Once the call is over, a DTMF send fails.
                var dtmf = page.Send(CallMessageType.DTMF, new { number = "5" });
                Assert.Equal("发送DTMF失败!", (string)dtmf["msg"]);
            }
        }

        [Fact]
        public void AnIncomingCallIsAnsweredAndACallWaitingIsMissed() => Isolated.Run(AnIncomingCallIsAnsweredAndACallWaitingIsMissedBody);

        static void AnIncomingCallIsAnsweredAndACallWaitingIsMissedBody()
        {
            using (var app = StartWithBox())
            using (var page = new Client())
            {
                Assert.True(SmartPhoneBoxSDK.FarEnd("ring 13912345678"));
                Assert.Equal("13912345678", (string)page.Next(CallBackMessageType.Dailin)["phoneNumber"]);
                Assert.True((bool)page.Send(CallMessageType.Answer, new { phoneNumber = "13912345678" })["result"]["success"]);
                page.Next(CallBackMessageType.CallConnected);

                // A second ring during the connected call must come to the page as a missed call
                // record, not as another Dailin.
                Assert.True(SmartPhoneBoxSDK.FarEnd("ring 13700000000"));
                var missed = page.Next(CallBackMessageType.MissCallRecord);
                Assert.Equal("13700000000", (string)missed["number"]);
                Assert.Equal("错过", (string)missed["connectState"]);

                Assert.True(SmartPhoneBoxSDK.FarEnd("trace hello"));
                // Quiet waits 1 s and is true only if no broadcast arrives; one that did arrive
                // would be taken from the queue.
                Assert.True(page.Quiet(1000), "a trace is not broadcast");

                Assert.True(SmartPhoneBoxSDK.FarEnd("hangup"));
                page.Next(CallBackMessageType.DailinEnd);
                Assert.Equal("来电", (string)page.Next(CallBackMessageType.CallRecord, 20)["callType"]);
            }
        }

        [Fact]
        public void BadCommandsAnswerCodeTwo() => Isolated.Run(BadCommandsAnswerCodeTwoBody);

        static void BadCommandsAnswerCodeTwoBody()
        {
            using (var app = StartWithBox())
            using (var page = new Client())
            {
                // Raw strings reach the parser as they are: text that is not JSON, and a
                // messageType with no matching value, each get their own message.
                Assert.Equal("信息格式错误", (string)page.Send("not json")["msg"]);
                Assert.Equal("消息类型不存在", (string)page.Send("{\"messageType\": 99}")["msg"]);
                // An empty phone number, and below an empty DTMF value, are refused with code 2
                // and a message of their own.
                var dial = page.Send(CallMessageType.Dial, new { phoneNumber = "" });
                Assert.Equal(2, (int)dial["code"]);
                Assert.Equal("拨打电话需要指定目标电话号码", (string)dial["msg"]);
                var dtmf = page.Send(CallMessageType.DTMF, new { number = "" });
                Assert.Equal(2, (int)dtmf["code"]);
                Assert.Equal("DTMF值不能为空!", (string)dtmf["msg"]);
            }
        }

        [Fact]
        public void WithoutABoxEveryCommandFails() => Isolated.Run(WithoutABoxEveryCommandFailsBody);

        static void WithoutABoxEveryCommandFailsBody()
        {
            Bus.Clear();
            // Only a headset is plugged, so the program has a sound card but no box.
            Bus.Plug("headset");
            using (var app = new App())
            using (var page = new Client())
            {
                var reply = page.Send(CallMessageType.Initialize);
                Assert.Equal(2, (int)reply["code"]);
                Assert.Equal("话机初始化失败", (string)reply["msg"]);
            }
        }

        [Fact]
        public void AnUnpluggedBoxWithNoSoundCardLeftOpensTheDisconnectedDialog() => Isolated.Run(AnUnpluggedBoxWithNoSoundCardLeftOpensTheDisconnectedDialogBody);

        static void AnUnpluggedBoxWithNoSoundCardLeftOpensTheDisconnectedDialogBody()
        {
            using (var app = StartWithBox())
            {
                Bus.Unplug(Bus.Box);
                // Without a headset the unplugged box leaves no sound card, and the disconnected
                // dialog must appear.
                var dialog = app.Dialog<DisconnectedForm>();
                Assert.Equal("已断开连接", app.Text("LinkStatusLabel"));
                // Unplugging sets deviceName to null, not to an empty string.
                Assert.Null(Program.deviceName);
                app.Click(dialog, "button");
                Isolated.Until(() => !Application.OpenForms.OfType<DisconnectedForm>().Any(), "the dialog to close");
            }
        }

        [Fact]
        public void AnUnpluggedBoxStopsTheServerUntilItIsPluggedInAgain() => Isolated.Run(AnUnpluggedBoxStopsTheServerUntilItIsPluggedInAgainBody);

        static void AnUnpluggedBoxStopsTheServerUntilItIsPluggedInAgainBody()
        {
            using (var app = StartWithBox(Bus.SampleBox, "headset"))
            {
                Bus.Unplug(Bus.Box);
                // With the headset still present, unplugging the box must stop the server.
                Isolated.Until(() => !Program.wssv.IsListening, "the server to stop");
                Bus.Plug(Bus.Box, Bus.SampleBox);
                Isolated.Until(() => Program.wssv.IsListening && app.Text("LinkStatusLabel") == "已连接设备", "the server and the box back");
                // A new Client is opened, as the server has only been listening again since the
                // replug.
                using (var page = new Client())
                    Assert.True((bool)page.Send(CallMessageType.Initialize)["result"]["success"]);
            }
        }

        [Fact]
        public void ABoxBackForTheLastReconnectAttemptStaysTheDevice() => Isolated.Run(ABoxBackForTheLastReconnectAttemptStaysTheDeviceBody);

        static void ABoxBackForTheLastReconnectAttemptStaysTheDeviceBody()
        {
            using (var app = StartWithBox(Bus.SampleBox, "headset"))
            {
                Bus.Unplug(Bus.Box);
                // Each of the three attempts looks for the box, waits 1 s, then 0.5 s more: the box
                // comes back 1.2 s after the first has failed, while the second waits.
                Isolated.Until(() => app.Text("deviceTitleLabel") == "话机设备初始化失败", "the first attempt to fail");
                // With the first failure seen, 1.2 s puts the replug after the second attempt's
                // search, within its 1.5 s of waiting.
                Thread.Sleep(1200);
                Bus.Plug(Bus.Box, Bus.SampleBox);
                Isolated.Until(() => Program.deviceName == Bus.BoxName, "the last attempt");
                // Two seconds covers what remains of the attempts, so a later failure would have
                // opened the dialog or cleared deviceName before these asserts.
                Thread.Sleep(2000);
                Assert.False(Application.OpenForms.OfType<DisconnectedForm>().Any(), "the disconnected dialog");
                Assert.Equal(Bus.BoxName, Program.deviceName);
                Assert.Equal("已连接设备", app.Text("LinkStatusLabel"));
            }
        }

        [Fact]
        public void AnotherBoxPluggedInForTheFirstBecomesTheDevice() => Isolated.Run(AnotherBoxPluggedInForTheFirstBecomesTheDeviceBody);

        static void AnotherBoxPluggedInForTheFirstBecomesTheDeviceBody()
        {
            using (var app = StartWithBox(Bus.SampleBox, "headset"))
            {
                Bus.Unplug(Bus.Box);
                // A box on serial 0002 takes the place of the unplugged one and must be named
                // EV720_0002.
                Bus.Plug("USB#VID_0416&PID_5020#0002", "EV720 V1.0.3\nCHN-CT,89860311111111111111,20\n");
                Isolated.Until(() => Program.deviceName == "EV720_0002" && app.Text("LinkStatusLabel") == "已连接设备", "the new box", 15);
                Isolated.Until(() => app.Text("sim1NameLabel") == "中国电信", "its operator");
            }
        }
    }
}
