/*
 * Gives two reversible text transforms. Encrypt and Decrypt run TripleDES in ECB mode with PKCS7
 * padding over UTF-8 text, using the instance key and passing ciphertext as Base64.
 * Domit_Encrypt_Decrypt maps each character by its distance from 250. Each call builds and clears
 * its own provider, so calls share no cipher state.
 */
using System;
using System.Security.Cryptography;
using System.Text;


namespace JaltaNix.Utilities
{
    public class CryptoEngineUtil
    {
        private string key = "PLACEHOLDER-KEY1";
        public string Encrypt(string input)
        {
            byte[] data = UTF8Encoding.UTF8.GetBytes(input);
            TripleDESCryptoServiceProvider trip = new TripleDESCryptoServiceProvider();
            // The key string's UTF-8 bytes become the 3DES key, so any new key must keep a byte
            // length TripleDES accepts (16 or 24); Decrypt repeats this step and must stay in step
            // with it.
            trip.Key = ASCIIEncoding.UTF8.GetBytes(key);
            trip.Mode = CipherMode.ECB;
            trip.Padding = PaddingMode.PKCS7;
            ICryptoTransform transform = trip.CreateEncryptor();
            byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
            trip.Clear();
            return Convert.ToBase64String(result, 0, result.Length);
        }

        public string Decrypt(string input)
        {
            // Non-Base64 input throws FormatException here, before any decryption.
            byte[] data = Convert.FromBase64String(input);

            TripleDESCryptoServiceProvider trip = new TripleDESCryptoServiceProvider();
            trip.Key = ASCIIEncoding.UTF8.GetBytes(key);
            trip.Mode = CipherMode.ECB;
            trip.Padding = PaddingMode.PKCS7;
            ICryptoTransform transform = trip.CreateDecryptor();
            byte[] result = transform.TransformFinalBlock(data, 0, data.Length);
            trip.Clear();
            return UTF8Encoding.UTF8.GetString(result);
        }

        public string Domit_Encrypt_Decrypt(string input)
        {
            string output = "";
            int ascii;
      

            foreach (char c in input)
            {
                // Maps code point c to |c - 250|, so 'A' (65) becomes 185 and 185 maps back to 65;
                // a second pass restores only characters up to 250.
                ascii = Math.Abs(Convert.ToInt32(c) - 250);
                output += Convert.ToChar(ascii);
            }
            return output;
        }
    }
}
