/*
 * Reads resources embedded in the entry assembly, found by partial name, and returns them as a
 * stream, bytes, text, lines, icon, image or a file on disk. Every accessor goes through
 * GetResFullName and GetResAsStream, so all of them share one lookup rule and a name matching no
 * resource yields a null stream or byte array at that level.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace VALVITIX.Utils
{
    public class ResUtil
    {
        public static string[] GetResAsTextLines(string resName, Encoding encoding)
        {
            string txt = GetResAsText(resName, encoding);
            // Splitting on both \r and \n with empty entries removed treats CRLF, LF or CR endings
            // alike and also drops blank lines.
            return txt.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        }

        public static string GetResAsText(string resName, Encoding encoding)
        {
            byte[] buffer = GetResAsByteArray(resName);
            return encoding.GetString(buffer);
        }

        public static byte[] GetResAsByteArray(string resName)
        {
            using (Stream stream = GetResAsStream(resName))
            {
                // No matching resource gives null here instead of an exception.
                if (stream == null) return null;
                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);
                return buffer;
            }
        }

        public static Stream GetResAsStream(string resName)
        {
            string fullName = GetResFullName(resName);
            if (fullName == null) return null;
            // Names come from the entry assembly, not the assembly holding this class, so
            // resources must be embedded in the running program.
            return Assembly.GetEntryAssembly().GetManifestResourceStream(fullName);
        }

        public static System.Drawing.Icon GetResAsIcon(string resName)
        {
            // The icon copies the data, so the stream is closed at once.
            using (Stream stream = GetResAsStream(resName))
                return new Icon(stream);
        }

        public static System.Drawing.Image GetResAsImage(string resName)
        {
            return System.Drawing.Image.FromStream(GetResAsStream(resName));
        }

        public static string GetResAsTempFile(string resName)
        {
            // GetRandomFileName yields eight random characters, a dot and three more, so the file
            // does not keep the resource's extension.
            var tmpFileName = Path.GetRandomFileName();
            return GetResAsTempFile(resName, tmpFileName, false);
        }

        public static string GetResAsTempFile(string resName, bool useRandomDirectory)
        {
            var tmpFileName = Path.GetRandomFileName();
            return GetResAsTempFile(resName, tmpFileName, useRandomDirectory);
        }

        public static string GetResAsTempFile(string resName, string fileName, bool useRandomDirectory)
        {
            var content = GetResAsByteArray(resName);

            // Files land in the folder named by the TEMP environment variable; with
            // useRandomDirectory a new GUID-named subfolder keeps them apart. An existing file of
            // that name is overwritten.
            string dir = Environment.GetEnvironmentVariable("temp");
            if (useRandomDirectory)
            {
                dir = dir + "\\" + Guid.NewGuid().ToString();
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
            string temp = dir + "\\" + fileName;
            File.WriteAllBytes(temp, content);
            return temp;
        }

        public static void GetResAsFile(string resName, string filePath)
        {
            var content = GetResAsByteArray(resName);
            // Writes the bytes to filePath, replacing any file already there.
            File.WriteAllBytes(filePath, content);
        }

        /// <summary>
        /// The lookup runs against the entry assembly's manifest names by substring. The first name
        /// containing resName wins, and null means none matched. For example, "logo.png" matches
        /// "VALVITIX.Res.logo.png".
        /// </summary>
        public static string GetResFullName(string resName)
        {
            var entry = Assembly.GetEntryAssembly();
            var resNames = entry.GetManifestResourceNames();
            return resNames.ToList().Find((n) => n.Contains(resName));
        }
    }
}
