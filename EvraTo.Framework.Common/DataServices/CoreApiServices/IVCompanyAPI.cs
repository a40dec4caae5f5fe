using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Company.NodeJs;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VCompanyAPI web API.
    /// </summary>
    public interface IVCompanyAPI
    {
        /// <summary>
        /// GET api/v1/VCompanyAPI/GetCompanyTemplateDetailsByCmpId
        /// </summary>
        Task<CompanyDetailTemplateResponse> GetCompanyTemplateDetailsByCmpId(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VCompanyAPI/SaveCompanyDetailTemplate
        /// </summary>
        Task<CompanyDetailTemplateSavedResponse> SaveCompanyDetailTemplate(CompanyDetailTemplateRequest request, CancellationToken cancellationToken);
    }
}
