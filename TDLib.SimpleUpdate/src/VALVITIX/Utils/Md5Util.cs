/*
 * Computes the MD5 digest of a file's bytes, a string's UTF-8 bytes or a byte array and returns it
 * as 32 hexadecimal characters in the case asked for.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace VALVITIX.Utils
{
    class Md5Util
    {
        public static string CalcFile (string filePath, bool isLower)
        {
            // The file is opened for reading, hashed as a stream and closed when the using block
            // ends.
            using (System.IO.FileStream file = File.OpenRead(filePath))
            {
                using MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] md5Val = md5.ComputeHash(file);
                // For bytes 0x0A and 0x1B, BitConverter.ToString gives "0A-1B" and removing the
                // dashes leaves "0A1B"; the 16-byte digest becomes 32 characters.
                string result = BitConverter.ToString(md5Val).Replace("-", "");
                if (isLower)
                {
                    return result.ToLower();
                }
                else
                {
                    return result.ToUpper();
                }
            }
        }

        public static string Calc(string input, bool isLower)
        {
            return Calc(UTF8Encoding.UTF8.GetBytes(input), isLower);
        }

        public static string Calc(byte[] bytes, bool isLower)
        {
            using MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] md5Val = md5.ComputeHash(bytes);
            string result = BitConverter.ToString(md5Val).Replace("-", "");
            if (isLower)
            {
                return result.ToLower();
            }
            else
            {
                return result.ToUpper();
            }
        }
    }
}
