using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Analysis;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Gives inspection analysis figures.
    /// </summary>
    public interface IAnalysisInfoService
    {
        /// <summary>
        /// Gets the port state control inspections of a period.
        /// </summary>
        Task<List<PSCInspection>> GetInspPSCAnalysisInfo(DateTime fromDate, DateTime toDate, CancellationToken token, string userId, string fltType);

        /// <summary>
        /// Gets a breakdown (by the given code) of the port state control findings of a period.
        /// </summary>
        Task<List<PSCAnalBreakdown>> GetInspPSCAnalysisBreakdowns(DateTime fromDate, DateTime toDate, CancellationToken token, string userId, string fltType, string value);

        /// <summary>
        /// Gets the causes of the port state control findings of a period.
        /// </summary>
        Task<List<PSCCausations>> GetInspPSCAnalysisCauses(DateTime fromDate, DateTime toDate, CancellationToken token, string userId, string fltType);
    }
}
