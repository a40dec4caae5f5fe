/*
 * A client for company lookups and OCR settings. Each method builds a route under
 * api/v1/CompanyAPI and calls the inherited Get or PostAsJSon against the address from the
 * CompanyAPI app setting, with a token required. Most calls post a request object or a list of
 * strings as the body. Only GetCompanyDetailsByCoyId puts its single id in the query string. No
 * state is kept between calls, and each task is returned without awaiting.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.ShipCoreSetup;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Company;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CompanyAPI web API at the address in appSettings["CompanyAPI"].
    /// </summary>
    public class CompanyAPI : WebApiService, ICompanyAPI
    {
        /// <summary>
        /// A missing CompanyAPI key yields null from AppSettings, and that null is passed to the
        /// base unchanged.
        /// </summary>
        public CompanyAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CompanyAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<CompanyDetailsResponse>> GetCompanyDetails(CompanyDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CompanyDetailsResponse>, CompanyDetailsRequest>("api/v1/CompanyAPI/GetCompanyDetails", request, cancellationToken);
        }

        public Task<List<CompanyAuxCodeDetailsResponse>> GetCompanyDetailsByAuxCodes(List<string> vesManagementDetailsLocal, CancellationToken cancellationToken)
        {
            // The list itself is the body, with no wrapper object around it.
            return this.PostAsJSon<List<CompanyAuxCodeDetailsResponse>, List<string>>("api/v1/CompanyAPI/GetCompanyDetailsByAuxCodes", vesManagementDetailsLocal, cancellationToken);
        }

        /// <summary>
        /// This returns the same CompanyAuxCodeDetailsResponse list as GetCompanyDetailsByAuxCodes,
        /// but looks up by one id sent as vesselCoyId in {0}.
        /// </summary>
        public Task<List<CompanyAuxCodeDetailsResponse>> GetCompanyDetailsByCoyId(string vesselCoyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CompanyAuxCodeDetailsResponse>>("api/v1/CompanyAPI/GetCompanyDetailsByCoyId?vesselCoyId={0}", cancellationToken, QueryString.Value(vesselCoyId));
        }

        public Task<List<CompanyAuxDetailsV2>> GetCompanyDetailsByCoyIdV2(CompanyDetailsByCoyIdRequestV2 companyDetailsByCoyIdRequestV2, CancellationToken cancellationToken)
        {
            // This variant takes a request object in the body and returns CompanyAuxDetailsV2
            // items instead of CompanyAuxCodeDetailsResponse.
            return this.PostAsJSon<List<CompanyAuxDetailsV2>, CompanyDetailsByCoyIdRequestV2>("api/v1/CompanyAPI/GetCompanyDetailsByCoyIdV2", companyDetailsByCoyIdRequestV2, cancellationToken);
        }

        /// <summary>
        /// The parameter is a plain list of strings and is posted as the whole body.
        /// </summary>
        public Task<List<CompanyServiceDetailsResponse>> GetCompanyServiceDetails(List<string> companyDetailsResponses, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CompanyServiceDetailsResponse>, List<string>>("api/v1/CompanyAPI/GetCompanyServiceDetails", companyDetailsResponses, cancellationToken);
        }

        /// <summary>
        /// This returns CompanySettingDetails items, the same type that UpdateCompanyOcrSettings
        /// accepts. Edited items can therefore be posted back without conversion.
        /// </summary>
        public Task<List<CompanySettingDetails>> GetOcrSettingDetails(CompanyOcrRequest companyOcrRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CompanySettingDetails>, CompanyOcrRequest>("api/v1/CompanyAPI/GetOcrSettingDetails", companyOcrRequest, cancellationToken);
        }

        public Task<List<PurposeCodeResponse>> GetPurposeCodes(PurposeCodeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PurposeCodeResponse>, PurposeCodeRequest>("api/v1/CompanyAPI/GetPurposeCodes", request, cancellationToken);
        }

        /// <summary>
        /// The bool is whatever the server's response deserializes to; nothing in this method
        /// checks it.
        /// </summary>
        public Task<bool> UpdateCompanyOcrSettings(List<CompanySettingDetails> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<CompanySettingDetails>>("api/v1/CompanyAPI/UpdateCompanyOcrSettings", items, cancellationToken);
        }
    }
}
