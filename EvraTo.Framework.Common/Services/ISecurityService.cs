using System;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Gives the user's login state and access tokens.
    /// </summary>
    public interface ISecurityService
    {
        /// <summary>
        /// Raised when a user logs in or out.
        /// </summary>
        event EventHandler LoginChanged;

        /// <summary>
        /// Gets whether a user is logged in.
        /// </summary>
        bool IsLoggedIn { get; }

        /// <summary>
        /// Gets the name of the logged-in user.
        /// </summary>
        string LoggedInUser { get; }

        /// <summary>
        /// Gets the record of the current login.
        /// </summary>
        EvraTo.Contracts.Custom.Common.UserLoginLogDetail UserLoginLogDetail { get; }

        /// <summary>
        /// Gets the token for the framework's web APIs.
        /// </summary>
        AccessToken GetCurrentJWTToken();

        /// <summary>
        /// Gets the token for the messaging service.
        /// </summary>
        AccessToken GetCurrentOMNIAccessToken();

        /// <summary>
        /// Logs <paramref name="userName"/> in when the password is right.
        /// </summary>
        bool CheckValidLogin(string userName, string password);

        /// <summary>
        /// Stores the tokens of a login made elsewhere and raises <see cref="LoginChanged"/>.
        /// </summary>
        void SetLogin(string userName, AccessToken jwtToken, AccessToken messagingToken);
    }
}
