using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the DrydockAPI web API.
    /// </summary>
    public interface IDrydockServiceAPI
    {
        /// <summary>
        /// POST api/v1/DrydockAPI/GetDefectDetailsForDrydock
        /// </summary>
        Task<object> GetDefectDetailsForDrydock(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DrydockAPI/GetDrydockDetailById
        /// </summary>
        Task<object> GetDrydockDetailById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DrydockAPI/GetExpectedOrderDeliveriesForDrydock
        /// </summary>
        Task<object> GetExpectedOrderDeliveriesForDrydock(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DrydockAPI/GetLatestDrydockOnVessel
        /// </summary>
        Task<object> GetLatestDrydockOnVessel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DrydockAPI/GetLinkedDryDockDetails
        /// </summary>
        Task<object> GetLinkedDryDockDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DrydockAPI/SaveDrydockVarianceDetail
        /// </summary>
        Task<object> SaveDrydockVarianceDetail(object entity, CancellationToken cancellationToken);
    }
}
