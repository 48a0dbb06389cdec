using System;
using System.Security.Cryptography;
using System.Text;

namespace ZalleLor.Utilities
{
    /// <summary>
    /// Password hashes (MD5, hex), the reset-password token (a user id encrypted with AES and written as URL-safe
    /// base64, so it can stand in a query string unencoded) and generated access codes and passwords.
    /// </summary>
    public class StringCryptography
    {
        private static readonly byte[] tokenKey = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes("ZalleLor.StringCryptography"));
        private const string passwordChars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789";

        public string GetMD5HashData(string data)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(data));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        public string Encryptdata(string data)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = tokenKey;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(data);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] all = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
                return Convert.ToBase64String(all).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        public string Decryptdata(string data)
        {
            string b64 = data.Replace('-', '+').Replace('_', '/');
            b64 += new string('=', (4 - b64.Length % 4) % 4);
            byte[] all = Convert.FromBase64String(b64);
            using (Aes aes = Aes.Create())
            {
                aes.Key = tokenKey;
                byte[] iv = new byte[16];
                Buffer.BlockCopy(all, 0, iv, 0, 16);
                aes.IV = iv;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16);
                return Encoding.UTF8.GetString(plain);
            }
        }

        public string GeneratePassword(int length)
        {
            byte[] random = new byte[length];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(random);
            StringBuilder sb = new StringBuilder(length);
            foreach (byte b in random) sb.Append(passwordChars[b % passwordChars.Length]);
            return sb.ToString();
        }
    }
}
