/*
 * Client for the SSMarineVesselPerformanceAPI web service, covering monthly engine and generator
 * performance records, performance trials, ISO-corrected figures, component parameter checks, and
 * oil brand and grade lookups. Id-keyed reads, both deletes and the two ISO-corrected saves go
 * through Get with their id in the query string, so those calls carry no body. Full performance
 * and trial entities and component parameter requests are posted as JSON. Every save and
 * DeleteVesPerformanceTrial return an UpdateResponse, while DeleteVesselPerformance returns a bare
 * object. The class has no fields: the base address, token and logger go to WebApiService at
 * construction.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineVesselPerformanceAPI web API at the address in appSettings["SSMarineVesselPerformanceAPI"].
    /// </summary>
    public class SSMarineVesselPerformanceAPI : WebApiService, ISSMarineVesselPerformanceAPI
    {
        /// <summary>
        /// A missing SSMarineVesselPerformanceAPI key makes AppSettings return null, which is
        /// passed on unchanged to the base constructor.
        /// </summary>
        public SSMarineVesselPerformanceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineVesselPerformanceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<EngineParameterValidityCheck> CheckSysAreaParamValForPerf(ComponentParameterValueRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EngineParameterValidityCheck, ComponentParameterValueRequest>("api/v1/SSMarineVesselPerformanceAPI/CheckSysAreaParamValForPerf", request, cancellationToken);
        }

        /// <summary>
        /// Posts the same ComponentParameterValueRequest and returns the same
        /// EngineParameterValidityCheck as CheckSysAreaParamValForPerf; only the route differs, so
        /// calling the wrong one sends the values to the other check.
        /// </summary>
        public Task<EngineParameterValidityCheck> CheckSysAreaParamValForTrial(ComponentParameterValueRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EngineParameterValidityCheck, ComponentParameterValueRequest>("api/v1/SSMarineVesselPerformanceAPI/CheckSysAreaParamValForTrial", request, cancellationToken);
        }

        /// <summary>
        /// The deletion is requested with Get and the trial id in the query string, and the outcome
        /// comes back as UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteVesPerformanceTrial(object performanceTrialId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/SSMarineVesselPerformanceAPI/DeleteVesPerformanceTrial?performanceTrialId={0}", cancellationToken, QueryString.Value(performanceTrialId));
        }

        /// <summary>
        /// The reply is read as object, so the caller receives an untyped value and must inspect or
        /// cast it to learn the outcome.
        /// </summary>
        public Task<object> DeleteVesselPerformance(string performanceId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSMarineVesselPerformanceAPI/DeleteVesselPerformance?performanceId={0}", cancellationToken, QueryString.Value(performanceId));
        }

        public Task<List<MainGeneratorPerformanceTrialResponse>> GetGeneratorPerfTrial(object id, CancellationToken cancellationToken)
        {
            return this.Get<List<MainGeneratorPerformanceTrialResponse>>("api/v1/SSMarineVesselPerformanceAPI/GetGeneratorPerfTrial?id={0}", cancellationToken, QueryString.Value(id));
        }

        /// <summary>
        /// Uses the same id query key as GetGeneratorPerfTrial but a different route and response
        /// type; nothing here checks which kind of id is passed.
        /// </summary>
        public Task<List<MainGeneratorPerformanceResponse>> GetGeneratorPerformance(object id, CancellationToken cancellationToken)
        {
            return this.Get<List<MainGeneratorPerformanceResponse>>("api/v1/SSMarineVesselPerformanceAPI/GetGeneratorPerformance?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<List<MainEngineMonthlyPerformancePreview>> GetMainEngineMonthlyPerformanceList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<MainEngineMonthlyPerformancePreview>>("api/v1/SSMarineVesselPerformanceAPI/GetMainEngineMonthlyPerformanceList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<VesselPerformanceTrial> GetMainEngineTrialForEdit(string trailId, CancellationToken cancellationToken)
        {
            return this.Get<VesselPerformanceTrial>("api/v1/SSMarineVesselPerformanceAPI/GetMainEngineTrialForEdit?trailId={0}", cancellationToken, QueryString.Value(trailId));
        }

        /// <summary>
        /// Lists trial previews for one vessel, while GetMainEngineMonthlyPerformanceList returns
        /// monthly previews for the same vesselId query.
        /// </summary>
        public Task<List<MainEngineTrialPreview>> GetMainEngineTrialsList(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<MainEngineTrialPreview>>("api/v1/SSMarineVesselPerformanceAPI/GetMainEngineTrialsList?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<MonthlyPerformanceISOCorrectedResponse> GetMonthlyPerformanceISOCorrected(object performanceId, CancellationToken cancellationToken)
        {
            return this.Get<MonthlyPerformanceISOCorrectedResponse>("api/v1/SSMarineVesselPerformanceAPI/GetMonthlyPerformanceISOCorrected?performanceId={0}", cancellationToken, QueryString.Value(performanceId));
        }

        public Task<List<OilBrandResponse>> GetOilBrandType(CancellationToken cancellationToken)
        {
            return this.Get<List<OilBrandResponse>>("api/v1/SSMarineVesselPerformanceAPI/GetOilBrandType", cancellationToken);
        }

        /// <summary>
        /// Unlike the object-typed ids elsewhere in this class, brandId is an int, so only a number
        /// can be passed for {0}.
        /// </summary>
        public Task<List<Lookup>> GetOilGradeByBrandId(int brandId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSMarineVesselPerformanceAPI/GetOilGradeByBrandId?brandId={0}", cancellationToken, QueryString.Value(brandId));
        }

        /// <summary>
        /// Returns the VesselPerformance entity, the same type that SaveVesselPerformance posts, so
        /// an edit reads the record here and sends it back there.
        /// </summary>
        public Task<VesselPerformance> GetPerformanceDetailForEdit(object performanceId, CancellationToken cancellationToken)
        {
            return this.Get<VesselPerformance>("api/v1/SSMarineVesselPerformanceAPI/GetPerformanceDetailForEdit?performanceId={0}", cancellationToken, QueryString.Value(performanceId));
        }

        public Task<List<EvraTo.DataServices.Shared.Contracts.Vessel.VesselPerformanceTrialDate>> GetPerformanceTrialDate(string vesselId, CancellationToken cancellationToken)
        {
            // The return type is fully qualified to the Shared Contracts Vessel namespace, which
            // is not among this file's imports.
            return this.Get<List<EvraTo.DataServices.Shared.Contracts.Vessel.VesselPerformanceTrialDate>>("api/v1/SSMarineVesselPerformanceAPI/GetPerformanceTrialDate?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<TrailISOCorrectedResponse> GetTrailISOCorrected(string vptId, CancellationToken cancellationToken)
        {
            return this.Get<TrailISOCorrectedResponse>("api/v1/SSMarineVesselPerformanceAPI/GetTrailISOCorrected?vptId={0}", cancellationToken, QueryString.Value(vptId));
        }

        public Task<List<VesselEngineDetailResponse>> GetVesComponentBySysAreaId(ComponentParameterValueRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselEngineDetailResponse>, ComponentParameterValueRequest>("api/v1/SSMarineVesselPerformanceAPI/GetVesComponentBySysAreaId", request, cancellationToken);
        }

        /// <summary>
        /// Returns VesselPerformanceTrial like GetMainEngineTrialForEdit, but sends the id under
        /// the generatorTrialId key to a separate route.
        /// </summary>
        public Task<VesselPerformanceTrial> GetVesPerfTrialForEdit(string generatorTrialId, CancellationToken cancellationToken)
        {
            return this.Get<VesselPerformanceTrial>("api/v1/SSMarineVesselPerformanceAPI/GetVesPerfTrialForEdit?generatorTrialId={0}", cancellationToken, QueryString.Value(generatorTrialId));
        }

        /// <summary>
        /// Posts the same ComponentParameterValueRequest and returns the same
        /// VesselEngineDetailResponse list as GetVesComponentBySysAreaId; only the route differs.
        /// </summary>
        public Task<List<VesselEngineDetailResponse>> GetVesselSystemAreaParamDetl(ComponentParameterValueRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselEngineDetailResponse>, ComponentParameterValueRequest>("api/v1/SSMarineVesselPerformanceAPI/GetVesselSystemAreaParamDetl", request, cancellationToken);
        }

        /// <summary>
        /// The entity is typed object, unlike SaveVesselPerformanceTrial, which requires a
        /// VesselPerformanceTrial, yet both read back UpdateResponse&lt;VesselPerformanceTrial&gt;;
        /// nothing here checks the object's shape.
        /// </summary>
        public Task<UpdateResponse<VesselPerformanceTrial>> SaveMainEngineTrial(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselPerformanceTrial>, object>("api/v1/SSMarineVesselPerformanceAPI/SaveMainEngineTrial", entity, cancellationToken);
        }

        /// <summary>
        /// Pairs with GetMonthlyPerformanceISOCorrected: the save sends only the performanceId
        /// through Get, so this client supplies no corrected figures of its own.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveMonthlyPerformanceISOCorrected(object performanceId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/SSMarineVesselPerformanceAPI/SaveMonthlyPerformanceISOCorrected?performanceId={0}", cancellationToken, QueryString.Value(performanceId));
        }

        /// <summary>
        /// Pairs with GetTrailISOCorrected in the same way: only vptId is sent, in the query
        /// string, with no body.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveTrailISOCorrectedCorrected(string vptId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/SSMarineVesselPerformanceAPI/SaveTrailISOCorrectedCorrected?vptId={0}", cancellationToken, QueryString.Value(vptId));
        }

        public Task<UpdateResponse<VesselPerformance>> SaveVesselPerformance(VesselPerformance entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselPerformance>, VesselPerformance>("api/v1/SSMarineVesselPerformanceAPI/SaveVesselPerformance", entity, cancellationToken);
        }

        /// <summary>
        /// The trial entity is posted whole as JSON, and the stored trial comes back inside
        /// UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<VesselPerformanceTrial>> SaveVesselPerformanceTrial(VesselPerformanceTrial entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<VesselPerformanceTrial>, VesselPerformanceTrial>("api/v1/SSMarineVesselPerformanceAPI/SaveVesselPerformanceTrial", entity, cancellationToken);
        }
    }
}
