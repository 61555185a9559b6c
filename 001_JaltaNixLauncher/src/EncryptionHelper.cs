using System.IO;
using System.Security.Cryptography;
using System.Text;
using Convert = System.Convert;

namespace JaltaNix.Launcher
{
    /// <summary>
    /// Utilidad de descifrado usando AES con Base64.
    /// </summary>
    internal static class EncryptionHelper
    {
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("REPLACE_WITH_32_BYTE_SECRET_KEY!");
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("A1B2C3D4E5F6G7H8");

        /// <summary>
        /// Descifra el texto cifrado en Base64 usando AES.
        /// </summary>
        /// <param name="cipherText">Texto cifrado en Base64.</param>
        /// <returns>Texto descifrado.</returns>
        internal static string? Decrypt(string? cipherText)
        {
            // Null, empty or whitespace input is returned unchanged, without decrypting.
            if (string.IsNullOrWhiteSpace(cipherText))
                return cipherText;

            // Invalid Base64 throws FormatException, and a wrong key or padding makes ReadToEnd
            // throw CryptographicException; neither is caught here.
            var cipherBytes = Convert.FromBase64String(cipherText);
            using var aes = Aes.Create();
            aes.Key = Key;
            aes.IV = IV;
            using var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
            using var ms = new MemoryStream(cipherBytes);
            using var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
            // StreamReader detects the text encoding from a byte-order mark and otherwise reads
            // UTF-8.
            using var sr = new StreamReader(cs);
            return sr.ReadToEnd();
        }
    }
}
