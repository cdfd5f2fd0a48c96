// Stands in for the installers the product server offers (PackagesCheckConfig.xml's Download solutions) and
// for the app one of them installs. As installer, its arguments are steps, run in order:
//   reg <key> <name> <value>   writes a registry value (key starts with HKEY_CURRENT_USER or HKEY_LOCAL_MACHINE)
//   unreg <key>                deletes a registry key (an uninstall entry's uninstall command)
//   copy <path>                copies this program to path (the installed program; its file version is 6.0)
// Started with anything else (as the installed app, e.g. "web -v=..."), it appends its arguments to
// start.log beside itself and shows them.
// Copied into bin/ as BjcaUninstall.exe, it also stands in for the CA vendor's uninstall tool of EnvAssist's toolbox.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

[assembly: AssemblyVersion("6.0.0.0")]
[assembly: AssemblyFileVersion("6.0.0.0")]

static class Program
{
    static int Main(string[] args)
    {
        var self = Assembly.GetEntryAssembly().Location;
        if (args.Length == 0 || (args[0] != "reg" && args[0] != "unreg" && args[0] != "copy"))
        {
            var line = Path.GetFileName(self) + " " + string.Join(" ", args);
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(self), "start.log"), line + Environment.NewLine);
            MessageBox.Show("已启动：" + line, Path.GetFileName(self));
            return 0;
        }
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "reg":
                    using (var key = Root(args[i + 1], out var sub).CreateSubKey(sub))
                        key.SetValue(args[i + 2], args[i + 3]);
                    Console.WriteLine("reg " + args[i + 1] + " " + args[i + 2] + "=" + args[i + 3]);
                    i += 3;
                    break;
                case "unreg":
                    Root(args[i + 1], out var name).DeleteSubKeyTree(name, false);
                    Console.WriteLine("unreg " + args[++i]);
                    break;
                case "copy":
                    Directory.CreateDirectory(Path.GetDirectoryName(args[i + 1]));
                    File.Copy(self, args[i + 1], true);
                    Console.WriteLine("copy " + args[++i]);
                    break;
            }
        }
        return 0;
    }

    static RegistryKey Root(string key, out string sub)
    {
        var root = key.Substring(0, key.IndexOf('\\'));
        sub = key.Substring(root.Length + 1);
        return root == "HKEY_LOCAL_MACHINE" ? Registry.LocalMachine : Registry.CurrentUser;
    }
}
