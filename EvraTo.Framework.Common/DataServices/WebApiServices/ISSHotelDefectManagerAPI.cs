using System.Threading;
using System.Threading.Tasks;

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
        Task<bool> DeleteHDMComponent(object request, CancellationToken cancellationToken);
    }
}
