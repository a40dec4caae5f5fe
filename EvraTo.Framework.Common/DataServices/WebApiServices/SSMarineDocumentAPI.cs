using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineDocumentAPI web API at the address in appSettings["SSMarineDocumentAPI"].
    /// </summary>
    public class SSMarineDocumentAPI : WebApiService, ISSMarineDocumentAPI
    {
        public SSMarineDocumentAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineDocumentAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetDocumentByDatId(string documentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineDocumentAPI/GetDocumentByDatId?documentId={0}", cancellationToken, QueryString.Value(documentId));
        }

        public Task<object> GetDocumentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineDocumentAPI/GetDocumentDetails", request, cancellationToken);
        }

        public Task<int?> GetMaxAttachmentSizeByVesselProfile(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int?, object>("api/v1/SSMarineDocumentAPI/GetMaxAttachmentSizeByVesselProfile", request, cancellationToken);
        }

        public Task<object> GetOnboardDocumentsDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineDocumentAPI/GetOnboardDocumentsDetails", request, cancellationToken);
        }

        public Task<object> GetSubModuleCategory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineDocumentAPI/GetSubModuleCategory", request, cancellationToken);
        }

        public Task<object> SaveDocumentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineDocumentAPI/SaveDocumentDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateCloudTransferToOfficeStatus(List<string> requestEttId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<string>>("api/v1/SSMarineDocumentAPI/UpdateCloudTransferToOfficeStatus", requestEttId, cancellationToken);
        }
    }
}
