/*
 * A typed client for the analysis reports. Each method fills a relative route under
 * api/v1/AnalysisAPI and hands it to the inherited Get or PostAsJSon. Those calls run against the
 * base address and access token given to the constructor. Query values go through
 * QueryString.Value in the same order as the {0}, {1}… placeholders of their template, so a new
 * parameter needs both a placeholder and an argument at the matching position. The class keeps no
 * state of its own. Each call stands alone and returns the base's task without awaiting it, and
 * most calls pass the caller's cancellation token straight through.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Analysis;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the AnalysisAPI web API at the address in appSettings["AnalysisService"].
    /// </summary>
    public class AnalysisService : WebApiService, IAnalysisService
    {
        /// <summary>
        /// The base address is read from the AnalysisService app setting when the object is built.
        /// A missing key makes AppSettings return null, and that null reaches the base unchanged.
        /// Because requiresToken is true, the supplied token is handed to the base along with the
        /// logger.
        /// </summary>
        public AnalysisService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["AnalysisService"], requiresToken: true, token, logger)
        {
        }

        public Task<List<InsFleetVisitationSummaryForCargoVessel>> GetFleetVisitationCargoVesselData(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userId, string value)
        {
            // Placeholders are matched by position: fromDate fills {0}, toDate {1}, userId {2} and
            // value {3}. Reordering the arguments would put values under the wrong query keys.
            return this.Get<List<InsFleetVisitationSummaryForCargoVessel>>("api/v1/AnalysisAPI/GetFleetVisitationCargoVesselData?fromDate={0}&toDate={1}&userId={2}&value={3}", cancellationToken, QueryString.Value(fromDate), QueryString.Value(toDate), QueryString.Value(userId), QueryString.Value(value));
        }

        /// <summary>
        /// This uses the same date window as the other report queries but sends no user id; only
        /// value is added after the two dates.
        /// </summary>
        public Task<List<HazOccIncClass>> GetHazOccAnalysisIncClassInfo(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string value)
        {
            return this.Get<List<HazOccIncClass>>("api/v1/AnalysisAPI/GetHazOccAnalysisIncClassInfo?fromDate={0}&toDate={1}&value={2}", cancellationToken, QueryString.Value(fromDate), QueryString.Value(toDate), QueryString.Value(value));
        }

        public Task<List<HazOccRpts>> GetHazOccAnalysisInfo(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userid, string fltType)
        {
            // The keys here are spelled userid and fltType, and they are sent exactly as written.
            // Changing their case or spelling changes the request that the server receives.
            return this.Get<List<HazOccRpts>>("api/v1/AnalysisAPI/GetHazOccAnalysisInfo?fromDate={0}&toDate={1}&userid={2}&fltType={3}", cancellationToken, QueryString.Value(fromDate), QueryString.Value(toDate), QueryString.Value(userid), QueryString.Value(fltType));
        }

        /// <summary>
        /// The incidence classes travel as a JSON body rather than a query string. The body has the
        /// same HazOccIncClass list type that GetHazOccAnalysisIncClassInfo returns, so that result
        /// can be posted back directly.
        /// </summary>
        public Task<List<HazOccIncPoll>> GetHazOccAnalysisPollutionInfo(List<HazOccIncClass> incClasses)
        {
            // The method takes no token, so CancellationToken.None is passed and the caller has no
            // way to cancel this request.
            return this.PostAsJSon<List<HazOccIncPoll>, List<HazOccIncClass>>("api/v1/AnalysisAPI/GetHazOccAnalysisPollutionInfo", incClasses, CancellationToken.None);
        }

        public Task<List<PSCAnalBreakdown>> GetInspPSCAnalysisBreakdowns(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userId, string fltType, string value)
        {
            // Five placeholders are used here: fltType is {3} and value is {4}, each following the
            // same positional rule.
            return this.Get<List<PSCAnalBreakdown>>("api/v1/AnalysisAPI/GetInspPSCAnalysisBreakdowns?fromDate={0}&toDate={1}&userId={2}&fltType={3}&value={4}", cancellationToken, QueryString.Value(fromDate), QueryString.Value(toDate), QueryString.Value(userId), QueryString.Value(fltType), QueryString.Value(value));
        }

        public Task<List<PSCCausations>> GetInspPSCAnalysisCauses(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userId, string fltType)
        {
            return this.Get<List<PSCCausations>>("api/v1/AnalysisAPI/GetInspPSCAnalysisCauses?fromDate={0}&toDate={1}&userId={2}&fltType={3}", cancellationToken, QueryString.Value(fromDate), QueryString.Value(toDate), QueryString.Value(userId), QueryString.Value(fltType));
        }

        public Task<List<PSCInspection>> GetInspPSCAnalysisInfo(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userId, string fltType)
        {
            return this.Get<List<PSCInspection>>("api/v1/AnalysisAPI/GetInspPSCAnalysisInfo?fromDate={0}&toDate={1}&userId={2}&fltType={3}", cancellationToken, QueryString.Value(fromDate), QueryString.Value(toDate), QueryString.Value(userId), QueryString.Value(fltType));
        }

        public Task<List<PSCRisk>> GetInspPSCRiskAnalysis(CancellationToken cancellationToken, string userId, string fltType)
        {
            // Three string arguments after the token select the four-parameter overload below, not
            // this one again. The request therefore still carries a vesId key, with whatever
            // QueryString.Value produces for null.
            return this.GetInspPSCRiskAnalysis(cancellationToken, null, userId, fltType);
        }

        public Task<List<PSCRisk>> GetInspPSCRiskAnalysis(CancellationToken cancellationToken, string vesId, string userId, string fltType)
        {
            return this.Get<List<PSCRisk>>("api/v1/AnalysisAPI/GetInspPSCRiskAnalysis?vesId={0}&userId={1}&fltType={2}", cancellationToken, QueryString.Value(vesId), QueryString.Value(userId), QueryString.Value(fltType));
        }

        /// <summary>
        /// There is no cancellation token parameter, so the Get overload without one is used. value
        /// and value2 fill {2} and {3}.
        /// </summary>
        public Task<List<SireInspection>> GetInspSireAnalysisInfo(DateTime fromDate, DateTime toDate, string value, string value2)
        {
            return this.Get<List<SireInspection>>("api/v1/AnalysisAPI/GetInspSireAnalysisInfo?fromDate={0}&toDate={1}&value={2}&value2={3}", QueryString.Value(fromDate), QueryString.Value(toDate), QueryString.Value(value), QueryString.Value(value2));
        }

        public Task<List<InspRisk>> GetInspSummaryRiskAnalysis(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userId, string fleetType, string identifier, string vesselId)
        {
            // Six placeholders are used: identifier is {4} and vesselId is {5}. This route spells
            // the key fleetType in full, where the PSC routes use fltType.
            return this.Get<List<InspRisk>>("api/v1/AnalysisAPI/GetInspSummaryRiskAnalysis?fromDate={0}&toDate={1}&userId={2}&fleetType={3}&identifier={4}&vesselId={5}", cancellationToken, QueryString.Value(fromDate), QueryString.Value(toDate), QueryString.Value(userId), QueryString.Value(fleetType), QueryString.Value(identifier), QueryString.Value(vesselId));
        }

        /// <summary>
        /// The token comes last in the parameter list while userId leads the query. Placement is
        /// decided by the template's placeholders, not by the order of the parameters.
        /// </summary>
        public Task<List<InvoiceComparatorDetail>> GetInvoiceComparatorByUserId(string userId, DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceComparatorDetail>>("api/v1/AnalysisAPI/GetInvoiceComparatorByUserId?userId={0}&fromDate={1}&toDate={2}", cancellationToken, QueryString.Value(userId), QueryString.Value(fromDate), QueryString.Value(toDate));
        }

        /// <summary>
        /// This takes the same inputs and returns the same result type as
        /// GetInvoiceComparatorByUserId; only the route differs.
        /// </summary>
        public Task<List<InvoiceComparatorDetail>> GetPurchasingInvoicesByUserId(string userId, DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
        {
            return this.Get<List<InvoiceComparatorDetail>>("api/v1/AnalysisAPI/GetPurchasingInvoicesByUserId?userId={0}&fromDate={1}&toDate={2}", cancellationToken, QueryString.Value(userId), QueryString.Value(fromDate), QueryString.Value(toDate));
        }

        /// <summary>
        /// vesId is typed object, so any value compiles, including null or a number. It is
        /// formatted into {0} by QueryString.Value.
        /// </summary>
        public Task<List<VettingRisk>> GetVettingRiskAnalysis(object vesId, CancellationToken cancellationToken)
        {
            return this.Get<List<VettingRisk>>("api/v1/AnalysisAPI/GetVettingRiskAnalysis?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }
    }
}
