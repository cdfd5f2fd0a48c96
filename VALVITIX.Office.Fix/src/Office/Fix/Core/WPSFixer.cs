/*
 * Repairs a WPS installation by running its ksomics tool and reports each step through
 * DoOutputText and DoOutputMsgBox. FixIfInstalled asks WPSFinder for installed versions and throws
 * WpsNotInstalledException when none is found. Otherwise it takes the first version, kills running
 * ksomisc processes, and lets the user leave integration mode when that mode exists and is active.
 * It then runs ksomics with -uncompatiblemso and then -compatiblemso, waiting for each to finish.
 * Finally it imports a registry file from resources when a packaged COM class index key is
 * present.
 */
using System;
using System.Linq;

namespace VALVITIX.Office.Fix.Core
{
    class WPSFixer : AbstractOfficeFixer
    {
        private const string WPS2016DownloadUrl = "https://wdl1.cache.wps.cn/wps/download/W.P.S.7698.12012.0.exe";
        private WPSFinder _wpsFinder = new WPSFinder();

        public override void Fix(string officeInstallDir)
        {

        }

        public override void Fix()
        {
            var versionAndPaths = _wpsFinder.FindOfficeInstalled();
            if (versionAndPaths.Count == 0)
            {
            }

            FixIfInstalled();
        }

        public void FixIfInstalled()
        {
            var versionAndPaths = _wpsFinder.FindOfficeInstalled();
            if (versionAndPaths.Count == 0)
            {
                throw new WpsNotInstalledException("请先安装WPS，再使用该工具修复！");
            }

            // Only the first key is used, as given by the dictionary's enumeration order, so any
            // further installs are ignored.
            var wpsVersion = versionAndPaths.Keys.ToList()[0];
            var wpsPath = versionAndPaths[wpsVersion];
            var ksomics = _wpsFinder.GetKSOMICSPath(wpsPath);
            DoOutputText("wps版本号：" + wpsVersion);
            DoOutputText("wps安装路径：" + wpsPath);
            DoOutputText("wps ksomics路径：" + ksomics);

            DoOutputText("正在设置wps...");

            KillAllKsomicsProcesses();

            if (_wpsFinder.ExistsIntegrationMode(wpsVersion))
            {
                if (_wpsFinder.IsInIntegrationMode())
                {
                    DoOutputText("当前处于整合模式");
                    DoOutputMsgBox("请选择多组件模式，并点击确定");
                    // Blocks until the user closes the ksomics dialog, so the later switches run
                    // only after the mode is chosen.
                    var process = System.Diagnostics.Process.Start(ksomics, "-showallinone");
                    process.WaitForExit();
                }
                else
                {
                    DoOutputText("当前处于多组件模式");
                }
            }

            DoOutputText("-uncompatiblemso");
            // WaitForExit on each process keeps -uncompatiblemso fully finished before
            // -compatiblemso starts.
            System.Diagnostics.Process.Start(ksomics, "-uncompatiblemso").WaitForExit();
            
            DoOutputText("-compatiblemso");
            System.Diagnostics.Process.Start(ksomics, "-compatiblemso").WaitForExit();
            
            ActForbidAppStoreMSOfficeIfInstalled();
        }

        private void KillAllKsomicsProcesses()
        {
            var allProcesses = System.Diagnostics.Process.GetProcesses();
            foreach (var process in allProcesses)
            {
                // Compares the name without extension, ignoring case. A process that exits first
                // or refuses to die throws, and it is skipped so the loop goes on.
                if (string.Equals(process.ProcessName, "ksomisc", StringComparison.InvariantCultureIgnoreCase))
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        private bool ActSetWpsFirstRunParams()
        {
            try
            {
                bool anyNotSet = false;

                var userPaneShowed = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Kingsoft\Office\6.0\plugins\officespace\flogin", "userPaneShowed", string.Empty);
                // GetValue returns the empty default when the value is missing and null when the
                // key is missing; both count as not set.
                if (userPaneShowed == null || userPaneShowed.ToString() != "1")
                {
                    anyNotSet = true;
                }

                var doNotDetectFileAssociation = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Kingsoft\Office\6.0\Common", "do_not_detect_file_association_while_startup", string.Empty);
                if (doNotDetectFileAssociation == null || doNotDetectFileAssociation.ToString() != "true")
                {
                    anyNotSet = true;
                }

                // If either value is off, the whole reg file is imported. Any exception, including
                // one from the import, makes the method return false.
                if (anyNotSet)
                {
                    var regFilePath = GetResToRegFile("wpsFirstRunSettings.reg");
                    RunRegFile(regFilePath);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void ActForbidAppStoreMSOfficeIfInstalled()
        {
            var val = Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\PackagedCom\ClassIndex\{000209FF-0000-0000-C000-000000000046}", "", string.Empty);
            // GetValue returns null only when the key itself is absent, so an existing key with no
            // default value still triggers the import.
            if (val != null)
            {
                var regFilePath = GetResToRegFile("forbidAppStoreMSOffice.reg");
                RunRegFile(regFilePath);
            }
        }
    }
}
