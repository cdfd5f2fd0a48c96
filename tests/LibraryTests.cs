using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using VALVITIX.AppSettings;
using VALVITIX.HttpProtocol;
using VALVITIX.Log;
using VALVITIX.Network;
using VALVITIX.Utils;
using Xunit;

namespace VALVITIX.Tests
{
    /// <summary>
    /// Tests for the link parser. Initialize sets state that ExecuteProtocol reads later, so each
    /// test calls it before executing.
    /// </summary>
    public class ProtocolParserTests
    {
        [Fact]
        public void DecodesEscapedLinkIntoCodeAndArguments()
        {
            string code, args;
            // The separator arrives both HTML-escaped ("&amp;") and percent-escaped ("%26"). The
            // code comes back upper-cased, and the arguments stop at the next "&&&", so "extra/"
            // is dropped.
            ValvitixProtocolParser.ParseAppCodeAndAppArgs("valvitix://ea&amp;&amp;&amp;r=1%26%26%26extra/", out code, out args);
            Assert.Equal("EA", code);
            Assert.Equal("r=1", args);
            // The "%26" runs become "&&&" and the scheme is written in upper case.
            Assert.Equal("VALVITIX://a&&&b", ValvitixProtocolParser.EncodeProtocol("a%26%26%26b"));
            // Any other scheme is refused. Assert.Throws wants exactly Exception, not a subclass.
            Assert.Throws<Exception>(() => ValvitixProtocolParser.DecodeProtocol("http://ea"));
        }

        [Fact]
        public void BuiltInMappingsKnowTheirAppsAndRefuseUnknownCodes()
        {
            ValvitixProtocolParser.Initialize(new Uri("http://127.0.0.1:1/appMappings.json"), true);
            var unknown = Assert.Throws<ProtocolException>(() => ValvitixProtocolParser.ExecuteProtocol("VALVITIX://NOSUCH&&&x"));
            // An unknown code is quoted back in brackets at the end of the message.
            Assert.Equal("请安装最新的环境检测工具！（NOSUCH）", unknown.Message);
            // A listed app that is installed nowhere asks for the environment check tool.
            var missing = Assert.Throws<ProtocolException>(() => ValvitixProtocolParser.ExecuteProtocol("VALVITIX://TBGJ&&&x"));
            Assert.StartsWith("请通过环境检测工具安装：", missing.Message);
        }

        [Fact]
        public void FindsAnAppInTheInstallLocationOfItsUninstallEntry()
        {
            // A random name, so the entry can never clash with a real uninstall entry or with
            // another run.
            var id = "VALVITIXTest" + Guid.NewGuid().ToString("N");
            var dir = Path.Combine(Path.GetTempPath(), id); // no trailing separator
            Directory.CreateDirectory(dir);
            // The file named by fileName must exist in InstallLocation for the app to count as
            // installed.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ProtocolParserTests).Assembly.Location), "VALVITIX.CADriver.Check.exe"), Path.Combine(dir, "app.exe"));
            var mappings = Path.Combine(dir, "appMappings.json");
            // regName must equal the DisplayName written to the uninstall key below.
            File.WriteAllText(mappings, "{\"apps\":[{\"code\":\"TST\",\"name\":\"T\",\"regName\":\"" + id + "\",\"fileName\":\"app.exe\"}]}");
            // HKCU can be written without admin rights.
            var path = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + id;
            using (var key = Registry.CurrentUser.CreateSubKey(path))
            {
                key.SetValue("DisplayName", id);
                key.SetValue("InstallLocation", dir);
            }
            try
            {
                ValvitixProtocolParser.Initialize(new Uri(mappings), false);
                // On success ExecuteProtocol returns the app code.
                Assert.Equal("TST", ValvitixProtocolParser.ExecuteProtocol("VALVITIX://TST&&&x"));
            }
            finally
            {
                // Runs even when an assertion fails, so no test key is left in the registry.
                Registry.CurrentUser.DeleteSubKeyTree(path);
            }
        }
    }

