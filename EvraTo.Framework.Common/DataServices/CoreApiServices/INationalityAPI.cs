using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the NationalityAPI web API.
    /// </summary>
    public interface INationalityAPI
    {
        /// <summary>
        /// POST api/v1/NationalityAPI/GetNationalityDetails
        /// </summary>
        Task<object> GetNationalityDetails(object request, CancellationToken cancellationToken);
    }
}
