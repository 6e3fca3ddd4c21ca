// Stand-in for Windows' WMI (System.Management): only what UsbNotificationHellper calls.
// The USB bus is the folder usb/ of the working folder, one file a plugged device. An event
// watcher polls it every WithinInterval of its query and raises EventArrived with
// __InstanceCreationEvent when a file appears and __InstanceDeletionEvent when one goes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace System.Management
{
    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        public ManagementScope(string path) { Path = path; }
        public string Path { get; }
        public ConnectionOptions Options { get; } = new ConnectionOptions();
    }

    public class WqlEventQuery
    {
        public string EventClassName { get; set; }
        public TimeSpan WithinInterval { get; set; }
        public string Condition { get; set; }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementBaseObject
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get => properties.TryGetValue(propertyName, out var value) ? value : throw new ManagementException("Not found: " + propertyName);
            set => properties[propertyName] = value;
        }
    }

    public class ManagementPath
    {
        readonly string path;
        public ManagementPath(string path) { this.path = path; }
        public override string ToString() => path;
    }

    public class ManagementObject : ManagementBaseObject, IDisposable
    {
        /// <summary>
        /// No properties are ever filled in here, so reading any of them through the indexer throws
        /// ManagementException, unlike WMI, where an object built from a path binds to that
        /// instance and returns its properties.
        /// </summary>
        public ManagementObject(string path) { Path = new ManagementPath(path); }
        public ManagementPath Path { get; }
        public void Dispose() { }
    }

    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs(ManagementBaseObject newEvent) { NewEvent = newEvent; }
        public ManagementBaseObject NewEvent { get; }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class ManagementEventWatcher : IDisposable
    {
        readonly WqlEventQuery query;
        Timer timer;
        HashSet<string> seen;

        public ManagementEventWatcher(ManagementScope scope, WqlEventQuery query) { this.query = query; }

        public event EventArrivedEventHandler EventArrived;

        static HashSet<string> Bus()
        {
            var folder = System.IO.Path.Combine(Environment.CurrentDirectory, "usb");
            return Directory.Exists(folder) ? new HashSet<string>(Directory.GetFiles(folder).Select(System.IO.Path.GetFileName)) : new HashSet<string>();
        }

        public void Start()
        {
            seen = Bus();
            var interval = query.WithinInterval > TimeSpan.Zero ? query.WithinInterval : TimeSpan.FromSeconds(1);
            timer = new Timer(_ =>
            {
                try { Poll(); }
                catch (Exception e) { Console.Error.WriteLine("System.Management: " + e); }
                timer?.Change(interval, Timeout.InfiniteTimeSpan);
            }, null, interval, Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }

        public void Dispose() => Stop();

        void Poll()
        {
            HashSet<string> now;
            try { now = Bus(); } catch (IOException) { return; }
            // The query's Condition is never checked, and any class name but
            // __InstanceCreationEvent yields deletions, unlike WMI, which delivers only events
            // matching the query's event class and WHERE condition.
            var created = query.EventClassName == "__InstanceCreationEvent";
            var changed = created ? now.Except(seen) : seen.Except(now);
            seen = now;
            foreach (var file in changed.ToList())
            {
                // Win32_USBControllerDevice.Dependent: the WMI path of the plugged device,
                // USB#VID_0416&PID_5020#0001 giving DeviceID="USB\\VID_0416&PID_5020\\0001".
                var target = new ManagementBaseObject();
                target["Dependent"] = @"\\" + Environment.MachineName + @"\root\cimv2:Win32_PnPEntity.DeviceID=""" + file.Replace("#", @"\\") + @"""";
                var newEvent = new ManagementBaseObject();
                newEvent["TargetInstance"] = target;
                EventArrived?.Invoke(this, new EventArrivedEventArgs(newEvent));
            }
        }
    }
}
