using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using VALVITIX.Utils;
using VALVITIX.Office.Fix.Core;

namespace VALVITIX.Office.Fix
{
    internal class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Costura.AssemblyLoader.Attach();

            // Visual style settings must be applied before the first window is created, so both
            // calls stay ahead of the hook and Application.Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var hooker = new WindowHooker();
            // Each control the hooker reports is cast to Form and given the app icon. The hook is
            // installed before Run, so FrmMain is created after it.
            hooker.OnHookControl += (o, e) =>
            {
                var form = e.Control as Form;
                form.Icon = ResUtil.GetResAsIcon("app.ico");
            };
            hooker.Hook();

            Application.Run(new FrmMain());
        }

        private static string TestFixInterface()
        {
            //修复模板
            var regHKXs = new string[]{"HKEY_CURRENT_USER","HKEY_LOCAL_MACHINE"};
            // These are the native path and two WOW6432Node views. With the two hives this gives
            // six roots, e.g. "HKEY_CURRENT_USER\SOFTWARE\Classes\Interface\".
            var regPathXs = new string[] { "\\SOFTWARE\\Classes\\Interface\\", "\\SOFTWARE\\WOW6432Node\\Classes\\Interface\\", "\\SOFTWARE\\Classes\\WOW6432Node\\Interface\\" };

            var nodes = new List<string>();
            foreach (var hive in regHKXs)
            {
                foreach (var path in regPathXs)
                {
                    nodes.Add(hive + path);
                }
            }

            var regFile = new StringBuilder();
            regFile.AppendLine("Windows Registry Editor Version 5.00");

            var fixVer = "8.4";

            var list = new MSOfficeLib().GetAllOfficeComInterface();
            foreach (var node in nodes)
            {
                foreach (var typeInfo in list)
                {
                    var checkRegPath = node + typeInfo.GUID;
                    // With a null default, GetValue returns null both for a missing key and a
                    // missing default value. Only interfaces already registered under this root
                    // get an entry, and no new interface keys are written.
                    if(Microsoft.Win32.Registry.GetValue(checkRegPath,"",null)==null)continue;

                    regFile.AppendLine(string.Format("[{0}\\TypeLib]", checkRegPath));
                    regFile.AppendFormat("@=\"{0}\"", ("{00020905-0000-0000-C000-000000000046}")); //{00020905-0000-0000-C000-000000000046}是MS所有的字库, 否则Lync的会乱
                    regFile.AppendLine();
                    regFile.AppendFormat("\"Version\"=\"{0}\"", fixVer);
                    regFile.AppendLine();
                    // The blank line separates entries in the .reg text.
                    regFile.AppendLine();
                }
            }

            var newRegFile = PathUtil.GetTempRandomFile(".reg");
            File.WriteAllText(newRegFile, regFile.ToString());

            return newRegFile;
        }

        /// <summary>
        /// test output object of office class and interface
        /// </summary>
        private static void TestOutputOfficeCom()
        {
            var list = new MSOfficeLib().GetAllOfficeComClassOrInterface();
            // Classes and interfaces are listed separately, each sorted by name. An item that is
            // neither appears only in the total.
            var classes = list.ToList().FindAll(m => m.IsClass).ToList().OrderBy(k => k.Name).ToList();
            var interfaces = list.ToList().FindAll(m => m.IsInterface).ToList().OrderBy(k => k.Name).ToList();

            Console.WriteLine("total:" + list.Count);
            Console.WriteLine("class count:" + classes.Count);
            Console.WriteLine("interface count:" + interfaces.Count);

            Console.WriteLine("class:");
            foreach (var item in classes)
            {
                Console.WriteLine(item.Name + " " + item.GUID);
            }
            Console.WriteLine("interface:");
            foreach (var item in interfaces)
            {
                Console.WriteLine(item.Name + " " + item.GUID);
            }
        }
    }
}
