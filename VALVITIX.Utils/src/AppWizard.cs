/*
 * Searches the Windows uninstall registry entries for installed programs whose display name
 * contains a given text, and can rewrite the version those entries report. FindApps opens both
 * hives in their default, 32-bit and 64-bit views, walks both uninstall paths under each, and
 * builds one AppInstallInfo per matching subkey, keeping that subkey open in RegKey.
 * ChangeAppDisplayVersion reuses that search and writes the new DisplayVersion through each
 * match's full key name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace VALVITIX.Utils
{
    public class AppWizard
    {
        public static List<AppInstallInfo> FindApps(string fuzzyProductName)
        {
            var infos = new List<AppInstallInfo>();

            // Subkey names already reported. The same entry can be seen through several views and
            // paths, so only its first sighting is kept, and an entry with the same subkey name
            // under another hive is skipped too.
            var identifiedClsids = new List<string>();
            var regKeyPaths = new string[] {
               "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall",
               "SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall"
            };

            // The default-view roots come first, so the visit order is HKCU, HKLM, then HKCU
            // 32-bit, HKCU 64-bit, HKLM 32-bit, HKLM 64-bit; a view that fails to open is silently
            // left out.
            var regKeys = new List<RegistryKey>()
            {
                 Registry.CurrentUser,
                 Registry.LocalMachine
            };

            var regHives = new RegistryHive[] {
                RegistryHive.CurrentUser,
                RegistryHive.LocalMachine
            };

            var regViews = new RegistryView[]
            {
                RegistryView.Registry32,
                RegistryView.Registry64,
            };

            foreach (RegistryHive hive in regHives)
            {
                foreach (RegistryView view in regViews)
                {
                    try
                    {
                        regKeys.Add(RegistryKey.OpenBaseKey(hive, view));
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            foreach (RegistryKey regKey in regKeys)
            {
                foreach (string registkeyPath in regKeyPaths)
                {
                    RegistryKey uninstallKey = null;
                    try
                    {
                        // Opened read-only; a missing path or a denied open just skips to the next
                        // path.
                        uninstallKey = regKey.OpenSubKey(registkeyPath, false);
                        if (uninstallKey == null) continue;
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    var clsids = uninstallKey.GetSubKeyNames();

                    foreach (var clsid in clsids)
                    {
                        RegistryKey clsidRoot = null;
                        try
                        {
                            clsidRoot = uninstallKey.OpenSubKey(clsid);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        if (clsidRoot == null) continue;
                        var nameObj = clsidRoot.GetValue("DisplayName");
                        // Entries without a DisplayName are never matched.
                        if (nameObj == null) { clsidRoot.Close(); continue; }

                        if (identifiedClsids.Contains(clsid))
                        {
                            clsidRoot.Close();
                            continue;
                        }

                        // Case-insensitive substring match: "office" matches "Microsoft Office
                        // Professional", and an empty search text matches every named entry.
                        if (nameObj.ToString().ToLower().Contains(fuzzyProductName.ToLower()))
                        {
                            identifiedClsids.Add(clsid);

                            var info = new AppInstallInfo();
                            info.RegKey = clsidRoot;
                            info.Clsid = clsid;
                            // GetValue is given an empty-string default, so a missing value yields
                            // an empty field rather than null.
                            info.DisplayName = clsidRoot.GetValue("DisplayName", string.Empty).ToString();
                            info.DisplayVersion = clsidRoot.GetValue("DisplayVersion", string.Empty).ToString();
                            info.Publisher = clsidRoot.GetValue("Publisher", string.Empty).ToString();
                            info.InstallLocation = clsidRoot.GetValue("InstallLocation", string.Empty).ToString();
                            info.InstallDate = clsidRoot.GetValue("InstallDate", string.Empty).ToString();
                            info.Comments = clsidRoot.GetValue("Comments", string.Empty).ToString();
                            info.UninstallString = clsidRoot.GetValue("UninstallString", string.Empty).ToString();
                            info.QuietUninstallString = clsidRoot.GetValue("QuietUninstallString", string.Empty).ToString();

                            if (string.IsNullOrWhiteSpace(info.InstallLocation))
                            {
                                string path = info.UninstallString.Trim(new char[] { '"' });
                                int len = path.Length;
                                for (int i = 0; i < len; i++)
                                {
                                    int tLen = len - i;
                                    string tPath = path.Substring(0, tLen);
                                    // A prefix the path APIs reject is skipped, not fatal.
                                    try
                                    {
                                        if (File.Exists(tPath))
                                        {
                                            string dir = Path.GetDirectoryName(tPath);

                                            info.InstallLocation = dir.TrimEnd('\\') + "\\";
                                            break;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }


                            infos.Add(info);
                        }
                        // Only a matched entry keeps its key open, for ChangeAppDisplayVersion.
                        else clsidRoot.Close();
                    }
                    uninstallKey.Close();
                }
            }
            return infos;
        }

        /// <summary>
        /// Entries already at newVersion are left untouched; every other match gets DisplayVersion
        /// written as a string value.
        /// </summary>
        public static void ChangeAppDisplayVersion(string fuzzyProductName, string newVersion)
        {
            var infos = FindApps(fuzzyProductName);

            foreach (var info in infos)
            {
                if (info.DisplayVersion == newVersion)
                {
                    continue;
                }
                // Registry.SetValue reopens the key from its full name, which starts with the hive
                // name, and throws if write access is denied.
                Registry.SetValue(info.RegKey.Name, "DisplayVersion", newVersion);
            }
        }

        public class AppInstallInfo
        {
            public string Clsid;
            public string DisplayName;
            public string DisplayVersion;
            public string Publisher;
            public string InstallLocation;
            public string InstallDate;
            public string Comments;
            public string UninstallString;
            public string QuietUninstallString;
            public RegistryKey RegKey;
            /// <summary>
            /// Gives name, version and install date joined by commas.
            /// </summary>
            public override string ToString()
            {
                return string.Join(",", new string[] { this.DisplayName, this.DisplayVersion, this.InstallDate });
            }
        }
    }
}
