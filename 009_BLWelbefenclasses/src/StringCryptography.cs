/*
 * Gathers string helpers: a Base64 round trip over UTF-8 text, MD5 and SHA digests written as
 * text, a Guid-based random string, a salted SHA-256 digest whose salt comes from the user name,
 * and AES decryption with a key and IV derived by Rfc2898DeriveBytes from a supplied salt. The
 * methods share no state, except that sha256encrypt calls CreateSalt and byteArrayToString. The
 * text formats differ: GetSHA1, GetSHA256 and GetSHA512 give lowercase hex, byteArrayToString
 * gives uppercase hex, and GetMD5HashData gives unpadded decimal bytes, so results from different
 * methods never compare equal.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace BLWelbefen.classes
{
    public class StringCryptography
    {
        /// <summary>
        /// To Decrypt the encrypted Value;
        /// </summary>

        public string Decryptdata(string encryptpwd)
        {
            string decryptpwd = string.Empty;
            UTF8Encoding encodepwd = new UTF8Encoding();
            Decoder Decode = encodepwd.GetDecoder();
            // Reverses Encryptdata: invalid Base64 throws FormatException, and the default UTF-8
            // decoder replaces invalid byte sequences with replacement characters rather than
            // failing.
            byte[] todecode_byte = Convert.FromBase64String(encryptpwd);
            int charCount = Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
            char[] decoded_char = new char[charCount];
            Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
            decryptpwd = new String(decoded_char);
            
            return decryptpwd;

        }

        /// <summary>
        /// To encrpt the Plaintext
        /// </summary>
        public string Encryptdata(string password)
        {
            string strmsg = string.Empty;
            byte[] encode = new byte[password.Length];
            encode = Encoding.UTF8.GetBytes(password);
            // The output is simply the UTF-8 bytes in Base64, reversible by Decryptdata alone; for
            // example, "abc" becomes "YWJj". A null password throws when Length is read above.
            strmsg = Convert.ToBase64String(encode);
            return strmsg;
        }

        /// <summary>
        /// Method generating the MD5 data from the salt data set
        /// </summary>
        /// <param name="data">This is the data string to which the MD5 is to be generated</param>
        public string GetMD5HashData(string data)
        {
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            // Hashes the bytes produced by Encoding.Default, so for non-ASCII text the digest
            // depends on that encoding.
            byte[] result = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(data));

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < result.Length; i++)
            {
                // Each byte becomes its decimal value with no padding or separator; bytes 7 and
                // 200 give "7200", so the text is 16 to 48 characters long.
                sb.Append(result[i].ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// This is the method to generate the Guid
        /// </summary>
        /// <param name="length">This is the length of the string to be build.</param>
        public string GeneratePassword(int length)
        {
            // The N format gives 32 hex digits without hyphens, so length must be 0 to 32; any
            // other value makes Substring throw ArgumentOutOfRangeException.
            return Guid.NewGuid().ToString("N").Substring(0, length);
        }

        #region KeyHashing

        /// <summary>
        /// Main methods starts here
        /// </summary>
        public string GetSHA1(string text)
        {
            // UnicodeEncoding is UTF-16 little-endian with two bytes per character, so these
            // digests differ from ones computed over the UTF-8 bytes of the same text.
            UnicodeEncoding ue = new UnicodeEncoding();
            byte[] hashValue;
            byte[] message = ue.GetBytes(text);

            SHA1Managed hashString = new SHA1Managed();
            string hex = "";

            hashValue = hashString.ComputeHash(message);
            foreach (byte x in hashValue)
            {
                // Two lowercase hex digits per byte: SHA-1's 20 bytes give 40 characters, SHA-256
                // gives 64 and SHA-512 gives 128.
                hex += String.Format("{0:x2}", x);
            }
            return hex;
        }
        public string GetSHA256(string text)
        {
            UnicodeEncoding ue = new UnicodeEncoding();
            byte[] hashValue;
            byte[] message = ue.GetBytes(text);

            SHA256Managed hashString = new SHA256Managed();
            string hex = "";

            hashValue = hashString.ComputeHash(message);
            foreach (byte x in hashValue)
            {
                hex += String.Format("{0:x2}", x);
            }
            return hex;
        }
        public string GetSHA512(string text)
        {
            UnicodeEncoding ue = new UnicodeEncoding();
            byte[] hashValue;
            byte[] message = ue.GetBytes(text);

            SHA512Managed hashString = new SHA512Managed();
            string hex = "";

            hashValue = hashString.ComputeHash(message);
            foreach (byte x in hashValue)
            {
                hex += String.Format("{0:x2}", x);
            }
            return hex;
        }

        #region SHA256 Hashed Key
        /// <returns>sha-256 Encrypted string</returns>
        public string sha256encrypt(string phrase, string UserName)
        {
            // The salt depends only on the user name, so the same phrase and user name always give
            // the same output.
            string saltvalue = CreateSalt(UserName);
            string encrypt1 = phrase + saltvalue;

            UTF8Encoding encoder = new UTF8Encoding();
            SHA256Managed sha256hasher = new SHA256Managed();
            byte[] hashedDataBytes = sha256hasher.ComputeHash(encoder.GetBytes(encrypt1));
            // The result is 64 uppercase hex digest characters followed by the salt digits; to
            // check a phrase, recompute with the same user name and compare the whole string.
            string encrptpwd = byteArrayToString(hashedDataBytes) + saltvalue;         
            return encrptpwd;
        }

        /// <returns>converting byte array to string</returns>
        public string byteArrayToString(byte[] inputArray)
        {
            StringBuilder output = new StringBuilder("");
            for (int i = 0; i < inputArray.Length; i++)
            {
                output.Append(inputArray[i].ToString("X2"));
            }
            return output.ToString();
        }

        private string CreateSalt(string UserName)
        {
            string UserHashkey = UserName;
            byte[] inputbyte = System.Text.Encoding.ASCII.GetBytes(UserHashkey);
            string returnKey;
            long result = 0;
            // Every ASCII byte is at most 127 (non-ASCII characters become '?'), so the XOR stays
            // between 0 and 127 and fits Convert.ToInt32; for example, "ab" gives 97^98 = 3. A
            // null name throws in GetBytes above.
            foreach (byte b in inputbyte)
                result ^= b;
            Random random = new Random(Convert.ToInt32(result));
            // Four Next() values, each a non-negative int of up to 10 digits, are joined as
            // decimal text.
            returnKey = random.Next().ToString();
            returnKey += random.Next().ToString();
            returnKey += random.Next().ToString();
            returnKey += random.Next().ToString();
            return returnKey;
        }

        public static string DecryptText(string inputValue, string inputsalt)
        {
            string pwpdSalt = inputsalt;
            // inputsalt serves both as the password and, as UTF-8 bytes, as the derivation salt,
            // so decryption needs only the ciphertext and that one string. A salt shorter than 8
            // bytes makes the Rfc2898DeriveBytes constructor throw.
            byte[] cipherBytes = Convert.FromBase64String(inputValue);
            byte[] givenSalt = System.Text.Encoding.UTF8.GetBytes(pwpdSalt);
            string decryptstr = string.Empty;

            using (var aes = new AesManaged())
            {
                var derivedBytes = new Rfc2898DeriveBytes(pwpdSalt, givenSalt);

                // For AesManaged these are a 128-bit block and a 256-bit key, so the key takes the
                // first 32 derived bytes and the IV the next 16; reading the IV before the key
                // would change both.
                aes.BlockSize = aes.LegalBlockSizes[0].MaxSize;
                aes.KeySize = aes.LegalKeySizes[0].MaxSize;
                aes.Key = derivedBytes.GetBytes(aes.KeySize / 8);
                aes.IV = derivedBytes.GetBytes(aes.BlockSize / 8);
                using (var decryptor = aes.CreateDecryptor())
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        CryptoStream stream = new CryptoStream(ms, decryptor,
                                                        CryptoStreamMode.Write);
                        stream.Write(cipherBytes, 0, cipherBytes.Length);
                        stream.Flush();
                        // Close, not Flush, makes CryptoStream write the final block and strip the
                        // padding, so ToArray must come after it; ToArray still works once the
                        // MemoryStream has been closed with it. A wrong salt or bad ciphertext
                        // usually shows up here as a CryptographicException.
                        stream.Close();

                        byte[] DecryptedbytesText = ms.ToArray();

                        decryptstr = System.Text.Encoding.UTF8.GetString(DecryptedbytesText,
                                                 0,
                                                 DecryptedbytesText.Length);

                    }
                }
            }
            return decryptstr;
        }
        #endregion
        #endregion
    }
}
