using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.ShipCoreSetup;
using EvraTo.Framework.Common.Model.Company;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;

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
        Task<List<CompanyDetailsResponse>> GetCompanyDetails(CompanyDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CompanyAPI/GetCompanyDetailsByAuxCodes
        /// </summary>
        Task<List<CompanyAuxCodeDetailsResponse>> GetCompanyDetailsByAuxCodes(List<string> vesManagementDetailsLocal, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CompanyAPI/GetCompanyDetailsByCoyId
        /// </summary>
        Task<List<CompanyAuxCodeDetailsResponse>> GetCompanyDetailsByCoyId(string vesselCoyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CompanyAPI/GetCompanyDetailsByCoyIdV2
        /// </summary>
        Task<List<CompanyAuxDetailsV2>> GetCompanyDetailsByCoyIdV2(CompanyDetailsByCoyIdRequestV2 companyDetailsByCoyIdRequestV2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CompanyAPI/GetCompanyServiceDetails
        /// </summary>
        Task<List<CompanyServiceDetailsResponse>> GetCompanyServiceDetails(List<string> companyDetailsResponses, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CompanyAPI/GetOcrSettingDetails
        /// </summary>
        Task<List<CompanySettingDetails>> GetOcrSettingDetails(CompanyOcrRequest companyOcrRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CompanyAPI/GetPurposeCodes
        /// </summary>
        Task<List<PurposeCodeResponse>> GetPurposeCodes(PurposeCodeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CompanyAPI/UpdateCompanyOcrSettings
        /// </summary>
        Task<bool> UpdateCompanyOcrSettings(List<CompanySettingDetails> items, CancellationToken cancellationToken);
    }
}
