using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the DocumentManagerAPI web API at the address in appSettings["DocumentManagerCoreAPI"].
    /// </summary>
    public class DocumentManagerCoreAPI : WebApiService, IDocumentManagerCoreAPI
    {
        public DocumentManagerCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["DocumentManagerCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetDocManFilesLinkedModulesCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/DocumentManagerAPI/GetDocManFilesLinkedModulesCount", request, cancellationToken);
        }

        public Task<object> GetEttIdsForDocumentSearch(object requestEttIds, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/DocumentManagerAPI/GetEttIdsForDocumentSearch?requestEttIds={0}", cancellationToken, QueryString.Value(requestEttIds));
        }

        public Task<object> GetLinkedDocumentManagerDetails(object linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/DocumentManagerAPI/GetLinkedDocumentManagerDetails", linkedModuleRequest, cancellationToken);
        }

        public Task<object> GetPublishedDocumentAndFolders(object fileRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/DocumentManagerAPI/GetPublishedDocumentAndFolders", fileRequest, cancellationToken);
        }

        public Task<object> GetSearchedDocumentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/DocumentManagerAPI/GetSearchedDocumentDetails", request, cancellationToken);
        }

        public Task<string> GetWebAddressByDatId(object datId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/DocumentManagerAPI/GetWebAddressByDatId?datId={0}", cancellationToken, QueryString.Value(datId));
        }
    }
}
