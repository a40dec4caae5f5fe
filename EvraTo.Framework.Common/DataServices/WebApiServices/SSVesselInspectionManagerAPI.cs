/*
 * Sends inspection-manager requests to a web service and returns the typed replies. All five
 * methods post their request as the JSON body to a fixed relative path, so none of them builds a
 * query string. The constructor fixes the base address from configuration and hands the supplied
 * access token to the base class for use on the calls. Because of that, the methods share no state
 * beyond what WebApiService holds.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSVesselInspectionManagerAPI web API at the address in appSettings["SSVesselInspectionManagerAPI"].
    /// </summary>
    public class SSVesselInspectionManagerAPI : WebApiService, ISSVesselInspectionManagerAPI
    {
        /// <summary>
        /// The key name must match the appSettings entry exactly. A missing entry reaches the base
        /// constructor as null.
        /// </summary>
        public SSVesselInspectionManagerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSVesselInspectionManagerAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The request is typed object, so the service receives whatever shape the caller builds.
        /// The compiler checks nothing about the body's members here.
        /// </summary>
        public Task<List<InspFindingAttachmentResponse>> GetInspFindingAttachments(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspFindingAttachmentResponse>, object>("api/v1/SSVesselInspectionManagerAPI/GetInspFindingAttachments", request, cancellationToken);
        }

        public Task<List<InspectionRatingDetail>> GetInspectionRatingHierarchy(InspectionReportRatingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionRatingDetail>, InspectionReportRatingRequest>("api/v1/SSVesselInspectionManagerAPI/GetInspectionRatingHierarchy", request, cancellationToken);
        }

        /// <summary>
        /// This call and GetInspectionRatingHierarchy take the same request type and return the
        /// same detail type. Only the path differs, so swapping the two paths would quietly return
        /// the other hierarchy with no type error.
        /// </summary>
        public Task<List<InspectionRatingDetail>> GetInspectionSectionAttachmentHierarchy(InspectionReportRatingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionRatingDetail>, InspectionReportRatingRequest>("api/v1/SSVesselInspectionManagerAPI/GetInspectionSectionAttachmentHierarchy", request, cancellationToken);
        }

        public Task<PagedResponse<List<InspectionFindingResponse>>> GetOutstandingFindings(object searchRequest, CancellationToken cancellationToken)
        {
            // Like GetInspFindingAttachments, the search body is an untyped object. The reply
            // comes back wrapped in a PagedResponse rather than as a bare list.
            return this.PostAsJSon<PagedResponse<List<InspectionFindingResponse>>, object>("api/v1/SSVesselInspectionManagerAPI/GetOutstandingFindings", searchRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> IncludeAllPhotographsInReport(IncludeSectionPhotographRequest request, CancellationToken cancellationToken)
        {
            // The reply is UpdateResponse<bool>, so callers read the outcome from the wrapper
            // instead of a plain bool.
            return this.PostAsJSon<UpdateResponse<bool>, IncludeSectionPhotographRequest>("api/v1/SSVesselInspectionManagerAPI/IncludeAllPhotographsInReport", request, cancellationToken);
        }
    }
}
