using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CompanyAPI web API.
    /// </summary>
    public interface ICompanyAPI
    {
        /// <summary>
        /// POST api/v1/CompanyAPI/GetCompanyDetails
        /// </summary>
        Task<object> GetCompanyDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CompanyAPI/GetCompanyDetailsByAuxCodes
        /// </summary>
        Task<object> GetCompanyDetailsByAuxCodes(object vesManagementDetailsLocal, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CompanyAPI/GetCompanyDetailsByCoyId
        /// </summary>
        Task<object> GetCompanyDetailsByCoyId(object vesselCoyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CompanyAPI/GetCompanyDetailsByCoyIdV2
        /// </summary>
        Task<object> GetCompanyDetailsByCoyIdV2(object companyDetailsByCoyIdRequestV2, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CompanyAPI/GetCompanyServiceDetails
        /// </summary>
        Task<object> GetCompanyServiceDetails(object companyDetailsResponses, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CompanyAPI/GetOcrSettingDetails
        /// </summary>
        Task<bool> GetOcrSettingDetails(object companyOcrRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CompanyAPI/GetPurposeCodes
        /// </summary>
        Task<object> GetPurposeCodes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CompanyAPI/UpdateCompanyOcrSettings
        /// </summary>
        Task<bool> UpdateCompanyOcrSettings(object items, CancellationToken cancellationToken);
    }
}
