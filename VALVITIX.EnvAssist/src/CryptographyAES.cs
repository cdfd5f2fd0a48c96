using System;
using System.Text;

using System.Security.Cryptography;

namespace VALVITIX.EnvAssist
{
    class CryptographyAES
    {
        private const string AES_PASSWORD = "PLACEHOLDER_KEY1";
        private string _password = null;
        public CryptographyAES()
        {
            this._password = AES_PASSWORD;
        }

        /// <summary>
        /// A null password makes later encrypt or decrypt calls throw.
        /// </summary>
        public void SetPassword(string pwd)
        {
            _password = pwd;
        }

        public string DecryptFromBase64(string b64)
        {
            byte[] inputBuffer = Convert.FromBase64String(b64);
            byte[] outBuffer = this.Crypt(inputBuffer, Encoding.UTF8.GetBytes(_password), false);
            
            return Encoding.UTF8.GetString(outBuffer);
        }

        public string EncryptToBase64(string str)
        {
            byte[] sourceBuffer = Encoding.UTF8.GetBytes(str);
            byte[] outBuffer = this.Crypt(sourceBuffer, Encoding.UTF8.GetBytes(_password), true);
            
            return Convert.ToBase64String(outBuffer);
        }

        private byte[] Crypt(byte[] input, byte[] password, bool isEncrypt = true)
        {
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.KeySize = 128;
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            // Setting Key overrides the 128 above with the key's own length, so the password's
            // UTF-8 bytes must total 16, 24 or 32, or this assignment throws.
            aes.Key = password;

            ICryptoTransform transformer = null;
            if (isEncrypt)
            {
                transformer = aes.CreateEncryptor();
            }
            else
            {
                transformer = aes.CreateDecryptor();
            }

            // PKCS7 pads encryption up to whole 16-byte blocks, e.g. 20 bytes become 32.
            return transformer.TransformFinalBlock(input, 0, input.Length);

        }
    }
}
