/*
 * Computes MD5 digests of a file, a UTF-8 string or a byte array as 32-character hex text in the
 * requested case.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VALVITIX.Utils
{
    public class Md5Util
    {
        public static string CalcFile(string filePath, bool isLower)
        {
            // The file is streamed rather than loaded whole, and the stream is closed even if
            // hashing throws.
            using (var stream = File.OpenRead(filePath))
            {
                using MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
                byte[] hashBytes = provider.ComputeHash(stream);
                // BitConverter gives pairs like D4-1D-8C; dropping the dashes leaves the plain hex
                // digest.
                string hash = BitConverter.ToString(hashBytes).Replace("-", "");
                if (isLower)
                {
                    return hash.ToLower();
                }
                return hash.ToUpper();
            }
        }

        public static string Calc(string input, bool isLower)
        {
            // UTF-8 encoding means non-ASCII text hashes the same as in other UTF-8 based tools.
            return Calc(Encoding.UTF8.GetBytes(input), isLower);
        }

        public static string Calc(byte[] bytes, bool isLower)
        {
            using MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
            byte[] hashBytes = provider.ComputeHash(bytes);
            string hash = BitConverter.ToString(hashBytes).Replace("-", "");
            if (isLower)
            {
                return hash.ToLower();
            }
            else
            {
                return hash.ToUpper();
            }
        }
    }
}
