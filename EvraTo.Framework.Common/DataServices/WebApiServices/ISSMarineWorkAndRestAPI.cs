using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<object> GetDrillHoursBetweenDateRange(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkAndRestAPI/GetDrillsBetweenDates
        /// </summary>
        Task<object> GetDrillsBetweenDates(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkAndRestAPI/GetIllnessReports
        /// </summary>
        Task<object> GetIllnessReports(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkAndRestAPI/SaveImportDrill
        /// </summary>
        Task<UpdateResponse<bool>> SaveImportDrill(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineWorkAndRestAPI/SaveMedicalLeave
        /// </summary>
        Task<object> SaveMedicalLeave(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineWorkAndRestAPI/SaveRemovedDrillHoursWithReason
        /// </summary>
        Task<UpdateResponse<bool>> SaveRemovedDrillHoursWithReason(object requests, CancellationToken cancellationToken);
    }
}
