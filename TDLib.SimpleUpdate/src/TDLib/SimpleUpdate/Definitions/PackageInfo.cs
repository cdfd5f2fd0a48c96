namespace TDLib.SimpleUpdate.Definitions
{
    /// <summary>
    /// 更新包：下载到临时目录后拷贝到程序目录下的 RelativeDir\FileName
    /// </summary>
    public class PackageInfo
    {
        public string Url;
        public string RelativeDir;
        public string FileName;
        /// <summary>
        /// MD5 of the file as finally written, after any decoding, because it is compared with the
        /// installed file ignoring case.
        /// </summary>
        public string Md5;
        public long PackageSize;
        public long DownloadedSize;
        public bool IsEncoded;
        public bool IsDownloaded;
        public bool IsDownloading;
    }
}
