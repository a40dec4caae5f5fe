namespace EvraTo.Framework.Common.Model
{
    using System;

    public class AccessToken
    {
        /// <summary>
        /// Base address of service host.
        /// </summary>
        public string Url { get; set; }

        public string Token { get; set; }

        public string TokenType { get; set; }

        public int ExpiresIn { get; set; }

        /// <summary>
        /// The refresh token value if present
        /// </summary>
        public string RefreshToken { get; set; }

        public System.DateTime Issued { get; set; }

        /// <summary>
        /// Counts as expired only when a positive lifetime and a refresh token are both present; a
        /// token with ExpiresIn 0 or no refresh token never reports expired. Issued 10:00 with
        /// ExpiresIn 3600 is expired after 11:00 local time.
        /// </summary>
        public bool IsExpired => ExpiresIn > 0 && !string.IsNullOrEmpty(RefreshToken) && Issued.AddSeconds(ExpiresIn) < DateTime.Now;
    }
}
