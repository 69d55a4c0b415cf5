using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZalvoMex.Security
{
    /// <summary>
    /// Holds the current key and the previous one so data saved with the old key can still be read.
    /// </summary>
    public static class UserInformationCryptHelper
    {
        private static string _encryptKey;

        private static string _oldEncryptKey;

        /// <summary>
        /// The keys have no source in the code: the start reads them from the settings file.
        /// </summary>
        public static void SetKeys(string encryptKey, string oldEncryptKey = null)
        {
            _encryptKey = encryptKey;
            _oldEncryptKey = oldEncryptKey;
        }

        /// <summary>
        /// AES with the current key; the random IV leads the Base64 text.
        /// </summary>
        public static string Encrypt(string plainText)
        {
            using (var aes = CreateAes(_encryptKey))
            using (var encryptor = aes.CreateEncryptor())
            {
                var plain = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(aes.IV.Concat(encryptor.TransformFinalBlock(plain, 0, plain.Length)).ToArray());
            }
        }

        /// <summary>
        /// Decrypts with the current key, else with the old one; null when neither opens it. A key
        /// opens a record only when it gives the JSON the records are written in: a wrong key can
        /// still end on valid padding.
        /// </summary>
        public static string Decrypt(string cipherText) =>
            Decrypt(cipherText, _encryptKey) ?? (_oldEncryptKey == null ? null : Decrypt(cipherText, _oldEncryptKey));

        private static string Decrypt(string cipherText, string key)
        {
            try
            {
                var data = Convert.FromBase64String(cipherText);
                using (var aes = CreateAes(key))
                {
                    aes.IV = data.Take(aes.BlockSize / 8).ToArray();
                    using (var decryptor = aes.CreateDecryptor())
                    {
                        var plainText = Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, aes.IV.Length, data.Length - aes.IV.Length));
                        JToken.Parse(plainText);
                        return plainText;
                    }
                }
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentException || e is JsonException)
            {
                return null;
            }
        }

        private static Aes CreateAes(string key)
        {
            var aes = Aes.Create();
            using (var sha256 = SHA256.Create())
                aes.Key = sha256.ComputeHash(Encoding.UTF8.GetBytes(key));
            return aes;
        }
    }
}
