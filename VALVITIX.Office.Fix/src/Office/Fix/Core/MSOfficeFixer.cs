using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using VALVITIX.Utils;

namespace VALVITIX.Office.Fix.Core
{
    /// <summary>
    /// MSOffice修复器
    /// </summary>
    class MSOfficeFixer : AbstractOfficeFixer
    {
        MSOfficeFinder _msOfficeFinder = null;

        MSOfficeLib _msOfficeLib = null;

        private Dictionary<string, string> _curMSOfficeParas = null;

        public MSOfficeFixer()
        {
            _msOfficeLib = new MSOfficeLib();
            _msOfficeFinder = new MSOfficeFinder();
        }

        public override void Fix()
        {
             // FindOfficeInstalled returns null when nothing is found. Otherwise it orders entries
             // by descending version key, so the first value is the directory of the newest
             // detected version.
             var officeInstallDirDict = _msOfficeFinder.FindOfficeInstalled();
             if (officeInstallDirDict == null || officeInstallDirDict.Count == 0)
             {
                 throw new OfficeNotInstalledException("未检测到office，请安装2007或者以上版本的office");
             }
 
             var officeInstallDir = officeInstallDirDict.Values.ToList()[0];

            this.Fix(officeInstallDir);
        }

       
        /// <summary>
        /// 根据指定的office安装目录执行修复
        /// </summary>
        public override void Fix(string officeInstallDir)
        {
            //找到当前系统已安装的office版本
            string wordFilePath = Path.Combine(officeInstallDir, "WINWORD.EXE");
            // GetOfficeVersion throws when the file has no version info. It returns null when the
            // file's major number matches no table entry.
            string version = _msOfficeFinder.GetOfficeVersion(wordFilePath);
            if (version == null)
            {
                throw new Exception("office版本获取失败");
            }

            if (!_msOfficeFinder.MSOfficeParas.ContainsKey(version))
            {
                throw new Exception("不支持office" + version + "的修复");
            }

            _curMSOfficeParas = _msOfficeFinder.MSOfficeParas[version];
            // This writes into the finder's shared table for this version, so the key stays there
            // for later calls. The directory gets exactly one trailing backslash, then every
            // backslash is doubled for .reg string syntax: C:\P\Office15 becomes
            // C:\\P\\Office15\\.
            _curMSOfficeParas["%officeInstallDir%"] = (officeInstallDir.TrimEnd('\\') + "\\").Replace("\\", "\\\\");

            List<string> regFileList = new List<string>();
            //修复MS word本身的问题
            regFileList.Add(FixMSWordTypeLib());
            //修复word程序调用问题（silverlight 、RadEditor之类控件出问题调用MSOffice)
            regFileList.Add(FixMSWordInterface());
            //修复word6.0/95对象为DOC文件打开时，可能会发生崩溃OFFICE6.0
            regFileList.Add(FixMSwrd632());
            //执行url安全策略需要Office 2010以下版本
            regFileList.Add(DisableMSFileValidation());
           
            // All patches are gathered first and then applied through a single RunRegFile call.
            string finalRegFilePath = CombineRegFiles(regFileList);
            try
            {
                RunRegFile(finalRegFilePath);
            }
            finally
            {
                File.Delete(finalRegFilePath);
            }
        }


        /// <summary>
        /// msword提供的维复文件，修复msword本身的问题
        /// </summary>
        /// <returns></returns>
        private string FixMSWordTypeLib()
        {
            List<string> regFileList = new List<string>();
            string[] rootKeyPaths = new string[] {
                    "HKEY_CLASSES_ROOT\\WOW6432Node\\TypeLib\\",
                    "HKEY_CLASSES_ROOT\\TypeLib\\",
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\WOW6432Node\\Classes\\TypeLib\\",
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Classes\\WOW6432Node\\TypeLib\\",
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Classes\\TypeLib\\"
                };

            // The template is reloaded on each pass because its placeholders are replaced in
            // place. %typeLib% changes for each root key, while every other placeholder keeps this
            // version's values.
            foreach (string rootPath in rootKeyPaths)
            {
                string typeLibPath = rootPath + "{00020905-0000-0000-C000-000000000046}";
                _curMSOfficeParas["%typeLib%"] = typeLibPath;

                string result = ResUtil.GetResAsText("xmFixWordTypeLib.reg", Encoding.GetEncoding("gb2312"));
                foreach (KeyValuePair<string, string> item in _curMSOfficeParas)
                {
                    result = result.Replace(item.Key, item.Value);
                }

                string file = PathUtil.GetTempRandomFile(".reg");
                File.WriteAllText(file, result);

                regFileList.Add(file);
            }

            string combineRegFile = CombineRegFiles(regFileList);
            return combineRegFile;
        }

