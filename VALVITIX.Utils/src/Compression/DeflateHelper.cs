/*
 * Supplies raw Deflate streams to the base helper, whose Compress and Decompress copy data through
 * them in memory.
 */
using System.IO;
using System.IO.Compression;

namespace VALVITIX.Utils.Compression
{
    public class DeflateHelper : AbstractCompressionHelper<DeflateStream>
    {
        protected override DeflateStream CreateCompressStream(Stream stream, CompressionMode mode)
        {
            return new DeflateStream(stream, mode);
        }
    }
}
