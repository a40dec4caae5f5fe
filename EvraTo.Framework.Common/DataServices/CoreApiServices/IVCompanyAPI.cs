using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetCompanyTemplateDetailsByCmpId(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VCompanyAPI/SaveCompanyDetailTemplate
        /// </summary>
        Task<object> SaveCompanyDetailTemplate(object request, CancellationToken cancellationToken);
    }
}
