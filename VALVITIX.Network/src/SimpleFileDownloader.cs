/*
 * Downloads a URL to a local file through a ".tmp" file beside it and reports progress along the
 * way. DownloadFile first gets the total size from GetHttpLength's HEAD request. It then streams a
 * GET response into the temp file in 512-byte chunks, and only then copies the temp file over the
 * target.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// 下载
/// </summary>
namespace VALVITIX.Network
{
    public class SimpleFileDownloader
    {
        /// <summary>
        /// 带进度的下载文件。
        /// </summary>
        /// <param name="downloadUrl">文件的网络位置。</param>
        /// <param name="localFilePath">文件需要保持在本地位置。</param>
        /// <param name="updateProgress">委托，用于更新下载进度。第一个参数是已经下载的文件长度，第二个参数是文件的总长度。</param>
        public void DownloadFile(string downloadUrl, string localFilePath, Action<long, long> updateProgress)
        {
            //这个是文件在下载过程中的临时文件，等文件下载完成后，会重新命名为原始的名字。
            string tmpFilePath = localFilePath + ".tmp";

            long tmpLength = 0L;             //已经下载文件的大小。
            // This stays -1 when the size can't be learned, and the progress callback then
            // receives -1 as its total.
            long totalLength = -1L;      //文件总大小。
            // An existing target file stays until the download is complete and replaces it below,
            // so a failed download leaves it as it was.
            if (File.Exists(tmpFilePath))    //临时文件如果已经存在，直接删除掉。
            {
                // Each call starts from an empty temp file and resumes nothing, so offset below
                // begins at zero.
                File.Delete(tmpFilePath);
            }
            //获取文件的总长度。
            totalLength = GetHttpLength(downloadUrl);

            using (var stream = new FileStream(tmpFilePath, FileMode.Create))  //创建一个写文件的文件流。
            {
                //下载过程中使用的request。
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(downloadUrl);
                request.Method = "GET";
                using (System.IO.Stream responseStream = request.GetResponse().GetResponseStream())
                {
                    //将Response数据写到一个流中，如果文件非常大，这样的做法显然会节约内存。
                    byte[] buff = new byte[512];
                    // Read returns 0 at end of stream, which ends the loop. It may fill less than
                    // the buffer, so only length bytes are written.
                    int length = responseStream.Read(buff, 0, buff.Length);
                    long offset = tmpLength;
                    while (length > 0)
                    {
                        stream.Write(buff, 0, length);
                        offset += length;
                        if (updateProgress != null)
                        {
                            // For a 1300-byte body with full reads, the first argument goes 512,
                            // 1024, 1300.
                            updateProgress(offset, totalLength);   //调用委托更新下载进度。
                        }
                        length = responseStream.Read(buff, 0, buff.Length);
                    }
                }
            }
            // This runs after both using blocks have closed the streams, so the temp file is
            // complete.
            File.Copy(tmpFilePath, localFilePath, true);  //将已经完整下载下来的临时文件，替换到原始文件。
            File.Delete(tmpFilePath);   //删除临时文件。
        }

        /// <summary>
        /// 这个函数的作用就是获取文件的总长度。
        /// </summary>
        /// <param name="url">文件的远程地址。</param>
        /// <returns>文件的总长度。</returns>
        private long GetHttpLength(string url)
        {
            long length = -1;
            try
            {
                //创建一个请求
                HttpWebRequest request = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));
                request.Method = "HEAD";   //这非常关键，设置为HEAD获取头信息
                // A timeout throws WebException, which the catch turns into -1.
                request.Timeout = 5000;    //5秒超时,必不可少
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)  //返回为OK时获取长度
                {
                    length = response.ContentLength;  //这个大小同客户端请求Header里面的是一样的
                }
                response.Close();
                return length;
            }
            catch (WebException)
            {
                // Other exceptions, such as UriFormatException from a malformed url, are not
                // caught and reach DownloadFile.
                return -1;
            }
        }
    }
}
