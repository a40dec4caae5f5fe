/*
 * Looks up job safety analyses by job name for one vessel, page by page, through the vessel core
 * service. VesselId is fixed at construction, while JobName can be changed afterwards. Each
 * GetItems call builds a new GetJobSafetyAnalysisLookupRequest from their current values. Returned
 * records are wrapped in BaseScrollItem together with the response's paging figures. Selection
 * changes are forwarded to OnSelectedItemChange.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using EvraTo.Contracts.Custom.DefectManager;

using EvraTo.DataServices.Shared;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class JSALookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<JobSafetyAnalysisLookup>>
    {
        #region Properties

        private String _vesselId;
        private String _jobName;

        public String VesselId => _vesselId;
        /// <summary>
        /// Settable so the search text can change between page loads; the next GetItems call uses
        /// the new value.
        /// </summary>
        public String JobName { get { return _jobName; } set { _jobName = value; } }
        public Action OnSelectedItemChange;
        #endregion

        #region Constructor

        public JSALookupPreviewViewModel(INavigationContext context, String vesselId, String jobName) : base(context, false)
        {
            _vesselId = vesselId;
            _jobName = jobName;
        }
        #endregion

        #region Method

        protected async override Task<ScrollResult<List<BaseScrollItem<JobSafetyAnalysisLookup>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<JobSafetyAnalysisLookup>> jsaList = null;
            // The job name is the only required input: a blank JobName skips the call and returns
            // the empty result, while a blank VesselId is still sent as it is.
            if (!string.IsNullOrWhiteSpace(JobName))
            {
                AddIsBusy();

                try
                {
                    CorePagedRequest<GetJobSafetyAnalysisLookupRequest> corePagedRequest =
                        new CorePagedRequest<GetJobSafetyAnalysisLookupRequest>(request, new GetJobSafetyAnalysisLookupRequest { JobName = JobName, VesselId = VesselId });
                    jsaList = await VMService.DataService.VesselServiceCoreAPI.GetJobSafetyAnalysisLookup(corePagedRequest, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Lowers the busy marker whether the call completes, is cancelled or throws,
                    // matching the AddIsBusy above.
                    RemoveIsBusy();
                }
            }

            // After a cancellation or a skipped call, jsaList is null and the empty result is
            // returned.
            if (jsaList != null && jsaList.Result != null)
            {
                List<BaseScrollItem<JobSafetyAnalysisLookup>> result = jsaList.Result.Select(job => new BaseScrollItem<JobSafetyAnalysisLookup>(job)).ToList();

                return new ScrollResult<List<BaseScrollItem<JobSafetyAnalysisLookup>>>(result, jsaList.TotalPages, jsaList.TotalRecords, jsaList.PageSize, jsaList.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<JobSafetyAnalysisLookup>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        public override void Cleanup()
        {
            // Cleanup here only drops the callback; the vessel id and the job name stay set.
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
