/*
 * Watches WMI for USB devices being plugged in or removed and reacts to one specific device.
 * RegisterUsbNotification starts two event watchers on Win32_USBControllerDevice instances; each
 * event is reduced to a (pid, vid) pair taken from the device path, and only the matching pair is
 * acted on. Insertion re-runs the main form's device check once a device name is known, guarded by
 * an interlocked flag; removal records the current cbId and stops the websocket server. The
 * watchers, the flag and the main form reference are static and shared by all handlers.
 */
using System;
using System.Linq;
using System.Threading;

using System.Management;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;


namespace ZalnoRo
{
    /// <summary>
    /// All working members are static; the constructors set nothing.
    /// </summary>
    public class UsbNotificationHellper
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// 0 when no insertion check is running, 1 while one is; changed through Interlocked so
        /// overlapping insertion events cannot both enter.
        /// </summary>
        private static int InsertFlag = 0;

        /// <summary>
        /// Kept in static fields so the watchers stay referenced for the life of the process and
        /// keep delivering events.
        /// </summary>
        private static ManagementEventWatcher removeWatcher = null;
        private static ManagementEventWatcher insertWatcher = null;

        /// <summary>
        /// Must be set before the first insertion event, because USBInserted calls it without a
        /// null check.
        /// </summary>
        public static MainForm mainForm;

        public UsbNotificationHellper()
        {
        }

        public UsbNotificationHellper(MainForm main)
        {
            
        }

        #region 通用方法
        /// <summary> 
        /// 注册USB事件捕获 
        /// </summary> 
        public static void RegisterUsbNotification()
        {
            // Each registration catches its own errors, so a failure to watch removal does not
            // stop insertion watching.
            AddRemoveUSBHandler();
            AddInsertUSBHandler();
        }

        /// <summary>
        /// 添加移除/拔出事件监视
        /// </summary>
        private static void AddRemoveUSBHandler()
        {
            ManagementScope scope = new ManagementScope(@"root\CIMV2");
            scope.Options.EnablePrivileges = true;
            try
            {
                //3秒钟监视一次 
                WqlEventQuery q = new WqlEventQuery();
                q.EventClassName = "__InstanceDeletionEvent";
       
                // WMI polls at this interval, so an insertion or removal can be reported up to
                // about 3 seconds late.
                q.WithinInterval = new TimeSpan(0, 0, 3);
                // Win32_USBControllerDevice links a controller to a device, and one physical
                // device can have several such links, so one plug action can raise more than one
                // event.
                q.Condition = @"TargetInstance ISA 'Win32_USBControllerdevice'";
                removeWatcher = new ManagementEventWatcher(scope, q);
                // EventArrived runs on a WMI callback thread, not on the UI thread.
                removeWatcher.EventArrived += new EventArrivedEventHandler(USBRemoved);
                removeWatcher.Start();
            }
            catch (Exception e)
            {
                logger.Error(e, "USB移除事件监视注册失败");
                // Non-null here only if construction succeeded and Start then threw.
                if (removeWatcher != null)
                {
                    removeWatcher.Stop();
                }
            }
        }
        /// <summary>
        /// 添加插入/插入事件监视
        /// </summary>
        private static void AddInsertUSBHandler()
        {
            ManagementScope scope = new ManagementScope(@"root\CIMV2");
            scope.Options.EnablePrivileges = true;
            try
            {
                //3秒钟监视一次 
                WqlEventQuery q = new WqlEventQuery();
                q.EventClassName = "__InstanceCreationEvent";
                q.WithinInterval = new TimeSpan(0, 0, 3);

                q.Condition = @"TargetInstance ISA 'Win32_USBControllerdevice'";
                insertWatcher = new ManagementEventWatcher(scope, q);
                insertWatcher.EventArrived += new EventArrivedEventHandler(USBInserted);
                insertWatcher.Start();
            }
            catch (Exception e)
            {
                logger.Error(e, "USB插入事件监视注册失败");
                if (insertWatcher != null)
                {
                    insertWatcher.Stop();
                }
            }

        }
        #region 查询设备
        /// <summary>
        /// 格式如下：
        /// \\.\USB#VID_1234&PID_0006#6&1cbb0f0e&0&8#{a5dcbf10-6530-11d2-901f-00c04fb951ed}
        /// 解析得出：VID_1234&PID_0006
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Tuple<int, int> GetDeviceIDFromDevicePath(string path)
        {
            // Returns (pid, vid), in that order, both parsed as hex; (0, 0) for blank input, and
            // either part stays 0 when its marker is absent.
            if (string.IsNullOrWhiteSpace(path)) return new Tuple<int, int>(0, 0);
            int pid = 0, vid = 0;
            // The marker match ignores case, so "pid_" is found as well.
            int index = path.IndexOf("PID_", System.StringComparison.CurrentCultureIgnoreCase);
            if (index >= 0)
            {
                int index0 = path.IndexOf("\\", index);
                index0 = index0 < 0 ? int.MaxValue : index0;
                int index1 = path.IndexOf("&", index);
                index1 = index1 < 0 ? int.MaxValue : index1;
                int index2 = path.IndexOf("#", index);
                index2 = index2 < 0 ? int.MaxValue : index2;
                // The number ends at the first "\", "&" or "#" after the marker, or at the end of
                // the string; the min with path.Length keeps this in range, so the check below
                // always passes.
                int lastIndex = Math.Min(Math.Min(Math.Min(index0, index1), index2), path.Length);
                if (lastIndex >= 0)
                {
                    // For "\\.\USB#VID_1234&PID_0006#6&1cbb0f0e&0&8#{...}" the PID text is "0006",
                    // ended by "#", giving 6; a non-hex run throws a FormatException that this
                    // method does not catch.
                    pid = Convert.ToInt32(path.Substring(index + "PID_".Length, lastIndex - index - "PID_".Length), 16);
                }
            }
            index = path.IndexOf("VID_", System.StringComparison.CurrentCultureIgnoreCase);
            if (index >= 0)
            {
                int index0 = path.IndexOf("\\", index);
                index0 = index0 < 0 ? int.MaxValue : index0;
                int index1 = path.IndexOf("&", index);
                index1 = index1 < 0 ? int.MaxValue : index1;
                int index2 = path.IndexOf("#", index);
                index2 = index2 < 0 ? int.MaxValue : index2;
                int lastIndex = Math.Min(Math.Min(Math.Min(index0, index1), index2), path.Length);
                if (lastIndex >= 0)
                {
                    // In the same example the VID text is "1234", ended by "&", giving 0x1234 =
                    // 4660, so the result is (6, 4660).
                    vid = Convert.ToInt32(path.Substring(index + "VID_".Length, lastIndex - index - "VID_".Length), 16);
                }
            }
            return new Tuple<int, int>(pid, vid);
        }

