/*
 * Sends office management-of-change data to the office MOC web API. Four POST methods save,
 * approve or implement entities, and two GET methods read a task breakdown and its permits by
 * mtdId. Each POST method formats its bool flag into the query string itself, using string.Format
 * around QueryString.Value, and sends the entity as the body. The GET methods instead hand a
 * placeholder route and its arguments to Get. Save results come back wrapped in an UpdateResponse
 * of the type that was sent.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.OfficeMoc;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the OfficeMOCAPI web API at the address in appSettings["OfficeMOCServiceCoreAPI"].
    /// </summary>
    public class OfficeMOCServiceCoreAPI : WebApiService, IOfficeMOCServiceCoreAPI
    {
        /// <summary>
        /// Base address comes from appSettings["OfficeMOCServiceCoreAPI"], and requiresToken: true
        /// is passed with the given token and logger.
        /// </summary>
        public OfficeMOCServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["OfficeMOCServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<OfficeManagementOfChangeDetail>> AddEditOfficeMOCDetail(OfficeManagementOfChangeDetail entity, bool value, CancellationToken cancellationToken)
        {
            // The flag is formatted into the route before the call, so PostAsJSon receives a
            // finished URL with no placeholders left.
            return this.PostAsJSon<UpdateResponse<OfficeManagementOfChangeDetail>, OfficeManagementOfChangeDetail>(string.Format("api/v1/OfficeMOCAPI/AddEditOfficeMOCDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<OfficeMOCApprovalDetail>> ApproveOfficeMOC(OfficeMOCApprovalDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeMOCApprovalDetail>, OfficeMOCApprovalDetail>(string.Format("api/v1/OfficeMOCAPI/ApproveOfficeMOC?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<OfficeMOCTaskBreakDownDetail> GetOfficeMOCTaskBreakDownDetail(string mtdId, CancellationToken cancellationToken)
        {
            // Uses the same mtdId query key as GetOfficeMocTaskPermits, but the two are
            // independent requests and neither calls the other.
            return this.Get<OfficeMOCTaskBreakDownDetail>("api/v1/OfficeMOCAPI/GetOfficeMOCTaskBreakDownDetail?mtdId={0}", cancellationToken, QueryString.Value(mtdId));
        }

        public Task<List<OfficeMOCTaskPermit>> GetOfficeMocTaskPermits(string mtdId, CancellationToken cancellationToken)
        {
            return this.Get<List<OfficeMOCTaskPermit>>("api/v1/OfficeMOCAPI/GetOfficeMocTaskPermits?mtdId={0}", cancellationToken, QueryString.Value(mtdId));
        }

        public Task<UpdateResponse<OfficeMocImplementationDetail>> OfficeImplementChangeRequest(OfficeMocImplementationDetail entity, bool value, CancellationToken cancellationToken)
        {
            // Same pattern as AddEditOfficeMOCDetail: the flag goes in the query string and the
            // implementation detail goes in the body.
            return this.PostAsJSon<UpdateResponse<OfficeMocImplementationDetail>, OfficeMocImplementationDetail>(string.Format("api/v1/OfficeMOCAPI/OfficeImplementChangeRequest?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<List<OfficeMocDocumentDetail>>> SaveOfficeMocDocument(List<OfficeMocDocumentDetail> value, bool value2, CancellationToken cancellationToken)
        {
            // Here the query key is value2, matching the parameter name, and the whole document
            // list is the body of a single request.
            return this.PostAsJSon<UpdateResponse<List<OfficeMocDocumentDetail>>, List<OfficeMocDocumentDetail>>(string.Format("api/v1/OfficeMOCAPI/SaveOfficeMocDocument?value2={0}", QueryString.Value(value2)), value, cancellationToken);
        }
    }
}
