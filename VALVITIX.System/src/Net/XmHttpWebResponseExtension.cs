/*
 * Extension methods that read an HttpWebResponse body as text, bytes, an Image or a temporary
 * file, and read its Set-Cookie header. Each body reader consumes the response stream, so only one
 * of them can be used per response. The image and file readers go through GetBodyAsByteArray.
 */
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;

namespace System.Net
{
    public static class XmHttpWebResponseExtension
    {
        public static string GetBodyAsText(this HttpWebResponse resp, Encoding encoding)
        {
            using (Stream s = resp.GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(s, encoding))
                {
                    return sr.ReadToEnd();
                }
            }
        }
        public static byte[] GetBodyAsByteArray(this HttpWebResponse resp)
        {
            using (Stream s = resp.GetResponseStream())
            {
                using (MemoryStream tempStream = new MemoryStream())
                {
                    Byte[] buffer = new Byte[1024];
                    // Copies in 1024-byte chunks until Read returns 0 at the end of the stream.
                    while (true)
                    {
                        Int32 bytesRead = s.Read(buffer, 0, buffer.Length);
                        if (bytesRead == 0)
                            break;
                        tempStream.Write(buffer, 0, bytesRead);
                    }
                    return tempStream.ToArray();
                }
            }
        }
        public static Image GetBodyAsImage(this HttpWebResponse resp)
        {
            byte[] bytes = resp.GetBodyAsByteArray();
            // The MemoryStream is left open because Image.FromStream needs its stream for the
            // image's lifetime.
            MemoryStream s = new MemoryStream(bytes);
            return Image.FromStream(s);
        }
        /// <summary>
        /// 获取文件，返回临时文件路径
        /// </summary>
        public static string GetBodyAsTempFile(this HttpWebResponse resp, string fileName)
        {
            byte[] bytes = resp.GetBodyAsByteArray();
            // File.WriteAllBytes overwrites an existing file of the same name in the temporary
            // folder.
            string path = Path.GetTempPath() + "\\" + fileName;
            File.WriteAllBytes(path, bytes);
            return path;
        }

        public static string GetCookie(this HttpWebResponse resp)
        {
            // Returns null when the header is absent. Several Set-Cookie headers come back from
            // the header collection joined by commas.
            return resp.Headers["Set-Cookie"];
        }
    }
}
