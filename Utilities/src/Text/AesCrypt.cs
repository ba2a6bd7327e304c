/*
 * Encrypts and decrypts strings with AES in its default CBC mode, under a key that CreateAes
 * derives from the shared secret. EncryptStringAES writes a length-prefixed random IV ahead of the
 * cipher text and Base64-encodes the result, and DecryptStringAES reads that same layout back, so
 * the two methods must change together.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Utilities.Text
{
    /// <summary>
    /// The format of the stored passwords: Base64 of [IV length (4 bytes)][IV][AES-CBC cipher text], the key derived
    /// from the shared secret with PBKDF2.
    /// </summary>
    public static class AesCrypt
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("ProjectManagementSalt");

        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            // Null and empty strings both throw ArgumentNullException, so an empty string cannot
            // be encrypted.
            if (string.IsNullOrEmpty(plainText))
                throw new ArgumentNullException("plainText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");

            using (var aes = CreateAes(sharedSecret))
            using (var output = new MemoryStream())
            {
                // The four-byte length comes first, then the IV; with the default 16-byte IV the
                // cipher text starts at byte 20.
                output.Write(BitConverter.GetBytes(aes.IV.Length), 0, sizeof(int));
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                using (var writer = new StreamWriter(crypto))
                {
                    // The writer and CryptoStream are disposed before ToArray runs, which flushes
                    // the last padded block into output.
                    writer.Write(plainText);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(cipherText))
                throw new ArgumentNullException("cipherText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");

            byte[] bytes = Convert.FromBase64String(cipherText);
            using (var aes = CreateAes(sharedSecret))
            using (var input = new MemoryStream(bytes))
            {
                byte[] length = new byte[sizeof(int)];
                input.Read(length, 0, length.Length);
                byte[] iv = new byte[BitConverter.ToInt32(length, 0)];
                input.Read(iv, 0, iv.Length);
                aes.IV = iv;
                using (var crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(crypto))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static Aes CreateAes(string sharedSecret)
        {
            var aes = Aes.Create();
            // With a fixed salt and the default iteration count, one secret always yields the same
            // key; KeySize defaults to 256, so the key is 32 bytes.
            using (var key = new Rfc2898DeriveBytes(sharedSecret, Salt))
            {
                aes.Key = key.GetBytes(aes.KeySize / 8);
            }
            return aes;
        }
    }
}
