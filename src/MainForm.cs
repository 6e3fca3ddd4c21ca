/*
 * Runs the main window of a desktop client for a USB phone box, driven from the UI thread. At
 * startup it draws the initial state, then runs three checks in a fixed order: it starts a secure
 * WebSocket server, finds sound input and output devices, and opens the phone device through
 * SmartPhoneBoxSDK. Each check runs only if the one before it passed, and the check panel is
 * hidden only when all three pass. A one-second timer then reads the device's connection state,
 * SIM signal levels, operator name and call statistics into the labels and icons. Device and
 * server state live in static fields on Program, which this form shares with Echo,
 * UsbNotificationHellper and the other forms.
 */
using Beetle.SDK;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Security;
using System.Security.Authentication;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using NAudio.Wave;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;
using ZalnoRo.Properties;

namespace ZalnoRo
{
    public partial class MainForm : Form
    {
        static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set while the left mouse is held on the top bar; together with the press offset below it
        /// drives window dragging, since the form has no system border.
        /// </summary>
        bool mouseDown;

        int mouseXIndex;

        int mouseYIndex;
        /// <summary>
        /// Last known connection state of the phone device. The timer and DeviceInit refresh it,
        /// and linkButton_Click uses it to decide whether the button disconnects or reconnects.
        /// </summary>
        bool status;

        System.Windows.Forms.Timer timeGetSource = null;

        /// <summary>
        /// Signal values are either scaled to 0..100 from the device's 1..31 scale, the raw device
        /// value when it falls outside that range, or 255 when no level could be read.
        /// </summary>
        private int Sim1SignalValue = 0;
        private int Sim2SignalValue = 0;

        System.Windows.Forms.ToolTip ttSim1 = new ToolTip();
        System.Windows.Forms.ToolTip ttSim2 = new ToolTip();

        /// <summary>
        /// Device indexes gathered by BtnInitialize; only the first becomes Program.deviceName.
        /// </summary>
        List<String> deviceList = new List<String>();

        /// <summary>
        /// Native pointer filled by GetSignalLevel_Multi in DeviceInit. The timer dereferences the
        /// same address on every tick without asking the SDK again.
        /// </summary>
        IntPtr pPSignallevel = new IntPtr();

        /// <summary>
        /// Whether the last GetSignalLevel_Multi call succeeded; when false the timer shows both
        /// SIMs as 255.
        /// </summary>
        bool irCallGetSignalLevel;

