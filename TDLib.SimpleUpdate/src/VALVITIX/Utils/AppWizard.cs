/*
 * Searches the Windows Uninstall registry lists for installed programs whose DisplayName contains
 * a given text, ignoring case, and can rewrite their DisplayVersion. FindApps walks the
 * current-user and local-machine hives, each at the native and the WOW6432Node Uninstall path. For
 * each matching subkey it collects one AppInstallInfo holding the subkey's values and the
 * still-open key. ChangeAppDisplayVersion runs that search and writes the new version to each
 * match whose version differs.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VALVITIX.Utils
{
    /// <summary>
    /// 找到已安装的软件
    /// </summary>
    class AppWizard
    {
        /// <summary>
        /// Holds one Uninstall entry. A value missing from the registry is stored as an empty
        /// string, and RegKey is the open subkey it was read from.
        /// </summary>
        public class AppInstallInfo
        {
            /// <summary>
            /// 产品GUID
            /// </summary>
            public string Clsid;
            /// <summary>
            /// 软件界面显示的名
            /// </summary>
            public string DisplayName;
            /// <summary>
            /// 软件界面显示的版本号
            /// </summary>
            public string DisplayVersion;
            /// <summary>
            /// 发布者
            /// </summary>
            public string Publisher;
            /// <summary>
            /// 安装位置
            /// </summary>
            public string InstallLocation;
            /// <summary>
            /// 安装日期
            /// </summary>
            public string InstallDate;
            /// <summary>
            /// 备注
            /// </summary>
            public string Comments;
            /// <summary>
            /// 卸载路径
            /// </summary>
            public string UninstallString;
            /// <summary>
            /// 静默卸载路径
            /// </summary>
            public string QuietUninstallString;
            /// <summary>
            /// 用于反向修改注册表
            /// </summary>
            public RegistryKey RegKey;
            public override string ToString()
            {
                // DisplayName "Tool", DisplayVersion "1.2" and an empty InstallDate give
                // "Tool,1.2,".
                return string.Join(",", DisplayName, DisplayVersion, InstallDate);
            }
        }

        /// <summary>
        /// 从注册表中查找已经安装的软件
        /// </summary>
        /// <param name="fuzzyProductName">产品名，此处为模糊查询</param>
        public static List<AppInstallInfo> FindApps(string fuzzyProductName)
        {
            List<AppInstallInfo> result = new List<AppInstallInfo>();
            // Holds the subkey names already taken, so an entry with the same name found again is
            // skipped. The first one found wins: current user before local machine, and within
            // each hive the native path before WOW6432Node.
            List<string> identifiedClsids = new List<string>();

            string[] parentPaths = new string[]
            {
                 // 32位系统中，注册表键
                 @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
                 // 64位系统中，32位软件安装后，注册表键
                 @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
            };
            RegistryKey[] baseKeyList = new RegistryKey[]
            {
                Registry.CurrentUser, // 针对当前用户的软件安装列表（针对非管理员，非UAC弹出模式）
                Registry.LocalMachine, // 针对电脑的软件安装列表
            };

            foreach (RegistryKey baseKey in baseKeyList)
            {
                foreach (string parentPath in parentPaths)
                {
                    RegistryKey uninstallKey = null;
                    // A path that is missing or cannot be opened, for example for lack of access
                    // rights, is skipped instead of stopping the search.
                    try
                    {
                        uninstallKey = baseKey.OpenSubKey(parentPath, false);
                        if (uninstallKey == null) continue;
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    string[] appKeys = uninstallKey.GetSubKeyNames();
                    foreach (string clsid in appKeys)
                    {
                        RegistryKey subkey = null;
                        try
                        {
                            subkey = uninstallKey.OpenSubKey(clsid);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        if (subkey == null) continue;

                        object displayNameObj = subkey.GetValue("DisplayName");
                        // Entries without a DisplayName are never matched.
                        if (displayNameObj == null) { subkey.Close(); continue; }

                        if (identifiedClsids.Contains(clsid)) { subkey.Close(); continue; }

                        // Both sides are lowercased and tested for a substring, so "up" matches
                        // "Simple Updater", and an empty search text matches every entry that has
                        // a DisplayName.
                        if (displayNameObj.ToString().ToLower().Contains(fuzzyProductName.ToLower()))
                        {
                            identifiedClsids.Add(clsid);
                            AppInstallInfo info = new AppInstallInfo();
                            info.RegKey = subkey;
                            info.Clsid = clsid;
                            info.DisplayName = subkey.GetValue("DisplayName", string.Empty).ToString();
                            info.DisplayVersion = subkey.GetValue("DisplayVersion", string.Empty).ToString();
                            info.Publisher = subkey.GetValue("Publisher", string.Empty).ToString();
                            info.InstallLocation = subkey.GetValue("InstallLocation", string.Empty).ToString();
                            info.InstallDate = subkey.GetValue("InstallDate", string.Empty).ToString();
                            info.Comments = subkey.GetValue("Comments", string.Empty).ToString();
                            info.UninstallString = subkey.GetValue("UninstallString", string.Empty).ToString();
                            info.QuietUninstallString = subkey.GetValue("QuietUninstallString", string.Empty).ToString();
                            result.Add(info);
                        }
                        // Only a matched entry keeps its key open, for ChangeAppDisplayVersion.
                        else subkey.Close();
                    }
                    // Closing the Uninstall key leaves the matched subkeys held in result open,
                    // since each was opened as its own handle.
                    uninstallKey.Close();
                }
            }
            return result;
        }

        public static void ChangeAppDisplayVersion(string fuzzyProductName, string newVersion)
        {
            // Each match is handled on its own, so several entries containing the text all get the
            // new version.
            List<AppInstallInfo> appInfos = FindApps(fuzzyProductName);
            foreach (AppInstallInfo info in appInfos)
            {
                // Entries already showing exactly newVersion are not written.
                if (info.DisplayVersion == (newVersion)) continue;
                // RegKey was opened read-only by OpenSubKey(name), so the value is written through
                // Registry.SetValue using the key's full name, which begins with its hive, such as
                // HKEY_LOCAL_MACHINE.
                Registry.SetValue(info.RegKey.Name, "DisplayVersion", newVersion);
            }
        }
    }
}
