/*
 * Strips the query string and any trailing slashes from a source address; null or blank input
 * gives an empty string.
 */
using Newtonsoft.Json.Linq;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Text.RegularExpressions;
namespace EvraTo.Framework.Common.Module.Model
{
    public class HelpJsonModel : BaseViewModel
    {
        ILoggerService _logger;

        public string GetSourceURLWithoutParams(string source)
        {
            if (string.IsNullOrWhiteSpace(source)) return string.Empty;


            // The lazy group stops at the first '?', so "a/b/?x=1" gives "a/b/". With no '?'
            // before a line break that is not the last character, there is no match and the source
            // comes back unchanged.
            string pattern = @"^(.*?)(\?|$)"; // Regex: capture everything up to "?" or end of string
            Match match = Regex.Match(source, pattern);

            if (match.Success)
            {
                string cleanedUrl = match.Groups[1].Value;

                // Remove trailing slash
                if (cleanedUrl.EndsWith("/"))
                {
                    // Removes every trailing slash, so "a/b//" becomes "a/b".
                    cleanedUrl = cleanedUrl.TrimEnd('/');
                }

                return cleanedUrl;
            }
            else
            {
                return source;
            }
        }
    }
}
