using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Text;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Diagnostics;
using VALVITIX.Utils;
using VALVITIX.HttpProtocol.Properties;

namespace VALVITIX.HttpProtocol
{

    public static class ValvitixProtocolParser
    {
        /// <summary>
        /// Set only by Initialize; each call replaces it with the mapped apps plus this executable.
        /// </summary>
        private static List<AppInfo> _appInfoList;

        public static void Initialize(Uri appMappingsUrl, bool isOfflineEnvironment)
        {
            byte[] mappingData = null;
            if (isOfflineEnvironment)
                mappingData = Resources.appMappings;
            else
            {
                try
                {
                    var wc = new WebClient();
                    mappingData = wc.DownloadData(appMappingsUrl);
                    wc.Dispose();
                }
                catch (Exception)
                {
                    // Any download failure falls back to the embedded copy, so a list is still
                    // built.
                    mappingData = Resources.appMappings;
                }
            }
            var str = Encoding.UTF8.GetString(mappingData);
            var jsonObj = JsonConvert.DeserializeObject(str) as JObject;
            // The JSON root must be an object with an "apps" array, or this line throws.
            _appInfoList = JsonConvert.DeserializeObject<List<AppInfo>>(jsonObj["apps"].ToString());

            var location = Assembly.GetEntryAssembly().Location;
            // Registers the running executable under code EA, with its own full location as the
            // install path.
            _appInfoList.Add(new AppInfo
            {
                Code = "EA",
                Name = "示例环境检测工具",
                RegName = "示例招标采购平台运行环境检测助手",
                FileName = Path.GetFileName(location),
                DefaultInstallPath = new string[] { location }
            });
        }

        public static string EncodeProtocol(string srcStr)
        {
            srcStr = ValvitixProtocolParser.NormalizeProtocol(srcStr);
            return string.Format("VALVITIX://{0}", srcStr);
        }

        public static bool IsValvitixProtocol(string str)
        {
            return str.StartsWith("VALVITIX://", StringComparison.InvariantCultureIgnoreCase);
        }

        public static string DecodeProtocol(string str)
        {
            str = str.Trim();
            if (!IsValvitixProtocol(str))
                throw new Exception("非示例协议");

            str = NormalizeProtocol(str);
            int index = str.IndexOf("//") + 2;
            return str.Substring(index).TrimEnd('/');
        }

        public static void ParseAppCodeAndAppArgs(string protocol, out string appCode, out string appArgs)
        {
            appCode = string.Empty;
            appArgs = string.Empty;

            var realProtocol = DecodeProtocol(protocol);
            // Regex.Split always returns at least one element; only the text between the first and
            // second "&&&" becomes appArgs, so " ab &&&x&&&y" gives "AB" and "x".
            var parts = Regex.Split(realProtocol, "&&&");
            if (parts.Length > 0)
                appCode = parts[0].Trim().ToUpper();
            if (parts.Length > 1)
            {
                appArgs = parts[1];
            }
        }

        public static string ExecuteProtocol(string protocol)
        {
            string appCode, appArgs;
            ParseAppCodeAndAppArgs(protocol, out appCode, out appArgs);
            var info = _appInfoList.Find(m => m.Code.ToUpper() == appCode);
            if (info == null)
                throw new ProtocolException("请安装最新的环境检测工具！（" + appCode + "）");

            var appPath = GetAppPathByCode(info);
            if (appPath == null)
                throw new ProtocolException("请通过环境检测工具安装：" + info.Name);

            // The target gets two arguments, "web" and "-v=" plus the raw args, quoted so that
            // spaces and quotes survive parsing.
            Process.Start(appPath, "web " + QuoteArgument("-v=" + appArgs));

            return info.Code;
        }

        private static string GetAppPathByCode(AppInfo info)
        {
            var paths = new List<string>();
            if (info.DefaultInstallPath != null)
                paths.AddRange(info.DefaultInstallPath);

            for (var i = 0; i < paths.Count; i++)
            {
                try
                {
                    var path = paths[i];
                    if (path != null)
                    {
                        // Only the directory of each default path is kept before FileName is
                        // appended, so C:\Tools\old.exe with app.exe probes C:\Tools\app.exe.
                        var appPath = Path.GetDirectoryName(path) + @"\" + info.FileName;
                        if (File.Exists(appPath))
                            return appPath;
                    }
                }
                catch (Exception)
                {
                }
            }

            try
            {
                // This runs only when no default path matched; it looks up RegName and probes only
                // the first result's InstallLocation.
                var apps = AppWizard.FindApps(info.RegName);
                if (apps == null || apps.Count == 0) return null;
                {
                    var folder = apps[0].InstallLocation;
                    if (folder != null)
                    {
                        // InstallLocation is the folder itself, with or without a trailing backslash.
                        var appPath = folder.TrimEnd('\\') + @"\" + info.FileName;
                        if (File.Exists(appPath))
                            return appPath;
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Applies Windows command-line quoting, where backslashes are literal except before a
        /// quote or the closing quote.
        /// </summary>
        private static string QuoteArgument(string arg)
        {
            // A non-empty argument with no whitespace or quotes passes through unchanged; an empty
            // one becomes "".
            if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '\n', '\v', '"' }) < 0)
                return arg;
            var sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (var c in arg)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // The backslashes before a quote are doubled, and one more escapes the quote, so
                // a\"b becomes a\\\"b.
                if (c == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            // Trailing backslashes are doubled so the closing quote stays unescaped: a b\ becomes
            // "a b\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// Turns &amp;amp; and %26 back into &amp; so the "&amp;&amp;&amp;" separator can be found;
        /// null is returned unchanged.
        /// </summary>
        private static string NormalizeProtocol(string protocol)
        {
            if (protocol == null) return protocol;
            string result = protocol;
            result = result.Replace("&amp;", "&");
            result = result.Replace("%26", "&");
            return result;
        }


    }
}