    public class LibraryTests
    {
        [Fact]
        public void UserConfigStorageRoundTripsThroughItsFile()
        {
            var file = Path.GetTempFileName();
            // GetTempFileName creates the file. Deleting it makes the storage start from a missing
            // file.
            File.Delete(file);
            UserConfigStorage.InitConfigFilePath(file);
            // A key holding both quote kinds checks the escaping in the stored file.
            UserConfigStorage.Instance.SetValue("it's \"quoted\"", 42);
            Assert.Equal(42, UserConfigStorage.Instance.GetValue<int>("it's \"quoted\""));
            // A missing key gives default(T), here 0.
            Assert.Equal(0, UserConfigStorage.Instance.GetValue<int>("missing"));
            Assert.Contains("value=\"42\"", File.ReadAllText(file));
            UserConfigStorage.Instance.DeleteKey("it's \"quoted\"");
            Assert.Equal("none", UserConfigStorage.Instance.GetValue("it's \"quoted\"", "none"));
        }

        [Fact]
        public void CustomLoggerWritesToItsFile()
        {
            // A relative path with a backslash. It is resolved against the entry assembly's folder
            // further down.
            var name = "Log\\test" + Guid.NewGuid().ToString("N") + ".txt";
            var log = LoggerManager.GetCustomLogger<LibraryTests>(name);
            log.Info("hello");
            log.Error("failed", new InvalidOperationException("boom"));
            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), name.Replace('\\', Path.DirectorySeparatorChar));
            log.Logger.Dispose(); // closes the file, so it can be read here
            var text = File.ReadAllText(path);
            File.Delete(path);
            Assert.Contains("INFO VALVITIX.Tests.LibraryTests - hello", text);
            // The exception is written as type, colon and message, with no space.
            Assert.Contains("System.InvalidOperationException:boom", text);
        }

        [Fact]
        public void LoggerKeepsWritingWhenTheDailyBackupFails()
        {
            var name = "Log\\test" + Guid.NewGuid().ToString("N");
            var log = LoggerManager.GetCustomLogger<LibraryTests>(name + ".txt");
            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), name.Replace('\\', Path.DirectorySeparatorChar));
            // The log was started yesterday, and yesterday's backup is already there.
            var yesterday = DateTime.Today.AddDays(-1);
            // GetField returns null if the private field is renamed, and the test then fails with
            // a NullReferenceException.
            log.Logger.GetType().GetField("_logDateBeforeBackup", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(log.Logger, yesterday);
            // The backup name is the log path without ".txt", then the date as yyyy.MM.dd, then
            // ".txt".
            var backup = path + yesterday.ToString("yyyy.MM.dd") + ".txt";
            // Because this file already exists, the daily backup cannot be made; both messages
            // must still reach the log.
            File.WriteAllText(backup, "");
            log.Info("first");
            log.Info("second");
            log.Logger.Dispose();
            var text = File.ReadAllText(path + ".txt");
            File.Delete(path + ".txt");
            File.Delete(backup);
            Assert.Contains("first", text);
            Assert.Contains("second", text);
        }

        /// <summary>
        /// Keeps messages in memory. The cast assumes every message is a string.
        /// </summary>
        class ListLogger : ILogger
        {
            public List<string> Messages = new List<string>();
            public void Write(LogType logType, string sourceClassName, object message, Exception exception) => Messages.Add((string)message);
            public void Dispose() { }
        }

        [Fact]
        public void ReplacingTheDefaultLoggerRedirectsLogsHandedOutBefore()
        {
            LoggerManager.ReplaceLogger(new ListLogger());
            // This log is handed out while the first ListLogger is in place, yet it must write to
            // the one set afterwards.
            var log = LoggerManager.GetLogger<LibraryTests>();
            var replacement = new ListLogger();
            LoggerManager.ReplaceLogger(replacement);
            log.Info("after");
            Assert.Equal(new[] { "after" }, replacement.Messages);
        }

        [Fact]
        public void DownloaderFetchesFileAndReportsProgress()
        {
            // Byte values wrap past 255, so a wrong offset would show up as a content mismatch.
            var content = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
            var port = FreePort();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                var server = new Thread(() =>
                {
                    for (int i = 0; i < 2; i++) // HEAD for the length, then GET
                    {
                        var ctx = listener.GetContext();
                        // The length is sent for HEAD as well, so the total is known before the
                        // body arrives.
                        ctx.Response.ContentLength64 = content.Length;
                        if (ctx.Request.HttpMethod == "GET")
                            ctx.Response.OutputStream.Write(content, 0, content.Length);
                        ctx.Response.Close();
                    }
                });
                server.Start();
                var target = Path.GetTempFileName();
                var progress = new List<long[]>();
                new SimpleFileDownloader().DownloadFile("http://127.0.0.1:" + port + "/f.bin", target, (done, total) => progress.Add(new[] { done, total }));
                // Bounded, so a server still waiting for a request cannot hold the test.
                server.Join(5000);
                Assert.Equal(content, File.ReadAllBytes(target));
                Assert.False(File.Exists(target + ".tmp"));
                // The last report is (total, total), here (3000, 3000).
                Assert.Equal(new long[] { content.Length, content.Length }, progress.Last());
                Assert.True(progress.Count > 1);
                // A failed download leaves the file that was there.
                Assert.ThrowsAny<WebException>(() => new SimpleFileDownloader().DownloadFile("http://127.0.0.1:" + FreePort() + "/f.bin", target, null));
                Assert.Equal(content, File.ReadAllBytes(target));
            }
        }

        [Fact]
        public void CompressedStreamDecompressesToItsInput()
        {
            // Repeated multibyte UTF-8 text gives the compressor something to shrink.
            var data = Encoding.UTF8.GetBytes("示例示例示例示例");
            var helper = new VALVITIX.Utils.Compression.DeflateHelper();
            Assert.Equal(data, helper.Decompress(helper.Compress(new MemoryStream(data))).ToArray());
        }

        [Fact]
        public void Md5OfFileInBothCases()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            // WriteAllText writes UTF-8 without a BOM, so the file holds exactly the three bytes
            // "abc". true gives lower-case hex, false gives upper case.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5Util.CalcFile(file, true));
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Md5Util.CalcFile(file, false));
        }

        [Fact]
        public void AppWizardFindsUninstallEntriesByDisplayName()
        {
            var id = "VALVITIXTest" + Guid.NewGuid().ToString("N");
            var path = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + id;
            var dir = Path.Combine(Path.GetTempPath(), id);
            Directory.CreateDirectory(dir);
            var uninstaller = Path.Combine(dir, "uninst.exe");
            File.WriteAllText(uninstaller, "");
            using (var key = Registry.CurrentUser.CreateSubKey(path))
            {
                // The id sits inside a longer DisplayName. The upper-cased search below still
                // finds it, so the match is by substring and ignores case.
                key.SetValue("DisplayName", "示例 " + id + " Tool");
                key.SetValue("DisplayVersion", "1.2");
                // The quotes around the path must be stripped to get the uninstaller's folder.
                key.SetValue("UninstallString", "\"" + uninstaller + "\"");
            }
            try
            {
                var apps = AppWizard.FindApps(id.ToUpper());
                var app = Assert.Single(apps);
                Assert.Equal("1.2", app.DisplayVersion);
                // No InstallLocation: the folder of the uninstaller is taken instead.
                Assert.Equal(dir.TrimEnd('\\') + "\\", app.InstallLocation);
                AppWizard.ChangeAppDisplayVersion(id, "2.0");
                Assert.Equal("2.0", AppWizard.FindApps(id).Single().DisplayVersion);
                // A longer name matches nothing.
                Assert.Empty(AppWizard.FindApps(id + "x"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(path);
            }
        }

        /// <summary>
        /// Port 0 lets the OS pick a free port, which is released again before it is used.
        /// </summary>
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
