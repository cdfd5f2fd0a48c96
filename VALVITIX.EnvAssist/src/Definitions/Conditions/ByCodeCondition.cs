/*
 * Evaluates a condition by calling a static method found through reflection and comparing what it
 * returns, and supplies static checks of the local environment that return such values.
 * GetSysValue finds the type named by Path in the entry assembly, calls the method named Name with
 * arguments parsed from Para, and IsMatch passes the result to the configured value type.
 * ByCodeFunctions probes Word through COM, reads the registry for installed programs and Adobe
 * Reader, runs a helper executable to check control registration, and checks browser protocol
 * associations. The Office checks share results through keys in MemoryConfigStorage, so the first
 * call starts Word and later calls read the stored values.
 */
using System;
using System.Linq;
using VALVITIX.EnvAssist.Definitions.Contracts;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace VALVITIX.EnvAssist.Definitions.Conditions
{
    /// <summary>
    /// Condition whose system value comes from calling a static method: Path holds the full type
    /// name, Name the method, and Para its arguments as text.
    /// </summary>
    [Serializable]
    public class ByCodeCondition : AbstractCondition
    {
        public override ConditionType Type
        {
            get { return ConditionType.ByCode; }
        }

        /// <summary>
        /// 方法名
        /// </summary>
        public string Name { set; get; }

        /// <summary>
        /// 参数
        /// </summary>
        public string Para { set; get; }

        /// <summary>
        /// The type lookup ignores case and throws if the type is absent. The method may be public
        /// or private but must be static, because it is invoked with a null target. A blank Para
        /// calls the method with no arguments. Otherwise Para is split on the literal separator |||
        /// and each piece is converted to the type of the parameter at the same position, so
        /// "abc|||5" passed to a method taking (string, int) becomes the arguments "abc" and 5.
        /// </summary>
        public override object GetSysValue()
        {
            // 获取方法信息
            Type targetType = Assembly.GetEntryAssembly().GetType(this.Path, true, true);
            // GetMethod throws if several static methods share this name, so Name must pick out
            // exactly one method.
            MethodInfo mtd = targetType.GetMethod(this.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (string.IsNullOrWhiteSpace(this.Para))
            {
                // 调用方法
                return mtd.Invoke(null, new object[] { });
            }
            else
            {
                // 方法参数信息
                ParameterInfo[] paraInfos = mtd.GetParameters();
                // 将原始参数，转成数组
                string[] paraValues = Regex.Split(this.Para, @"\|\|\|", RegexOptions.IgnoreCase);
                // 检查参数数量是否一致
                if (paraValues.Length != paraInfos.Length)
                {
                    // The number of pieces must equal the number of declared parameters; "a|||b"
                    // against a one-parameter method fails here, before anything is invoked.
                    throw new Exception(this.Path + "." + this.Name + "->参数个数不一致");
                }
                // 检查通过，转换数据类型
                object[] objPara = new object[paraValues.Length];
                for (int i = 0; i < paraValues.Length; i++)
                {
                    // Convert.ChangeType parses each piece with the current culture and throws
                    // when the text does not fit the parameter type, such as "x" for an int.
                    objPara[i] = System.Convert.ChangeType(paraValues[i], paraInfos[i].ParameterType);
                }
                // 调用方法
                return mtd.Invoke(null, objPara);
            }
        }

        /// <summary>
        /// The method is called again on every evaluation. Its result is then judged with
        /// ValueType, OperationOption, Value and Operation, all of which must be set before this
        /// runs.
        /// </summary>
        public override bool IsMatch()
        {
            object sys_value = this.GetSysValue();
            // 调用值类型的匹配算法
            return this.ValueType.Compare(sys_value, this.OperationOption, this.Value, this.Operation);
        }
    }

    /// <summary>
    /// Every public method here takes no parameters or only string parameters, which fits the text
    /// arguments that GetSysValue can pass.
    /// </summary>
    public static class ByCodeFunctions
    {
        /// <summary>
        /// 检测是否office没有损坏
        /// </summary>
        /// <returns>true:没有损坏</returns>
        public static bool IsOfficeNoDamage()
        {
            // OFFICE_TIP doubles as the cache flag: null means the check has not run yet, an empty
            // string means Word passed, and any other text is the failure report.
            string cachedTip = VALVITIX.AppSettings.MemoryConfigStorage.Instance.GetValue("OFFICE_TIP");
            if (cachedTip == null)
            {
                string tip;
                string version;
                bool isExpired;
                // This is the only call that starts Word. Its outputs are stored so that later
                // calls skip the COM check.
                bool ret = CheckOfficeBaseEnv(out tip, out version, out isExpired);
                if (!ret)
                {
                    // false:损坏或失效
                    VALVITIX.AppSettings.MemoryConfigStorage.Instance.SetValue("OFFICE_TIP", tip);
                }
                else
                {
                    // true:没有损坏
                    VALVITIX.AppSettings.MemoryConfigStorage.Instance.SetValue("OFFICE_TIP", string.Empty);
                }
                // Version and expiry are stored whether or not the check passed, so
                // GetWordVersionByRegistry can read OFFICE_VER afterwards. The version is empty
                // when Word never started and null when Word's version string has no mapping.
                VALVITIX.AppSettings.MemoryConfigStorage.Instance.SetValue("OFFICE_VER", version);
                VALVITIX.AppSettings.MemoryConfigStorage.Instance.SetValue("OFFICE_EXPIRED", isExpired);
                return ret;
            }
            else
            {
                // A stored blank tip means an earlier check passed; a stored failure report
                // returns false without starting Word again.
                return string.IsNullOrWhiteSpace(cachedTip);
            }

        }
        /// <summary>
        /// 检查office基础环境
        /// </summary>
        /// <param name="tip"></param>
        /// <param name="version"></param>
        /// <param name="isExpired"></param>
        /// <returns></returns>
        private static bool CheckOfficeBaseEnv(out string tip, out string version, out bool isExpired)
        {
            // Every output gets a default first, so each return path, including the catch, leaves
            // the out parameters assigned.
            tip = string.Empty;
            version = string.Empty;
            isExpired = false;
            try
            {
                Microsoft.Office.Interop.Word.Application app = null;
                Microsoft.Office.Interop.Word.Document doc = null;
                try
                {
                    // Creating the application object starts a hidden Word instance; the inner
                    // finally tells it to quit even when a later step throws.
                    app = new Microsoft.Office.Interop.Word.ApplicationClass();
                    //不显示Word界面
                    app.Visible = false;
                    version = OfficeVersionConvert(app.Version);
                    Microsoft.Office.Interop.Word.Documents docs = app.Documents;

                    //新建word文档
                    doc = docs.Add(
                        Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                    // An unlicensed-product marker in Word's window caption marks the installation
                    // as expired. Throwing hands control to the outer catch, so an expired copy
                    // returns false with a tip while isExpired stays true.
                    if (app.Caption.Contains("(未经授权产品)"))
                    {
                        isExpired = true;
                        throw new Exception("word已过期");
                    }
                    else
                    {
                        isExpired = false;
                    }
                }
                finally
                {
                    // This cleanup runs before the outer catch sees any exception: the document is
                    // closed without saving and then Word is told to quit, on success and failure
                    // alike.
                    if (doc != null)
                    {
                        //关闭Word文档
                        doc.Close(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges,
                            Missing.Value, Missing.Value);
                        doc = null;
                    }

                    if (app != null)
                    {
                        //关闭Word
                        app.Quit(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges,
                            Missing.Value, Missing.Value);
                        app = null;
                    }
                }

                tip = "office基础环境正常！";
                return true;
            }
            catch (Exception ex)
            {
                // The failure report carries the exception message and the stack trace, and it
                // becomes the OFFICE_TIP value that makes IsOfficeNoDamage return false.
                tip = "office基础环境异常：" + "\r\n【异常信息】\r\n" + ex.Message + "\r\n【调用堆栈】\r\n" + ex.StackTrace;
                return false;
            }
        }

        /// <summary>
        /// 转换office内部版本号为显示版本号
        /// </summary>
        /// <param name="comVer"></param>
        /// <returns></returns>
        private static string OfficeVersionConvert(string comVer)
        {
            // 7.0:MSOffice95,8.0:MSOffice97,9.0:MSOffice2000,10.0:MSOffice2002,
            // 11.0:MSOffice2003,12.0:MSOffice2007,14.0:MSOffice2010,15.0:MSOffice2013
            string showVersion = null;
            // Only the listed COM version strings map to a year, so "15.0" gives "2013". Any other
            // text, such as "13.0", leaves the result null.
            switch (comVer)
            {
                case "7.0":
                    showVersion = "1995";
                    break;
                case "8.0":
                    showVersion = "1997";
                    break;
                case "9.0":
                    showVersion = "2000";
                    break;
                case "10.0":
                    showVersion = "2002";
                    break;
                case "11.0":
                    showVersion = "2003";
                    break;
                case "12.0":
                    showVersion = "2007";
                    break;
                case "14.0":
                    showVersion = "2010";
                    break;
                case "15.0":
                    showVersion = "2013";
                    break;
                case "16.0":
                    showVersion = "2016";
                    break;
            }
            return showVersion;
        }

        /// <summary>
        /// 通过COM获取office的版本
        /// </summary>
        /// <returns></returns>
        public static string GetOfficeVersion()
        {
            // Returns the integer from GetWordVersionByRegistry as decimal text, so 2016 becomes
            // "2016"; an exception from that method passes straight up.
            return ByCodeFunctions.GetWordVersionByRegistry().ToString();
        }

        /// <summary>
        /// 通过注册表获取Word版本号
        /// </summary>
        /// <returns></returns>
        public static int GetWordVersionByRegistry()
        {
            // 先确认office的基础环境是不是没问题
            ByCodeFunctions.IsOfficeNoDamage();

            // 获取office的版本
            string version = VALVITIX.AppSettings.MemoryConfigStorage.Instance.GetValue("OFFICE_VER");
            // The call above fills OFFICE_VER on its first run with the year text from
            // OfficeVersionConvert, so a cached "2016" returns 2016. A blank value, left when Word
            // failed to start or its version has no mapping, falls back to scanning the installed
            // suites.
            if (string.IsNullOrWhiteSpace(version))
            {
                VALVITIX.Office.Fix.Core.MSOfficeFinder msoff = new VALVITIX.Office.Fix.Core.MSOfficeFinder();
                var list = msoff.FindOfficeInstalled();
                if (list != null && list.Count > 0)
                {
                    return Convert.ToInt32(msoff.FindOfficeInstalledVersion());
                }
                else
                {
                    VALVITIX.Office.Fix.Core.WPSFinder wpsf = new VALVITIX.Office.Fix.Core.WPSFinder();
                    // 未找到office再找wps
                    if (wpsf.FindOfficeInstalled().Count > 0)
                    {
                        // When no Office installation is listed but WPS is found, the fixed value
                        // 2007 is returned; when neither is found, the method throws.
                        return 2007;
                    }
                    throw new Exception("msoffice和wps均为安装");
                }
            }
            else
            {
                return Convert.ToInt32(version);
            }
        }

        /// <summary>
        /// Searches HKLM in the 32-bit registry view first and then the 64-bit view. It returns the
        /// product version of the Reader executable for the first version subkey whose Installer
        /// key has a Path value, or an empty string when no such key exists.
        /// </summary>
        public static string GetAdobeReaderVersion()
        {
            //Check With Different RegHive regkry32 and 64
            Microsoft.Win32.RegistryView[] RegSource = new[] { Microsoft.Win32.RegistryView.Registry32, Microsoft.Win32.RegistryView.Registry64 };

            foreach (var item in RegSource)
            {
                using var regBase = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, item);
                using var regKey = regBase.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader", false);

                if (regKey != null)
                {
                    var versionKeys = regKey.GetSubKeyNames();
                    foreach (string versionKeyName in versionKeys)
                    {
                        using var regSubKey = regKey.OpenSubKey(versionKeyName + "\\" + "Installer");
                        if (regSubKey != null)
                        {
                            var presentInstallDir = regSubKey.GetValue("Path");
                            if (presentInstallDir != null)
                            {
                                // Path is joined to the relative executable path without adding a
                                // separator, so the stored value must end with a backslash. The
                                // first Path found decides the result even if later version
                                // subkeys exist.
                                var exeFullPath = presentInstallDir + @"Reader\AcroRd32.exe";
                                FileVersionInfo FileVersion = FileVersionInfo.GetVersionInfo(exeFullPath);
                                return FileVersion.ProductVersion.ToString();
                            }
                        }
                    }
                }
            }

            //if not found 
            return string.Empty;
        }

        /// <summary>
        /// 通过卸载列表注册表和文件判断是否已经安装程序以及版本，可以将流程前置
        /// </summary>
        /// <param name="appName">程序名</param>
        /// <param name="fileName">文件名</param>
        public static string GetInstalledAppVersion(string appName, string fileName)
        {
            //Check With Different RegHive regkry32 and 64
            Microsoft.Win32.RegistryView[] RegSource = new[] { Microsoft.Win32.RegistryView.Registry32, Microsoft.Win32.RegistryView.Registry64 };
            // Both registry views are searched in turn, 32-bit first, and the first matching
            // uninstall entry with a usable version ends the search. The empty string at the end
            // means no entry gave one.
            foreach (var item in RegSource)
            {
                using var regBase = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, item);
                Microsoft.Win32.RegistryKey regKey = null;
                string[] keys;

                #region regKey
                // If the Uninstall key cannot be opened in one view, the error is written to the
                // console and the search moves on to the next view.
                try
                {
                    regKey = regBase.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", false);
                }
                catch (Exception ex) { Console.WriteLine(ex.Message + @"regKey.OpenSubKey(name, false):SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"); continue; }

                #endregion

                if (regKey == null)
                    continue;//Check With Next

                //save the found key names to loop for another reg.subkey
                keys = regKey.GetSubKeyNames();
                // The subkey names are read before this block; the using block then disposes the
                // Uninstall key once every entry has been visited or a return leaves the loop.
                using (regKey)
                foreach (string keyName in keys)
                {
                    #region regSubKey
                    Microsoft.Win32.RegistryKey regSubKey = null;
                    // An entry that cannot be opened is logged and skipped, so one unreadable
                    // entry does not stop the scan.
                    try
                    {
                        regSubKey = regKey.OpenSubKey(keyName);
                    }
                    catch (Exception ex) { Console.WriteLine(ex.Message + @"regSubKey.OpenSubKey(name):" + keyName); continue; }
                    #endregion


                    if (regSubKey != null)
                    using (regSubKey)
                    {
                        var name = regSubKey.GetValue("DisplayName");
                        // Both sides are lowercased and appName may appear anywhere in
                        // DisplayName, so a short appName can match several programs and the first
                        // one enumerated wins.
                        if (name != null && name.ToString().ToLower().Contains(appName.ToLower()))//this is the DisplayName in Uninstall list wait it detect eg. "Microsoft .NET Framework 4.6.1 for Desktop"
                        {
                            bool is_not_check_again = false;
                            var version = regSubKey.GetValue("DisplayVersion");
                            var loc = regSubKey.GetValue("InstallLocation");

                            // A non-blank DisplayVersion is returned as it is; only when it is
                            // missing or blank is the file under InstallLocation consulted.
                            if (version != null && version.ToString().Trim().Length != 0)//是字符串
                            {
                                is_not_check_again = true;
                                return version.ToString();
                            }
                            else
                            {
                                if (loc != null)
                                {
                                    // Trailing backslashes are trimmed before one is added, so an
                                    // InstallLocation of C:\App\ with a fileName of run.exe gives
                                    // C:\App\run.exe.
                                    var filePath = loc.ToString().TrimEnd('\\') + @"\" + fileName;//InstallLocation + FileName,检查文件版本
                                    if (File.Exists(filePath))
                                    {
                                        is_not_check_again = true;
                                        return VALVITIX.EnvAssist.Definitions.Conditions.ByFileCondition.GetFileVersion(filePath);
                                    }
                                }
                                // is_not_check_again is always false here, so a matching entry
                                // without a usable version is passed over and the search goes on.
                                if (!is_not_check_again)//可以获取到软件的version以及installLocate那么将不会
                                {
                                    continue;
                                }
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 跳转到新进程目的：EA本身就是用管理员方式打开的然后 EA会 继承管理员权限向该注册ocx而无需权限确认，那么更加权限模式下会出现注册错误bug，所以独立出来一个子进程
        /// </summary>
        /// <param name="guidStr"></param>
        /// <returns></returns>
        public static bool IsOcxRegister(string guidStr)
        {
            // The checker executable must sit beside the entry assembly, and guidStr becomes its
            // entire argument string. Exit code 0 counts as registered and any other code as not
            // registered.
            var exePath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
            var driver = Path.Combine(exePath, "VALVITIX.CADriver.Check.exe");

            ProcessStartInfo startInfo = new ProcessStartInfo();//创建路径类
            startInfo.FileName = driver;
            startInfo.Arguments = guidStr;

            using Process process = Process.Start(startInfo);
            // Blocks the caller until the checker exits, because its exit code is the answer.
            process.WaitForExit();//等待第二个进程中验证结束返回代码

            if (process.ExitCode != 0)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// checkAll
        /// </summary>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static bool CheckAllBrowserProtocol(string protocol)
        {
            // Every browser association must pass. The first one that returns false or throws ends
            // the loop with false, and an empty list yields true.
            var handler = new VALVITIX.Protocol.BrowserAsso.BrowserProtocolHandler();
            var browsers = handler.GetAllBrowserAssos();

            for (int i = 0; i < browsers.Count; i++)
            {
                try
                {
                    if (!(browsers[i].Check(protocol)))
                        return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
