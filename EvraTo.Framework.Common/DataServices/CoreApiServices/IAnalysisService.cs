using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Analysis;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the AnalysisAPI web API.
    /// </summary>
    public interface IAnalysisService
    {
        /// <summary>
        /// GET api/v1/AnalysisAPI/GetFleetVisitationCargoVesselData
        /// </summary>
        Task<List<InsFleetVisitationSummaryForCargoVessel>> GetFleetVisitationCargoVesselData(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userId, string value);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetHazOccAnalysisIncClassInfo
        /// </summary>
        Task<List<HazOccIncClass>> GetHazOccAnalysisIncClassInfo(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string value);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetHazOccAnalysisInfo
        /// </summary>
        Task<List<HazOccRpts>> GetHazOccAnalysisInfo(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userid, string fltType);

        /// <summary>
        /// POST api/v1/AnalysisAPI/GetHazOccAnalysisPollutionInfo
        /// </summary>
        Task<List<HazOccIncPoll>> GetHazOccAnalysisPollutionInfo(List<HazOccIncClass> incClasses);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetInspPSCAnalysisBreakdowns
        /// </summary>
        Task<List<PSCAnalBreakdown>> GetInspPSCAnalysisBreakdowns(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userId, string fltType, string value);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetInspPSCAnalysisCauses
        /// </summary>
        Task<List<PSCCausations>> GetInspPSCAnalysisCauses(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userId, string fltType);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetInspPSCAnalysisInfo
        /// </summary>
        Task<List<PSCInspection>> GetInspPSCAnalysisInfo(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userId, string fltType);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetInspPSCRiskAnalysis
        /// </summary>
        Task<List<PSCRisk>> GetInspPSCRiskAnalysis(CancellationToken cancellationToken, string userId, string fltType);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetInspPSCRiskAnalysis, for one vessel
        /// </summary>
        Task<List<PSCRisk>> GetInspPSCRiskAnalysis(CancellationToken cancellationToken, string vesId, string userId, string fltType);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetInspSireAnalysisInfo
        /// </summary>
        Task<List<SireInspection>> GetInspSireAnalysisInfo(DateTime fromDate, DateTime toDate, string value, string value2);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetInspSummaryRiskAnalysis
        /// </summary>
        Task<List<InspRisk>> GetInspSummaryRiskAnalysis(CancellationToken cancellationToken, DateTime fromDate, DateTime toDate, string userId, string fleetType, string identifier, string vesselId);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetInvoiceComparatorByUserId
        /// </summary>
        Task<List<InvoiceComparatorDetail>> GetInvoiceComparatorByUserId(string userId, DateTime fromDate, DateTime toDate, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetPurchasingInvoicesByUserId
        /// </summary>
        Task<List<InvoiceComparatorDetail>> GetPurchasingInvoicesByUserId(string userId, DateTime fromDate, DateTime toDate, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AnalysisAPI/GetVettingRiskAnalysis
        /// </summary>
        Task<List<VettingRisk>> GetVettingRiskAnalysis(object vesId, CancellationToken cancellationToken);
    }
}
