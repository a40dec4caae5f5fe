/*
 * Checks that the string encryption keeps the length, can be undone by decryption, and turns null
 * into an empty string.
 */
using EvraTo.DataServices.Shared.Helpers;
using Xunit;

namespace EvraTo.DataServices.Shared.Tests
{
    public class PasswordHasherTests
    {
        [Theory]
        [InlineData("Secret#2024")]
        [InlineData("a")]
        [InlineData("")]
        public void DecryptReversesEncrypt(string plain)
        {
            var encrypted = PasswordHasher.EncryptString(plain);

            Assert.Equal(plain.Length, encrypted.Length);
            // A one-character input does not have to change when encrypted, so only longer inputs
            // must differ; every input, the empty one included, must decrypt back to itself.
            if (plain.Length > 1)
            {
                Assert.NotEqual(plain, encrypted);
            }
            Assert.Equal(plain, PasswordHasher.DecryptString(encrypted));
        }

        [Fact]
        public void ANullInputGivesAnEmptyString()
        {
            Assert.Equal(string.Empty, PasswordHasher.EncryptString(null));
            Assert.Equal(string.Empty, PasswordHasher.DecryptString(null));
        }
    }
}
