/*
 * Holds static state shared across the forms and starts the UI: it sets visual styles, routes
 * unhandled UI-thread exceptions to MainForm's handler, then runs MainForm until it closes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using WebSocketSharp.Server;

[assembly: InternalsVisibleTo("ZalnoRo.Tests")]

namespace ZalnoRo
{
    /// <summary>
    /// 程序入口，以及各窗体与 WebSocket 服务共用的全局状态。
    /// </summary>
    static class Program
    {
        public static WebSocketServer wssv;
        /// <summary>
        /// Device name passed to each SmartPhoneBoxSDK call in ATForm and UpdateForm; it is null
        /// until assigned.
        /// </summary>
        public static string deviceName;
        public static string cbId;
        public static List<string> ccIdList = new List<string>();
        public static string model;
        public static bool isSimSignal;

        /// <summary>
        /// UpdateForm reads isFirmWareUpdate and newFirmWareVersion, and after a successful upgrade
        /// copies the new version into oldFirmWareVersion and clears the flag.
        /// </summary>
        public static bool isClientUpdate;
        public static bool isFirmWareUpdate;
        public static string oldClientVersion;
        public static string oldFirmWareVersion;
        public static string newClientVersion;
        public static string newClientVerUrl;
        public static string newFirmWareVersion;
        public static string newFirmWareDownloadURL;

        public static string recordDeviceName = "";
        public static string playDeviceName = "";

        public static string callTime;
        public static string callCount;
        public static string successCallCount;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must be called before any window is created, which is why it precedes constructing
            // MainForm.
            Application.SetCompatibleTextRenderingDefault(false);
            // Attached before Application.Run so exceptions raised during MainForm's startup
            // already reach the handler.
            Application.ThreadException += new ThreadExceptionEventHandler(MainForm.Form_UIThreadException);
            Application.Run(new MainForm());
        }
    }
}
