using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Win32;
using System.IO;

using VALVITIX.Utils;

namespace VALVITIX.Office.Fix.Core
{
    internal class WPSFinder
    {
        private const string KSOMISC_EXE = "ksomisc.exe";

        public Dictionary<string, string> FindOfficeInstalled()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            List<AppWizard.AppInstallInfo> appList = AppWizard.FindApps("wps");
            if(appList.Count>0)
            {
                AppWizard.AppInstallInfo appInfo = appList[0];

                string version = appInfo.DisplayVersion;
                string uninstallPath = appInfo.UninstallString;
                string wpsInstallDir = System.IO.Path.GetDirectoryName (uninstallPath);
                wpsInstallDir = System.IO.Path.GetDirectoryName(wpsInstallDir);

                if(IsOfficeInstalledPathValid(wpsInstallDir))
                {
                    result.Add(version, wpsInstallDir);
                }
            }
            
            return result;
        }
        
        private bool IsOfficeInstalledPathValid(string path)
        {
            string officeCmpFile = GetKSOMICSPath(path);
               
            return System.IO.File.Exists(officeCmpFile);
        }

        public string GetKSOMICSPath(string installDir)
        {
            return System.IO.Path.Combine(installDir, "office6", KSOMISC_EXE);
        }

        public bool ExistsIntegrationMode(string wpsVersion)
        {
            return wpsVersion.StartsWith("11.");
        }

        public bool IsInIntegrationMode()
        {
            string[] registryPathList = new string[] { 
            @"HKEY_CURRENT_USER\Software\Classes\WOW6432Node\CLSID\{000209FF-0000-4b30-A977-D214852036FF}\LocalServer32",
            @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Classes\CLSID\{000209FF-0000-4b30-A977-D214852036FF}\LocalServer32"
            };

            string loadIntegrationModePath = null;
            foreach (var path in registryPathList)
            {
                object value = Microsoft.Win32.Registry.GetValue(path, "", string.Empty);
                if (value == null) { continue; }
                if (string.IsNullOrWhiteSpace(value.ToString()))
                {
                    value = Microsoft.Win32.Registry.GetValue(path, "LocalServer32", string.Empty);
                    if (value == null) { continue; }
                    if (string.IsNullOrWhiteSpace(value.ToString())) { continue; }
                }


                loadIntegrationModePath = value.ToString();
                break;
            }

            if (loadIntegrationModePath == null) return false;

            return loadIntegrationModePath.Contains("/prometheus");
        }

    }
    
}
