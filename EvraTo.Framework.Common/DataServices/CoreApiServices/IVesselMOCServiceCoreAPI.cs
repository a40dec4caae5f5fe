using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselMOCAPI web API.
    /// </summary>
    public interface IVesselMOCServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/VesselMOCAPI/AddEditMOCDetail
        /// </summary>
        Task<object> AddEditMOCDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/ApproveMOC
        /// </summary>
        Task<object> ApproveMOC(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/GetLinkedDefectWorkOrdersForMOC
        /// </summary>
        Task<object> GetLinkedDefectWorkOrdersForMOC(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/GetLinkedOrdersForMOC
        /// </summary>
        Task<object> GetLinkedOrdersForMOC(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/GetLinkedPermits
        /// </summary>
        Task<object> GetLinkedPermits(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselMOCAPI/GetMOCAttributeLookup
        /// </summary>
        Task<object> GetMOCAttributeLookup(object lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselMOCAPI/GetMOCTaskBreakDownDetail
        /// </summary>
        Task<object> GetMOCTaskBreakDownDetail(string mtdId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselMOCAPI/GetMocTaskPermits
        /// </summary>
        Task<object> GetMocTaskPermits(string mtdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/ImplementChangeRequest
        /// </summary>
        Task<object> ImplementChangeRequest(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/SaveMocDocument
        /// </summary>
        Task<object> SaveMocDocument(object items, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/UpdateRescheduleWorkOrderMocOnRwd
        /// </summary>
        Task<object> UpdateRescheduleWorkOrderMocOnRwd(object request, CancellationToken cancellationToken);
    }
}
