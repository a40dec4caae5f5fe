/*
 * Pages job search results for one vessel and marks each returned job as selectable or not.
 * Callers set the counter flags with SetDataForMapJob and the category or system-area filter with
 * RefreshJobDetails, then reload through Search; the base collection's GetItems override builds
 * the request from those fields and the public filter properties. Each row view model gets
 * RaiseSelectionChanged, so a selection change on any row reaches this collection's
 * SelectionChanged action. A job's selectability depends on the job id list given to the
 * constructor and on the three counter flags, so the flags must be set before a search for them to
 * apply.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class MapJobsScrollCollectionViewModel : BaseScrollCollection<ComponentSearchJobResponseViewModel>
    {
        #region Properties

        /// <summary>
        /// Invoked by RaiseSelectionChanged, which every row created in GetItems calls when its
        /// selection changes.
        /// </summary>
        public Action SelectionChanged;

        #endregion

        #region Private Variables

        private string _vesselId;
        private string _categoryId;
        private string _topsystemAreaId;
        private string _jobName;
        /// <summary>
        /// Ids of jobs that cannot be picked again. The caller's list reference is stored as is, so
        /// it must be non-null for CheckIsJobSelectable and is emptied by Cleanup.
        /// </summary>
        private List<string> _jobIds;
        private Criticality? _selectedCriticality;
        private string _jobTypeId;
        private string _jobIntervalTypeId;
        private bool _isRunningHours;
        private bool _isRevolution;
        private bool _isEvents;

        #endregion

        #region Public Properties

        public string JobName
        {
            get { return _jobName; }
            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }
        public Criticality? SelectedCriticality
        {
            get { return _selectedCriticality; }
            set
            {
                Set(() => SelectedCriticality, ref _selectedCriticality, value);
            }
        }
        public string JobTypeId
        {
            get { return _jobTypeId; }
            set
            {
                Set(() => JobTypeId, ref _jobTypeId, value);
            }
        }
        public string JobIntervalTypeId
        {
            get { return _jobIntervalTypeId; }
            set
            {
                Set(() => JobIntervalTypeId, ref _jobIntervalTypeId, value);
            }
        }

        #endregion

        public MapJobsScrollCollectionViewModel(Common.Services.INavigationContext context, string vesselId, List<string> jobIds)
            : base(context, false)
        {
            _vesselId = vesselId;
            _jobIds = jobIds;
        }



        #region Methods

        /// <summary>
        /// Gets the items asynchronously.
        /// </summary>
        /// <param name="request">The paging request.</param>
        /// <param name="token">The cancellation token for cancelling the request</param>
        /// <returns>
        /// A task containing the list of items and additional paging information
        /// </returns>
        protected override async Task<ScrollResult<List<ComponentSearchJobResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // released even when the service call throws.
            AddIsBusy();

            PagedResponse<List<SearchJobResponse>> result = null;

            SearchJobRequest searchRequest = new SearchJobRequest
            {
                VesselId = _vesselId,
                CategoryId = _categoryId,
                IsFulltextSearch = true,
                JobName = JobName,
                TopSystemAreaId = _topsystemAreaId,
                JobTypeId = JobTypeId,
                JobIntervalTypeId = JobIntervalTypeId
            };
            // With a null request the page number and size are left unset; otherwise the page size
            // is fixed at 1000 whatever the incoming request asks for.
            if (request != null)
            {
                searchRequest.PageNumber = request.PageNumber;
                searchRequest.PageSize = 1000;
            }

            // Criticality is sent only when it has a value; ResetSearchParameters sets All rather
            // than null, so a reset search still sends it.
            if (SelectedCriticality.HasValue)
            {
                searchRequest.IsCritical = Convert.ToInt16(SelectedCriticality.Value.GetKeyValue());
            }
            // A cancelled request is swallowed and leaves result null, which produces an empty
            // page; other exceptions propagate after the busy state is removed.
            try
            {
               result = await VMService.DataService.SSMarinePMSJobAPI.GetJobDetail(searchRequest, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)
            {

                List<ComponentSearchJobResponseViewModel> data = result.Result.Select(job => new ComponentSearchJobResponseViewModel(job, NavigationContext) { SelectionChanged = RaiseSelectionChanged }).ToList();
                if (data != null && data.Any())
                {
                    // Selectability is computed once per page, from the job id list and counter
                    // flags as they stand at load time.
                    data.ForEach(job => job.IsJobSelectable = CheckIsJobSelectable(job));
                }
                
                return new ScrollResult<List<ComponentSearchJobResponseViewModel>>(data,result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<ComponentSearchJobResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// A job already in the id list is never selectable. Otherwise a job whose interval type is
        /// not CounterBased, MultipleCounters or RunningHoursRange is selectable only if that type
        /// is non-blank. A counter-type job needs one matching flag pair: for example, a
        /// CounterBased job with IsRunningHours true is selectable when SetDataForMapJob set
        /// isRunningHours to true, but not when only isEvents is set and the job has IsEvents
        /// false.
        /// </summary>
        private bool CheckIsJobSelectable(ComponentSearchJobResponseViewModel job)
        {
            return !_jobIds.Contains(job.JobId) && ((job.JobIntervalType != EnumsHelper.GetDescription(ScheduleJobIntervalType.CounterBased) && job.JobIntervalType != EnumsHelper.GetDescription(ScheduleJobIntervalType.MultipleCounters) && job.JobIntervalType != EnumsHelper.GetDescription(ScheduleJobIntervalType.RunningHoursRange)) ? !string.IsNullOrWhiteSpace(job.JobIntervalType) : ((job.IsEvents && _isEvents) || (job.IsRunningHours && _isRunningHours) || (job.IsRevolution && _isRevolution)));
        }

        public void Search()
        {
            Refresh();
        }

        private void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// Takes effect at the next load, because CheckIsJobSelectable reads these flags only while
        /// building a page.
        /// </summary>
        public void SetDataForMapJob(bool isRunningHours, bool isRevolution, bool isEvents)
        {
            _isEvents = isEvents;
            _isRunningHours = isRunningHours;
            _isRevolution = isRevolution;
        }
        #endregion

        /// <summary>
        /// A category without a system-area id filters by CategoryId; one with a SyaId clears the
        /// category and filters by that system area instead, then reloads. selectedCategory must be
        /// non-null.
        /// </summary>
        public void RefreshJobDetails(ComponentCategoryTreeResponseViewModel selectedCategory)
        {
            _categoryId = string.IsNullOrWhiteSpace(selectedCategory.SyaId) ? selectedCategory.CategoryId : null;
            _topsystemAreaId = selectedCategory.SyaId;
            Search();
        }
        /// <summary>
        /// Leaves the category and system-area filters in place and does not reload; Search must be
        /// called afterwards.
        /// </summary>
        public void ResetSearchParameters()
        {
            JobName = null;
            JobTypeId = null;
            JobIntervalTypeId = null;
            SelectedCriticality = Criticality.All;
        }
        /// <summary>
        /// Clearing _jobIds empties the list the caller passed in, because the constructor kept the
        /// same reference.
        /// </summary>
        public override void Cleanup()
        {
            this.SelectionChanged = null;
            this._jobIds?.Clear();
            _selectedCriticality = null;
            base.Cleanup();
        }
    }
}
