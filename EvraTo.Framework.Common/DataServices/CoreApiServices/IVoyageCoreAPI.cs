using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VoyageAPI web API.
    /// </summary>
    public interface IVoyageCoreAPI
    {
        /// <summary>
        /// GET api/v1/VoyageAPI/CheckForFutureConfirmedPortCallExists
        /// </summary>
        Task<bool> CheckForFutureConfirmedPortCallExists(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VoyageAPI/GetAwaitingConfirmationsOnPortCallForVessel
        /// </summary>
        Task<object> GetAwaitingConfirmationsOnPortCallForVessel(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VoyageAPI/GetBreakInPassagesList
        /// </summary>
        Task<object> GetBreakInPassagesList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VoyageAPI/GetLinkedPortCallBreakDetails
        /// </summary>
        Task<UpdateResponse<bool>> GetLinkedPortCallBreakDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VoyageAPI/GetLinkedPortCallHeaderDetails
        /// </summary>
        Task<UpdateResponse<bool>> GetLinkedPortCallHeaderDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VoyageAPI/GetOffHireVoyageReportList
        /// </summary>
        Task<object> GetOffHireVoyageReportList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VoyageAPI/GetVoyageDashboardExtraInfoDetails
        /// </summary>
        Task<object> GetVoyageDashboardExtraInfoDetails(object request, CancellationToken cancellationToken);
    }
}
