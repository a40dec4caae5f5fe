using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;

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
        Task<EngineParameterValidityCheck> CheckSysAreaParamValForPerf(ComponentParameterValueRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/CheckSysAreaParamValForTrial
        /// </summary>
        Task<EngineParameterValidityCheck> CheckSysAreaParamValForTrial(ComponentParameterValueRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/DeleteVesPerformanceTrial
        /// </summary>
        Task<UpdateResponse<bool>> DeleteVesPerformanceTrial(object performanceTrialId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/DeleteVesselPerformance
        /// </summary>
        Task<object> DeleteVesselPerformance(string performanceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetGeneratorPerfTrial
        /// </summary>
        Task<List<MainGeneratorPerformanceTrialResponse>> GetGeneratorPerfTrial(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetGeneratorPerformance
        /// </summary>
        Task<List<MainGeneratorPerformanceResponse>> GetGeneratorPerformance(object id, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetMainEngineMonthlyPerformanceList
        /// </summary>
        Task<List<MainEngineMonthlyPerformancePreview>> GetMainEngineMonthlyPerformanceList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetMainEngineTrialForEdit
        /// </summary>
        Task<VesselPerformanceTrial> GetMainEngineTrialForEdit(string trailId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetMainEngineTrialsList
        /// </summary>
        Task<List<MainEngineTrialPreview>> GetMainEngineTrialsList(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetMonthlyPerformanceISOCorrected
        /// </summary>
        Task<MonthlyPerformanceISOCorrectedResponse> GetMonthlyPerformanceISOCorrected(object performanceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetOilBrandType
        /// </summary>
        Task<List<OilBrandResponse>> GetOilBrandType(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetOilGradeByBrandId
        /// </summary>
        Task<List<Lookup>> GetOilGradeByBrandId(int brandId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetPerformanceDetailForEdit
        /// </summary>
        Task<VesselPerformance> GetPerformanceDetailForEdit(object performanceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetPerformanceTrialDate
        /// </summary>
        Task<List<EvraTo.DataServices.Shared.Contracts.Vessel.VesselPerformanceTrialDate>> GetPerformanceTrialDate(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetTrailISOCorrected
        /// </summary>
        Task<TrailISOCorrectedResponse> GetTrailISOCorrected(string vptId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/GetVesComponentBySysAreaId
        /// </summary>
        Task<List<VesselEngineDetailResponse>> GetVesComponentBySysAreaId(ComponentParameterValueRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/GetVesPerfTrialForEdit
        /// </summary>
        Task<VesselPerformanceTrial> GetVesPerfTrialForEdit(string generatorTrialId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/GetVesselSystemAreaParamDetl
        /// </summary>
        Task<List<VesselEngineDetailResponse>> GetVesselSystemAreaParamDetl(ComponentParameterValueRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/SaveMainEngineTrial
        /// </summary>
        Task<UpdateResponse<VesselPerformanceTrial>> SaveMainEngineTrial(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/SaveMonthlyPerformanceISOCorrected
        /// </summary>
        Task<UpdateResponse<bool>> SaveMonthlyPerformanceISOCorrected(object performanceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineVesselPerformanceAPI/SaveTrailISOCorrectedCorrected
        /// </summary>
        Task<UpdateResponse<bool>> SaveTrailISOCorrectedCorrected(string vptId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/SaveVesselPerformance
        /// </summary>
        Task<UpdateResponse<VesselPerformance>> SaveVesselPerformance(VesselPerformance entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineVesselPerformanceAPI/SaveVesselPerformanceTrial
        /// </summary>
        Task<UpdateResponse<VesselPerformanceTrial>> SaveVesselPerformanceTrial(VesselPerformanceTrial entity, CancellationToken cancellationToken);
    }
}
