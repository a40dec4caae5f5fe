using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.WorkAndRestHours;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarineWorkAndRestAPI web API.
    /// </summary>
    public interface ISSMarineWorkAndRestAPI
    {
        /// <summary>
        /// POST api/v1/SSMarineWorkAndRestAPI/GetDrillHoursBetweenDateRange
        /// </summary>
        Task<List<RemoveDrillHoursResponse>> GetDrillHoursBetweenDateRange(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkAndRestAPI/GetDrillsBetweenDates
        /// </summary>
        Task<List<WorkAndRestDrillResponse>> GetDrillsBetweenDates(WorkAndRestDrillsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkAndRestAPI/GetIllnessReports
        /// </summary>
        Task<List<MedicalLeaveResponse>> GetIllnessReports(MedicalLeaveRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkAndRestAPI/SaveImportDrill
        /// </summary>
        Task<UpdateResponse<bool>> SaveImportDrill(SaveImportDrillRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkAndRestAPI/SaveMedicalLeave
        /// </summary>
        Task<UpdateResponse<bool>> SaveMedicalLeave(SaveMedicalLeaveRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkAndRestAPI/SaveRemovedDrillHoursWithReason
        /// </summary>
        Task<UpdateResponse<bool>> SaveRemovedDrillHoursWithReason(object requests, CancellationToken cancellationToken);
    }
}
