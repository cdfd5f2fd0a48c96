using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using VALVITIX.Protocol.BrowserAsso;
using VALVITIX.Protocol.BrowserAsso.Browsers;
using Xunit;

namespace VALVITIX.Tests
{
    /// <summary>
    /// The browsers' settings live in Mono's HKCU and in a Local State under a temporary LOCALAPPDATA.
    /// </summary>
    public class BrowserAssoTests : IDisposable
    {
        const string IEKey = @"Software\Microsoft\Internet Explorer";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own random folder and
        /// Local State.
        /// </summary>
        readonly string _localAppData = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string _localState;

        public BrowserAssoTests()
        {
            _localState = Path.Combine(_localAppData, "Google", "Chrome", "User Data", "Local State");
            // The variable is process-wide and is set again before each test, to that test's
            // folder.
            Environment.SetEnvironmentVariable("LOCALAPPDATA", _localAppData);
            // Each test starts without the Internet Explorer key, which the not-installed test
            // needs absent.
            Registry.CurrentUser.DeleteSubKeyTree(IEKey, false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(IEKey, false);
            if (Directory.Exists(_localAppData))
                Directory.Delete(_localAppData, true);
        }

        void InstallChrome(string localState)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_localState));
            File.WriteAllText(_localState, localState);
        }

        [Fact]
        public void InternetExplorerOpensOrWarnsThroughWarnOnOpen()
        {
            Registry.CurrentUser.CreateSubKey(IEKey).Dispose();
            var ie = new IEBrowserAsso();
            Assert.False(ie.Check("VALVITIX"));
            ie.Asso("VALVITIX", false);
            Assert.True(ie.Check("VALVITIX"));
            using (var key = Registry.CurrentUser.OpenSubKey(IEKey + @"\ProtocolExecute\VALVITIX"))
                Assert.Equal(0, key.GetValue("WarnOnOpen"));
            ie.Asso("VALVITIX", true);
            Assert.False(ie.Check("VALVITIX"));
        }

        [Fact]
        public void ChromeAllowsOrExcludesTheSchemeAndKeepsTheRestOfLocalState()
        {
            InstallChrome("{\"browser\":{\"x\":1}}");
            var chrome = new ChromeBrowserAsso();
            Assert.False(chrome.Check("VALVITIX"));
            chrome.Asso("VALVITIX", false);
            Assert.True(chrome.Check("VALVITIX"));
            // The other Local State keys stay, and the scheme is stored lower-cased with false
            // under excluded_schemes.
            Assert.Equal("{\"browser\":{\"x\":1},\"protocol_handler\":{\"excluded_schemes\":{\"valvitix\":false}}}", File.ReadAllText(_localState));
            chrome.Asso("VALVITIX", true);
            Assert.False(chrome.Check("VALVITIX"));
        }

        [Fact]
        public void BrowsersNotInstalledPassAndStayUntouched()
        {
            foreach (var browser in new BrowserProtocolHandler().GetAllBrowserAssos())
            {
                Assert.True(browser.Check("VALVITIX"));
                browser.Asso("VALVITIX", true);
            }
            // Neither browser is installed, so Check passes and Asso must create neither the key
            // nor the folder.
            Assert.Null(Registry.CurrentUser.OpenSubKey(IEKey));
            Assert.False(Directory.Exists(_localAppData));
        }

        [Fact]
        public void HandlerStopsAtTheFirstFailureOnlyWhenErrorsAreNotIgnored()
        {
            Registry.CurrentUser.CreateSubKey(IEKey).Dispose();
            InstallChrome("not json");
            var handler = new BrowserProtocolHandler();
            var browsers = handler.GetAllBrowserAssos().Select(m => m.GetType()).ToList();
            Assert.Equal(2, browsers.Count);
            var ie = new IEBrowserAsso();

            // Local State that is not JSON makes Chrome fail, and with errors not ignored the
            // exception escapes.
            Assert.ThrowsAny<Exception>(() => handler.Asso("VALVITIX", false, false));
            // IE is only changed when it comes before the failing Chrome.
            Assert.Equal(browsers.IndexOf(typeof(IEBrowserAsso)) < browsers.IndexOf(typeof(ChromeBrowserAsso)), ie.Check("VALVITIX"));

            // This call does not throw although Chrome still fails, and Internet Explorer ends up
            // set.
            handler.Asso("VALVITIX", false);
            Assert.True(ie.Check("VALVITIX"));
        }
    }
}
