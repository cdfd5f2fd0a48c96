/*
 * Base for repair tools that apply a .reg file. Subclasses supply Name, Check and Fix, and call
 * RunRegFile to import the file silently with regedit. The import runs elevated when the process
 * is not already running as administrator. The temporary file is deleted whether or not the import
 * succeeds.
 */
using System;
using Microsoft.Win32;
using System.IO;
using VALVITIX.Utils;

namespace VALVITIX.EnvAssist.FixTools
{
    abstract class AbstractFixTool : IFixTool
    {
        public abstract String Name { get; }

        public abstract bool Check();

        public abstract void Fix();

        protected String GetRegeditPath()
        {
            String path = String.Empty;
            // Probes drives C through F in order for Windows\regedit.exe and returns the first
            // path found, or null.
            for (int i = 0; i < 4; i++)
            {
                path = ((Char)('C' + i)) + @":\Windows\regedit.exe";
                if (File.Exists(path))
                {
                    return path;
                }
            }
            return null;
        }

        protected void RunRegFile(String file)
        {
            try
            {
                String regeditPath = GetRegeditPath();
                if (regeditPath == null)
                {
                    throw new Exception("未找到regedit.exe文件路径");
                }

                // /s imports without regedit's confirmation prompt; the path is quoted so that
                // spaces in it survive.
                String args = String.Format("/s \"{0}\"",file);

                if (GlobalContexts.IsRunInAdmin)
                {
                    ProcessUtil.Run(regeditPath, args, shell: false, useOutPut: true).WaitForExit();
                }
                else
                {
                    ProcessUtil.RunAsAdmin(regeditPath, args).WaitForExit();
                }
            }
            finally
            {
                // Every fix tool writes a temporary .reg file for this call; it is not needed
                // once regedit has run.
                File.Delete(file);
            }
        }
    }
}
