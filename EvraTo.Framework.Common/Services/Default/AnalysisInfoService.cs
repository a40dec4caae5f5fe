using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model.Analysis;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Gives inspection analysis figures from the analysis client of the data service.
    /// </summary>
    public class AnalysisInfoService : IAnalysisInfoService
    {
        private readonly IDataService _dataService;

        /// <summary>
        /// Creates the service over the data service.
        /// </summary>
        public AnalysisInfoService(IDataService dataService)
        {
            _dataService = dataService;
        }

        /// <inheritdoc />
        public Task<List<PSCInspection>> GetInspPSCAnalysisInfo(DateTime fromDate, DateTime toDate, CancellationToken token, string userId, string fltType)
        {
            return _dataService.AnalysisService.GetInspPSCAnalysisInfo(token, fromDate, toDate, userId, fltType);
        }

        /// <inheritdoc />
        public Task<List<PSCAnalBreakdown>> GetInspPSCAnalysisBreakdowns(DateTime fromDate, DateTime toDate, CancellationToken token, string userId, string fltType, string value)
        {
            return _dataService.AnalysisService.GetInspPSCAnalysisBreakdowns(token, fromDate, toDate, userId, fltType, value);
        }

        /// <inheritdoc />
        public Task<List<PSCCausations>> GetInspPSCAnalysisCauses(DateTime fromDate, DateTime toDate, CancellationToken token, string userId, string fltType)
        {
            return _dataService.AnalysisService.GetInspPSCAnalysisCauses(token, fromDate, toDate, userId, fltType);
        }
    }
}
