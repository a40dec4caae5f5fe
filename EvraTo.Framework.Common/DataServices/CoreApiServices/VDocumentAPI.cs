/*
 * Groups three VDocumentAPI calls covering document metadata, label details and document search.
 * Two of them hand a request object to PostAsJSon; the third sends a label type id as a query
 * value through Get. All three forward the caller's cancellation token and use the token-requiring
 * base configured from the VDocumentAPI setting.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.Framework.Common.Model.Marine.Filters.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VDocumentAPI web API at the address in appSettings["VDocumentAPI"].
    /// </summary>
    public class VDocumentAPI : WebApiService, IVDocumentAPI
    {
        public VDocumentAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VDocumentAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// A VettingKeyValue is sent as the body, and the result is a list of metadata responses.
        /// </summary>
        public Task<List<VettingDocumentMetaDataResponse>> GetDocumentMetaData(VettingKeyValue metaDataRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VettingDocumentMetaDataResponse>, VettingKeyValue>("api/v1/VDocumentAPI/GetDocumentMetaData", metaDataRequest, cancellationToken);
        }

        /// <summary>
        /// The query key is labelTypeID with that exact capitalisation, and the single argument
        /// fills it.
        /// </summary>
        public Task<List<SearchLabelResponseDto>> GetLabelDetailsByParentId(string labelTypeID, CancellationToken cancellationToken)
        {
            return this.Get<List<SearchLabelResponseDto>>("api/v1/VDocumentAPI/GetLabelDetailsByParentId?labelTypeID={0}", cancellationToken, QueryString.Value(labelTypeID));
        }

        /// <summary>
        /// The search criteria travel in the OpenSearchAwsDocumentRequest body, not in the query
        /// string.
        /// </summary>
        public Task<List<OpenSearchAwsDocumentResponse>> OpenSearchDocument(OpenSearchAwsDocumentRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OpenSearchAwsDocumentResponse>, OpenSearchAwsDocumentRequest>("api/v1/VDocumentAPI/OpenSearchDocument", searchRequest, cancellationToken);
        }
    }
}
