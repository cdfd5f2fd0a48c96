using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;


using VALVITIX.Utils;

namespace VALVITIX.Office.Fix.Core
{
    internal class MSOfficeFinder
    {
        public Dictionary<string, Dictionary<string, string>> MSOfficeParas { get; private set; }
        public MSOfficeFinder()
        {
            this.MSOfficeParas = new Dictionary<string, Dictionary<string, string>>();

            #region Office03
            MSOfficeParas.Add("2003", new Dictionary<string, string>()
                {
                    {"%officeXX%","Office11"},
                    {"%XX%","11"},
                    {"%wordVersion%","8.3"},
                    {"%wordAssemblyFullName%","Microsoft.Office.Interop.Word, Version=11.0.0.0, Culture=neutral, PublicKeyToken=71E9BCE111E9429C"},
                    {"%wordAssemblyNickName%","Microsoft Word 11.0 Object Library"},
                });
            #endregion

            #region Office07
            MSOfficeParas.Add("2007", new Dictionary<string, string>()
                {
                    {"%officeXX%","Office12"},
                    {"%XX%","12"},
                    {"%wordVersion%","8.4"},
                    {"%wordAssemblyFullName%","Microsoft.Office.Interop.Word, Version=12.0.0.0, Culture=neutral, PublicKeyToken=71E9BCE111E9429C"},
                    {"%wordAssemblyNickName%","Microsoft Word 12.0 Object Library"}
                });

            #endregion

            #region Office10
            MSOfficeParas.Add("2010", new Dictionary<string, string>()
                {
                    {"%officeXX%","Office14"},
                    {"%XX%","14"},
                    {"%wordVersion%","8.5"},
                    {"%wordAssemblyFullName%","Microsoft.Office.Interop.Word, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71E9BCE111E9429C"},
                    {"%wordAssemblyNickName%","Microsoft Word 14.0 Object Library"}
                });

            #endregion

            #region Office13
            MSOfficeParas.Add("2013", new Dictionary<string, string>()
                {
                    {"%officeXX%","Office15"},
                    {"%XX%","15"},
                    {"%wordVersion%","8.6"},
                    {"%wordAssemblyFullName%","Microsoft.Office.Interop.Word, Version=15.0.0.0, Culture=neutral, PublicKeyToken=71E9BCE111E9429C"},
                    {"%wordAssemblyNickName%","Microsoft Word 15.0 Object Library"}
                });

            #endregion

            #region Office16
            MSOfficeParas.Add("2016", new Dictionary<string, string>()
                {
                    {"%officeXX%","Office16"},
                    {"%XX%","16"},
                    {"%wordVersion%","8.7"},
                    {"%wordAssemblyFullName%","Microsoft.Office.Interop.Word, Version=15.0.0.0, Culture=neutral, PublicKeyToken=71E9BCE111E9429C"},
                    {"%wordAssemblyNickName%","Microsoft Word 16.0 Object Library"}
                });
            #endregion
        }

        public string FindOfficeInstalledVersion()
        {
            Dictionary<string, string> officeDic = FindOfficeInstalled();
            if (officeDic == null) return null;
            return officeDic.Keys.ToList().FirstOrDefault();
        }

        public Dictionary<string, string> FindOfficeInstalled()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            List<string> dirs = FindOfficeInstalledDir();

            foreach (string dir in dirs)
            {
                if (dir == null) continue;
                string officeFilePath = System.IO.Path.Combine(dir, "WINWORD.EXE");
                if (!System.IO.File.Exists(officeFilePath)) { continue; }

                string ver = GetOfficeVersion(officeFilePath);
                if (ver == null) { continue; }

                if (result.ContainsKey(ver))
                    continue;

                result.Add(ver, dir);
            }

            //优先返回高版本
            Dictionary<string, string> versionAndPathDic = result.Count == 0 ? null : result.OrderByDescending(s => s.Key)
                .ToDictionary(s => s.Key, v => v.Value);

            return versionAndPathDic;
        }

        public string GetOfficeVersion(string wordFilePath)
        {
            string ver = FileVersionInfo.GetVersionInfo(wordFilePath).FileVersion;
            if (ver == null)
            {
                throw new Exception("无效文件：" + wordFilePath);
            }

            foreach (KeyValuePair<string, Dictionary<string, string>> officeVerCfg in this.MSOfficeParas)
            {
                if (ver.StartsWith(officeVerCfg.Value["%XX%"] + "."))
                    return officeVerCfg.Key;
            }
            return null;
        }

        private List<string> FindOfficeInstalledDir()
        {
            List<string> list = new List<string>();

            //通过注册表查询office安装目录
            list.AddRange(FindOfficeInstalledDirByRegistry());

            list.AddRange(FindWordInstallDirByCommonPath());

            list.AddRange(FindUwpOfficeInstallDir());

            return list.Distinct().ToList();
        }

        private List<string> FindUwpOfficeInstallDir()
        {
            List<string> dirList = new List<string>();
            string drive = GetSystemDrive();

            string[] windowsAppsDirList = new string[]{
            $@"{drive}\Program Files (x86)\WindowsApps",
            $@"{drive}\Program Files\WindowsApps"
            };
            foreach (var windowsAppsDir in windowsAppsDirList)
            {
                try
                {
                    if (!System.IO.Directory.Exists(windowsAppsDir))
                        continue;

                    string[] directoryList = System.IO.Directory.GetDirectories(windowsAppsDir, "Microsoft.Office.Desktop.Word*", System.IO.SearchOption.TopDirectoryOnly);
                    foreach (string dir in directoryList)
                    {
                        string wordDir = System.IO.Path.Combine(dir, "WINWORD.EXE");
                        if (System.IO.File.Exists(wordDir))
                        {
                            dirList.Add(dir);
                        }
                    }
                }
                catch (Exception ex)
                { 
                }
            }

            return dirList;
        }

