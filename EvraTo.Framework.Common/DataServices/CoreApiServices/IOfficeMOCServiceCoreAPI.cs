using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.OfficeMoc;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the OfficeMOCAPI web API.
    /// </summary>
    public interface IOfficeMOCServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/OfficeMOCAPI/AddEditOfficeMOCDetail
        /// </summary>
        Task<UpdateResponse<OfficeManagementOfChangeDetail>> AddEditOfficeMOCDetail(OfficeManagementOfChangeDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/OfficeMOCAPI/ApproveOfficeMOC
        /// </summary>
        Task<UpdateResponse<OfficeMOCApprovalDetail>> ApproveOfficeMOC(OfficeMOCApprovalDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/OfficeMOCAPI/GetOfficeMOCTaskBreakDownDetail
        /// </summary>
        Task<OfficeMOCTaskBreakDownDetail> GetOfficeMOCTaskBreakDownDetail(string mtdId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/OfficeMOCAPI/GetOfficeMocTaskPermits
        /// </summary>
        Task<List<OfficeMOCTaskPermit>> GetOfficeMocTaskPermits(string mtdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/OfficeMOCAPI/OfficeImplementChangeRequest
        /// </summary>
        Task<UpdateResponse<OfficeMocImplementationDetail>> OfficeImplementChangeRequest(OfficeMocImplementationDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/OfficeMOCAPI/SaveOfficeMocDocument
        /// </summary>
        Task<UpdateResponse<List<OfficeMocDocumentDetail>>> SaveOfficeMocDocument(List<OfficeMocDocumentDetail> value, bool value2, CancellationToken cancellationToken);
    }
}
