/*
 * Registers the VALVITIX URL protocol so that it opens this program. Fix writes the running
 * executable's path into an embedded .reg template and imports it. Check passes when the
 * protocol's open command exists and is not blank.
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.IO;
using VALVITIX.Utils;


namespace VALVITIX.EnvAssist.FixTools
{
    /// <summary>
    /// zzlh协议关联
    /// </summary>
    class RegValvitixProtocolFixTool : AbstractFixTool
    {
        public override String Name
        {
            get { return "ZZLH协议"; }
        }

        public override void Fix()
        {
            String path = System.Windows.Forms.Application.ExecutablePath;
            Encoding encoding = Encoding.GetEncoding("gb2312");
            String content = ResUtil.GetResAsText("VALVITIX_Http_Protocol.reg", encoding);
            // Backslashes are doubled as .reg string values require, so D:\Tools\a.exe becomes
            // D:\\Tools\\a.exe.
            content = content.Replace("%EnvAssist%", path.Replace("\\", "\\\\"));
            String regFile = PathUtil.GetTempRandomFile(".reg");
            File.WriteAllText(regFile, content, encoding);
            RunRegFile(regFile);
        }

        public override bool Check()
        {
            Object value = Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\VALVITIX\shell\open\command", "", null);

            if (value == null || String.IsNullOrWhiteSpace(value.ToString()))
            {
                return false;
            }

            return true;
        }
    }
}
