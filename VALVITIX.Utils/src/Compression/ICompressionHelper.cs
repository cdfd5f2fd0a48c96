/*
 * Lets callers compress or decompress a stream into a MemoryStream without knowing the format.
 */
using System.IO;

namespace VALVITIX.Utils.Compression
{
    public interface ICompressionHelper
    {
        MemoryStream Decompress(Stream input);

        MemoryStream Compress(Stream input);
    }
}
