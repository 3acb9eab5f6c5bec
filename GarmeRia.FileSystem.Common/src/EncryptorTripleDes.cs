/*
 * Encrypts and decrypts byte arrays and ASCII text with Triple DES, using a key and IV fixed at
 * construction. Each call builds a fresh provider from the stored bytes, so no cipher state
 * carries between calls, and equal input always gives equal output.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GarmeRia.FileSystem.Common
{
    public class EncryptorTripleDes : IEncryptor
    {
        private readonly byte[] _encryptionKey;
        private readonly byte[] _iv;


        /// <summary>
        /// Both strings become ASCII bytes, so the key must be 16 or 24 characters and the IV 8.
        /// Other sizes are rejected when Encrypt or Decrypt sets them on the provider, not here.
        /// </summary>
        public EncryptorTripleDes(string encryptionKey, string IV)
        {
            if (string.IsNullOrEmpty(encryptionKey))
            {
                throw new ArgumentNullException("'encryptionKey' parameter cannot be null.", "encryptionKey");
            }
            _encryptionKey = Encoding.ASCII.GetBytes(encryptionKey);

            if (string.IsNullOrEmpty(IV))
            {
                throw new ArgumentException("'IV' parameter cannot be null or empty.", "IV");
            }
            _iv = Encoding.ASCII.GetBytes(IV);
        }

        public byte[] Decrypt(byte[] source)
        {
            var des = new TripleDESCryptoServiceProvider
            {
                Key = _encryptionKey,
                IV = _iv
            };
            var ct = des.CreateDecryptor();
            // Under the provider's default CBC mode and PKCS7 padding, the input must be whole
            // 8-byte blocks, and the padding is removed from the output.
            var output = ct.TransformFinalBlock(source, 0, source.Length);
            return output;
        }

        public string DecryptToString(byte[] source)
        {
            var decryptedBytes = Decrypt(source);
            var output = Encoding.ASCII.GetString(decryptedBytes);
            return output;
        }

        public byte[] Encrypt(byte[] source)
        {
            var des = new TripleDESCryptoServiceProvider
            {
                Key = _encryptionKey,
                IV = _iv
            };
            var ct = des.CreateEncryptor();
            // Padding always adds 1 to 8 bytes. For example, 5 input bytes give 8 output bytes,
            // and 8 input bytes give 16.
            var output = ct.TransformFinalBlock(source, 0, source.Length);
            return output;

        }

        public byte[] Encrypt(string source)
        {
            var sourceBytes = Encoding.ASCII.GetBytes(source);
            return Encrypt(sourceBytes);
        }



    }
}
