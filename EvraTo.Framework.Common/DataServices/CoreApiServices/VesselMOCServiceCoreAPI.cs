/*
 * Exposes the vessel management-of-change endpoints as typed asynchronous calls. The constructor
 * reads the service address from the VesselMOCServiceCoreAPI app setting. It passes that address,
 * requiresToken set to true, the access token and the logger to the WebApiService base, and the
 * class keeps no fields of its own. Each method builds a relative route under api/v1/VesselMOCAPI
 * and returns the Task from one of two base helpers: Get for lookups keyed by one identifier, or
 * PostAsJSon for calls that send a model as the body. No method awaits or post-processes the
 * result, and the class imposes no call order.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselMOCAPI web API at the address in appSettings["VesselMOCServiceCoreAPI"].
    /// </summary>
    public class VesselMOCServiceCoreAPI : WebApiService, IVesselMOCServiceCoreAPI
    {
        /// <summary>
        /// The setting is read each time an instance is built. AppSettings yields null for a
        /// missing key, and that null reaches the base unchanged because nothing here checks it.
        /// Passing requiresToken as true together with the token configures this client for
        /// authenticated calls.
        /// </summary>
        public VesselMOCServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselMOCServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The flag goes through QueryString.Value into the value query parameter, and the entity
        /// becomes the body. This class gives the flag no meaning beyond forwarding it. The method
        /// is not async, so an exception thrown synchronously by PostAsJSon before it returns a
        /// Task reaches the caller directly rather than through the Task.
        /// </summary>
        public Task<UpdateResponse<ManagementOfChangeDetail>> AddEditMOCDetail(ManagementOfChangeDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ManagementOfChangeDetail>, ManagementOfChangeDetail>(string.Format("api/v1/VesselMOCAPI/AddEditMOCDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Follows the same shape as AddEditMOCDetail: the flag goes in the query, the approval
        /// model in the body, and the result comes back wrapped in UpdateResponse over the posted
        /// type.
        /// </summary>
        public Task<UpdateResponse<MOCApprovalDetail>> ApproveMOC(MOCApprovalDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<MOCApprovalDetail>, MOCApprovalDetail>(string.Format("api/v1/VesselMOCAPI/ApproveMOC?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// GetLinkedDefectWorkOrdersForMOC, GetLinkedOrdersForMOC and GetLinkedPermits all post the
        /// same LinkedModuleDetailRequest type. One populated request can therefore drive all three
        /// lookups, and only the route and the list element type differ.
        /// </summary>
        public Task<List<LinkedDefectWorkOrderDetail>> GetLinkedDefectWorkOrdersForMOC(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDefectWorkOrderDetail>, LinkedModuleDetailRequest>("api/v1/VesselMOCAPI/GetLinkedDefectWorkOrdersForMOC", request, cancellationToken);
        }

        public Task<List<LinkedOrderRequisitionDetail>> GetLinkedOrdersForMOC(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedOrderRequisitionDetail>, LinkedModuleDetailRequest>("api/v1/VesselMOCAPI/GetLinkedOrdersForMOC", request, cancellationToken);
        }

        public Task<List<LinkedPermitDetails>> GetLinkedPermits(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedPermitDetails>, LinkedModuleDetailRequest>("api/v1/VesselMOCAPI/GetLinkedPermits", request, cancellationToken);
        }

        /// <summary>
        /// The whole list of lookup codes is posted as the body, so any number of codes is fetched
        /// in one round trip. An empty list is still posted.
        /// </summary>
        public Task<List<MOCAttributeLookup>> GetMOCAttributeLookup(List<MOCAttributeLookupType> lookupCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MOCAttributeLookup>, List<MOCAttributeLookupType>>("api/v1/VesselMOCAPI/GetMOCAttributeLookup", lookupCodes, cancellationToken);
        }

        /// <summary>
        /// The route template and the formatted mtdId are handed to Get separately, and the {0}
        /// placeholder lines up with the single QueryString.Value argument. GetMocTaskPermits takes
        /// the same identifier, so both views of one task can be fetched with the same key.
        /// </summary>
        public Task<MOCTaskBreakDownDetail> GetMOCTaskBreakDownDetail(string mtdId, CancellationToken cancellationToken)
        {
            return this.Get<MOCTaskBreakDownDetail>("api/v1/VesselMOCAPI/GetMOCTaskBreakDownDetail?mtdId={0}", cancellationToken, QueryString.Value(mtdId));
        }

        public Task<List<MOCTaskPermit>> GetMocTaskPermits(string mtdId, CancellationToken cancellationToken)
        {
            return this.Get<List<MOCTaskPermit>>("api/v1/VesselMOCAPI/GetMocTaskPermits?mtdId={0}", cancellationToken, QueryString.Value(mtdId));
        }

        public Task<UpdateResponse<MocImplementationDetail>> ImplementChangeRequest(MocImplementationDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<MocImplementationDetail>, MocImplementationDetail>(string.Format("api/v1/VesselMOCAPI/ImplementChangeRequest?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<List<MocDocumentDetail>>> SaveMocDocument(List<MocDocumentDetail> items, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<MocDocumentDetail>>, List<MocDocumentDetail>>(string.Format("api/v1/VesselMOCAPI/SaveMocDocument?value={0}", QueryString.Value(value)), items, cancellationToken);
        }

        /// <summary>
        /// The request type is written with its full namespace because
        /// EvraTo.Contracts.Custom.PlannedMaintenance is not among this file's using directives.
        /// Unlike the other writes in this class, it takes no flag, and the outcome is a bare
        /// UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> UpdateRescheduleWorkOrderMocOnRwd(EvraTo.Contracts.Custom.PlannedMaintenance.UpdateRescheduleWorkOrderMocOnRwdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, EvraTo.Contracts.Custom.PlannedMaintenance.UpdateRescheduleWorkOrderMocOnRwdRequest>("api/v1/VesselMOCAPI/UpdateRescheduleWorkOrderMocOnRwd", request, cancellationToken);
        }
    }
}
