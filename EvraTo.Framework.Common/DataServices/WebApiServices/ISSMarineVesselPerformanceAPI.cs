using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarineVesselPerformanceAPI web API.
    /// </summary>
    public interface ISSMarineVesselPerformanceAPI
    {
        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/CheckSysAreaParamValForPerf
        /// </summary>
        Task<object> CheckSysAreaParamValForPerf(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/CheckSysAreaParamValForTrial
        /// </summary>
        Task<object> CheckSysAreaParamValForTrial(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/DeleteVesPerformanceTrial
        /// </summary>
        Task<bool?> DeleteVesPerformanceTrial(object performanceTrialId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/DeleteVesselPerformance
        /// </summary>
        Task<object> DeleteVesselPerformance(object performanceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetGeneratorPerfTrial
        /// </summary>
        Task<object> GetGeneratorPerfTrial(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetGeneratorPerformance
        /// </summary>
        Task<List<MenuItem>> GetGeneratorPerformance(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetMainEngineMonthlyPerformanceList
        /// </summary>
        Task<object> GetMainEngineMonthlyPerformanceList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetMainEngineTrialForEdit
        /// </summary>
        Task<bool> GetMainEngineTrialForEdit(string trailId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetMainEngineTrialsList
        /// </summary>
        Task<object> GetMainEngineTrialsList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetMonthlyPerformanceISOCorrected
        /// </summary>
        Task<string> GetMonthlyPerformanceISOCorrected(object performanceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetOilBrandType
        /// </summary>
        Task<object> GetOilBrandType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetOilGradeByBrandId
        /// </summary>
        Task<List<Lookup>> GetOilGradeByBrandId(int brandId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetPerformanceDetailForEdit
        /// </summary>
        Task<string> GetPerformanceDetailForEdit(object performanceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetPerformanceTrialDate
        /// </summary>
        Task<object> GetPerformanceTrialDate(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetTrailISOCorrected
        /// </summary>
        Task<object> GetTrailISOCorrected(string vptId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetVesComponentBySysAreaId
        /// </summary>
        Task<object> GetVesComponentBySysAreaId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetVesPerfTrialForEdit
        /// </summary>
        Task<object> GetVesPerfTrialForEdit(string generatorTrialId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/GetVesselSystemAreaParamDetl
        /// </summary>
        Task<object> GetVesselSystemAreaParamDetl(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/SaveMainEngineTrial
        /// </summary>
        Task<object> SaveMainEngineTrial(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/SaveMonthlyPerformanceISOCorrected
        /// </summary>
        Task<UpdateResponse<bool>> SaveMonthlyPerformanceISOCorrected(object performanceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/SaveTrailISOCorrectedCorrected
        /// </summary>
        Task<bool> SaveTrailISOCorrectedCorrected(string vptId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/SaveVesselPerformance
        /// </summary>
        Task<object> SaveVesselPerformance(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/SaveVesselPerformanceTrial
        /// </summary>
        Task<object> SaveVesselPerformanceTrial(object entity, CancellationToken cancellationToken);
    }
}
