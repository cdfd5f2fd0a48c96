// Stand-in for Windows' regedit.exe, which does not exist here. "regedit /s file.reg" imports the .reg
// file into the registry (Mono's registry under Mono). It handles the syntax the product's .reg files
// use: [key], [-key], @="text", "name"="text" and "name"=dword:xxxxxxxx; other lines (the header,
// ; comments, blank lines) are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace Regedit
{
    static class Program
    {
        static readonly Dictionary<string, RegistryKey> Roots = new Dictionary<string, RegistryKey>(StringComparer.OrdinalIgnoreCase)
        {
            { "HKEY_CLASSES_ROOT", Registry.ClassesRoot },
            { "HKEY_CURRENT_USER", Registry.CurrentUser },
            { "HKEY_LOCAL_MACHINE", Registry.LocalMachine },
            { "HKEY_USERS", Registry.Users },
            { "HKEY_CURRENT_CONFIG", Registry.CurrentConfig }
        };

        static int Main(string[] args)
        {
            if (args.Length == 0) return 1;
            RegistryKey key = null;
            foreach (var raw in File.ReadAllLines(args[args.Length - 1]))
            {
                var line = raw.Trim();
                if (key != null && (line.StartsWith("@=") || line.StartsWith("\"")))
                {
                    int i = 0;
                    var name = line[0] == '@' ? "" : ReadQuoted(line, ref i);
                    var value = line.Substring(line[0] == '@' ? 2 : i + 1);
                    if (value.StartsWith("dword:"))
                    {
                        key.SetValue(name, unchecked((int)Convert.ToUInt32(value.Substring(6), 16)), RegistryValueKind.DWord);
                    }
                    else
                    {
                        i = 0;
                        key.SetValue(name, ReadQuoted(value, ref i));
                    }
                }
                else if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (key != null) key.Close();
                    key = null;
                    bool delete = line.StartsWith("[-");
                    var path = line.Substring(delete ? 2 : 1, line.Length - (delete ? 3 : 2));
                    int slash = path.IndexOf('\\');
                    var root = Roots[slash < 0 ? path : path.Substring(0, slash)];
                    var sub = slash < 0 ? "" : path.Substring(slash + 1);
                    if (delete) root.DeleteSubKeyTree(sub, false);
                    else key = root.CreateSubKey(sub);
                }
            }
            if (key != null) key.Close();
            return 0;
        }

        /// <summary>
        /// Reads the quoted string starting at s[i] ("\\" and "\"" unescaped) and leaves i after its closing quote.
        /// </summary>
        static string ReadQuoted(string s, ref int i)
        {
            var sb = new StringBuilder();
            for (i++; s[i] != '"'; i++)
            {
                if (s[i] == '\\') i++;
                sb.Append(s[i]);
            }
            i++;
            return sb.ToString();
        }
    }
}
