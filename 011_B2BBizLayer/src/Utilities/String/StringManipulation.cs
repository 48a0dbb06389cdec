/*
 * Provides static string helpers: TripleDES encryption and decryption with a key built into the
 * code, an MD5 digest written as decimal byte values, and a GUID-based random string. Encrypt and
 * Decrypt must be called with the same useHashing flag, since it decides how the key bytes are
 * derived. Both return null on any error.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Net.Mail;

namespace Utilities.String
{
    public class StringManipulation
    {
        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            try
            {
                byte[] keyArray;
                byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
                // With useHashing, the MD5 digest of this string becomes the key; otherwise its
                // UTF-8 bytes are used directly and must be 16 or 24 bytes long, the sizes
                // TripleDES accepts.
                string key = "PLACEHOLDER_KEY!";
                if (useHashing)
                {
                    // MD5 always yields 16 bytes, which is a valid TripleDES key length.
                    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                    keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                    hashmd5.Clear();
                }
                else
                    keyArray = UTF8Encoding.UTF8.GetBytes(key);

                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                // PKCS7 always adds padding up to the next 8-byte block: a 5-byte input becomes 8
                // bytes and 12 Base64 characters, and an 8-byte input becomes 16 bytes and 24
                // characters.
                tdes.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = tdes.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                tdes.Clear();

                // Base64 output lets the ciphertext be stored or passed as plain text; a null
                // input throws earlier and ends in the catch, returning null.
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
            catch (Exception)
            { return null; }
        }

        public static string Decrypt(string cipherString, bool useHashing)
        {
            try
            {
                byte[] keyArray;
                // Invalid Base64 throws here and is caught, returning null; a padding mismatch
                // during decryption also ends in null.
                byte[] toEncryptArray = Convert.FromBase64String(cipherString);
                string key = "PLACEHOLDER_KEY!";
                if (useHashing)
                {
                    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                    keyArray = hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));
                    hashmd5.Clear();
                }
                else
                    keyArray = System.Text.Encoding.UTF8.GetBytes(key);

                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = tdes.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                tdes.Clear();
                // Decodes the plaintext as UTF-8, the same encoding Encrypt used.
                return System.Text.Encoding.UTF8.GetString(resultArray);
            }
            catch (Exception)
            { return null; }
        }

        public static string GetMD5HashData(string data)
        {
            System.Security.Cryptography.MD5 md5Hasher = System.Security.Cryptography.MD5.Create();
            // Encoding.Default is the system's default code page rather than the UTF-8 used by
            // Encrypt, so non-ASCII input is hashed as that code page encodes it.
            Byte[] hashedBytes = md5Hasher.ComputeHash(System.Text.Encoding.Default.GetBytes(data));
            System.Text.StringBuilder encodedValue = new System.Text.StringBuilder();
            for (Int32 i = 0; i < hashedBytes.Length; i = i + 1)
            {
                // Each byte is written in decimal without padding, so bytes 5 and 200 become
                // "5200"; the 16-byte digest gives a string of 16 to 48 digits.
                encodedValue.Append(hashedBytes[i].ToString());
            }
            return encodedValue.ToString();
        }

        //# generate random sting                

        public string GeneratePassword(int length)
        {
            // Format "N" gives 32 hex digits with no hyphens, so length must be 0 to 32; a larger
            // or negative value makes Substring throw.
            return Guid.NewGuid().ToString("N").Substring(0, length);
        }          
    }
}
