/*
 * Encrypts text with DES and returns it as uppercase hex, and reverses that. Encrypt turns the
 * string into bytes with Encoding.Default, runs them through a CryptoStream and writes each output
 * byte as two hex digits. Decrypt parses the hex back to bytes, decrypts them and decodes with the
 * same default encoding. The one-argument overloads use the class key constant.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EAndD
{
    internal class EnscryptAndDecrypt
    {
        /// <summary>
        /// Its ASCII bytes serve as both the DES key and the IV, so a replacement must be exactly 8
        /// ASCII characters.
        /// </summary>
        private const string m_sKey = "CHANGEME";

        public EnscryptAndDecrypt()
        {
        }

        public static string Encrypt(string pToEncrypt)
        {
            return Encrypt(pToEncrypt, m_sKey);
        }

        public static string Encrypt(string pToEncrypt, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputBytes = Encoding.Default.GetBytes(pToEncrypt);
            des.Key = Encoding.ASCII.GetBytes(sKey);
            des.IV = Encoding.ASCII.GetBytes(sKey);
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateEncryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(inputBytes, 0, inputBytes.Length);
            // FlushFinalBlock writes the padded last block, so output is always a multiple of 8
            // bytes: a 5-byte input yields 8 bytes, or 16 hex characters.
            cryptoStream.FlushFinalBlock();
            StringBuilder builder = new StringBuilder();
            foreach (byte b in memoryStream.ToArray())
            {
                builder.AppendFormat("{0:X2}", b);
            }
            return builder.ToString();
        }

        public static string Decrypt(string pToDecrypt)
        {
            return Decrypt(pToDecrypt, m_sKey);
        }

        public static string Decrypt(string pToDecrypt, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // Two hex characters make one byte, so an odd trailing character is dropped, and a
            // non-hex pair makes Convert.ToInt32 throw.
            byte[] inputBytes = new byte[pToDecrypt.Length / 2];
            for (int i = 0; i < pToDecrypt.Length / 2; i++)
            {
                int value = Convert.ToInt32(pToDecrypt.Substring(i * 2, 2), 16);
                inputBytes[i] = (byte)value;
            }
            des.Key = Encoding.ASCII.GetBytes(sKey);
            des.IV = Encoding.ASCII.GetBytes(sKey);
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateDecryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(inputBytes, 0, inputBytes.Length);
            cryptoStream.FlushFinalBlock();
            return Encoding.Default.GetString(memoryStream.ToArray());
        }
    }
}
