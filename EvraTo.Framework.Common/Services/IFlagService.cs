using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Finds the flag image of a country.
    /// </summary>
    public interface IFlagService
    {
        /// <summary>
        /// Gets the path of the flag image of the country with the ISO numeric code
        /// <paramref name="countryIsoNumber"/>, or null when there is none.
        /// </summary>
        Task<string> GetFlag(string countryIsoNumber);
    }
}
