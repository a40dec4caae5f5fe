using System;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Keeps the login state and the access tokens of the session. Logging in goes through
    /// <see cref="Authenticate"/>, which the start sets to the authentication client.
    /// </summary>
    public class SecurityService : ISecurityService
    {
        private AccessToken _jwtToken;
        private AccessToken _messagingToken;

        /// <inheritdoc />
        public event EventHandler LoginChanged;

        /// <summary>
        /// Gets or sets the call that checks a user name and password and returns the user's token,
        /// or null when they are wrong.
        /// </summary>
        public Func<string, string, AccessToken> Authenticate { get; set; }

        /// <inheritdoc />
        public bool IsLoggedIn
        {
            get { return _jwtToken != null; }
        }

        /// <inheritdoc />
        public string LoggedInUser { get; private set; } = Environment.UserName;

        /// <inheritdoc />
        public EvraTo.Contracts.Custom.Common.UserLoginLogDetail UserLoginLogDetail { get; private set; }

        /// <inheritdoc />
        public AccessToken GetCurrentJWTToken()
        {
            return _jwtToken;
        }

        /// <inheritdoc />
        public AccessToken GetCurrentOMNIAccessToken()
        {
            return _messagingToken ?? _jwtToken;
        }

        /// <inheritdoc />
        public bool CheckValidLogin(string userName, string password)
        {
            if (string.IsNullOrWhiteSpace(userName) || Authenticate == null)
            {
                return false;
            }

            var token = Authenticate(userName, password);
            if (token == null)
            {
                return false;
            }

            SetLogin(userName, token, null);
            return true;
        }

        /// <inheritdoc />
        public void SetLogin(string userName, AccessToken jwtToken, AccessToken messagingToken)
        {
            LoggedInUser = jwtToken == null ? null : userName;
            UserLoginLogDetail = jwtToken == null ? null : new EvraTo.Contracts.Custom.Common.UserLoginLogDetail { UserId = userName };
            _jwtToken = jwtToken;
            _messagingToken = messagingToken;
            LoginChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
