using System.IO;
using System.IO.Compression;

namespace VALVITIX.Utils.Compression
{
    public abstract class AbstractCompressionHelper<T>: ICompressionHelper where T : Stream
    {
        public MemoryStream Decompress(Stream input)
        {
            MemoryStream ms = new MemoryStream();
            // Disposing this also closes input. ms is left positioned at its end, so rewind it
            // before reading.
            using (T stream = this.CreateCompressStream(input, CompressionMode.Decompress))
            {
                stream.CopyTo(ms);
            }
            return ms;
        }

        public MemoryStream Compress(Stream input)
        {
            MemoryStream ms = new MemoryStream();
            // Disposing flushes the final compressed block into ms but also closes ms, so the
            // result is returned in a new stream, positioned at its start.
            using (T stream = this.CreateCompressStream(ms, CompressionMode.Compress))
            {
                input.CopyTo(stream);
            }
            return new MemoryStream(ms.ToArray());
        }

        /// <summary>
        /// 获取压缩/解压流
        /// 由特定的子类实现
        /// </summary>
        /// <param name="stream">输入流</param>
        /// <param name="mode">操作模式： 压缩/解压</param>
        /// <returns>输出流</returns>
        protected abstract T CreateCompressStream(Stream stream, CompressionMode mode);
    }
}
