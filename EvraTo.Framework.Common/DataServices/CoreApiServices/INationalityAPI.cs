using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.CrewAttendance;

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
        Task<List<NationalityDetailsResponse>> GetNationalityDetails(CrewNationalityRequest request, CancellationToken cancellationToken);
    }
}
