using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Finds flag images in the folder named by the "FlagsDirectory" setting (by default "Flags" beside
    /// the application); a flag file is named after the country's ISO numeric code ("826.png").
    /// </summary>
    public class FlagService : IFlagService
    {
        private static readonly string[] Extensions = { ".png", ".jpg", ".gif", ".bmp", ".ico" };

        /// <inheritdoc />
        public Task<string> GetFlag(string countryIsoNumber)
        {
            if (string.IsNullOrWhiteSpace(countryIsoNumber) || countryIsoNumber.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return Task.FromResult<string>(null);
            }

            var configured = ConfigurationManager.AppSettings["FlagsDirectory"];
            var directory = string.IsNullOrWhiteSpace(configured)
                ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Flags")
                : Environment.ExpandEnvironmentVariables(configured);
            var file = Extensions.Select(extension => Path.Combine(directory, countryIsoNumber.Trim() + extension)).FirstOrDefault(File.Exists);
            return Task.FromResult(file);
        }
    }
}
