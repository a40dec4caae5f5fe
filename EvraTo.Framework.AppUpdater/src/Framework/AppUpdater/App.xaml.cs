using System;
using System.Linq;
using System.Windows;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.AppUpdater
{
    public static class UserDetails
    {
        public static string UserId { get; set; }
        public static bool IsCriticalFix { get; set; }
        public static AccessToken _token { get; set; }
    }

    /// <summary>
    /// Logica di interazione per App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            if (e.Args != null && e.Args.Any())
            {
                // The first argument must be "true" or "false" (case-insensitive); anything else
                // makes Convert.ToBoolean throw during start-up.
                EvraTo.Framework.AppUpdater.UserDetails.IsCriticalFix = Convert.ToBoolean(e.Args[0]);

                if (e.Args.Count() > 1)
                {
                    EvraTo.Framework.AppUpdater.UserDetails.UserId = e.Args[1].ToString();
                }

                if (e.Args.Count() > 2)
                {
                    // The third argument is a brace-wrapped key:value list; when absent, _token
                    // stays null and token-requiring clients cannot be created.
                    EvraTo.Framework.AppUpdater.UserDetails._token = ParseAccessToken(e.Args[2]);
                }
            }
        }

        private AccessToken ParseAccessToken(string accessTokenStr)
        {
            accessTokenStr = accessTokenStr.Trim('{', '}');
            var pairs = accessTokenStr.Split(',');
            var retObj = new AccessToken();

            foreach (var pair in pairs)
            {
                var keyValue = pair.Split(new[] { ':' }, 2);
                if (keyValue.Length == 2)
                {
                    var key = keyValue[0].Trim();
                    var value = keyValue[1].Trim().Trim('"');

                    switch (key)
                    {
                        case "Url":
                            retObj.Url = value;
                            break;
                        case "Token":
                            retObj.Token = value;
                            break;
                        case "TokenType":
                            retObj.TokenType = value;
                            break;
                        case "ExpiresIn":
                            // A non-numeric lifetime becomes 0, which makes IsExpired always
                            // false.
                            retObj.ExpiresIn = int.TryParse(value, out var expiresIn) ? expiresIn : 0;
                            break;
                        case "RefreshToken":
                            retObj.RefreshToken = value;
                            break;
                        case "Issued":
                            // Parsed with the current culture; an unparseable date becomes
                            // DateTime.MinValue.
                            retObj.Issued = DateTime.TryParse(value, out var date) ? date : DateTime.MinValue;
                            break;
                        default:
                            break;
                    }                    
                }
            }
            return retObj;
        }
    }
}