        private List<string> FindWordInstallDirByCommonPath()
        {
            List<string> dirList = new List<string>();

            string drive = GetSystemDrive();
            foreach (var cfg in this.MSOfficeParas)
            {
                string officeVer = "Office" + cfg.Value["%XX%"];
                
                string[] pathList = new string[]{
                    $@"{drive}\Program Files (x86)\Microsoft Office\{officeVer}\WINWORD.EXE",
                    $@"{drive}\Program Files\Microsoft Office\{officeVer}\WINWORD.EXE",
                    $@"{drive}\Program Files (x86)\Microsoft Office\root\{officeVer}\WINWORD.EXE",
                    $@"{drive}\Program Files\Microsoft Office\root\{officeVer}\WINWORD.EXE"
                };

                foreach (var path in pathList)
                {
                    try
                    {
                        if (System.IO.File.Exists(path))
                        {
                            string dirname = System.IO.Path.GetDirectoryName(path);

                            if (dirList.Contains(dirname))
                                continue;

                            dirList.Add(dirname);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }

            }

            return dirList;

        }

        private List<string> FindOfficeInstalledDirByRegistry()
        {
            List<string> list = new List<string>();
            string[] regList = new string[]{ 
                    @"HKEY_CLASSES_ROOT\CLSID\{000209FF-0000-0000-C000-000000000046}\LocalServer32",
                    @"HKEY_CLASSES_ROOT\WOW6432Node\CLSID\{000209FF-0000-0000-C000-000000000046}\LocalServer32",
                    @"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{000209FF-0000-0000-C000-000000000046}\LocalServer32",
                    @"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\WOW6432Node\CLSID\{000209FF-0000-0000-C000-000000000046}\LocalServer32",
                    @"HKEY_CLASSES_ROOT\Word.Document.8\protocol\StdFileEditing\server",
                    @"HKEY_CLASSES_ROOT\Word.Document.8\shell\Open\command",
                    @"HKEY_CLASSES_ROOT\Word.Document.8\shell\Edit\command",
                    @"HKEY_CLASSES_ROOT\Word.Document.8\shell\New\command",
                    @"HKEY_CLASSES_ROOT\Word.Document.12\protocol\StdFileEditing\server",
                    @"HKEY_CLASSES_ROOT\Word.Document.12\shell\Open\command",
                    @"HKEY_CLASSES_ROOT\Word.Document.12\shell\Edit\command",
                    @"HKEY_CLASSES_ROOT\Word.Document.12\shell\New\command",
                    @"HKEY_CLASSES_ROOT\Office12.Word.Document.12\protocol\StdFileEditing\server",
                    @"HKEY_CLASSES_ROOT\Office12.Word.Document.8\protocol\StdFileEditing\server",
                    @"HKEY_CLASSES_ROOT\Office12.Word.DocumentMacroEnabled.12\protocol\StdFileEditing\server",
                    @"HKEY_CLASSES_ROOT\Office12.Word.rtf.8\protocol\StdFileEditing\server",
                    @"HKEY_CLASSES_ROOT\Office12.Word.Template.12\protocol\StdFileEditing\server",
                    @"HKEY_CLASSES_ROOT\Office12.Word.wri.8\protocol\StdFileEditing\server"
                };
            string wordExeName = "WINWORD.EXE";
            int pos = -1;


            foreach (var reg in regList)
            {
                try
                {
                    object value = Microsoft.Win32.Registry.GetValue(reg, "", string.Empty);
                    if (value == null) { continue; }
                    string path = value.ToString();

                    pos = path.ToUpper().IndexOf(wordExeName);
                    if (pos == -1) { continue; }

                    pos = pos + wordExeName.Length;
                    path = path.Substring(0, pos);
                    path = path.Replace("\"", "");

                    string dirPath = null;
                    if (TryGetDirectoryName(path, out dirPath))
                    {
                        if (!list.Contains(dirPath))
                            list.Add(dirPath);
                    }
                }
                catch (Exception ex)
                {

                }
            }

            return list;
        }

        private List<string> FindOfficeInstalledDirByProcess()
        {
            List<string> list = new List<string>();

            Process[] processes = Process.GetProcesses();
            string processFile = string.Empty;
            string dirName = string.Empty;
            foreach (Process p in processes)
            {
                if (p.ProcessName == "WINWORD")
                {
                    try
                    {
                        processFile = p.MainModule.FileName;
                        if (TryGetDirectoryName(processFile, out dirName))
                        {
                            list.Add(dirName);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    break;
                }
            }

            return list;
        }


        private bool TryGetDirectoryName(string path, out string dirName)
        {
            dirName = string.Empty;
            try
            {
                dirName = System.IO.Path.GetDirectoryName(path);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        [Conditional("DEBUG")]
        private void Output(List<string> list)
        {
            StackTrace trace = new StackTrace();
            StackFrame[] frames = trace.GetFrames();
            string methodName = frames[1].GetMethod().Name;

            Console.WriteLine(string.Format(">>>>>>>>>>[{0}] method output:", methodName));

            foreach (string dir in list)
            {
                Console.WriteLine(dir);
            }

        }

        private string GetSystemDrive()
        {
            string drive = System.Environment.GetEnvironmentVariable("systemdrive");
            if (string.IsNullOrWhiteSpace(drive))
            {
                for (int i = 0; i < 5; i++)
                {
                    string tmpDrive = ((char)(99 + i)).ToString() + ":";
                    string testPath = tmpDrive + @"\Windows\System32\notepad.exe";
                    if (System.IO.File.Exists(testPath))
                    {
                        drive = tmpDrive;
                        break;
                    }
                }
            }
            return drive;
        }

    }


}
