using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the ProcurementAPI web API.
    /// </summary>
    public interface IProcurementServiceAPI
    {
        /// <summary>
        /// POST api/v1/ProcurementAPI/GetComponentsForOrderLookup
        /// </summary>
        Task<PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Purchasing.ComponentDetail>>> GetComponentsForOrderLookup(ComponentSearchRequest requestComponent, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ProcurementAPI/GetManagementVesselLookup
        /// </summary>
        Task<List<ManagementVesselDetail>> GetManagementVesselLookup(ManagementVesselFilter vesselFilter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ProcurementAPI/GetProjectLookupSearch
        /// </summary>
        Task<List<ProjectLookupSearchResponse>> GetProjectLookupSearch(ProjectLookupSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ProcurementAPI/GetVesselAuxListPaged
        /// </summary>
        Task<PagedResponse<List<AuxiliaryResponse>>> GetVesselAuxListPaged(PagedRequest request, string searchText, CancellationToken cancellationToken);
    }
}
