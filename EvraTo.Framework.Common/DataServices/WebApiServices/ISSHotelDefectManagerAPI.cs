using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSHotelDefectManagerAPI web API.
    /// </summary>
    public interface ISSHotelDefectManagerAPI
    {
        /// <summary>
        /// POST api/v1/SSHotelDefectManagerAPI/DeleteHDMComponent
        /// </summary>
        Task<UpdateResponse<bool>> DeleteHDMComponent(object request, CancellationToken cancellationToken);
    }
}
