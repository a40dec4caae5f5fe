/*
 * Forwards procurement lookups to a remote web API under api/v1/ProcurementAPI, relative to the
 * base address read from appSettings["ProcurementServiceAPI"] when an instance is constructed.
 * Each method passes its input to the inherited PostAsJSon and returns that task without awaiting
 * it, so results, errors and cancellation all come from WebApiService. The class holds no fields
 * of its own.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the ProcurementAPI web API at the address in appSettings["ProcurementServiceAPI"].
    /// </summary>
    public class ProcurementServiceAPI : WebApiService, IProcurementServiceAPI
    {
        /// <summary>
        /// requiresToken is set to true, and the supplied token and logger go to the base class. If
        /// the app setting is missing, AppSettings yields null and that null is passed on unchanged
        /// as the address.
        /// </summary>
        public ProcurementServiceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["ProcurementServiceAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Both arguments are wrapped in one anonymous object whose property names,
        /// requestComponent and request, are taken from the parameter names. Renaming either
        /// parameter therefore renames the property that is posted.
        /// </summary>
        public Task<PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Purchasing.ComponentDetail>>> GetComponentsForOrderLookup(ComponentSearchRequest requestComponent, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Purchasing.ComponentDetail>>, object>("api/v1/ProcurementAPI/GetComponentsForOrderLookup", new { requestComponent, request }, cancellationToken);
        }

        public Task<List<ManagementVesselDetail>> GetManagementVesselLookup(ManagementVesselFilter vesselFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ManagementVesselDetail>, ManagementVesselFilter>("api/v1/ProcurementAPI/GetManagementVesselLookup", vesselFilter, cancellationToken);
        }

        public Task<List<ProjectLookupSearchResponse>> GetProjectLookupSearch(ProjectLookupSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ProjectLookupSearchResponse>, ProjectLookupSearchRequest>("api/v1/ProcurementAPI/GetProjectLookupSearch", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Mixes query and body. string.Format places QueryString.Value(searchText) in the {0} slot
        /// of the route, while the PagedRequest is posted as the body. For example, searchText
        /// "pump" fills {0} with whatever QueryString.Value returns for "pump".
        /// </summary>
        public Task<PagedResponse<List<AuxiliaryResponse>>> GetVesselAuxListPaged(PagedRequest request, string searchText, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AuxiliaryResponse>>, PagedRequest>(string.Format("api/v1/ProcurementAPI/GetVesselAuxListPaged?searchText={0}", QueryString.Value(searchText)), request, cancellationToken);
        }
    }
}
