using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace VALVITIX.Office.Fix.Core
{
    /// <summary>
    /// MSOffice查找器
    /// </summary>
    class MSOfficeFinder
    {
        /// <summary>
        /// Keyed by release year. Each inner table maps the placeholders used in the .reg templates
        /// to that version's values. %XX% is the major version number and drives both version
        /// detection and the OfficeNN folder names.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> MSOfficeParas { get; private set; }

        public MSOfficeFinder()
        {
            this.MSOfficeParas = new Dictionary<string, Dictionary<string, string>>() {
                    {
                        "2003",
                        new Dictionary<string, string>(){
                            {"%officeXX%","Office11"},
                            {"%XX%","11"} ,
                            {"%wordVersion%","8.3"} ,
                            {"%wordAssemblyFullName%","Microsoft.Office.Interop.Word, Version=11.0.0.0, Culture=neutral, PublicKeyToken=71E9BCE111E9429C" },
                            {"%wordAssemblyNickName%","Microsoft Word 11.0 Object Library" }
                        }
                    },
                    {
                        "2007",
                        new Dictionary<string, string>(){
                            {"%officeXX%","Office12"},
                            {"%XX%","12"},
                            {"%wordVersion%","8.4"},
                            {"%wordAssemblyFullName%","Microsoft.Office.Interop.Word, Version=12.0.0.0, Culture=neutral, PublicKeyToken=71E9BCE111E9429C" },
                            {"%wordAssemblyNickName%","Microsoft Word 12.0 Object Library" }
                        }
                    },
                    {
                        "2010",
                        new Dictionary<string, string>(){
                            {"%officeXX%","Office14"},
                            {"%XX%","14"},
                            {"%wordVersion%","8.5"},
                            {"%wordAssemblyFullName%","Microsoft.Office.Interop.Word, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71E9BCE111E9429C" },
                            {"%wordAssemblyNickName%","Microsoft Word 14.0 Object Library" }
                        }
                    },
                    {
                        "2013",
                        new Dictionary<string, string>(){
                            {"%officeXX%","Office15"},
                            {"%XX%","15"},
                            {"%wordVersion%","8.6"},
                            {"%wordAssemblyFullName%","Microsoft.Office.Interop.Word, Version=15.0.0.0, Culture=neutral, PublicKeyToken=71E9BCE111E9429C" },
                            {"%wordAssemblyNickName%","Microsoft Word 15.0 Object Library" }
                        }
                    },
                    {
                        "2016",
                        new Dictionary<string, string>(){
                            {"%officeXX%","Office16"},
                            {"%XX%","16"},
                            {"%wordVersion%","8.7"},
                            {"%wordAssemblyFullName%","Microsoft.Office.Interop.Word, Version=15.0.0.0, Culture=neutral, PublicKeyToken=71E9BCE111E9429C" },
                            {"%wordAssemblyNickName%","Microsoft Word 16.0 Object Library" }
                        }
                    }
                };
        }

        /// <summary>
        /// 找到office安装的版本
        /// </summary>
        /// <returns>如果未安装，返回空，否则返回已安装的最高版本，最低版本为office 2003</returns>
        public string FindOfficeInstalledVersion()
        {
            // FindOfficeInstalled sorts its keys in descending order. All years are four digits,
            // so string order equals numeric order and the first key is the newest.
            var datas = this.FindOfficeInstalled();
            if (datas == null) return null;

            return datas.Keys.ToList()[0];
        }

        /// <summary>
        /// 找到office安装的路径
        /// </summary>
        /// <returns></returns>
        public Dictionary<string,string> FindOfficeInstalled()
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // Registry results come before common-path results, so for a duplicated version the
            // registry directory is kept.
            List<string> officeInstallDirList = FindOfficeInstalledDir();
            foreach (string officeDir in officeInstallDirList)
            {
                // TryGetDirectoryName yields null for a root path, and such entries are dropped
                // here.
                if (officeDir == null)
                {
                    continue;
                }
                string wordFilePath = Path.Combine(officeDir, "WINWORD.EXE");
                if (!File.Exists(wordFilePath))
                {
                    continue;
                }

                string version = this.GetOfficeVersion(wordFilePath);
                if (version == null)
                {
                    continue;
                }

                if (dictionary.ContainsKey(version))
                {
                    continue;
                }

                dictionary.Add(version, officeDir);
            }

            // Returns null rather than an empty dictionary, and callers check for null.
            if (dictionary.Count == 0)
                return null;

            return dictionary.OrderByDescending(s => s.Key).ToDictionary(s => s.Key, v => v.Value);
        }


        /// <summary>
        /// 根据word文件路径获取其版本信息
        /// </summary>
        /// <param name="wordFilePath"></param>
        /// <returns></returns>
        public string GetOfficeVersion(string wordFilePath)
        {
            // GetVersionInfo throws FileNotFoundException for a missing file.
            string fileVersion = FileVersionInfo.GetVersionInfo(wordFilePath).FileVersion;
            if (fileVersion == null)
            {
                throw new Exception("无效文件：" + wordFilePath);
            }

            foreach (KeyValuePair<string, Dictionary<string, string>> entry in this.MSOfficeParas)
            {
                // The trailing dot makes the whole major number match: 15.0.4833.1000 matches %XX%
                // 15, giving 2013. Entries are tried in table order and the first match wins.
                if (fileVersion.StartsWith(entry.Value["%XX%"] + ".")) //15.0.4833.1000
                    return entry.Key;
            }
            return null;
        }

        /// <summary>
        /// 查找office安装目录
        /// </summary>
        /// <returns></returns>
        private List<string> FindOfficeInstalledDir()
        {
            List<string> officeInstallDirList = new List<string>();
            officeInstallDirList.AddRange(this.FindOfficeInstalledDirByRegistry());
            officeInstallDirList.AddRange(this.FindWordInstallDirByCommonPath());
            // Distinct is case-sensitive, so one folder in two spellings can appear twice.
            // FindOfficeInstalled then drops the second one by version.
            return officeInstallDirList.Distinct().ToList();
        }

        /// <summary>
        /// 根据office默认安装的目录进行dirname搜索
        /// </summary>
        /// <returns></returns>
        private List<string> FindWordInstallDirByCommonPath()
        {
            List<string> dirList = new List<string>();
            // systemdrive looks like C: with no trailing backslash; the format strings supply the
            // backslash.
            string systemDrive = Environment.GetEnvironmentVariable("systemdrive");
            foreach (KeyValuePair<string, Dictionary<string, string>> entry in this.MSOfficeParas)
            {
                string officeX = "Office" + entry.Value["%XX%"];
                // Checks four layouts per version. The list collects the containing folders, not
                // the WINWORD.EXE paths.
                string[] paths = new string[] {
                    string.Format(@"{0}\Program Files (x86)\Microsoft Office\{1}\WINWORD.EXE", systemDrive, officeX),
                    string.Format(@"{0}\Program Files\Microsoft Office\{1}\WINWORD.EXE",systemDrive,officeX),
                    //office 2013 新目录
                    string.Format(@"{0}\Program Files (x86)\Microsoft Office\root\{1}\WINWORD.EXE", systemDrive, officeX),
                    string.Format(@"{0}\Program Files\Microsoft Office\root\{1}\WINWORD.EXE",systemDrive,officeX)
                };

                foreach (var path in paths)
                {
                    if (File.Exists(path))
                    {
                        var dirName = Path.GetDirectoryName(path);
                        if (dirList.Contains(dirName))
                        {
                            continue;
                        }
                        dirList.Add(dirName);
                    }
                }
            }

            this.Output(dirList);

            return dirList;
        }

        /// <summary>
        /// 查找已安装office的路径(通过已安装的GUID、注册表进行定位查找)
        /// </summary>
        /// <returns></returns>
        private List<string> FindOfficeInstalledDirByRegistry()
        {
            List<string> officeInstallDirList = new List<string>();
            //读取office注册表中GUID对应的已安装路径
            string[] lookupRegs = new string[] {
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
            string keyword = "WINWORD.EXE";
            int searchIndex = -1;
            foreach (string regPath in lookupRegs)
            {
                // GetValue returns null for a missing key and the empty-string default for a
                // missing value. An empty string then fails the WINWORD.EXE search.
                object value = Registry.GetValue(regPath, "", string.Empty);
                if (value == null)
                {
                    continue;
                }
                var str = value.ToString();
                // The search ignores case. Cutting after WINWORD.EXE drops arguments, and then the
                // quotes are removed: "C:\P\Office15\WINWORD.EXE" /n gives the folder
                // C:\P\Office15.
                searchIndex = str.ToUpper().IndexOf(keyword);
                if (searchIndex == -1)
                {
                    continue;
                }
                searchIndex = searchIndex + keyword.Length;
                str = str.Substring(0, searchIndex);
                str = str.Replace("\"", "");
                string dirPath = null;
                if (TryGetDirectoryName(str, out dirPath))
                {
                    if (!officeInstallDirList.Contains(dirPath))
                    {
                        officeInstallDirList.Add(dirPath);
                    }
                }
            }
            this.Output(officeInstallDirList);
            return officeInstallDirList;
        }

        /// <summary>
        /// 通过查找运行进程名称为：WINWORD来获取office的安装路径
        /// </summary>
        /// <returns></returns>
        private List<string> FindOfficeInstalledDirByProcess()
        {
            List<string> dirList = new List<string>();
            Process[] processes = System.Diagnostics.Process.GetProcesses();
            string filePath = string.Empty;
            string dir = string.Empty;
            foreach (Process item in processes)
            {
                // Only the first WINWORD process is examined. The loop stops after it even when
                // reading its path fails.
                if (item.ProcessName == "WINWORD")
                {
                    try
                    {
                        // MainModule can throw, for example when the process belongs to another
                        // user or has a different bitness.
                        filePath = item.MainModule.FileName;
                        if (TryGetDirectoryName(filePath, out dir))
                        {
                            dirList.Add(dir);
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.Print("获取进程{0}路径失败,{1}", item.ProcessName, ex);
                    }
                    break;
                }
            }
            Output(dirList);
            return dirList;
        }

        /// <summary>
        /// 安全地获取文件所在目录
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool TryGetDirectoryName(string path, out string dirName)
        {
            // Returns true even when GetDirectoryName yields null for a root path. It returns
            // false only when GetDirectoryName throws on an invalid path.
            dirName = string.Empty;
            try
            {
                dirName = Path.GetDirectoryName(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Conditional("DEBUG") removes the calls, including the evaluation of their arguments,
        /// from release builds.
        /// </summary>
        [Conditional("DEBUG")]
        private void Output(List<string> list)
        {
            StackTrace stackTrace = new StackTrace();
            StackFrame[] frames = stackTrace.GetFrames();
            // Frame 1 is the caller, whose name is used as the header label.
            var methodName = frames[1].GetMethod().Name;//获取调用该方法的方法名称   
            Console.WriteLine(string.Format(">>>>>>>>>>[{0}] method output:", methodName));
            foreach (var s in list)
            {
                Console.WriteLine(s);
            }
        }

    }
}
