/*
 * Registers the .valvitix file association. Check reads the open command and default icon under
 * HKEY_CLASSES_ROOT\.valvitix. It passes only when both values exist and contain
 * VALVITIX.Bid.App.exe and zbwj.ico, ignoring case. Fix finds the installed bid client, writes its
 * folder into an embedded .reg template and imports it.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.IO;
using VALVITIX.Utils;


namespace VALVITIX.EnvAssist.FixTools
{
    /// <summary>
    /// zzlh文件类型关联
    /// </summary>
    class RegValvitixFileRelationFixTool : AbstractFixTool
    {
        public override String Name
        {
            get { return ".ZZLH文件关联"; }
        }


        public override void Fix()
        {
            var bidWrapperApps = AppWizard.FindApps("中招联合招标采购平台投标客户端");
            if (bidWrapperApps == null || bidWrapperApps.Count == 0)
            {
                // With no such application installed there is no folder to point at, so Fix
                // returns without changing anything.
                return;
            }

            String installDir = bidWrapperApps[0].InstallLocation.TrimEnd('\\');

            Encoding encoding = Encoding.GetEncoding("gb2312");
            String content = ResUtil.GetResAsText("VALVITIX_File_Relation.reg", encoding);
            // Backslashes are doubled because .reg string values escape them, so C:\App becomes
            // C:\\App.
            content = content.Replace("%InstallDir%", installDir.Replace("\\", "\\\\"));

            String regFile = PathUtil.GetTempRandomFile(".reg");
            File.WriteAllText(regFile, content, encoding);

            RunRegFile(regFile);
        }

        public override bool Check()
        {
            Object appPath = Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\.valvitix\shell\open\command", "", null);
            Object icoPath = Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\.valvitix\DefaultIcon", "", null);

            if (appPath == null || icoPath == null 
                || !appPath.ToString().Contains("VALVITIX.Bid.App.exe", StringComparison.InvariantCultureIgnoreCase)
                || !icoPath.ToString().Contains("zbwj.ico", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            return true;
        }
    }
}