        /// <summary>
        /// The callback delegate is kept in a field so that a managed reference to it exists for as
        /// long as the form does, while native code holds a pointer to it.
        /// </summary>
        private DeviceNotifyCallBack_Multi stateCallBackDelegate = null;
        /// <summary>
        /// Kept so that InitAndCheckForOther can close the dialog that breakDevice opened.
        /// </summary>
        DisconnectedForm disconnectedForm = null;
        public MainForm()
        {
            InitializeComponent();
            // Init needs the controls that InitializeComponent creates, so the order matters.
            Init();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Stops the WebSocket server before closing. If the server was never created or
                // fails to stop, the error is logged and the window still closes because Close
                // sits in finally.
                Program.wssv.Stop();
            }
            catch (Exception err)
            {
                logger.Error(err,"MainForm.closeButton_Click WebSocketServer 没连接");
            }
            finally
            {
                this.Close();
            }
        }
        #region 窗体移动
        private void minButton_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Records where in the top bar the press happened, in coordinates relative to topPanel.
        /// </summary>
        private void topPanel_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = true;
            mouseXIndex = e.X;
            mouseYIndex = e.Y;

        }
        private void topPanel_MouseUp(object sender, MouseEventArgs e)
        {
            mouseDown = false;
        }
        private void topPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // topPanel sits at the client origin of a borderless form, so its coordinates line up
            // with the window position. Example: form at (300,200), press at (100,10), move to
            // (130,15) gives a new location of (330,205). After the move the cursor is back at
            // (100,10) inside the panel, so the next delta starts from zero again.
            if (mouseDown)
            {
                int x = this.Location.X + e.X - mouseXIndex;
                int y = this.Location.Y + e.Y - mouseYIndex;
                this.Location = new Point(x, y);

            }
        }
        #endregion


        private void linkButton_Click(object sender, EventArgs e)
        {
            // When connected, the click disconnects: the device is closed and the name cleared.
            // The next timer tick then shows the disconnected state because deviceName is empty.
            if (status)
            {
                SmartPhoneBoxSDK.CloseDevice_Multi(Program.deviceName);
                Program.deviceName = null;
            }
            else
            {
                // Otherwise every check row is reset to its waiting icon and default text before
                // the checks run again.
                linkButton.Visible = false;
                LinkStatusLabel.Text = "正在连接设备.....";
                centerDownCheckPanel.Visible = true;
                websocketCheckPictureBox.Image = Image.FromFile("Icon/jc-wait.png");
                websocketTitleLabel.Text = "本地网路检测";
                websocketLoadding.Visible = true;
                websocketCheckPictureBox.Visible = false;
                websocketTitleLabel.Visible = false;
                waveDeviceCheckPictureBox.Image = Image.FromFile("Icon/jc-wait.png");
                waveDeviceTitleLabel.Text = "本地声卡检测";
                waveDeviceLoadding.Visible = true;
                waveDeviceCheckPictureBox.Visible = false;
                waveDeviceTitleLabel.Visible = false;
                deviceCheckPictureBox.Image = Image.FromFile("Icon/jc-wait.png");
                deviceTitleLabel.Text = "话机设备初始化";
                deviceLoadding.Visible = true;
                deviceCheckPictureBox.Visible = false;
                deviceTitleLabel.Visible = false;
                // A server that is already listening is accepted as passed without calling
                // WebsocketInit again. Unlike InitAndCheck, this path does not run the firmware
                // update check after the device succeeds.
                if (Program.wssv != null && Program.wssv.IsListening)
                {
                    websocketCheckPictureBox.Visible = true;
                    websocketTitleLabel.Visible = true;
                    websocketCheckPictureBox.Image = Image.FromFile("Icon/jc-pass.png");
                    websocketLoadding.Visible = false;
                    waveDeviceCheckPictureBox.Visible = true;
                    waveDeviceTitleLabel.Visible = true;
                    waveDeviceLoadding.Visible = true;
                    if (WaveDeviceInit())
                    {
                        waveDeviceCheckPictureBox.Image = Image.FromFile("Icon/jc-pass.png");
                        waveDeviceLoadding.Visible = false;
                        deviceCheckPictureBox.Visible = true;
                        deviceTitleLabel.Visible = true;
                        deviceLoadding.Visible = true;
                        if (DeviceInit())
                        {
                            deviceCheckPictureBox.Image = Image.FromFile("Icon/jc-pass.png");
                            deviceLoadding.Visible = false;
                            centerDownCheckPanel.Visible = false;
                        }
                        else
                        {
                            centerDownCheckPanel.Visible = true;
                        }
                    }
                }else{
                    // With no listening server, the full check sequence runs, including starting
                    // the server.
                    this.InitAndCheck();
                }
            }
        }

        #region Method
        /// <summary>
        /// ShowInit has to come first because it sets up the timer and the default icons that the
        /// checks then overwrite. Any exception, including one from the server certificate or
        /// Start, is logged and swallowed so the window still opens.
        /// </summary>
        private void Init()
        {
            try
            {
                this.setMouseDown(this.Controls);
                ShowInit();
                InitAndCheck();
                // 升级
                if (Program.isClientUpdate || Program.isFirmWareUpdate)
                {
                    UpdateInfo update = new UpdateInfo();
                    update.Show();
                }
                // ws 连接
                if (Program.wssv != null && Program.wssv.IsListening)
                {
                    // Waits one second on the UI thread, then broadcasts a ProductInfo message
                    // with the firmware version, client version and model to every client
                    // connected to the server.
                    Thread.Sleep(1000);
                    CallBackMessage callBackMessageInfo = new CallBackMessage();
                    callBackMessageInfo.message = new JObject();
                    callBackMessageInfo.callbackType = CallBackMessageType.ProductInfo;
                    callBackMessageInfo.message["firmWareVersion"] = Program.oldFirmWareVersion;
                    callBackMessageInfo.message["clientVersion"] = Program.oldClientVersion;
                    callBackMessageInfo.message["model"] = Program.model;
                    var jsonStr = JsonConvert.SerializeObject(callBackMessageInfo, Formatting.Indented);
                    Program.wssv.WebSocketServices.Broadcast(jsonStr);
                }
            } catch (Exception err)
            {
                logger.Error(err, "MainFrom.Init出错");
            }

        }

        /// <summary>
        /// Staged check: server, then sound devices, then phone device. Each stage shows its row
        /// and its loading icon, and a failing stage leaves its own fail icon in place while later
        /// rows stay hidden. When every stage passes, the check panel is hidden. Both panels share
        /// the same spot, and the check panel was added to Controls first, so hiding it uncovers
        /// the call statistics panel beneath.
        /// </summary>
        private void InitAndCheck()
        {
            websocketCheckPictureBox.Visible = true;
            websocketTitleLabel.Visible = true;
            websocketLoadding.Visible = true;
            WebsocketInit();
            // The static back-references are set only once, so the USB notification is registered
            // a single time even if this method runs again.
            if (Echo.mainForm == null)
            {
                Echo.mainForm = this;
            }
            // 插拔监听
            if (UsbNotificationHellper.mainForm == null)
            {
                UsbNotificationHellper.mainForm = this;
                UsbNotificationHellper.RegisterUsbNotification();
            }
            //WebsocketInit
            if (Program.wssv != null && Program.wssv.IsListening)
            {
                websocketCheckPictureBox.Image = Image.FromFile("Icon/jc-pass.png");
                websocketLoadding.Visible = false;
                waveDeviceCheckPictureBox.Visible = true;
                waveDeviceTitleLabel.Visible = true;
                waveDeviceLoadding.Visible = true;
                if (WaveDeviceInit())
                {
                    waveDeviceCheckPictureBox.Image = Image.FromFile("Icon/jc-pass.png");
                    waveDeviceLoadding.Visible = false;
                    deviceCheckPictureBox.Visible = true;
                    deviceTitleLabel.Visible = true;
                    deviceLoadding.Visible = true;
                    if (DeviceInit())
                    {
                        deviceCheckPictureBox.Image = Image.FromFile("Icon/jc-pass.png");
                        deviceLoadding.Visible = false;
                        centerDownCheckPanel.Visible = false;
                        // The update check runs only after a device has opened; it sets the flags
                        // that switch the menu icon and show the client update link.
                        UpdateHelper.checkFirmWareIsNewOrOld();
                        if (Program.isFirmWareUpdate)
                        {
                            menuButton.BackgroundImage = Resources.menu_new;
                            menuListUpdateButton.Image = Resources._new;
                        }
                        if (Program.isClientUpdate)
                        {
                            updateLinkLabel.Visible = true;
                        }
                    }
                    else
                    {
                        centerDownCheckPanel.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Public entry that may be called from another thread: all of its work is sent to the UI
        /// thread through Invoke. Otherwise it runs the same staged checks as InitAndCheck.
        /// </summary>
        public void InitAndCheckForOther()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                //重连与初始化话机前，先关闭断开窗口。
                if (disconnectedForm != null)
                {
                    disconnectedForm.Close();
                }

                websocketCheckPictureBox.Visible = true;
                websocketTitleLabel.Visible = true;
                websocketLoadding.Visible = true;
                // A server that is already listening holds the port itself, so it is not checked
                // again, as in linkButton_Click.
                if (Program.wssv == null || !Program.wssv.IsListening)
                {
                    WebsocketInit();
                }

                if (Echo.mainForm == null)
                {
                    Echo.mainForm = this;
                }
                // 插拔监听
                if (UsbNotificationHellper.mainForm == null)
                {
                    UsbNotificationHellper.mainForm = this;
                    UsbNotificationHellper.RegisterUsbNotification();
                }
                //WebsocketInit
                if (Program.wssv != null && Program.wssv.IsListening)
                {
                    websocketCheckPictureBox.Image = Image.FromFile("Icon/jc-pass.png");
                    websocketLoadding.Visible = false;
                    waveDeviceCheckPictureBox.Visible = true;
                    waveDeviceTitleLabel.Visible = true;
                    waveDeviceLoadding.Visible = true;
                    if (WaveDeviceInit())
                    {
                        waveDeviceCheckPictureBox.Image = Image.FromFile("Icon/jc-pass.png");
                        waveDeviceLoadding.Visible = false;
                        deviceCheckPictureBox.Visible = true;
                        deviceTitleLabel.Visible = true;
                        deviceLoadding.Visible = true;
                        if (DeviceInit())
                        {
                            deviceCheckPictureBox.Image = Image.FromFile("Icon/jc-pass.png");
                            deviceLoadding.Visible = false;
                            centerDownCheckPanel.Visible = false;
                            UpdateHelper.checkFirmWareIsNewOrOld();
                            if (Program.isFirmWareUpdate)
                            {
                                menuButton.BackgroundImage = Resources.menu_new;
                                menuListUpdateButton.Image = Resources._new;
                            }
                            if (Program.isClientUpdate)
                            {
                                updateLinkLabel.Visible = true;
                            }
                        }
                        else
                        {
                            centerDownCheckPanel.Visible = true;
                        }
                    }
                }
            }));
        }

        // 界面初始化
        private void ShowInit()
        {
             

            sim1ValuePictureBox.Image = System.Drawing.Image.FromFile("Icon/6.png");
            sim2ValuePictureBox.Image = System.Drawing.Image.FromFile("Icon/6.png");
            // The polling timer is a Windows Forms timer, so Tick fires on the UI thread once
            // every 1000 ms.
            this.timeGetSource = new System.Windows.Forms.Timer();
            this.timeGetSource.Interval = 1000;
            this.timeGetSource.Tick += new EventHandler(Timer_Tick);
            this.timeGetSource.Start();
            linkButton.Visible = false;
            ttSim1.SetToolTip(this.sim1ValuePictureBox, "未连接无信号");
            ttSim2.SetToolTip(this.sim2ValuePictureBox, "未连接无信号");
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            var lastDotIndex = version.LastIndexOf(".");
            string shortVersion=version.Substring(0,lastDotIndex);
            bottomPanelVersionLabel.Text = shortVersion;
        }

        /// <summary>
        /// ShowInfo Timer_Tick
        /// </summary>
        private void Timer_Tick(object o, EventArgs ars)
        {
            // The tick starts a task that immediately invokes back onto the UI thread, so the SDK
            // calls and label updates below all run on the UI thread and block it while they run.
            Task.Factory.StartNew(() =>
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    if (!string.IsNullOrWhiteSpace(Program.deviceName))
                    {
                        if (irCallGetSignalLevel)
                        {
                            var signalLevel = (Signallevel)Marshal.PtrToStructure(pPSignallevel, typeof(Signallevel));
                            // Levels 1..31 are scaled to a percentage with integer division; other
                            // values pass through unchanged. Example: 31 gives 100, 16 gives
                            // 1600/31 = 51, and 1 gives 3.
                            Sim1SignalValue = (signalLevel.level[0] >= 1 && signalLevel.level[0] <= 31) ? signalLevel.level[0] * 100 / 31 : signalLevel.level[0];
                            Sim2SignalValue = (signalLevel.level[1] >= 1 && signalLevel.level[1] <= 31) ? signalLevel.level[1] * 100 / 31 : signalLevel.level[1];
                            IntPtr ppSimService = new IntPtr();
                            bool irCallGetSim = SmartPhoneBoxSDK.GetSIMService_Multi(Program.deviceName, ref ppSimService);
                            if (irCallGetSim)
                            {
                                SIMService_t simService = (SIMService_t)Marshal.PtrToStructure(ppSimService, typeof(SIMService_t));
                                // Three known provider strings are mapped to Chinese operator
                                // names; any other provider string is shown as it is.
                                var operatorName = simService.service_provider == "CHINA MOBILE" ? "中国移动" : simService.service_provider == "CHN-CT" ? "中国电信" : simService.service_provider == "CHN-UNICOM" ? "中国联通" : simService.service_provider.ToString();
                                if (Program.deviceName.Contains("EV785"))
                                {
                                    // +1 position slot
                                    var tempCbId = String.Empty;
                                    if (!String.IsNullOrWhiteSpace(Program.cbId))
                                    {
                                        // The card slot id is shown one higher than stored.
                                        // Example: a cbId of "0" turns the label into the operator
                                        // name followed by "1". When cbId is blank, nothing is
                                        // appended.
                                        tempCbId = Convert.ToString(Convert.ToInt32(Program.cbId) + 1);
                                    }
                                    sim1NameLabel.Text = operatorName + tempCbId;
                                }
                                else
                                {
                                    sim1NameLabel.Text = operatorName;
                                }
                                ttSim1.SetToolTip(sim1NameLabel, simService.sim_ccid);
                            }
                        }
                        else
                        {
                            Sim1SignalValue = 255;
                            Sim2SignalValue = 255;
                        }
                        // The connection state is read fresh on every tick, and the status text,
                        // button text and logo follow it.
                        status = SmartPhoneBoxSDK.IsDeviceConnected_Multi(Program.deviceName);
                        LinkStatusLabel.Text = status ? "已连接设备" : "已断开连接";
                        linkButton.Visible = true;
                        linkButton.Text = status ? "断开连接" : "重新连接";
                        logoPictureBox.BackgroundImage = status ? Resources.LOGO : Resources.logo_break;
                    }
                    else
                    {
                        // With no device name, both SIMs are marked 255 and the window shows the
                        // disconnected state.
                        Sim1SignalValue = 255;
                        Sim2SignalValue = 255;
                        status = false;
                        LinkStatusLabel.Text = "已断开连接";
                        linkButton.Visible = true;
                        linkButton.Text = "重新连接";
                        logoPictureBox.BackgroundImage = Resources.logo_break;
                    }
                    // The images of the last tick are released once the new ones are shown.
                    Image oldSim1Image = sim1ValuePictureBox.Image, oldSim2Image = sim2ValuePictureBox.Image;
                    sim1ValuePictureBox.Image = GetImageBySignal(Sim1SignalValue);
                    sim2ValuePictureBox.Image = GetImageBySignal(Sim2SignalValue);
                    oldSim1Image?.Dispose();
                    oldSim2Image?.Dispose();
                    ttSim1.SetToolTip(this.sim1ValuePictureBox, (Sim1SignalValue == 255) ? "注册网络失败" : Sim1SignalValue.ToString());
                    ttSim2.SetToolTip(this.sim2ValuePictureBox, (Sim2SignalValue == 255) ? "注册网络失败" : Sim2SignalValue.ToString());

                    // A 255 on SIM 1 also forces its name label to the network registration
                    // failure text.
                    if (Sim1SignalValue == 255)
                    {
                        sim1NameLabel.Text = "注册网络失败";
                        sim1NameLabel.Visible = true;
                    }
                    if (Sim2SignalValue == 255)
                    {
                        sim2NameLabel.Text = "注册网络失败";
                    }
                    // Whether a SIM signal is present depends only on SIM 1.
                    Program.isSimSignal = (Sim1SignalValue == 255) ? false : true;
                    // Call time and counts are copied from shared Program strings that other code
                    // fills in; empty strings leave the previous text on screen.
                    if (!String.IsNullOrEmpty(Program.callTime))
                    {
                        talkTimeLabel.Text = Program.callTime;
                    }
                    if (!String.IsNullOrEmpty(Program.callCount))
                    {
                        callNumLabel.Text = Program.callCount + "次";
                    }
                    if(!String.IsNullOrEmpty(Program.successCallCount))
                    {
                        callSuccessNumLabel.Text = Program.successCallCount + "次";
                    }
                }));
            });
        }
        // 获取图片
        private Image GetImageBySignal(int signal)
        {
            Image image = null;
            if (Program.deviceName == null)
            {
                image = System.Drawing.Image.FromFile("Icon/6.png");
           
            }
            else
            if (signal == 0)
            {
                image = System.Drawing.Image.FromFile("Icon/0.png");
            }
            else if (signal <= 20)
            {
                image = System.Drawing.Image.FromFile("Icon/1.png");
            }
            else if (signal <= 40)
            {
                image = System.Drawing.Image.FromFile("Icon/2.png");
            }
            else if (signal <= 60)
            {
                image = System.Drawing.Image.FromFile("Icon/3.png");
            }
            else if (signal <= 80)
            {
                image = System.Drawing.Image.FromFile("Icon/4.png");
            }
            else if (signal <= 100)
            {
                image = System.Drawing.Image.FromFile("Icon/5.png");
            }
            else if (signal == 255)
            {
                image = Image.FromFile("Icon/6.png");
            }
            else
            {
                image = Image.FromFile("Icon/6.png");
            }
            return image;

        }

        // 初始化 WebSocket
        public void WebsocketInit()
        {
            // Runs the port check on the configured WebSocket port first. If the port is taken,
            // only the fail icon and the port occupied text are shown, and Program.wssv is left as
            // it was.
            bool isPortOccuped = EltelioHelper.IsPortOccupedFun(CallApiConfig.WebsocketPort);
            // 判断 HTTP 服务器启动需要的 HTTP 端口是否被占用，没有被占用才进行 WebSocket-Sharp 服务器的启动
            if (isPortOccuped == true)
            {
                // 将信息输出到 UI
                websocketCheckPictureBox.Image = Image.FromFile("Icon/jc-fail.png");
                websocketTitleLabel.Text = "本地端口被占用";
                websocketLoadding.Visible = false;
            }
            else
            {
                // The second argument makes this a secure (wss) server. TLS 1.2 is the only
                // protocol enabled, revocation is not checked, and clients are not asked for
                // certificates.
                Program.wssv = new WebSocketServer(CallApiConfig.WebsocketPort, true);
                // 建立可信任连接
                // 不检查证书是否吊销
                Program.wssv.SslConfiguration.CheckCertificateRevocation = false;
                // 不要求客户端证书
                Program.wssv.SslConfiguration.ClientCertificateRequired = false;
                Program.wssv.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
                // 服务器端证书、密匙
                var serverCertificate = new X509Certificate2("./server.p12", "<server-certificate-password>");
                // 添加带证书的 wss 
                Program.wssv.SslConfiguration.ServerCertificate = serverCertificate;
                //ws证书认证
                Program.wssv.SslConfiguration.ClientCertificateValidationCallback =
                new RemoteCertificateValidationCallback(
                        (object sender, X509Certificate certificate,
                            X509Chain chain, SslPolicyErrors sslPolicyErrors) =>
                        {
                            // A client certificate, if one is presented, is accepted only when
                            // there are no SSL policy errors.
                            return sslPolicyErrors == SslPolicyErrors.None;
                        }
                );
                // Clients connect at the /Echo path, and the Echo behaviour handles each session.
                // Errors from loading the certificate or from Start propagate to the caller.
                Program.wssv.AddWebSocketService<Echo>("/Echo");
                // ws START
                Program.wssv.Start();

            }
        }

        //初始化话机
        private void BtnInitialize()
        {
            String device_index = String.Empty;
            // Initialize_Multi is called repeatedly and returns one device index per call. The
            // loop ends at the first null or blank result. Duplicates are skipped, and the first
            // collected device becomes Program.deviceName, or an empty string if none was found.
            // The list starts empty each time, so a device that has gone is not chosen again.
            deviceList.Clear();
            while (true)
            {
                device_index = Marshal.PtrToStringAnsi(SmartPhoneBoxSDK.Initialize_Multi());
                if (!string.IsNullOrWhiteSpace(device_index))
                {
                    if (!deviceList.Any(t => t == device_index)) {
                        deviceList.Add(device_index);
                    }
                }
                else
                {
                    // Waits one second after the last device index before choosing the device.
                    Thread.Sleep(1000);
                    break;
                }
            }
            Program.deviceName = deviceList.Count > 0 ? deviceList[0]: string.Empty;
        }

        //初始化话机
        private bool DeviceInit()
        {
            // Enumerates devices first, so Program.deviceName is set, or empty, before any of the
            // per-device calls below.
            BtnInitialize();
            irCallGetSignalLevel = SmartPhoneBoxSDK.GetSignalLevel_Multi(Program.deviceName, ref pPSignallevel);
            if (!string.IsNullOrWhiteSpace(Program.deviceName))
            {
                IntPtr ppSimccid = new IntPtr();
                bool irCallGetSimccid = SmartPhoneBoxSDK.SIMCB_GetCurSIM_Multi(Program.deviceName,ref ppSimccid);
                if (irCallGetSimccid)
                {
                    // Reads the current SIM slot id into Program.cbId; every successful read is
                    // also added to Program.ccIdList.
                    var curSim = (SIMCBCur)Marshal.PtrToStructure(ppSimccid, typeof(SIMCBCur));
                    Program.cbId = Convert.ToString(curSim.simid);
                    if (!String.IsNullOrWhiteSpace(Program.cbId))
                    {
                        Program.ccIdList.Add(Program.cbId);
                    }
                }
            }
            //来去电显示设置

            if (!string.IsNullOrWhiteSpace(Program.deviceName))
            {
                // Setting both fields to 1 turns on number display for incoming and outgoing calls
                // on the device.
                CallSettings callSettings = new CallSettings();
                callSettings.hid_incoming_number_enable = 1;
                callSettings.hid_outgoing_number_enable = 1;
                SmartPhoneBoxSDK.SetCallSettings_Multi(Program.deviceName, callSettings);
                status = SmartPhoneBoxSDK.IsDeviceConnected_Multi(Program.deviceName);
                linkButton.Visible = true;
                linkButton.Text = status ? "断开连接" : "重新连接";
                LinkStatusLabel.Text = status ? "已连接设备" : "已断开连接";

                logoPictureBox.BackgroundImage = status ? Resources.LOGO : Resources.logo_break;

                // Uses the same scaling and operator mapping as Timer_Tick, so the window is
                // filled in at once instead of one tick later.
                if (irCallGetSignalLevel)
                {
                    var signalLevel = (Signallevel)Marshal.PtrToStructure(pPSignallevel, typeof(Signallevel));
                    Sim1SignalValue = (signalLevel.level[0] >= 1 && signalLevel.level[0] <= 31) ? signalLevel.level[0] * 100 / 31 : signalLevel.level[0];
                    Sim2SignalValue = (signalLevel.level[1] >= 1 && signalLevel.level[1] <= 31) ? signalLevel.level[1] * 100 / 31 : signalLevel.level[1];
                    IntPtr ppSimService = new IntPtr();
                    bool irCallGetSim = SmartPhoneBoxSDK.GetSIMService_Multi(Program.deviceName, ref ppSimService);
                    if (irCallGetSim)
                    {
                        SIMService_t simService = (SIMService_t)Marshal.PtrToStructure(ppSimService, typeof(SIMService_t));
                        var operatorName = simService.service_provider == "CHINA MOBILE" ? "中国移动" : simService.service_provider == "CHN-CT" ? "中国电信" : simService.service_provider == "CHN-UNICOM" ? "中国联通" : simService.service_provider.ToString();
                        if (Program.deviceName.Contains("EV785"))
                        {
                            // +1 position slot
                            var tempCbId = Convert.ToString(Convert.ToInt32(Program.cbId) + 1);
                            sim1NameLabel.Text = operatorName + tempCbId;
                        }
                        else
                        {
                            sim1NameLabel.Text = operatorName;
                        }
                        ttSim1.SetToolTip(sim1NameLabel, simService.sim_ccid);
                    }

                }
                else
                {
                    Sim1SignalValue = 255;
                    Sim2SignalValue = 255;
                }
                sim1ValuePictureBox.Image =  GetImageBySignal(Sim1SignalValue);
                sim2ValuePictureBox.Image = GetImageBySignal(Sim2SignalValue);
                ttSim1.SetToolTip(this.sim1ValuePictureBox, (Sim1SignalValue == 255) ? "注册网络失败" : Sim1SignalValue.ToString());
                ttSim2.SetToolTip(this.sim2ValuePictureBox, (Sim2SignalValue == 255) ? "注册网络失败" : Sim2SignalValue.ToString());

                if (Sim1SignalValue == 255)
                {
                    sim1NameLabel.Text = "注册网络失败";
                    sim1NameLabel.Visible = true;
                }
                if (Sim2SignalValue == 255)
                {
                    sim2NameLabel.Text = "注册网络失败";
                }

                // Device notifications from the SDK go to Echo.StateCallBack, which is registered
                // for the chosen device only.
                stateCallBackDelegate = new DeviceNotifyCallBack_Multi(Echo.StateCallBack);
                SmartPhoneBoxSDK.SetNotifyCallBack_Multi(Program.deviceName, stateCallBackDelegate);
            }
            else
            {
                // With no device found, the device row shows its fail icon and text, and false
                // stops the staged check here.
                deviceCheckPictureBox.Image = Image.FromFile("Icon/jc-fail.png");
                deviceTitleLabel.Text = "话机设备初始化失败";
                deviceLoadding.Visible = false;
                return false;
            }
            return true;
        }

        // 声音初始化
        private bool WaveDeviceInit()
        {
            // Needs at least one recording device and one playback device; the missing side is
            // reported on the sound card row.
            if (WaveIn.DeviceCount < 1)
            {
                waveDeviceCheckPictureBox.Image = Image.FromFile("Icon/jc-fail.png");
                waveDeviceTitleLabel.Text = "无声卡输入设备";
                waveDeviceLoadding.Visible = false;
                return false;
            }
            else if (WaveOut.DeviceCount < 1)
            {
                waveDeviceCheckPictureBox.Image = Image.FromFile("Icon/jc-fail.png");
                waveDeviceTitleLabel.Text = "无声卡输出设备";
                waveDeviceLoadding.Visible = false;
                return false;
            }
            else
            {
                var records=new List<WaveInCapabilities>();
                var players=new List<WaveOutCapabilities>();
                var recordIndex=0;
                // Picks the last device whose product name contains "USB" or "usb", and falls back
                // to index 0. Example: inputs "Mic", "USB Audio" and "USB Phone" give index 2. The
                // stored name is the product name followed directly by the product GUID.
                for (int i = 0; i < WaveIn.DeviceCount; i++)
                {
                    records.Add(WaveIn.GetCapabilities(i));
                    if (WaveIn.GetCapabilities(i).ProductName.Contains("USB")|| WaveIn.GetCapabilities(i).ProductName.Contains("usb"))
                    {
                        recordIndex = i;
                    }
                }
                Program.recordDeviceName =records[recordIndex].ProductName+ records[recordIndex].ProductGuid;
               
                var playerIndex = 0;
                for (int i = 0; i < WaveOut.DeviceCount; i++)
                {
                    players.Add(WaveOut.GetCapabilities(i));
                    if (WaveOut.GetCapabilities(i).ProductName.Contains("USB") || WaveOut.GetCapabilities(i).ProductName.Contains("usb"))
                    {
                        playerIndex = i;
                    }
                }
                Program.playDeviceName= players[playerIndex].ProductName + players[playerIndex].ProductGuid;
            }
            // Volume and gain are sent to the device only when Program.deviceName already holds a
            // name from an earlier DeviceInit. On the first pass this method runs before
            // DeviceInit, so the name may still be empty.
            VolumeSettings volumeSettings = new VolumeSettings();
            volumeSettings.volume = 60000;
            volumeSettings.gain = 60000;
            if (!string.IsNullOrWhiteSpace(Program.deviceName))
            {
                SmartPhoneBoxSDK.SetVolumeSettings_Multi(Program.deviceName, volumeSettings);
            }
            return true;
        }
        private void menuButton_Click(object sender, EventArgs e)
        {
            menuListPanel.Visible = !menuListPanel.Visible;
        }
        private void closeButton_MouseMove(object sender, MouseEventArgs e)
        {
            closeButton.BackColor = System.Drawing.Color.FromArgb(243, 81, 81);
        }

        private void closeButton_MouseLeave(object sender, EventArgs e)
        {
            closeButton.BackColor = System.Drawing.Color.Transparent;
        }

        private void minButton_MouseMove(object sender, MouseEventArgs e)
        {
            minButton.BackColor = System.Drawing.Color.FromArgb(237, 144, 88);
        }

        private void minButton_MouseLeave(object sender, EventArgs e)
        {
            minButton.BackColor = System.Drawing.Color.Transparent;
        }

        private void menuButton_MouseMove(object sender, MouseEventArgs e)
        {
            menuButton.BackColor = System.Drawing.Color.FromArgb(237, 144, 88);
        }

        private void menuButton_MouseLeave(object sender, EventArgs e)
        {
            menuButton.BackColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Walks the whole control tree and attaches ctl_MouseDown to every control except the menu
        /// button and the three menu items, so a press anywhere else closes the menu. The children
        /// of menuButton are not visited, while menuListPanel itself does get the handler.
        /// </summary>
        private void setMouseDown(Control.ControlCollection cons)
        {
            foreach (Control item in cons)
            {
                if (item.Name != "menuButton" && item.Name != "menuListWaveButton" && item.Name != "menuListATButton" && item.Name != "menuListUpdateButton")
                {
                    item.MouseDown += new MouseEventHandler(ctl_MouseDown);
                }
                if (item.HasChildren && item.Name != "menuButton")
                {
                    setMouseDown(item.Controls);
                }
            }
        }

        private void ctl_MouseDown(object sender, EventArgs e)
        {
            menuListPanel.Visible = false;
        }

        /// <summary>
        /// Each menu item hides the menu first and then opens its form as a modal dialog.
        /// </summary>
        private void menuListWaveButton_Click(object sender, EventArgs e)
        {
            menuListPanel.Hide();
            WaveForm waveForm = new WaveForm();
            waveForm.ShowDialog();
        }

        private void menuListATButton_Click(object sender, EventArgs e)
        {
            menuListPanel.Hide();
            ATForm atForm = new ATForm();
            atForm.ShowDialog();
        }

        private void menuListUpdateButton_Click(object sender, EventArgs e)
        {
            menuListPanel.Hide();
            // Firmware update needs a device name; without one, only a message box is shown.
            if (!string.IsNullOrWhiteSpace(Program.deviceName))
            {
                UpdateForm updateForm = new UpdateForm();
                updateForm.ShowDialog();
            }
            else
            {
                MessageBox.Show("设备未连接,请先连接设备");
            }
        }

        private void bottomPanelRightLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //将超链接指向某网页

            this.bottomPanelRightLinkLabel.Links[0].LinkData = "http://help.example/?p=2400";

            //使用系统默认的浏览器浏览网页

            System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
        }

        private void updateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Runs the client update through UpdateHelper. The link only becomes visible once
            // Program.isClientUpdate is set after a device opens.
            UpdateHelper.UpdateClient();
        }


        /// <summary>
        /// Called when the device goes away; the work runs on the UI thread. It clears the device
        /// name, shows the disconnected state and icons, then opens the DisconnectedForm as a modal
        /// dialog. Because ShowDialog blocks inside Invoke, the caller's Invoke returns only after
        /// that dialog closes.
        /// </summary>
        public void breakDevice()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                Program.deviceName = null;
                Sim1SignalValue = 255;
                Sim2SignalValue = 255;
                status = false;
                LinkStatusLabel.Text = "已断开连接";
                linkButton.Visible = true;
                linkButton.Text = "重新连接";
                logoPictureBox.BackgroundImage = Resources.logo_break;
                sim1ValuePictureBox.Image = GetImageBySignal(Sim1SignalValue);
                sim2ValuePictureBox.Image = GetImageBySignal(Sim2SignalValue);
                ttSim1.SetToolTip(this.sim1ValuePictureBox, (Sim1SignalValue == 255) ? "注册网络失败" : Sim1SignalValue.ToString());
                ttSim2.SetToolTip(this.sim2ValuePictureBox, (Sim1SignalValue == 255) ? "注册网络失败" : Sim2SignalValue.ToString());
                if (Sim1SignalValue == 255)
                {
                    sim1NameLabel.Text = "注册网络失败";
                    sim1NameLabel.Visible = true;
                }
                if (Sim2SignalValue == 255)
                {
                    sim2NameLabel.Text = "注册网络失败";
                }

                //话机断开后，显示断开窗口
                disconnectedForm = new DisconnectedForm();
                disconnectedForm.StartPosition = FormStartPosition.CenterScreen;
                disconnectedForm.ShowDialog();
                
            }));
        }



        #endregion
        /// <summary>
        /// Has the signature of a ThreadExceptionEventHandler and only logs the exception it
        /// receives.
        /// </summary>
        public static void Form_UIThreadException(object sender, ThreadExceptionEventArgs t)
        {
            logger.Error(t.Exception, "Form_UIThreadException");
        }
    }
}
