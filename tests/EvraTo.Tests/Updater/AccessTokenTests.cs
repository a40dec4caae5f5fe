/*
 * Checks AccessToken.IsExpired on tokens issued two hours ago: the test expects expiry only when a
 * lifetime shorter than that age is set and a refresh token is present, and never with a zero
 * lifetime.
 */
using System;
using EvraTo.Framework.Common.Model;
using Xunit;

namespace EvraTo.Tests.Updater
{
    public class AccessTokenTests
    {
        [Fact]
        public void ExpiresOnlyWithALifetimeAndARefreshToken()
        {
            var issued = DateTime.Now.AddHours(-2);

            Assert.True(new AccessToken { Issued = issued, ExpiresIn = 3600, RefreshToken = "r" }.IsExpired);
            Assert.False(new AccessToken { Issued = issued, ExpiresIn = 3 * 3600, RefreshToken = "r" }.IsExpired);
            Assert.False(new AccessToken { Issued = issued, ExpiresIn = 3600 }.IsExpired);
            Assert.False(new AccessToken { Issued = issued, ExpiresIn = 0, RefreshToken = "r" }.IsExpired);
        }
    }
}
