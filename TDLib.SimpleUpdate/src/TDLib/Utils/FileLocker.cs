using System;
using System.IO;

namespace TDLib.Utils
{
    /// <summary>
    /// 以独占文件实现的进程锁：持有者以写方式打开锁文件不放
    /// </summary>
    public static class FileLocker
    {
        private static string _lockFilePath;
        private static FileStream _lockFileStream;

        /// <summary>
        /// 锁文件：临时目录下的 name.lock
        /// </summary>
        public static void SetCustomLockedFilePath(string name)
        {
            _lockFilePath = Path.Combine(Path.GetTempPath(), name + ".lock");
        }

        /// <summary>
        /// 检测文件是否被文件锁锁定
        /// </summary>
        public static bool IsFileLocked()
        {
            try
            {
                // Without a FileShare argument the stream lets others only read, so this open
                // fails while a holder keeps its write stream. Any failure here counts as locked.
                using (FileStream fs = new FileStream(_lockFilePath, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    // Mono 不在进程间检查共享模式，再加一个字节锁
                    fs.Lock(0, 1);
                    // Released at once so that the probe itself never holds the lock.
                    fs.Unlock(0, 1);
                }
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// 锁定文件
        /// </summary>
        public static void LockFile()
        {
            try
            {
                //独占模式锁定文件
                _lockFileStream = new FileStream(_lockFilePath, FileMode.OpenOrCreate, FileAccess.Write);
                _lockFileStream.Lock(0, 1);
            }
            catch (Exception e)
            {
                Console.WriteLine("LockFile Error:" + e);
            }
        }

        /// <summary>
        /// 解锁文件
        /// </summary>
        public static void ReleaseFile()
        {
            // Closing the stream drops both the share lock and the byte lock. A second call does
            // nothing.
            if (_lockFileStream != null)
            {
                _lockFileStream.Close();
                _lockFileStream = null;
            }
        }
    }
}
