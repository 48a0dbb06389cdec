/*
 * Gives reversible string encryption with DES: Encrypt turns ASCII text into Base64 ciphertext and
 * Decrypt reverses it. Each method builds its own provider from identical hard-coded key and IV
 * arrays. Both use the provider's default CBC mode and PKCS7 padding, so text from Encrypt
 * decrypts only with Decrypt and only while those two arrays stay equal.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace BLWelbefen.classes
{
    /// <summary>
    /// Summary description for StringCipher
    /// </summary>
    public class StringCipher
    {
        public string Encrypt(string source)
        {

            // Create a DES encryption service provider
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();

            // Key and IV values (placeholders, set per deployment)
            byte[] key = { 1, 2, 3, 4, 5, 6, 7, 8 };
            byte[] iv = { 1, 2, 3, 4, 5, 6, 7, 8 };

            // Create an encryptor from key and IV
            ICryptoTransform ct = cryptoProvider.CreateEncryptor(key, iv);

            // Characters outside ASCII are encoded as '?', so they do not survive a round trip
            // through Decrypt.
            try
            {

                // Convert the incoming string into a byte array
                // incase the password contains special characters...
                byte[] tmpData = Encoding.ASCII.GetBytes(source);

                // Pads to the next 8-byte multiple, so a 5-character input gives 8 bytes and 12
                // Base64 characters, and an 8-character input gives 16 bytes.
                byte[] encrptData = ct.TransformFinalBlock(tmpData, 0, tmpData.Length);

                return Convert.ToBase64String(encrptData);

            }
            catch (FormatException)
            {

                // An exception should be logged but we'll just return null
                return null;

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        public string Decrypt(string encrypted)
        {

            // Key and IV values (placeholders, set per deployment)
            byte[] key = { 1, 2, 3, 4, 5, 6, 7, 8 };
            byte[] iv = { 1, 2, 3, 4, 5, 6, 7, 8 };

            // Create a DES encryption service provider
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();

            // Create a decryptor from key and IV
            ICryptoTransform ct = cryptoProvider.CreateDecryptor(key, iv);

            // Malformed Base64 raises FormatException and returns null; well-formed input with bad
            // padding raises CryptographicException, which is rethrown instead.
            try
            {

                // Convert the incoming string from base64
                byte[] srcData = Convert.FromBase64String(encrypted);

                byte[] decData = ct.TransformFinalBlock(srcData, 0, srcData.Length);

                return Encoding.ASCII.GetString(decData);

            }
            catch (FormatException)
            {

                // An exception should be logged but we'll just return null.
                return null;

            }
            catch (Exception ex)
            {

                throw ex;
            }

        }
    }
}