        /// <summary>
        /// Reads (pid, vid) from the WMI path of the event's Dependent device; returns null when
        /// the event, its TargetInstance or the path is missing, or when WMI throws a
        /// ManagementException.
        /// </summary>
        private static Tuple<int, int> GetDeviceIDFromEventArrivedEventArgs(EventArrivedEventArgs e)
        {
            if (e != null)
            {
                // TargetInstance is the Win32_USBControllerDevice link; its Dependent property
                // holds the object path of the USB device itself.
                ManagementBaseObject mbo = e.NewEvent["TargetInstance"] as ManagementBaseObject;
                if (mbo != null)
                {
                    using (ManagementObject binding = new ManagementObject(mbo["Dependent"].ToString()))
                    {
                        if (binding != null)
                        {
                            try
                            {
                                string devicePath = binding.Path.ToString();
                                if (!string.IsNullOrWhiteSpace(devicePath))
                                {
                                    int pid = 0, vid = 0;
                                    // Unlike GetDeviceIDFromDevicePath, this match is
                                    // case-sensitive, and the PID ends only at a "\", as in a
                                    // device ID shaped like USB\VID_1234&PID_0006\serial, which
                                    // gives pid 6.
                                    int index = devicePath.IndexOf("PID_");
                                    if (index >= 0)
                                    {
                                        // With no "\" after the marker, pid stays 0; a non-hex PID
                                        // also falls back to 0 through the catch below.
                                        int lastIndex = devicePath.IndexOf("\\", index);
                                        if (lastIndex >= 0)
                                        {
                                            try
                                            {
                                                pid = Convert.ToInt32(devicePath.Substring(index + "PID_".Length, lastIndex - index - "PID_".Length), 16);
                                            }
                                            catch (System.Exception)
                                            {
                                                pid = 0;
                                            }
                                        }
                                    }
                                    index = devicePath.IndexOf("VID_");
                                    if (index >= 0)
                                    {
                                        // The VID ends at the next "&"; without one, vid stays 0.
                                        // A parse error here is not caught locally, because only
                                        // ManagementException is handled below.
                                        int lastIndex = devicePath.IndexOf("&", index);
                                        if (lastIndex >= 0)
                                        {
                                            vid = Convert.ToInt32(devicePath.Substring(index + "VID_".Length, lastIndex - index - "VID_".Length), 16);
                                        }
                                    }
                                    return new Tuple<int, int>(pid, vid);
                                }

                               

                            }     
                            catch (ManagementException)
                            {
                              
                            }
                        }
                    }
                }
            }
            // Null tells both handlers to ignore the event.
            return null;
        }
        #endregion

        #endregion

        #region USB事件处理
        private static void USBInserted(object sender, EventArrivedEventArgs e)
        {
            Tuple<int, int> tuple = GetDeviceIDFromEventArrivedEventArgs(e);
            // Item1 is the pid and Item2 the vid, so the device must report PID 0x5020 and VID
            // 0x416; every other USB event is ignored.
            if ( tuple != null  && tuple.Item1 == 0x5020 && tuple.Item2 == 0x416)
            {
                logger.Info("USB Insert");

                //加个标志位 不然插入的时候会跑2边
                if (!string.IsNullOrWhiteSpace(Program.deviceName) && Interlocked.Exchange(ref InsertFlag, 1) == 0)
                {
                    //插入的时候，进行状态检查
                    mainForm.InitAndCheckForOther();
                    // Runs after the main form's check, on the same watcher thread.
                    Echo.ReconnectCallBack();
                    // Releases the guard so a later insertion is handled again; an event that
                    // arrives while the check is still running is dropped, not queued.
                    InsertFlag = 0;
                }

            }
        }

        private static void USBRemoved(object sender, EventArrivedEventArgs e)
        {
            Tuple<int, int> tuple = GetDeviceIDFromEventArrivedEventArgs(e);
            // Matches the same pid/vid pair as USBInserted.
            if ( tuple != null && tuple.Item1 == 0x5020 && tuple.Item2 == 0x416)
            {
                //设备移除，电话库会有回调 停止通话 这里只需要处理系统就好
                logger.Info("USB Remove");

                // A blank cbId is not added, so ccIdList only gains real ids.
                if (!string.IsNullOrWhiteSpace(Program.cbId))
                {
                    Program.ccIdList.Add(Program.cbId);
                }
                try
                {
                 
                    // Stop can throw when the server is not running; the catch logs that and ends
                    // handling of the removal.
                    Program.wssv.Stop();
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "USB Remove WebSocketServer 没连接");
                }

            }
        }
        #endregion
    }
}
