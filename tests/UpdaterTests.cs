using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TDLib.SimpleUpdate;
using TDLib.SimpleUpdate.Definitions;
using Xunit;

namespace VALVITIX.Tests
{
    public class UpdaterTests
    {
        [Fact]
        public void MistakenArgumentsAreReportedAndNothingRuns()
        {
            var output = new StringWriter();
            var console = Console.Out;
            // Restored in finally; otherwise later tests would write to this discarded writer.
            Console.SetOut(output);
            try
            {
                Program.RunFromArgs(new string[0]);
                // "/pid" has no value, so the message ends right after the colon.
                Program.RunFromArgs(new[] { "/checkupdate", "/url", "x", "/pid" });
                // Without /infopath its value shows as empty in the message.
                Program.RunFromArgs(new[] { "/startupdate", "/apppath", "x.exe" });
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("不能直接启动！", output.ToString());
            Assert.Contains("pid参数无效:" + Environment.NewLine, output.ToString());
            Assert.Contains("参数无效,/apppath:x.exe,/infopath:" + Environment.NewLine, output.ToString());
        }

        [Fact]
        public void CheckFillsEmptyPackageBaseUrlFromUpdateUrlAndJoinsRelativeUrls()
        {
            var dir = NewDir();
            var config = Path.Combine(dir, "AutoUpdateConfig.xml");
            // packageBaseUrl is empty, so the config file's folder is used as the base. A relative
            // url is joined with "/", and an absolute one is kept whatever the case of its scheme.
            File.WriteAllText(config, "<root><appVersion>0.0.0.1</appVersion><packageBaseUrl></packageBaseUrl><packages>" +
                "<package><url>/a/b.bin</url></package><package><url>HTTP://host/c.bin</url></package></packages></root>");
            Updater.Instance.Context = new UpdateContext();
            Updater.Instance.BeginCheckUpdate(config);
            // The check runs in the background and clears IsInUpdateMode when it is done.
            WaitUntil(() => !Updater.Instance.Context.IsInUpdateMode);
            Assert.True(Updater.Instance.Context.CheckUpdateSuccess);
            Assert.False(Updater.Instance.Context.IsUpdateNeeded);
            var packages = Updater.Instance.Context.UpdateInfo.Packages;
            Assert.Equal(dir + "/a/b.bin", packages[0].Url);
            Assert.Equal("HTTP://host/c.bin", packages[1].Url);
        }

        [Fact]
        public void UpdateInfoRoundTripsThroughItsFile()
        {
            var info = new UpdateInfo
            {
                AppName = "示例", AppVersion = "1.2.3.4", RequiredMinVersion = "1.0", ForceUpdate = true,
                FileExecuteAfterUpdate = "a.exe", FileExecuteArgsAfterUpdate = "-x", UpdateContent = "内容",
                PackageBaseUrl = "http://127.0.0.1:1/u", UpdateCompleteTip = "完成", AppRegDisplayName = "示例",
                IsUpdateAppRegDisplayVersion = true,
                Packages = new List<PackageInfo> { new PackageInfo { Url = "p/f.bin", RelativeDir = "d", FileName = "f.bin", PackageSize = 5, Md5 = "abc", IsEncoded = true } }
            };
            var file = Path.Combine(NewDir(), "update.xml");
            Updater.WriteUpdateInfo(info, file);
            var read = Updater.ReadUpdateInfoFromFile(file);
            Assert.Equal(new object[] { "示例", "1.2.3.4", "1.0", true, "a.exe", "-x", "内容", "http://127.0.0.1:1/u", "完成", "示例", true },
                new object[] { read.AppName, read.AppVersion, read.RequiredMinVersion, read.ForceUpdate, read.FileExecuteAfterUpdate, read.FileExecuteArgsAfterUpdate,
                    read.UpdateContent, read.PackageBaseUrl, read.UpdateCompleteTip, read.AppRegDisplayName, read.IsUpdateAppRegDisplayVersion });
            var p = Assert.Single(read.Packages);
            Assert.Equal(new object[] { "http://127.0.0.1:1/u/p/f.bin", "d", "f.bin", 5L, "abc", true },
                new object[] { p.Url, p.RelativeDir, p.FileName, p.PackageSize, p.Md5, p.IsEncoded });
        }

        [Fact]
        public void CombineWithinRootRefusesPathsOutsideTheFolder()
        {
            var combine = typeof(Updater).GetMethod("CombineWithinRoot", BindingFlags.NonPublic | BindingFlags.Static);
            var root = NewDir();
            Assert.Equal(Path.Combine(root, "d", "f.txt"), combine.Invoke(null, new object[] { root, "d\\f.txt" }));
            // A sibling folder whose name starts with the root's name must still be refused.
            // Invoke wraps the thrown IOException.
            var ex = Assert.Throws<TargetInvocationException>(() => combine.Invoke(null, new object[] { root, "..\\" + Path.GetFileName(root) + "x\\f.txt" }));
            Assert.IsType<IOException>(ex.InnerException);
        }

        [Fact]
        public void UpdateDownloadsDecodesAndCopiesPackagesSkippingMatchingOnes()
        {
            var app = NewDir();
            var appPath = Path.Combine(app, "app.exe");
            // A real assembly, so InitializeCurrentVersion has a version to read.
            File.Copy(typeof(Updater).Assembly.Location, appPath);
            File.WriteAllText(Path.Combine(app, "same.txt"), "same");
            // Upper-case hex MD5 of the UTF-8 bytes of "same", the same bytes same.txt holds on
            // disk.
            var md5 = BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("same"))).Replace("-", "");
            var content = Encoding.UTF8.GetBytes("<settings>新</settings>");
            var encoded = new MemoryStream();
            // The DeflateStream must be disposed before ToArray so its last block is written.
            using (var deflate = new DeflateStream(encoded, CompressionMode.Compress)) deflate.Write(content, 0, content.Length);
            var body = encoded.ToArray();

            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var requests = new List<string>();
            new Thread(() =>
            {
                HttpListenerContext ctx;
                // The loop ends when Stop makes GetContext throw.
                while ((ctx = NextRequest(listener)) != null)
                {
                    lock (requests) requests.Add(ctx.Request.Url.AbsolutePath);
                    // Every request gets the same body; only settings.deflate is expected to be
                    // asked for.
                    ctx.Response.ContentLength64 = body.Length;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
            try
            {
                var infoFile = Path.Combine(NewDir(), "update.xml");
                Updater.WriteUpdateInfo(new UpdateInfo
                {
                    AppVersion = "9.0", RequiredMinVersion = "1.0", PackageBaseUrl = "http://127.0.0.1:" + port,
                    Packages = new List<PackageInfo>
                    {
                        new PackageInfo { Url = "settings.deflate", RelativeDir = "data", FileName = "settings.xml", IsEncoded = true, PackageSize = body.Length },
                        // Already in place: never requested.
                        new PackageInfo { Url = "same.txt", RelativeDir = "", FileName = "same.txt", Md5 = md5 },
                    }
                }, infoFile);

                Updater.Instance.Context = new UpdateContext();
                Updater.Instance.Context.InitializeCurrentVersion(appPath);
                Updater.Instance.Context.UpdateInfoFilePath = infoFile;
                var finished = false;
                EventHandler onFinished = (s, e) => finished = true;
                Updater.Instance.UpdateFinished += onFinished;
                Updater.Instance.BeginUpdate();
                WaitUntil(() => finished);
                // Unsubscribed, because the singleton would otherwise keep this handler for later
                // tests.
                Updater.Instance.UpdateFinished -= onFinished;

                Assert.Null(Updater.Instance.Context.BeginUpdateException);
                // The encoded body is inflated and written under RelativeDir "data" inside the app
                // folder.
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(app, "data", "settings.xml")));
                Assert.DoesNotContain("/same.txt", requests);
                Assert.Contains("/settings.deflate", requests);
            }
            finally
            {
                listener.Stop();
            }
        }

        private static HttpListenerContext NextRequest(HttpListener listener)
        {
            try { return listener.GetContext(); }
            catch (HttpListenerException) { return null; } // stopped
        }

        private static void WaitUntil(Func<bool> done)
        {
            // A 30-second cap, after which the assertion fails instead of the test hanging.
            var end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                // Processes queued window messages between polls; without it, anything the updater
                // posts to this thread could not run.
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(done());
        }

        private static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "UpdaterTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A full path, the form the Url and path assertions compare against.
            return Path.GetFullPath(dir);
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
