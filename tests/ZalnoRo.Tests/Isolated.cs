// Test harness: ZalnoRo keeps its state in statics (Program, Echo, the hot-plug listener, the box
// stand-in), so each test runs in an AppDomain of its own and starts the program as Program.Main
// does, on its own UI thread, with the USB bus (usb/ in the working folder) laid out by the test.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Authentication;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalnoRo.Tests
{
    public static class Isolated
    {
        /// <summary>Runs a static test method in a fresh AppDomain.</summary>
        public static void Run(Action test)
        {
            var domain = AppDomain.CreateDomain(test.Method.Name, null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("test", test);
                domain.DoCallBack(RunInDomain);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        // Assertion exceptions cannot cross domains: their text does.
        static void RunInDomain()
        {
            try
            {
                ((Action)AppDomain.CurrentDomain.GetData("test"))();
            }
            catch (Exception e)
            {
                throw new Exception(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        public static void Until(Func<bool> condition, string what, int seconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) throw new TimeoutException("Timed out waiting for " + what);
                Thread.Sleep(100);
            }
        }
    }

    /// <summary>The USB bus of the stand-ins: one file a plugged device.</summary>
    public static class Bus
    {
        public const string Box = "USB#VID_0416&PID_5020#0001";
        public const string BoxName = "EV785_0001";
        public const string SampleBox = "EV785 V2.1.8\nCHINA MOBILE,89860012345678901234,24\nCHN-UNICOM,89860198765432109876,17\n";

        public static void Clear()
        {
            if (Directory.Exists("usb")) Directory.Delete("usb", true);
            Directory.CreateDirectory("usb");
        }

        public static void Plug(string file, string content = "") => File.WriteAllText(Path.Combine("usb", file), content);

        public static void Unplug(string file) => File.Delete(Path.Combine("usb", file));
    }

    /// <summary>ZalnoRo started as Program.Main starts it, on a UI thread of its own.</summary>
    public sealed class App : IDisposable
    {
        readonly Thread ui;
        public readonly MainForm Form;

        public App()
        {
            var entry = typeof(MainForm).Assembly.EntryPoint;
            ui = new Thread(() => entry.Invoke(null, null)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Isolated.Until(() => Application.OpenForms.OfType<MainForm>().Any(), "the main window", 30);
            Form = Application.OpenForms.OfType<MainForm>().First();
        }

        public T On<T>(Func<T> action) => (T)Form.Invoke(action);

        public void On(Action action) => Form.Invoke(action);

        public Control Control(string name) => Control(Form, name);

        public static Control Control(Form form, string name) => form.Controls.Find(name, true).Single();

        public string Text(string name) => On(() => Control(name).Text);

        /// <summary>Clicks a button on the UI thread without waiting, for clicks that open modal dialogs.</summary>
        public void Click(Form form, string name) => form.BeginInvoke(new Action(() => ((Button)Control(form, name)).PerformClick()));

        public TForm Dialog<TForm>() where TForm : Form
        {
            Isolated.Until(() => Application.OpenForms.OfType<TForm>().Any(f => f.Visible), typeof(TForm).Name);
            return Application.OpenForms.OfType<TForm>().First();
        }

        public void Dispose()
        {
            try
            {
                On(() =>
                {
                    foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f != Form).Reverse().ToList()) dialog.Close();
                    ((Button)Control("closeButton")).PerformClick();
                });
            }
            catch (Exception) { }
            ui.Join(5000);
            Program.wssv?.Stop();
        }
    }

    /// <summary>A page's WebSocket connection: replies and broadcasts are kept apart.</summary>
    public sealed class Client : IDisposable
    {
        readonly WebSocket socket = new WebSocket("wss://127.0.0.1:" + CallApiConfig.WebsocketPort + "/Echo");
        readonly BlockingCollection<JObject> replies = new BlockingCollection<JObject>();
        readonly BlockingCollection<JObject> events = new BlockingCollection<JObject>();

        public Client()
        {
            socket.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            socket.SslConfiguration.ServerCertificateValidationCallback = (s, c, ch, e) => true;
            socket.OnMessage += (s, e) =>
            {
                var message = JObject.Parse(e.Data);
                (message["callbackType"] != null ? events : replies).Add(message);
            };
            socket.Connect();
            Assert.True(socket.IsAlive, "wss connection");
        }

        public JObject Send(string raw)
        {
            socket.Send(raw);
            Assert.True(replies.TryTake(out var reply, 10000), "reply to " + raw);
            return reply;
        }

        public JObject Send(CallMessageType type, object message = null, string corpid = "c1", string userId = "u1") =>
            Send(JsonConvert.SerializeObject(new { messageType = type, corpid, userId, message }));

        /// <summary>The next broadcast, which must be of the given type.</summary>
        public JObject Next(CallBackMessageType type, int seconds = 10)
        {
            Assert.True(events.TryTake(out var message, seconds * 1000), "broadcast " + type);
            Assert.Equal(type, (CallBackMessageType)(int)message["callbackType"]);
            return (JObject)message["message"];
        }

        public bool Quiet(int milliseconds) => !events.TryTake(out _, milliseconds);

        public void Dispose() => ((IDisposable)socket).Dispose();
    }
}
