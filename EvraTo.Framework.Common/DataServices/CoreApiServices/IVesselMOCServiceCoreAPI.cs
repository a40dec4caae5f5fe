using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;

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
        Task<UpdateResponse<ManagementOfChangeDetail>> AddEditMOCDetail(ManagementOfChangeDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/ApproveMOC
        /// </summary>
        Task<UpdateResponse<MOCApprovalDetail>> ApproveMOC(MOCApprovalDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/GetLinkedDefectWorkOrdersForMOC
        /// </summary>
        Task<List<LinkedDefectWorkOrderDetail>> GetLinkedDefectWorkOrdersForMOC(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/GetLinkedOrdersForMOC
        /// </summary>
        Task<List<LinkedOrderRequisitionDetail>> GetLinkedOrdersForMOC(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/GetLinkedPermits
        /// </summary>
        Task<List<LinkedPermitDetails>> GetLinkedPermits(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/GetMOCAttributeLookup
        /// </summary>
        Task<List<MOCAttributeLookup>> GetMOCAttributeLookup(List<MOCAttributeLookupType> lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselMOCAPI/GetMOCTaskBreakDownDetail
        /// </summary>
        Task<MOCTaskBreakDownDetail> GetMOCTaskBreakDownDetail(string mtdId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselMOCAPI/GetMocTaskPermits
        /// </summary>
        Task<List<MOCTaskPermit>> GetMocTaskPermits(string mtdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/ImplementChangeRequest
        /// </summary>
        Task<UpdateResponse<MocImplementationDetail>> ImplementChangeRequest(MocImplementationDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/SaveMocDocument
        /// </summary>
        Task<UpdateResponse<List<MocDocumentDetail>>> SaveMocDocument(List<MocDocumentDetail> items, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselMOCAPI/UpdateRescheduleWorkOrderMocOnRwd
        /// </summary>
        Task<UpdateResponse<bool>> UpdateRescheduleWorkOrderMocOnRwd(EvraTo.Contracts.Custom.PlannedMaintenance.UpdateRescheduleWorkOrderMocOnRwdRequest request, CancellationToken cancellationToken);
    }
}
