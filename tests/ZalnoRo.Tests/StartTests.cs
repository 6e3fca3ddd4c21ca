// The start job: the main window's three checks (local port, sound card, phone box).
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace ZalnoRo.Tests
{
    /// <summary>
    /// Starts the program with different buses, or with its port already taken, and reads what the
    /// main window and Program's statics show afterwards. Each body lays out usb/ before App is
    /// built, since the checks run while the program starts.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void WithTheBoxPluggedTheThreeChecksPass() => Isolated.Run(WithTheBoxPluggedTheThreeChecksPassBody);

        static void WithTheBoxPluggedTheThreeChecksPassBody()
        {
            Bus.Clear();
            Bus.Plug(Bus.Box, Bus.SampleBox);
            using (var app = new App())
            {
                Assert.True(Program.wssv.IsListening);
                Assert.Equal(Bus.BoxName, Program.deviceName);
                // The panel below the checks stays hidden when all three pass; the sound test
                // expects it visible when they do not.
                Assert.False(app.On(() => app.Control("centerDownCheckPanel").Visible));
                // The link label is polled, as it may change after the window has appeared.
                Isolated.Until(() => app.Text("LinkStatusLabel") == "已连接设备", "已连接设备");
                // EV785 shows its SIM slot after the operator's name
                Assert.Equal("中国移动1", app.Text("sim1NameLabel"));
                Assert.True(Program.isSimSignal);
            }
        }

        [Fact]
        public void OtherModelsShowTheOperatorAloneAndAnUnregisteredSim() => Isolated.Run(OtherModelsShowTheOperatorAloneAndAnUnregisteredSimBody);

        static void OtherModelsShowTheOperatorAloneAndAnUnregisteredSimBody()
        {
            Bus.Clear();
            // A signal figure of 255 on the second SIM line is what the window must report as a
            // failed registration.
            Bus.Plug("USB#VID_0416&PID_5020#0002", "EV720 V1.0.3\nCHN-CT,89860311111111111111,20\nCHN-UNICOM,89860122222222222222,255\n");
            using (var app = new App())
            {
                // An EV720 shows the operator's name with no slot number after it.
                Isolated.Until(() => app.Text("sim1NameLabel") == "中国电信", "中国电信");
                Assert.Equal("注册网络失败", app.Text("sim2NameLabel"));
            }
        }

        [Fact]
        public void WithNothingOnTheBusTheSoundCheckFails() => Isolated.Run(WithNothingOnTheBusTheSoundCheckFailsBody);

        static void WithNothingOnTheBusTheSoundCheckFailsBody()
        {
            Bus.Clear();
            using (var app = new App())
            {
                Assert.Equal("无声卡输入设备", app.Text("waveDeviceTitleLabel"));
                Assert.True(app.On(() => app.Control("centerDownCheckPanel").Visible));
                // With no box no device name is set; the test accepts null or empty.
                Assert.True(string.IsNullOrEmpty(Program.deviceName));
            }
        }

        [Fact]
        public void WithThePortHeldTheServerDoesNotStart() => Isolated.Run(WithThePortHeldTheServerDoesNotStartBody);

        static void WithThePortHeldTheServerDoesNotStartBody()
        {
            Bus.Clear();
            Bus.Plug(Bus.Box, Bus.SampleBox);
            // Taking the WebSocket port on loopback before App starts makes the server's start
            // fail; finally frees it even when an assert throws.
            var holder = new TcpListener(IPAddress.Loopback, CallApiConfig.WebsocketPort);
            holder.Start();
            try
            {
                using (var app = new App())
                {
                    Assert.Equal("本地端口被占用", app.Text("websocketTitleLabel"));
                    // wssv stays null when the port is taken, which the null-conditional Stop in
                    // App.Dispose tolerates.
                    Assert.Null(Program.wssv);
                }
            }
            finally
            {
                holder.Stop();
            }
        }
    }
}
