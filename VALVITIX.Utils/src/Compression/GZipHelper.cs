/*
 * Supplies GZip streams, which wrap Deflate data in a header and checksum, to the base helper.
 */
using System.IO;
using System.IO.Compression;

namespace VALVITIX.Utils.Compression
{
    public class GZipHelper : AbstractCompressionHelper<GZipStream>
    {
        protected override GZipStream CreateCompressStream(Stream stream, CompressionMode mode)
        {
            return new GZipStream(stream, mode);
        }
    }
}
