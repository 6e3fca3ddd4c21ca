// Stand-in for the phone box maker's SDK (Beetle.SDK) and for the USB phone box itself.
// The box is a file in the folder usb/ of the working folder, named USB#VID_0416&PID_5020#<serial>:
// first line "<model> <firmware version>", then one line a SIM card "<provider>,<ccid>,<signal>".
// Everything it reports comes from that file and from what the program told it. The far end of a
// call is driven by lines on standard input, or by FarEnd(line): ring <number>, pickup, noanswer,
// hangup, trace <text>. Reports go to the registered callback on the stand-in's own thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Beetle.SDK
{
    public delegate void DeviceNotifyCallBack_Multi(string deviceIndex, byte msgType, ref IntPtr msg);

    public enum REPORT_CMD_E : byte
    {
        CMD_REPORT_CALL_IDLE = 1,
        CMD_REPORT_CALL_OUTGOING,
        CMD_REPORT_CALL_RINGBACK,
        CMD_REPORT_CALL_INCOMING,
        CMD_REPORT_CALL_CONNECTED,
        CMD_REPORT_CALL_HANGUP,
        CMD_REPORT_CALL_NOT_BEEN_ANSWERED,
        CMD_REPORT_LAST_CALL_RECORD,
        CMD_CONTROL_CALL_WAITING_LOG_REPORT,
        CMD_REPORT_TRACE,
        CMD_REPORT_DEVICE_DISCONNECTED_REPORT
    }

    public enum TRACE_LEVEL_E { TRACE_LEVEL_ERROR, TRACE_LEVEL_SUCCEED, TRACE_LEVEL_INFO, TRACE_LEVEL_DEBUG }

    public enum TRACE_MOD_E { TRACE_MOD_MOBILE_1, TRACE_MOD_MOBILE_2, TRACE_MOD_MP3, TRACE_MOD_DTMF, TRACE_MOD_SLIC, TRACE_MOD_CFG, TRACE_MOD_CALL }

    public enum DEVICE_STATE_E { DEVICE_STATE_IDLE, DEVICE_STATE_DIALING, DEVICE_STATE_RINGING, DEVICE_STATE_TALKING }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CallInfo_t
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string number;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CallRecord_t
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string number;
        public int call_type;
        public int connected_state;
        public uint startTime;
        public uint answerTime;
        public uint endTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TraceReport_t
    {
        public int level;
        public int mod_id;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string content;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ProductInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string model_name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string sw_version;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DeviceState_t
    {
        public int state;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SIMService_t
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string service_provider;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string sim_ccid;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SIMCBCur
    {
        public int simid;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Signallevel
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public byte[] level;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CallSettings
    {
        public byte hid_incoming_number_enable;
        public byte hid_outgoing_number_enable;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VolumeSettings
    {
        public int volume;
        public int gain;
    }

    public static class SmartPhoneBoxSDK
    {
        const string BoxPrefix = "USB#VID_0416&PID_5020#";
        const int ReportSize = 512;
        // The box acts on a command over USB before it reports: the caller's call has returned by then.
        static readonly TimeSpan ReportDelay = TimeSpan.FromMilliseconds(200);

        class Box
        {
            public string Name, File;
            public bool Closed, Plugged = true;
            public IntPtr Signal = Marshal.AllocHGlobal(2);
            public int Sim;
            public VolumeSettings Volume;
            public CallSettings Call;
            public int Headset;
            public DeviceNotifyCallBack_Multi Notify;
            public DEVICE_STATE_E State;
            public CallRecord_t Record;
        }

        class Report { public Box Box; public REPORT_CMD_E Cmd; public object Data; public DateTime Due; }

        static readonly object sync = new object();
        static readonly Dictionary<string, Box> boxes = new Dictionary<string, Box>();
        static readonly Queue<Report> reports = new Queue<Report>();
        static int pending;
        static int enumerated;

        static SmartPhoneBoxSDK()
        {
            new Thread(Dispatch) { IsBackground = true, Name = "Beetle.SDK reports" }.Start();
            new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) FarEnd(line);
            }) { IsBackground = true, Name = "Beetle.SDK far end" }.Start();
        }

        static string UsbFolder => Path.Combine(Environment.CurrentDirectory, "usb");

        static string[] ReadFile(string file)
        {
            try { return File.ReadAllLines(file).Where(l => l.Trim().Length > 0).ToArray(); }
            catch (IOException) { return new string[0]; }
        }

        // Looks at the bus: new box files become boxes, a box whose file went is unplugged.
        static void Scan()
        {
            var files = Directory.Exists(UsbFolder)
                ? Directory.GetFiles(UsbFolder, BoxPrefix + "*").OrderBy(f => f, StringComparer.Ordinal).ToList()
                : new List<string>();
            foreach (var file in files)
            {
                var lines = ReadFile(file);
                if (lines.Length == 0) continue;
                var model = lines[0].Split(' ')[0];
                var name = model + "_" + Path.GetFileName(file).Substring(BoxPrefix.Length);
                if (!boxes.TryGetValue(name, out var box))
                    boxes[name] = box = new Box { Name = name, File = file };
                box.Plugged = true;
            }
            foreach (var box in boxes.Values.Where(b => b.Plugged && !files.Contains(b.File)))
            {
                box.Plugged = false;
                box.State = DEVICE_STATE_E.DEVICE_STATE_IDLE;
                if (box.Notify != null && !box.Closed)
                    Enqueue(box, REPORT_CMD_E.CMD_REPORT_DEVICE_DISCONNECTED_REPORT, null);
            }
            foreach (var box in boxes.Values) UpdateSignal(box);
        }

        static void UpdateSignal(Box box)
        {
            var sims = box.Plugged ? Sims(box) : new string[0][];
            for (int i = 0; i < 2; i++)
            {
                var sim = i < sims.Length ? sims[(box.Sim + i) % sims.Length] : null;
                byte level = 255;
                if (sim != null && sim.Length > 2) byte.TryParse(sim[2].Trim(), out level);
                Marshal.WriteByte(box.Signal, i, sim == null ? (byte)255 : level);
            }
        }

        static string[][] Sims(Box box)
        {
            return ReadFile(box.File).Skip(1).Select(l => l.Split(',')).ToArray();
        }

        // The connected box of that name, or null: the file is there and the box is not closed.
        static Box Connected(string deviceName)
        {
            Scan();
            return deviceName != null && boxes.TryGetValue(deviceName, out var box) && box.Plugged && !box.Closed ? box : null;
        }

        // A result lives in the SDK's own memory, one block a kind of result and a calling thread,
        // until that thread's next call of its kind.
        [ThreadStatic] static Dictionary<Type, IntPtr> results;

        static IntPtr Out<T>(T value)
        {
            if (results == null) results = new Dictionary<Type, IntPtr>();
            if (!results.TryGetValue(typeof(T), out var p))
                results[typeof(T)] = p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
            Marshal.StructureToPtr(value, p, false);
            return p;
        }

        static bool With(string deviceName, Func<Box, bool> action)
        {
            lock (sync)
            {
                var box = Connected(deviceName);
                return box != null && action(box);
            }
        }

        // A read of a connected box: the pointer that make gives, false when the box is not
        // connected or make gives none.
        static bool Read(string deviceName, ref IntPtr ptr, Func<Box, IntPtr> make)
        {
            IntPtr result = IntPtr.Zero;
            bool ok = With(deviceName, b => (result = make(b)) != IntPtr.Zero);
            ptr = result;
            return ok;
        }

        public static IntPtr Initialize_Multi()
        {
            lock (sync)
            {
                Scan();
                var plugged = boxes.Values.Where(b => b.Plugged).OrderBy(b => b.File, StringComparer.Ordinal).ToList();
                if (enumerated >= plugged.Count)
                {
                    enumerated = 0;
                    return IntPtr.Zero;
                }
                var box = plugged[enumerated++];
                box.Closed = false;
                return Marshal.StringToHGlobalAnsi(box.Name);
            }
        }

        public static bool IsDeviceConnected_Multi(string deviceName) => With(deviceName, b => true);

        public static bool CloseDevice_Multi(string deviceName) => With(deviceName, b => b.Closed = true);

        public static bool GetProductInfos_Multi(string deviceName, ref IntPtr info) => Read(deviceName, ref info, b =>
        {
            var head = ReadFile(b.File).DefaultIfEmpty("").First().Split(' ');
            return Out(new ProductInfo { model_name = head[0], sw_version = head.Length > 1 ? head[1] : "" });
        });

        public static bool GetSignalLevel_Multi(string deviceName, ref IntPtr level) => Read(deviceName, ref level, b => b.Signal);

        // The current SIM (its index and line of the box file), or none.
        static IntPtr CurrentSim(Box b, Func<int, string[], IntPtr> make)
        {
            var sims = Sims(b);
            return sims.Length == 0 ? IntPtr.Zero : make(b.Sim % sims.Length, sims[b.Sim % sims.Length]);
        }

        public static bool GetSIMService_Multi(string deviceName, ref IntPtr service) => Read(deviceName, ref service, b =>
            CurrentSim(b, (index, sim) => Out(new SIMService_t { service_provider = sim[0].Trim(), sim_ccid = sim.Length > 1 ? sim[1].Trim() : "" })));

        public static bool SIMCB_GetCurSIM_Multi(string deviceName, ref IntPtr cur) => Read(deviceName, ref cur, b =>
            CurrentSim(b, (index, sim) => Out(new SIMCBCur { simid = index })));

        public static bool SIMCB_SwitchNext_Multi(string deviceName) => With(deviceName, b =>
        {
            int count = Sims(b).Length;
            if (count < 2) return false;
            b.Sim = (b.Sim + 1) % count;
            UpdateSignal(b);
            return true;
        });

        public static bool SetVolumeSettings_Multi(string deviceName, VolumeSettings settings) => With(deviceName, b => { b.Volume = settings; return true; });

        public static bool GetVolumeSettings_Multi(string deviceName, ref IntPtr settings) => Read(deviceName, ref settings, b => Out(b.Volume));

        public static bool SetCallSettings_Multi(string deviceName, CallSettings settings) => With(deviceName, b => { b.Call = settings; return true; });

        public static bool SetAudioEnable_Channel_To_Headset_Multi(string deviceName, int enable) => With(deviceName, b => { b.Headset = enable; return true; });

        public static bool SetNotifyCallBack_Multi(string deviceName, DeviceNotifyCallBack_Multi callBack) => With(deviceName, b => { b.Notify = callBack; return true; });

        public static bool GetDeviceState_Multi(string deviceName, ref IntPtr state) =>
            Read(deviceName, ref state, b => Out(new DeviceState_t { state = (int)b.State }));

        static uint Now => (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;

        static CallInfo_t Info(Box box) => new CallInfo_t { number = box.Record.number };

        public static bool Dial_Multi(string deviceName, string number) => With(deviceName, b =>
        {
            if (b.State != DEVICE_STATE_E.DEVICE_STATE_IDLE || string.IsNullOrWhiteSpace(number)) return false;
            b.State = DEVICE_STATE_E.DEVICE_STATE_DIALING;
            b.Record = new CallRecord_t { number = number, call_type = 0, connected_state = 1, startTime = Now };
            Enqueue(b, REPORT_CMD_E.CMD_REPORT_CALL_OUTGOING, Info(b));
            Enqueue(b, REPORT_CMD_E.CMD_REPORT_CALL_RINGBACK, Info(b));
            return true;
        });

        public static bool Answer_Multi(string deviceName) => With(deviceName, b =>
        {
            if (b.State != DEVICE_STATE_E.DEVICE_STATE_RINGING) return false;
            Connect(b);
            return true;
        });

        public static bool HangUp_Multi(string deviceName) => With(deviceName, EndCall);

        public static bool SendDTMF_Multi(string deviceName, byte digit) =>
            With(deviceName, b => b.State == DEVICE_STATE_E.DEVICE_STATE_TALKING && "0123456789*#ABCD".IndexOf((char)digit) >= 0);

        /// <summary>
        /// Writes a firmware file (&lt;version&gt;.bin) into the box, which reports that version from then on.
        /// </summary>
        public static bool UpgradeFirmware_Multi(string deviceName, string binPath) => With(deviceName, b =>
        {
            if (!File.Exists(binPath)) return false;
            var lines = File.ReadAllLines(b.File);
            lines[0] = lines[0].Split(' ')[0] + " " + Path.GetFileNameWithoutExtension(binPath);
            File.WriteAllLines(b.File, lines);
            return true;
        });

        /// <summary>
        /// Sends an AT command; the box's reply comes back as an ANSI string.
        /// </summary>
        public static bool SendATCommand_Multi(string deviceName, string command, ref IntPtr reply) => Read(deviceName, ref reply, b =>
        {
            var sims = Sims(b);
            var sim = sims.Length > 0 ? sims[b.Sim % sims.Length] : null;
            string text;
            switch ((command ?? "").Trim().ToUpperInvariant())
            {
                case "AT": text = "OK"; break;
                case "AT+CSQ": text = "+CSQ: " + Marshal.ReadByte(b.Signal) + ",99\r\nOK"; break;
                case "AT+CCID": text = sim != null && sim.Length > 1 ? sim[1].Trim() + "\r\nOK" : "ERROR"; break;
                case "AT+CGMR": text = ReadFile(b.File)[0].Split(' ').Skip(1).FirstOrDefault() + "\r\nOK"; break;
                default: text = "ERROR"; break;
            }
            return Marshal.StringToHGlobalAnsi(text);
        });

        public static bool IsExistUnexecutedCommand()
        {
            lock (sync) return pending > 0;
        }

        static void Connect(Box b)
        {
            b.State = DEVICE_STATE_E.DEVICE_STATE_TALKING;
            b.Record.connected_state = 2;
            b.Record.answerTime = Now;
            Enqueue(b, REPORT_CMD_E.CMD_REPORT_CALL_CONNECTED, Info(b));
        }

        // Ends the call on either side: hang-up, then the call's record, then idle.
        static bool EndCall(Box b)
        {
            if (b.State == DEVICE_STATE_E.DEVICE_STATE_IDLE) return false;
            Enqueue(b, REPORT_CMD_E.CMD_REPORT_CALL_HANGUP, Info(b));
            Finish(b);
            return true;
        }

        static void Finish(Box b)
        {
            if (b.State == DEVICE_STATE_E.DEVICE_STATE_RINGING) b.Record.connected_state = 3;
            b.Record.endTime = Now;
            b.State = DEVICE_STATE_E.DEVICE_STATE_IDLE;
            Enqueue(b, REPORT_CMD_E.CMD_REPORT_LAST_CALL_RECORD, b.Record);
            Enqueue(b, REPORT_CMD_E.CMD_REPORT_CALL_IDLE, Info(b));
        }

        /// <summary>
        /// The far end of the first connected box: ring &lt;number&gt;, pickup, noanswer, hangup, trace &lt;text&gt;.
        /// Returns false when the box is in no state for that command, or the command is unknown.
        /// </summary>
        public static bool FarEnd(string line)
        {
            var parts = (line ?? "").Trim().Split(new[] { ' ' }, 2);
            var arg = parts.Length > 1 ? parts[1].Trim() : "";
            lock (sync)
            {
                Scan();
                var b = boxes.Values.Where(x => x.Plugged && !x.Closed).OrderBy(x => x.File, StringComparer.Ordinal).FirstOrDefault();
                if (b == null) return false;
                switch (parts[0])
                {
                    case "ring":
                        if (b.State != DEVICE_STATE_E.DEVICE_STATE_IDLE)
                        {
                            var now = Now;
                            Enqueue(b, REPORT_CMD_E.CMD_CONTROL_CALL_WAITING_LOG_REPORT,
                                new CallRecord_t { number = arg, call_type = 1, connected_state = 3, startTime = now, endTime = now });
                            return true;
                        }
                        b.State = DEVICE_STATE_E.DEVICE_STATE_RINGING;
                        b.Record = new CallRecord_t { number = arg, call_type = 1, connected_state = 1, startTime = Now };
                        Enqueue(b, REPORT_CMD_E.CMD_REPORT_CALL_INCOMING, Info(b));
                        return true;
                    case "pickup":
                        if (b.State != DEVICE_STATE_E.DEVICE_STATE_DIALING) return false;
                        Connect(b);
                        return true;
                    case "noanswer":
                        if (b.State == DEVICE_STATE_E.DEVICE_STATE_DIALING)
                            Enqueue(b, REPORT_CMD_E.CMD_REPORT_CALL_NOT_BEEN_ANSWERED, Info(b));
                        else if (b.State != DEVICE_STATE_E.DEVICE_STATE_RINGING) return false;
                        Finish(b);
                        return true;
                    case "hangup":
                        return EndCall(b);
                    case "trace":
                        Enqueue(b, REPORT_CMD_E.CMD_REPORT_TRACE,
                            new TraceReport_t { level = (int)TRACE_LEVEL_E.TRACE_LEVEL_INFO, mod_id = (int)TRACE_MOD_E.TRACE_MOD_CALL, content = arg });
                        return true;
                }
                return false;
            }
        }

        static void Enqueue(Box box, REPORT_CMD_E cmd, object data)
        {
            reports.Enqueue(new Report { Box = box, Cmd = cmd, Data = data, Due = DateTime.UtcNow + ReportDelay });
            pending++;
            Monitor.PulseAll(sync);
        }

        // Sends the reports in order, outside the lock; looks at the bus while there are none.
        static void Dispatch()
        {
            while (true)
            {
                Report report;
                lock (sync)
                {
                    if (reports.Count == 0)
                    {
                        Monitor.Wait(sync, 300);
                        try { Scan(); } catch (IOException) { }
                        continue;
                    }
                    var wait = reports.Peek().Due - DateTime.UtcNow;
                    if (wait > TimeSpan.Zero)
                    {
                        Monitor.Wait(sync, wait);
                        continue;
                    }
                    report = reports.Dequeue();
                }
                IntPtr block = IntPtr.Zero;
                if (report.Data != null)
                {
                    block = Marshal.AllocHGlobal(ReportSize);
                    for (int i = 0; i < ReportSize; i++) Marshal.WriteByte(block, i, 0);
                    Marshal.StructureToPtr(report.Data, block, false);
                }
                IntPtr msg = block;
                try
                {
                    report.Box.Notify?.Invoke(report.Box.Name, (byte)report.Cmd, ref msg);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Beetle.SDK: " + e);
                }
                finally
                {
                    if (block != IntPtr.Zero) Marshal.FreeHGlobal(block);
                    lock (sync) pending--;
                }
            }
        }
    }
}
