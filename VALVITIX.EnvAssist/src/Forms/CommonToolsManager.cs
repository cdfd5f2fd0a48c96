/*
 * Single shared instance that lists the helper programs offered in the toolbox. Each entry maps a
 * display name to an executable path in the entry program's folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VALVITIX.Utils;

namespace VALVITIX.EnvAssist.Forms
{
    public class CommonToolsManager
    {
        public static CommonToolsManager GetCommonToolsManager()
        {
            return instance;
        }

        private CommonToolsManager() { }

        private static CommonToolsManager instance = new CommonToolsManager();

        public Dictionary<String,String> GetCommonTools()
        {
            Dictionary<String,String> tools = new Dictionary<string,String>();
            String dir = PathUtil.GetEntryFileDir();

            // The paths are built without checking that the files exist, so a missing tool only
            // fails when it is launched.
            tools.Add("示例平台协议修复工具", System.IO.Path.Combine(dir, "VALVITIX.Protocol.BrowserAsso.exe"));
            tools.Add("示例平台Office修复工具", System.IO.Path.Combine(dir, "VALVITIX.Office.Fix.exe"));
            tools.Add("北京ca卸载工具", System.IO.Path.Combine(dir, "BjcaUninstall.exe"));
            return tools;
        }
    }
}
