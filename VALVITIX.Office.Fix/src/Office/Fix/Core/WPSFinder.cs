/*
 * Finds the install directory of the first app AppWizard matches for "wps", keeps it only if
 * office6\ksomisc.exe exists beneath it, and returns it keyed by display version. It also reports
 * whether integration mode can exist, judged from a version string, and whether it is on. That is
 * read from an AppComponentMode registry value or, failing that, from registered command lines.
 * The methods share no state and can be called in any order.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using VALVITIX.Utils;

namespace VALVITIX.Office.Fix.Core
{
    class WPSFinder
    {
        public const string KSOMISC_EXE = "ksomisc.exe";

        public Dictionary<string, string> FindOfficeInstalled()
        {
           Dictionary<string,string> dictionary=new Dictionary<string, string>();

            // Only the first match is used, so the dictionary holds at most one entry.
            var appList = AppWizard.FindApps("wps");
            if (appList.Count > 0)
            {
                var appInfo = appList[0];
                var version = appInfo.DisplayVersion;

                string uninstallString = appInfo.UninstallString;

                string path = System.IO.Path.GetDirectoryName(uninstallString);
                path = System.IO.Path.GetDirectoryName(path);

                if (this.IsOfficeInstalledPathValid(path))
                {
                    dictionary.Add(version, path);
                }
            }

            return dictionary;
        }

        private bool IsOfficeInstalledPathValid(string path)
        {
           string ksomiscFilePath = this.GetKSOMICSPath(path); //office6\
            return System.IO.File.Exists(ksomiscFilePath);
        }

        public string GetKSOMICSPath(string installDir)
        {
            // For "C:\A\B" this yields "C:\A\B\office6\ksomisc.exe".
            return System.IO.Path.Combine(installDir, "office6", WPSFinder.KSOMISC_EXE);
        }

        /// <summary>
        /// 是否存在集成模式
        /// </summary>
        /// <returns></returns>
        public bool ExistsIntegrationMode(string wpsVersion)
        {
            // Only a "11." prefix counts, so "11.2" is true and "10.1" or "11" is false.
            // wpsVersion must not be null.
            return wpsVersion.StartsWith("11.");
        }

        /// <summary>
        /// 是否处于集成模式
        /// </summary>
        /// <returns></returns>
        public bool IsInIntegrationMode()
        {
            string appComponentMode = "";
            string[] paths = new string[]{
                        @"HKEY_CURRENT_USER\SOFTWARE\KingSoft\Office\6.0\wpsoffice\Application Settings",
                        @"HKEY_CURRENT_USER\SOFTWARE\WOW6432Node\Kingsoft\Office\6.0\wpsoffice\Application Settings",
                        @"HKEY_LOCAL_MACHINE\SOFTWARE\KingSoft\Office\6.0\wpsoffice\Application Settings",
                        @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Kingsoft\Office\6.0\wpsoffice\Application Settings"
                    };
            // The first non-blank value wins. Keys are checked per-user before machine-wide, each
            // plain before WOW6432Node. A missing key gives null and a missing value gives the ""
            // default; both are passed over.
            foreach (var path in paths)
            {
                object value = Registry.GetValue(path, "AppComponentMode", "");
                if (value != null && value.ToString().Trim().Length > 0)
                {
                    appComponentMode = value.ToString().Trim();
                    break;
                }
            }

            if (!string.IsNullOrWhiteSpace(appComponentMode))
            {
                // The comparison is exact and case-sensitive. Every other non-blank value counts
                // as integration mode.
                if (appComponentMode == "prome_independ")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                //没有该项时，只能从其他地方识别：
                //检查相关注册表命令行中是否带有/prometheus参数
                string[] commandPaths = new string[]{
                        @"HKEY_CURRENT_USER\SOFTWARE\Classes\ET.Addin\shell\open\command",
                        @"HKEY_CURRENT_USER\SOFTWARE\Classes\ET.Xls.6\shell\edit\command",
                        @"HKEY_CURRENT_USER\SOFTWARE\Classes\CLSID\{00020907-0000-0000-C000-000000000046}\LocalServer32"
                    };
                // In this fallback, any command containing "/prometheus" means integration mode is
                // on. If none does, or none exists, the result is false.
                foreach (var commandPath in commandPaths)
                {
                    // The empty value name reads each key's default value.
                    object command = Registry.GetValue(commandPath, "", "");
                    if (command == null)
                    {
                        continue;
                    }

                    if (command.ToString().Contains("/prometheus"))
                        return true;
                }
                return false;
            }
        }


    }
}
