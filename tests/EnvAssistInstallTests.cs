extern alias envassist;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using envassist::VALVITIX.EnvAssist;
using envassist::VALVITIX.EnvAssist.Commands;
using envassist::VALVITIX.EnvAssist.Controls;
using envassist::VALVITIX.EnvAssist.Definitions;
using envassist::VALVITIX.EnvAssist.Definitions.Conditions;
using envassist::VALVITIX.EnvAssist.Forms;
using VALVITIX.AppSettings;
using Xunit;

namespace VALVITIX.Tests
{
    public class EnvAssistInstallTests
    {
        [Fact]
        public void RequiredCheckedPackagesKeepsFirstOfEachIdAndOnlyQuickCheckOnes()
        {
            var first = new PackageInfo { Id = "a", Name = "A1", IsSupportQuickCheck = true };
            var quick = new PackageInfo { Id = "c", Name = "C", IsSupportQuickCheck = true };
            var list = new List<PackageInfo>
            {
                first,
                new PackageInfo { Id = "b", Name = "B" },
                new PackageInfo { Id = "a", Name = "A2", IsSupportQuickCheck = true },
                quick,
            };
            // The second "a" (A2) is dropped as a duplicate and B for lacking quick check; input
            // order is kept.
            Assert.Equal(new[] { first, quick }, new CommandProtocol().requiredCheckedPackages(list));
        }

        [Fact]
        public void PeriodicCheckIsDueOnFirstUseOrOnceRemindDaysHavePassed()
        {
            // The method is private and found by name, so renaming it fails this test only at run
            // time.
            var isDue = typeof(CommandProtocol).GetMethod("IsUpdateCheckDue", BindingFlags.Instance | BindingFlags.NonPublic);
            Func<bool> due = () => (bool)isDue.Invoke(new CommandProtocol(), null);
            Action<int> remindedDaysAgo = days => UserConfigStorage.Instance.SetValue("NowTime",
                DateTime.Now.AddDays(-days).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            Assert.NotNull(GlobalContexts.USER_CONFIG_PATH); // points UserConfigStorage at the test's appdata
            try
            {
                UserConfigStorage.Instance.DeleteKey("NowTime");
                UserConfigStorage.Instance.DeleteKey("RemindDaysAfter");
                Assert.True(due());
                UserConfigStorage.Instance.SetValue("RemindDaysAfter", 7);
                Assert.False(due()); // only one of the two settings
                remindedDaysAgo(6);
                // Six of seven days have passed, so it is not yet due; at seven it is.
                Assert.False(due());
                remindedDaysAgo(7);
                Assert.True(due());
            }
            finally
            {
                // The settings file is shared with other tests, so both keys are removed even when
                // an assertion fails.
                UserConfigStorage.Instance.DeleteKey("NowTime");
                UserConfigStorage.Instance.DeleteKey("RemindDaysAfter");
            }
        }

        [Fact]
        public void FixPackageDeletesADownloadWhoseMd5DoesNotMatch()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            // Port 0 lets the system pick a free port; the listener is stopped so HttpListener can
            // take that port.
            l.Stop();
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "<Config><Packages><Package id='p' name='P'><Solutions><Solution type='Download' url='http://127.0.0.1:" + port
                + "/setup.exe' filename='md5test.exe' md5='00000000000000000000000000000000' /></Solutions></Package></Packages><Regions /></Config>");
            var package = new ConfigStorage().Read(file).Packages[0];
            File.Delete(file);
            var requests = 0;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                var server = new Thread(() =>
                {
                    for (; requests < 2; requests++) // HEAD for the length, then GET
                    {
                        var ctx = listener.GetContext();
                        // Both answers give length 3, so the HEAD length agrees with the GET body.
                        ctx.Response.ContentLength64 = 3;
                        if (ctx.Request.HttpMethod == "GET")
                            ctx.Response.OutputStream.Write(new byte[] { 1, 2, 3 }, 0, 3);
                        ctx.Response.Close();
                    }
                });
                server.Start();
                var item = new PackageControlItem("P");
                new MainBusiness().FixPackage(package, item);
                // FixPackage works in the background; this waits at most 200 × 50 ms = 10 s for
                // it.
                for (int i = 0; i < 200 && package.IsRunning; i++)
                    Thread.Sleep(50);
                server.Join(5000);
                Assert.False(package.IsRunning);
                Assert.Equal(2, requests);
                Assert.Contains("md5校验失败", item.ErrorInfo.Message);
                Assert.False(File.Exists(GlobalContexts.DOWNLOAD_FILE_DIR + "md5test.exe"));
            }
        }

        [Fact]
        public void ByCodeConditionSplitsParametersAndRejectsACountMismatch()
        {
            // Path names a type of the entry assembly: under the test runner that is xunit.console,
            // whose resource class has a static method taking two strings.
            var condition = new ByCodeCondition { Path = "Xunit.JsonDeserializerResource", Name = "Format_InvalidSyntax", Para = "first|||second" };
            // Para is split on "|||" into the two strings the resource method formats.
            Assert.Equal("Invalid first syntax. second.", condition.GetSysValue());
            condition.Para = "first";
            // One part for a two-parameter method throws with this message ending.
            Assert.EndsWith("->参数个数不一致", Assert.ThrowsAny<Exception>(() => condition.GetSysValue()).Message);
        }
    }
}
