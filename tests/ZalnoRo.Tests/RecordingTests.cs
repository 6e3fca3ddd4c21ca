// Call recordings: the WAV of a connected call becomes an MP3 that is uploaded to OSS (FileServer).
using System;
using System.IO;
using System.Linq;
using Beetle.SDK;
using Xunit;

namespace ZalnoRo.Tests
{
    /// <summary>
    /// Makes calls while a local file server on port 8867 is running and checks where the recorded
    /// audio ends up. WithServer empties the served folder, starts the server and lays out the box
    /// before the body builds App and a Client, and closes the server even when the body throws. A
    /// connected call must yield an MP3 whose object key starts with the corp id and the MD5 of the
    /// user id, while a call that never connected must leave the folder empty.
    /// </summary>
    public class RecordingTests
    {
        const string Bucket = "https://test-bucket.127.0.0.1:8867/";

        static void WithServer(Action<string> test)
        {
            var folder = Path.GetFullPath("oss");
            // Deleting the folder first keeps files from an earlier run from passing the checks,
            // above all the empty-folder check of the unanswered call.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            var server = FileServer.Server.Start(8867, folder);
            Bus.Clear();
            Bus.Plug(Bus.Box, Bus.SampleBox);
            try
            {
                test(folder);
            }
            finally
            {
                server.Close();
            }
        }

        [Fact]
        public void AConnectedCallIsUploadedAsMp3() => Isolated.Run(AConnectedCallIsUploadedAsMp3Body);

        static void AConnectedCallIsUploadedAsMp3Body() => WithServer(folder =>
        {
            using (var app = new App())
            using (var page = new Client())
            {
                // a Chinese userId goes into the object key as its MD5
                page.Send(CallMessageType.Dial, new { phoneNumber = "13800000000" }, "corp7", "张三");
                page.Next(CallBackMessageType.CallOutGoing);
                page.Next(CallBackMessageType.CallRingBack);
                SmartPhoneBoxSDK.FarEnd("pickup");
                page.Next(CallBackMessageType.CallConnected);
                SmartPhoneBoxSDK.FarEnd("hangup");
                page.Next(CallBackMessageType.DailinEnd);
                var url = (string)page.Next(CallBackMessageType.CallRecord, 20)["recordUrl"];
                Assert.StartsWith(Bucket + "callcenter/corp7/" + Echo.GetMD5HashString(System.Text.Encoding.UTF8, "张三") + "_out", url);
                Assert.EndsWith(".mp3", url);

                // The server stores an object under a folder named after the bucket's host label:
                // the URL's path after Bucket maps to folder/test-bucket/<key>.
                var upload = Path.Combine(folder, "test-bucket", url.Substring(Bucket.Length));
                Isolated.Until(() => File.Exists(upload) && new FileInfo(upload).Length > 0, "the upload");
                var mp3 = File.ReadAllBytes(upload);
                // An MPEG audio frame starts with eleven set bits: 0xFF, then the top three bits
                // of the next byte.
                Assert.True(mp3[0] == 0xFF && (mp3[1] & 0xE0) == 0xE0, "an MPEG frame header");
                // Counts the offsets that repeat the first header's three bytes; more than two
                // means further frames follow, not a lone header.
                int frames = Enumerable.Range(0, mp3.Length - 2).Count(i => mp3[i] == 0xFF && mp3[i + 1] == mp3[1] && mp3[i + 2] == mp3[2]);
                Assert.True(frames > 2, "MPEG frames: " + frames);
            }
        });

        [Fact]
        public void ACallThatNeverConnectedUploadsNothing() => Isolated.Run(ACallThatNeverConnectedUploadsNothingBody);

        static void ACallThatNeverConnectedUploadsNothingBody() => WithServer(folder =>
        {
            using (var app = new App())
            using (var page = new Client())
            {
                page.Send(CallMessageType.Dial, new { phoneNumber = "13800000000" });
                page.Next(CallBackMessageType.CallOutGoing);
                page.Next(CallBackMessageType.CallRingBack);
                SmartPhoneBoxSDK.FarEnd("noanswer");
                page.Next(CallBackMessageType.CallNotAnswered);
                var record = page.Next(CallBackMessageType.CallRecord, 20);
                Assert.Equal("未接通", (string)record["connectState"]);
                Assert.Null(record["recordUrl"]);
                page.Next(CallBackMessageType.Idel);
                Assert.Empty(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            }
        });
    }
}
