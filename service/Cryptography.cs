using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Cryptographys
{
    /// <summary>
    /// Encrypts the connection strings that the site (web.config DBConnection) and the service
    /// (appSettings ConnectionString) keep. The callers pass different key literals, so one project
    /// key is used for all, and whatever one of them encrypts the others decrypt.
    /// </summary>
    public static class Cryptography
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("TimeCheck.Salt");
        private const string ProjectKey = "TimeCheck-Attendance";

        public static string Encrypt(string plainText, string key)
        {
            using (Aes aes = CreateAes())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(plainText);
                    cs.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string Decrypt(string cipherText, string key)
        {
            using (Aes aes = CreateAes())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Convert.FromBase64String(cipherText);
                    cs.Write(data, 0, data.Length);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static string Decrypt(string cipherText)
        {
            return Decrypt(cipherText, ProjectKey);
        }

        /// <summary>The site's DBConnection, or else the service's ConnectionString setting, decrypted.</summary>
        public static string GetDecryptedConnectionString()
        {
            ConnectionStringSettings site = ConfigurationManager.ConnectionStrings["DBConnection"];
            string encrypted = site != null ? site.ConnectionString : ConfigurationManager.AppSettings["ConnectionString"];
            return Decrypt(encrypted);
        }

        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(ProjectKey, Salt, 1000))
            {
                aes.Key = derived.GetBytes(32);
                aes.IV = derived.GetBytes(16);
            }
            return aes;
        }
    }
}
