using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EvraTo.Framework.Common.Helpers
{
    /// <summary>
    /// Encrypts the values passed to the web pages (eforms, e-permits) in their URL parameters: AES over the
    /// UTF-8 text, with the key and IV read from the appSettings "UrlParameterKey" and "UrlParameterIV"
    /// (Base64), the result in Base64.
    /// </summary>
    public static class SecurityDecryptor
    {
        private const string KeySetting = "UrlParameterKey";
        private const string IVSetting = "UrlParameterIV";

        /// <summary>
        /// Encrypts the text for a URL parameter. A null text is encrypted as an empty one.
        /// </summary>
        /// <param name="text">The value to send.</param>
        /// <returns>The encrypted value, Base64.</returns>
        /// <exception cref="ConfigurationErrorsException">The key or IV is not configured.</exception>
        public static string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = ReadSetting(KeySetting);
                aes.IV = ReadSetting(IVSetting);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                var plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
                using (var encryptor = aes.CreateEncryptor())
                using (var output = new MemoryStream())
                {
                    using (var crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                    {
                        crypto.Write(plain, 0, plain.Length);
                    }

                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        private static byte[] ReadSetting(string name)
        {
            var value = ConfigurationManager.AppSettings[name];
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ConfigurationErrorsException("The appSetting \"" + name + "\" (Base64) is not set.");
            }

            try
            {
                return Convert.FromBase64String(value.Trim());
            }
            catch (FormatException exception)
            {
                throw new ConfigurationErrorsException("The appSetting \"" + name + "\" is not valid Base64.", exception);
            }
        }
    }
}
