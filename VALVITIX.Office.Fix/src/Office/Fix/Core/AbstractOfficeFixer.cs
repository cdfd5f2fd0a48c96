using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using VALVITIX.Utils;
using System.Runtime.InteropServices;

namespace VALVITIX.Office.Fix.Core
{
    /// <summary>
    /// This is the base for fixers. It provides .reg merging and silent import, progress messages
    /// to subscribers, and a shell refresh.
    /// </summary>
    abstract class AbstractOfficeFixer : IOfficeFixer
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = false)]
        private static extern void SHChangeNotify(HChangeNotifyEventID wEventId, HChangeNotifyFlags uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Values match the shell32 SHCNE constants. Only SHCNE_ASSOCCHANGED is used here.
        /// </summary>
        [Flags]
        public enum HChangeNotifyEventID
        {
            SHCNE_ALLEVENTS = 0x7FFFFFFF,
            SHCNE_ASSOCCHANGED = 0x8000000,
            SHCNE_ATTRIBUTES = 0x00000800,
            SHCNE_CREATE = 0x00000002,
            SHCNE_DELETE = 0x00000004,
            SHCNE_DRIVEADD = 0x00000100,
            SHCNE_DRIVEADDGUI = 0x00010000,
            SHCNE_DRIVEREMOVED = 0x00000080,
            SHCNE_EXTENDED_EVENT = 0x04000000,
            SHCNE_FREESPACE = 0x00040000,
            SHCNE_MEDIAINSERTED = 0x00000020,
            SHCNE_MEDIAREMOVED = 0x00000040,
            SHCNE_MKDIR = 0x00000008,
            SHCNE_NETSHARE = 0x00000200,
            SHCNE_NETUNSHARE = 0x00000400,
            SHCNE_RENAMEFOLDER = 0x00020000,
            SHCNE_RENAMEITEM = 0x00000001,
            SHCNE_RMDIR = 0x00000010,
            SHCNE_SERVERDISCONNECT = 0x00004000,
            SHCNE_UPDATEDIR = 0x00001000,
            SHCNE_UPDATEIMAGE = 0x00008000
        }

        [Flags]
        public enum HChangeNotifyFlags
        {
            SHCNF_DWORD = 0x0003,
            SHCNF_IDLIST = 0x0000,
            SHCNF_PATHA = 0x0001,
            SHCNF_PATHW = 0x0005,
            SHCNF_PRINTERA = 0x0002,
            SHCNF_PRINTERW = 0x0006,
            SHCNF_FLUSH = 0x1000,
            SHCNF_FLUSHNOWAIT = 0x2000
        }


        public event EventHandler<OfficeOutputEventArgs> OfficeOutput;

        public abstract void Fix(string officeInstallDir);

        public abstract void Fix();


        /// <summary>
        /// This merges patch files so regedit runs once. Every header occurrence is stripped and
        /// one is written on top. Inputs are deleted as they are read, so a failure partway leaves
        /// earlier ones gone. An empty list yields a header-only file.
        /// </summary>
        protected string CombineRegFiles(List<string> regFiles)
        {
            var combinedFile = PathUtil.GetTempRandomFile(".reg");
            var sb = new StringBuilder();
            sb.AppendLine("Windows Registry Editor Version 5.00");
            foreach (var f in regFiles)
            {
                var txt = File.ReadAllText(f);
                txt = txt.Replace("Windows Registry Editor Version 5.00", "");
                sb.AppendLine(txt);

                File.Delete(f);
            }
            File.WriteAllText(combinedFile, sb.ToString());
            return combinedFile;
        }

        protected void DoOutputText(string str)
        {
            // With no subscriber the message is dropped.
            if (OfficeOutput != null)
            {
                OfficeOutput(this, new OfficeOutputEventArgs(str));
            }
        }

        protected void DoOutputMsgBox(string str)
        {
            if (OfficeOutput != null)
            {
                OfficeOutput(this, new OfficeOutputEventArgs(str,OfficeOutputType.MsgBox));
            }
        }

        /// <summary>
        /// This extracts the named resource into a new temp .reg file, which the caller then owns.
        /// </summary>
        protected string GetResToRegFile(string resName)
        {
            var regFile = PathUtil.GetTempRandomFile(".reg");
            ResUtil.GetResAsFile(resName, regFile);
            return regFile;
        }

        protected void RunRegFile(string regFilePath)
        {
            //mark reg is 32bit
            var regeditPath = PathUtil.GetCurSystemDir() + "\\regedit.exe";
            if (!File.Exists(regeditPath)) regeditPath = "C:\\Windows\\regedit.exe";

            // /s imports without a confirmation prompt. The path is quoted to allow spaces.
            var args = string.Format("/s \"{0}\"", regFilePath);
            using var process = Process.Start(regeditPath, args);
            // This blocks the caller until regedit exits, so later steps see the imported keys.
            process.WaitForExit();
        }

        protected void RefreshDesktopIcons()
        {
            // This tells the shell that associations changed, so icons are redrawn. No items are
            // passed.
            SHChangeNotify(HChangeNotifyEventID.SHCNE_ASSOCCHANGED, HChangeNotifyFlags.SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
