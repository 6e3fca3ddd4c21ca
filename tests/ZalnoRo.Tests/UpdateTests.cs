// Updates: the check against the update server (FileServer), the firmware upgrade dialog and the
// client zip's extraction.
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Beetle.SDK;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZalnoRo.Tests
{
    /// <summary>
    /// Checks update detection against JSON served from a local folder, a firmware upgrade driven
    /// through the menu, and the client zip's extraction. WithServer writes the server's files,
    /// starts the file server on port 8867 and plugs one V1.0 box of every model, so the check and
    /// the upgrade work on boxes of a known version. The check tests call UpdateHelper directly
    /// after setting Program's statics, while the upgrade test starts the whole program; the zip
    /// test needs no program.
    /// </summary>
    public class UpdateTests
    {
        static readonly string[] Models = { "EV785", "EV780", "EV720", "EV710", "EV760" };

        // The update server's answer: each model's firmware is V2.0 but EV780's and EV710's, which
        // are V1.0 like the boxes on the bus.
        static void Serve(string folder, string clientVersion)
        {
            var result = new JObject
            {
                ["firmware785version"] = "V2.0-785", ["firmware785VerUrl"] = "http://127.0.0.1:8867/fw/785.bin",
                ["firmwareVersion"] = "V1.0", ["firmwareVerUrl"] = "http://127.0.0.1:8867/fw/780.bin",
                ["firmwareTelecomVer"] = "V2.0-720", ["firmwareTelecomUrl"] = "http://127.0.0.1:8867/fw/720.bin",
                ["firmwareMoveVer"] = "V1.0", ["firmwareMoveUrl"] = "http://127.0.0.1:8867/fw/710.bin",
                ["firmwareUnicomVer"] = "V2.0-760", ["firmwareUnicomUrl"] = "http://127.0.0.1:8867/fw/760.bin",
                ["clientVersion"] = clientVersion, ["clientVerUrl"] = "http://127.0.0.1:8867/client/ZalnoRo-" + clientVersion + ".zip",
            };
            // newVersion.do holds the JSON under result; only fw/785.bin is written, as the
            // upgrade test runs on the EV785 box.
            Directory.CreateDirectory(Path.Combine(folder, "client", "version"));
            File.WriteAllText(Path.Combine(folder, "client", "version", "newVersion.do"), new JObject { ["result"] = result }.ToString());
            Directory.CreateDirectory(Path.Combine(folder, "fw"));
            File.WriteAllText(Path.Combine(folder, "fw", "785.bin"), "firmware");
        }

        static void WithServer(string clientVersion, Action test)
        {
            var folder = Path.GetFullPath("updates");
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Serve(folder, clientVersion);
            var server = FileServer.Server.Start(8867, folder);
            Bus.Clear();
            // Box i gets serial 000(i+1) and model Models[i]: EV785 on 0001, which matches
            // Bus.BoxName, through EV760 on 0005; each carries one SIM line.
            for (int i = 0; i < Models.Length; i++) Bus.Plug("USB#VID_0416&PID_5020#000" + (i + 1), Models[i] + " V1.0\nCHINA MOBILE,8986000" + i + ",20\n");
            try
            {
                test();
            }
            finally
            {
                server.Close();
            }
        }

        [Fact]
        public void TheCheckFlagsANewerFirmwareOfTheBoxsOwnModel() => Isolated.Run(TheCheckFlagsANewerFirmwareOfTheBoxsOwnModelBody);

        static void TheCheckFlagsANewerFirmwareOfTheBoxsOwnModelBody() => WithServer("1.0.0", () =>
        {
            for (int i = 0; i < Models.Length; i++)
            {
                // The statics are reset each round, as they last for the whole domain and a value
                // left by the previous model could pass the asserts.
                Program.isFirmWareUpdate = false;
                Program.newFirmWareVersion = null;
                // deviceName takes the model_serial form, e.g. EV720_0003 for i = 2.
                Program.deviceName = Models[i] + "_000" + (i + 1);
                UpdateHelper.checkFirmWareIsNewOrOld();
                // EV780's and EV710's served versions are V1.0, equal to the boxes', so only these
                // two must stay unflagged.
                bool newer = Models[i] != "EV780" && Models[i] != "EV710";
                Assert.True(newer == Program.isFirmWareUpdate, Models[i]);
                // Substring(2) drops "EV": for EV785 the expected version is V2.0-785; unflagged
                // models must leave it null.
                Assert.Equal(newer ? "V2.0-" + Models[i].Substring(2) : null, Program.newFirmWareVersion);
                Assert.Equal("V1.0", Program.oldFirmWareVersion);
                Assert.Equal(Models[i], Program.model);
            }
            // A served client version of 1.0.0 must not set the client flag.
            Assert.False(Program.isClientUpdate);
        });

        [Fact]
        public void TheCheckFlagsANewerClient() => Isolated.Run(TheCheckFlagsANewerClientBody);

        static void TheCheckFlagsANewerClientBody() => WithServer("1.0.1", () =>
        {
            Program.deviceName = "EV780_0002";
            UpdateHelper.checkFirmWareIsNewOrOld();
            // Only the client fields are asserted: with 1.0.1 served, the check must set the flag
            // and take the served version and URL as they are.
            Assert.True(Program.isClientUpdate);
            Assert.Equal("1.0.1", Program.newClientVersion);
            Assert.Equal("http://127.0.0.1:8867/client/ZalnoRo-1.0.1.zip", Program.newClientVerUrl);
        });

        [Fact]
        public void TheMenusFirmwareUpgradeWritesTheNewFirmwareIntoTheBox() => Isolated.Run(TheMenusFirmwareUpgradeWritesTheNewFirmwareIntoTheBoxBody);

        static void TheMenusFirmwareUpgradeWritesTheNewFirmwareIntoTheBoxBody() => WithServer("1.0.0", () =>
        {
            using (var app = new App())
            {
                // The flag is already set before any menu action, so the check has run while the
                // program started.
                Assert.True(Program.isFirmWareUpdate);
                // Waits for the update notice shown at start; it is left open while the menu is
                // used.
                app.Dialog<UpdateInfo>();
                app.On(() => ((Button)app.Control("menuButton")).PerformClick());
                // BeginInvoke again, as this item opens UpdateForm as a modal dialog.
                app.Click(app.Form, "menuListUpdateButton");
                var dialog = app.Dialog<UpdateForm>();
                Assert.Equal("最新固件版本：V2.0-785", app.On(() => App.Control(dialog, "newVersionLabel").Text));
                app.Click(dialog, "upgradeButton");
                // The upgrade finishes after the click has returned, so the message label is
                // polled for the success text.
                Isolated.Until(() => app.On(() => App.Control(dialog, "messageLabel").Text) == "固件升级成功", "固件升级成功");
                Assert.Equal("当前固件版本：V2.0-785", app.On(() => App.Control(dialog, "currentVersionLabel").Text));

                IntPtr info = IntPtr.Zero;
                // The box itself is asked for its version, so the new firmware must have reached
                // it and not only the labels.
                Assert.True(SmartPhoneBoxSDK.GetProductInfos_Multi(Bus.BoxName, ref info));
                Assert.Equal("V2.0-785", ((ProductInfo)Marshal.PtrToStructure(info, typeof(ProductInfo))).sw_version);
            }
        });

        [Fact]
        public void TheClientZipIsExtractedOverAnOlderCopy()
        {
            // Unlike the other tests this one calls the helper in the test's own domain, without
            // Isolated.Run or App.
            var folder = Path.GetFullPath("unzip");
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            // An older setup.exe sits where the archive will write, so the test shows that
            // extraction overwrites existing files.
            Directory.CreateDirectory(Path.Combine(folder, "ZalnoRo-1.0.1"));
            File.WriteAllText(Path.Combine(folder, "ZalnoRo-1.0.1", "setup.exe"), "old");
            var zip = Path.Combine(folder, "ZalnoRo-1.0.1.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(archive.CreateEntry("ZalnoRo-1.0.1/setup.exe").Open())) writer.Write("new");
                // This nested entry needs a data folder that does not exist yet, so extraction
                // must also create folders.
                using (var writer = new StreamWriter(archive.CreateEntry("ZalnoRo-1.0.1/data/readme.txt").Open())) writer.Write("readme");
            }
            ZipHelper.DeCompressionZip(zip, folder);
            Assert.Equal("new", File.ReadAllText(Path.Combine(folder, "ZalnoRo-1.0.1", "setup.exe")));
            Assert.Equal("readme", File.ReadAllText(Path.Combine(folder, "ZalnoRo-1.0.1", "data", "readme.txt")));
        }
    }
}