        /// <summary>
        /// 为已注册的Interface调用提供MSWord类型库入口
        /// </summary>
        private string FixMSWordInterface()
        {
            string wordVersion = _curMSOfficeParas["%wordVersion%"];
            StringBuilder sb = new StringBuilder();
            IList<MSOfficeLib.OfficeTypeInfo> typeInfos = _msOfficeLib.GetAllOfficeComInterface();
            List<string> regRootPaths = new List<string>() { @"HKEY_CURRENT_USER\SOFTWARE\Classes\Interface\",
                            @"HKEY_CURRENT_USER\SOFTWARE\Classes\WOW6432Node\Interface\",
                            @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Classes\Interface\" };
            // The header is always written, so the file still has it even when no interface
            // qualifies.
            sb.AppendLine("Windows Registry Editor Version 5.00");
            for (int i = 0; i < typeInfos.Count; i++)
            {
                MSOfficeLib.OfficeTypeInfo ti = typeInfos[i];
                for (int j = 0; j < regRootPaths.Count; j++)
                {
                    var path = regRootPaths[j] + ti.GUID;
                    // With a null default, GetValue returns null both for a missing key and for a
                    // key without a default value. Only interfaces already registered with a
                    // default value get a TypeLib entry.
                    if (Registry.GetValue(path, "", null) == null)
                    {
                        continue;
                    }
                    sb.AppendLine(string.Format("[{0}\\TypeLib]", path));
                    // Points each interface at Word's type library GUID with the version from the
                    // table, e.g. 8.6 for 2013.
                    sb.AppendFormat("@=\"{0}\"", "{00020905-0000-0000-C000-000000000046}");
                    sb.AppendLine();
                    sb.AppendFormat("\"Version\"=\"{0}\"", wordVersion);
                    sb.AppendLine();
                    sb.AppendLine();
                }
            }
            string regFilePath = PathUtil.GetTempRandomFile(".reg");
            File.WriteAllText(regFilePath, sb.ToString());
            return regFilePath;
        }


        /// <summary>
        /// 处理word6.0/95对象为DOC文件
        /// </summary>
        /// <returns></returns>
        private string FixMSwrd632()
        {
            string tempFile = PathUtil.GetTempRandomFile(".reg");
            ResUtil.GetResAsFile("xmFixMswrd632.reg", tempFile);

            return tempFile;
        }

        /// <summary>
        /// 处理执行url安全策略需要Office2010以下版本
        /// </summary>
        /// <returns></returns>
        private string DisableMSFileValidation()
        {
            string tempFile = PathUtil.GetTempRandomFile(".reg");
            string regContent = ResUtil.GetResAsText("xmDiableFileValidation.reg", Encoding.GetEncoding("gb2312"));
            // %XX% is the major version number, e.g. 14 for 2010.
            regContent = regContent.Replace("%XX%", _curMSOfficeParas["%XX%"]);

            File.WriteAllText(tempFile, regContent);

            return tempFile;
        }

       
        private string FixOfficeIcons()
        {
            string tempFile = PathUtil.GetTempRandomFile(".reg");
            string officeIconDir = null;
            //正常安装office时，有两个office图标目录
            //1. %systemdrive%\windows\Installer\coupleNumber\
            //2. programfile\microsoft office\officeversion\200\office\
            string installerDir = PathUtil.GetCurSystemDir() + "\\Installer";
            string[] coupleDirs = Directory.GetDirectories(installerDir);
            foreach (string dir in coupleDirs)
            {
                // The first Installer subfolder that holds all three icon files wins.
                if (File.Exists(dir + "\\wordicon.exe") && File.Exists(dir + "\\xlicons.exe") && File.Exists(dir + "\\pptico.exe"))
                {
                    officeIconDir = dir;
                    break;
                }
            }
            if (officeIconDir == null)
            {
                Console.WriteLine("未找到office图标");
                // An empty file still gives callers a path to combine.
                File.WriteAllText(tempFile, "");
                return tempFile;
            }
            Console.WriteLine("office icon dir:" + officeIconDir);
            // Backslashes are doubled for .reg string syntax.
            officeIconDir = officeIconDir.TrimEnd('\\').Replace("\\", "\\\\");
            string regContent = ResUtil.GetResAsText("xmFixOfficeIcons.reg", Encoding.GetEncoding("gb2312"));
            regContent = regContent.Replace("%officeIconDir%", officeIconDir);
            File.WriteAllText(tempFile, regContent);
            return tempFile;
        }
    }
}
