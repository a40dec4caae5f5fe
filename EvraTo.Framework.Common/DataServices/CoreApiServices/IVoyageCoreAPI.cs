using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.VoyageReporting;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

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
        Task<List<VoyActivityDetailsResponse>> GetAwaitingConfirmationsOnPortCallForVessel(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VoyageAPI/GetBreakInPassagesList
        /// </summary>
        Task<List<LinkedBreakInPassageWithComponentResponse>> GetBreakInPassagesList(LinkedBreakInPassageWithComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VoyageAPI/GetLinkedPortCallBreakDetails
        /// </summary>
        Task<List<PortcallHeaderDetailResponse>> GetLinkedPortCallBreakDetails(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VoyageAPI/GetLinkedPortCallHeaderDetails
        /// </summary>
        Task<List<PortcallHeaderDetailResponse>> GetLinkedPortCallHeaderDetails(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VoyageAPI/GetOffHireVoyageReportList
        /// </summary>
        Task<List<GetOffHireVoyageReportRespose>> GetOffHireVoyageReportList(GetOffHireVoyageReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VoyageAPI/GetVoyageDashboardExtraInfoDetails
        /// </summary>
        Task<List<VoyageDashboardDetailResponse>> GetVoyageDashboardExtraInfoDetails(object request, CancellationToken cancellationToken);
    }
}
