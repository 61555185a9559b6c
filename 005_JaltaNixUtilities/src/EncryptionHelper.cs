/*
 * Encrypts and decrypts strings with AES, using one static Key and IV shared by every call and
 * passing ciphertext as Base64. Encrypt writes text through a StreamWriter into a CryptoStream
 * over a MemoryStream. Decrypt runs the same chain backwards through a StreamReader, so both sides
 * use the default UTF-8. Because the key and IV never change, equal plaintexts always give equal
 * ciphertexts.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JaltaNix.Utilities
{
    public class EncryptionHelper
    {
        /// <summary>
        /// Aes needs a 16, 24 or 32-byte key and a 16-byte IV, so any edit to these strings must
        /// keep valid UTF-8 byte lengths or setting Key/IV throws; earlier ciphertext decrypts only
        /// with the same bytes.
        /// </summary>
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("REPLACE_WITH_32_BYTE_SECRET_KEY!");
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("A1B2C3D4E5F6G7H8");

        public static string Encrypt(string plainText)
        {
            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                    }
                    // This is read only after the CryptoStream block ends, because disposing that
                    // stream writes the final padded block; ToArray still works even though the
                    // MemoryStream is closed along with it.
                    return Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
        }

        public static string Decrypt(string cipherText)
        {
            // Non-Base64 input throws FormatException; a wrong key or altered data usually fails
            // at padding removal with CryptographicException.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msDecrypt = new MemoryStream(cipherBytes))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            return srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
        }
    }
}
