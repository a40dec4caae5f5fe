/*
 * Provides two kinds of string handling: a reversible character scramble
 * (EncryptString/DecryptString) and PBKDF2-SHA256 password hashing. The scramble runs four
 * XOR-mixing passes over a 1-based array of character codes. DecryptString applies the inverse
 * passes in reverse order, so a round trip restores the text. HashPassword creates a random Base64
 * salt and returns it with the hash. ValidatePassword and GeneratePasswordHashWithSalt recompute
 * the hash from a stored salt, so all three must keep the same iteration count, output length and
 * algorithm.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace EvraTo.DataServices.Shared.Helpers
{
    public static class PasswordHasher
    {
        private const int ENCRYPT_KEY = 1292477164;

        // Returns a string encrypted using the passed in string
        public static string EncryptString(string normalText)
        {
            var retval = "";
            var intAsci = new int[0];
            try
            {
                var stringLen = normalText.Length;
                // Sizes the array to stringLen + 1 because indexes run from 1 to stringLen; slot 0
                // stays zero and no pass reads it.
                ReDimension(ref intAsci, stringLen + 1);
                var K1 = 79; var K2 = 65;
                var K3 = 194; var K4 = 106;
                int i;
                for (i = 1; i <= stringLen; i++)
                {
                    var sCh = Convert.ToChar(normalText.Substring(i - 1, 1));
                    intAsci[i] = Convert.ToInt32(sCh);
                }
                // Each pass mixes a code with neighbours that were already updated: forward with
                // the previous code, backward with the next, then forward and backward again at
                // distance two. A one-character string skips every loop and comes back unchanged,
                // and an empty string yields an empty result.
                for (i = 2; i <= stringLen; i++)
                    intAsci[i] = intAsci[i] ^ intAsci[i - 1] ^ (K1 * intAsci[i - 1] % 256);

                for (i = stringLen - 1; i >= 1; i--)
                    intAsci[i] = intAsci[i] ^ intAsci[i + 1] ^ (K2 * intAsci[i + 1] % 256);

                for (i = 3; i <= stringLen; i++)
                    intAsci[i] = intAsci[i] ^ intAsci[i - 2] ^ (K3 * intAsci[i - 1] % 256);

                for (i = stringLen - 2; i >= 1; i--)
                    intAsci[i] = intAsci[i] ^ intAsci[i + 2] ^ (K4 * intAsci[i + 1] % 256);

                // Inserting at i-1 appends, since retval already holds i-1 characters. The masked
                // term is below 256, so codes stay below 65536 and each becomes a single char.
                for (i = 1; i <= stringLen; i++)
                    retval = retval.Insert(i - 1, char.ConvertFromUtf32(intAsci[i]).ToString() ?? string.Empty);
            }
            catch (Exception)
            {
                // ignored
            }
            // Any exception leaves retval as whatever was built before the failure, possibly
            // empty. This includes a null input, or ConvertFromUtf32 rejecting a code in the
            // surrogate range.
            return retval;
        }

        /// <summary>
        /// Replaces arr with a new zero-filled array of the given length and copies as many leading
        /// elements as fit; both callers pass an empty array.
        /// </summary>
        private static void ReDimension(ref int[] arr, int length)
        {
            var tmp = new int[length];
            if (length > arr.Length)
            {
                Array.Copy(arr, 0, tmp, 0, arr.Length);
                arr = tmp;
            }
            else
            {
                Array.Copy(arr, 0, tmp, 0, length);
                arr = tmp;
            }
        }

        // Returns an unencrypted string
        public static string DecryptString(string encryptedString)
        {
            var retval = "";
            var intAsci = new int[0];
            try
            {
                var stringLen = encryptedString.Length;
                ReDimension(ref intAsci, stringLen + 1);
                var K1 = 79; var K2 = 65;
                var K3 = 194; var K4 = 106;
                int i;
                for (i = 1; i <= stringLen; i++)
                {
                    var sCh = Convert.ToChar(encryptedString.Substring(i - 1, 1));
                    intAsci[i] = Convert.ToInt32(sCh);
                }
                // Undoes EncryptString's passes last pass first. Each loop runs opposite to its
                // encrypt counterpart, so the neighbours it reads still hold the values that pass
                // used.
                for (i = 1; i <= stringLen - 2; i++)
                    intAsci[i] = intAsci[i] ^ intAsci[i + 2] ^ (K4 * intAsci[i + 1] % 256);

                for (i = stringLen; i >= 3; i--)
                    intAsci[i] = intAsci[i] ^ intAsci[i - 2] ^ (K3 * intAsci[i - 1] % 256);

                for (i = 1; i <= stringLen - 1; i++)
                    intAsci[i] = intAsci[i] ^ intAsci[i + 1] ^ (K2 * intAsci[i + 1] % 256);

                for (i = stringLen; i >= 2; i--)
                    intAsci[i] = intAsci[i] ^ intAsci[i - 1] ^ (K1 * intAsci[i - 1] % 256);

                for (i = 1; i <= stringLen; i++)
                    retval = retval.Insert(i - 1, char.ConvertFromUtf32(intAsci[i]).ToString() ?? string.Empty);
            }
            catch (Exception)
            {
                // ignored
            }
            return retval;
        }

        public static (string HashedPassword, string Salt) HashPassword(string password)
        {
            // The salt is the Base64 text of 32 random bytes (44 characters). Its UTF-8 bytes, not
            // the raw random bytes, feed PBKDF2, so validation must receive the stored string
            // unchanged.
            var salt = GenerateSalt(32);
            var iterations = 100_000;  // Recommended minimum
            var hashByteLength = 64;

            var pbkdf2 = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(salt), iterations, HashAlgorithmName.SHA256);
            var hashBytes = pbkdf2.GetBytes(hashByteLength);
            // The 64 derived bytes encode to an 88-character Base64 string; both it and the salt
            // must be stored.
            return (Convert.ToBase64String(hashBytes), salt);
        }

        public static bool ValidatePassword(string enteredPassword, string storedHashedPassword, string storedSalt)
        {
            var iterations = 100_000;
            var hashByteLength = 64;

            // Iterations, length and SHA-256 must match HashPassword exactly, or a correct
            // password produces a different string and fails.
            var pbkdf2 = new Rfc2898DeriveBytes(enteredPassword, Encoding.UTF8.GetBytes(storedSalt), iterations, HashAlgorithmName.SHA256);
            var computedHash = pbkdf2.GetBytes(hashByteLength);
            var computedHashString = Convert.ToBase64String(computedHash);

            return computedHashString == storedHashedPassword; // Compares the computed hash with the stored hash
        }

        /// <summary>
        /// Generates the password hash with Salt.
        /// </summary>
        /// <param name="enteredPassword">The entered password.</param>
        /// <param name="storedSalt">The stored salt.</param>
        /// <returns>The Base64-encoded password hash.</returns>
        public static string GeneratePasswordHashWithSalt(string enteredPassword, string storedSalt)
        {
            var iterations = 100_000;
            var hashByteLength = 64;

            // This is the same derivation as ValidatePassword, so the result equals the string
            // that method compares against the stored hash.
            var pbkdf2 = new Rfc2898DeriveBytes(enteredPassword, Encoding.UTF8.GetBytes(storedSalt), iterations, HashAlgorithmName.SHA256);
            var computedHash = pbkdf2.GetBytes(hashByteLength);
            var computedHashString = Convert.ToBase64String(computedHash);
            return computedHashString;
        }

        private static string GenerateSalt(int byteLength)
        {
            // Zero or negative lengths are rejected before any allocation.
            if (byteLength <= 0)
            {
                throw new ArgumentException("Byte length must be a positive number.", nameof(byteLength));
            }
            var salt = new byte[byteLength];
            // Fills every salt byte from the cryptographic random generator; the provider is
            // disposed as soon as the bytes are written.
            using (var provider = new RNGCryptoServiceProvider())
            {
                provider.GetBytes(salt);
            }
            return Convert.ToBase64String(salt);
        }
    }

}
