/*
 * Encrypts strings to Base64 and back with TripleDES in ECB mode and PKCS7 padding, using a key
 * built from a fixed string. When useHashing is true, the key is the MD5 hash of that string;
 * otherwise it is the string's raw UTF-8 bytes. Encrypt and Decrypt derive the key identically, so
 * text encrypted with one useHashing value decrypts only with the same value. Both methods return
 * null on any exception instead of throwing.
 */
using System;
using System.Security.Cryptography;
using System.Text;
namespace Utilities
{
    public class StringManipulation
    {
        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            try
            {
                byte[] keyArray;
                // A null input throws here, so Encrypt returns null.
                byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
                string key = "KEY_PLACEHOLDER_";
                if (useHashing)
                {
                    //if hashing was used get the hash code with regards to your key
                    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                    // MD5 yields 16 bytes, a key length TripleDES accepts.
                    keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                    //release any resource held by the MD5CryptoServiceProvider
                    hashmd5.Clear();
                }
                else
                {
                    //if hashing was not implemented get the byte code of the key
                    keyArray = UTF8Encoding.UTF8.GetBytes(key);
                }
                //set the secret key for the tripleDES algorithm
                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                // TripleDES accepts only 16- or 24-byte keys; on the unhashed path, a key of any
                // other length throws here and null is returned.
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;

                //transform the specified region of bytes array to resultArray
                ICryptoTransform cTransform = tdes.CreateEncryptor();
                // PKCS7 pads to the 8-byte block: a 5-byte input becomes 8 bytes (12 Base64
                // characters), and an 8-byte input gains a full padding block to become 16 bytes
                // (24 characters).
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

                //release all resources held by the TripleDES Encryption Algorithm
                tdes.Clear();
                //return the encrypted TEXT as base64
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
            catch (Exception ex)
            {
                return null;
            }

        }
        public static string Decrypt(string cipherString, bool useHashing)
        {
            try
            {
                byte[] keyArray;
                // Input that is null or not valid Base64 throws here, so Decrypt returns null.
                byte[] toEncryptArray = Convert.FromBase64String(cipherString);
                string key = "KEY_PLACEHOLDER_";
                if (useHashing)
                {
                    //if hashing was used get the hash code with regards to your key
                    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                    keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                    //release any resource held by the MD5CryptoServiceProvider
                    hashmd5.Clear();
                }
                else
                {
                    //if hashing was not implemented get the byte code of the key
                    keyArray = UTF8Encoding.UTF8.GetBytes(key);
                }

                //set the secret key for the tripleDES algorithm
                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;

                //transform the specified region of bytes array to resultArray
                ICryptoTransform cTransform = tdes.CreateDecryptor();
                // Ciphertext whose length is not a multiple of 8 throws here. With the wrong key
                // or useHashing flag, the padding check usually fails, and null is returned.
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                //release all resources held by the TripleDES Encryption Algorithm
                tdes.Clear();
                //return the Clear decrypted TEXT
                return UTF8Encoding.UTF8.GetString(resultArray);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
