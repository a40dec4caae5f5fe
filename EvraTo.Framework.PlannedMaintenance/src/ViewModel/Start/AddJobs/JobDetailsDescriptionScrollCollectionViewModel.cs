/*
 * Pages job-description search results for one vessel into a scrollable list whose items can be
 * ticked for adding. The constructor starts an unawaited load of planned-maintenance job types and
 * preselects the one matching the given job type id. The search fields (name, description keyword,
 * full-text flag, job type, map-job flag) are read by GetItems on every page request, and
 * SearchJob re-runs the search through Refresh. Each loaded item is marked selectable from the
 * excluded job ids and the counter flags stored by SetDataForMapJob. Item selection changes flow
 * back to recompute IsSelectAll and raise SelectedItemChanged, and Cleanup detaches the callbacks
 * and the job type list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class JobDetailsDescriptionScrollCollectionViewModel :
        BaseScrollCollection<JobDescriptionResponseViewModel>
    {
        /// <summary>
        /// Raised when the job name, the job type, the base selected item or any item's tick state
        /// changes.
        /// </summary>
        public Action SelectedItemChanged;

        private string _vesselId;
        private string _jobTypeId;
        /// <summary>
        /// Job ids that can never be ticked; GetItems calls Contains on this list for every loaded
        /// item, so it must be non-null once a page returns results.
        /// </summary>
        private List<string> _jobIds;
        private bool _isRunningHours;
        private bool _isRevolution;
        private bool _isEvents;
        private bool _noCounters;
        //Job Description Properties
        private string _jobName;

        public string JobName
        {
            get { return _jobName; }
            set
            {
                // The follow-up only runs when Set reports a change, and full-text search is only
                // offered once a non-blank name is entered.
                if (Set(() => JobName, ref _jobName, value))
                {
                    CanSearchAllText = !string.IsNullOrWhiteSpace(JobName);
                    RaiseSelectedItemChanged();
                }
            }
        }

        private bool _isMapJob;

        public bool IsMapJob
        {
            get => _isMapJob;
            set => Set(() => IsMapJob, ref _isMapJob, value);
        }

        private bool _canSearchAllText;

        public bool CanSearchAllText
        {
            get => _canSearchAllText;
            set => Set(() => CanSearchAllText, ref _canSearchAllText, value);
        }

        private bool _isSelectAll = false;

        public bool IsSelectAll
        {
            get => _isSelectAll;
            set
            {
                // Pushes the new state down to the items; OnSelectedJobChanged writes the backing
                // field directly, so recomputing the flag does not come back through here and
                // retick items.
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    SelectAllParts();
                }
            }
        }

        private string _jobDescription;

        public string JobDescription
        {
            get { return _jobDescription; }
            set => Set(() => JobDescription, ref _jobDescription, value);
        }


        private bool _isSearchAllText;

        public bool IsSearchAllText
        {
            get => _isSearchAllText;
            set => Set(() => IsSearchAllText, ref _isSearchAllText, value);
        }

        private SpecialisedObservableCollection<Lookup> _jobTypeList;

        public SpecialisedObservableCollection<Lookup> JobTypeList
        {
            get => _jobTypeList;
            set => Set(() => JobTypeList, ref _jobTypeList, value);
        }

        private Lookup _selectedJobType;

        public Lookup SelectedJobType
        {
            get => _selectedJobType;
            set
            {
                if (Set(() => SelectedJobType, ref _selectedJobType, value))
                {
                    RaiseSelectedItemChanged();
                }
            }
        }

        public JobDetailsDescriptionScrollCollectionViewModel(INavigationContext context, string vesselId, string jobTypeId, List<string> jobIds) : base(context, false)
        {
            _vesselId = vesselId;
            _jobTypeId = jobTypeId;
            // The load is started without awaiting, so JobTypeList and SelectedJobType can still
            // be null when the constructor returns.
            GetDropDown();
            _jobIds = jobIds;
            // Sample job types shown only in the designer.
            if (IsInDesignMode)
            {
                JobTypeList = new SpecialisedObservableCollection<Lookup>()
                {
                    new Lookup()
                    {
                        Identifier = "1",
                        Description = "Adjust (ADJ)"
                    },
                    new Lookup()
                    {
                        Identifier = "2",
                        Description = "Analysis (ANY)"
                    }
                };
                SelectedJobType = JobTypeList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Counter kinds the target supports; until this is called they are all false, so GetItems
        /// leaves every counter-based job unselectable.
        /// </summary>
        public void SetDataForMapJob(bool isRunningHours, bool isRevolution, bool isEvents, bool isNocounters)
        {
            _isEvents = isEvents;
            _isRunningHours = isRunningHours;
            _isRevolution = isRevolution;
            _noCounters = isNocounters;
        }

        private void RaiseSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
        }

        public void SearchJob()
        {
            Refresh();
        }

        private void GetDropDown()
        {
            Task task = GetJobTypeList();
        }

        private async Task GetJobTypeList()
        {
            List<Lookup> jobTypeList = null;
            AddIsBusy();
            // Drops the previous token before taking a new one, so each load runs with its own
            // token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                jobTypeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.Planned, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // On cancellation, or when the service returns nothing, the list and the current
            // selection are left as they were.
            if (jobTypeList != null && jobTypeList.Any())
            {
                if (JobTypeList == null)
                {
                    JobTypeList = new SpecialisedObservableCollection<Lookup>();
                }
                JobTypeList.AddRange(jobTypeList);
                // Preselects by the constructor's job type id; with no match SelectedJobType
                // becomes null and searches send no type filter.
                SelectedJobType = JobTypeList.FirstOrDefault(x => x.Identifier == _jobTypeId);
            }
        }

        public void ResetSearchParameters()
        {
            JobName = string.Empty;
            IsSearchAllText = false;
            JobDescription = string.Empty;
            // The job type is only cleared once a list has been loaded.
            if (JobTypeList != null && JobTypeList.Any())
            {
                SelectedJobType = null;
            }
        }

        private void SelectAllParts()
        {
            if (Items != null && Items.Any())
            {
                // Ticking all skips items that are not selectable, while unticking clears every
                // item.
                if (IsSelectAll)
                {
                    Items.Where(y => y.IsJobSelectable).ToList().ForEach(x =>
                    {
                        x.IsSelected = true;
                    });
                }
                else
                {
                    Items.ToList().ForEach(x =>
                    {
                        x.IsSelected = false;
                    });
                }
            }
        }

        private void OnSelectedJobChanged()
        {
            // True only when no selectable item is left unticked and at least one item is
            // selectable. Example: 3 items, 2 selectable and both ticked gives no match on the
            // first test, and 3 differs from 1 non-selectable, so the flag is true; with all 3
            // non-selectable the count test matches and it is false.
            _isSelectAll = Items.Any(x => (!x.IsSelected && x.IsJobSelectable) || Items.Count() == Items.Count(y => !y.IsJobSelectable)) ? false : true;
            RaisePropertyChanged(() => IsSelectAll);
            RaiseSelectedItemChanged();
        }

        public Action ExternalChanges;

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        
        /// <summary>
        /// Without a vessel id no request is made and an empty page is returned; a cancelled
        /// request also ends in the empty page.
        /// </summary>
        protected override async Task<ScrollResult<List<JobDescriptionResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                PagedResponse<List<JobDescriptionResponse>> result = null;
                var searchRequest = new JobDescriptionRequest()
                {
                    VesselId = _vesselId,
                    IsFullTextSearch = IsSearchAllText,
                    JobName = JobName,
                    JobDescriptionKeyword = JobDescription,
                    RequiredJobInterval = IsMapJob
                };
                // The job type filter is sent only when a type is chosen.
                if (SelectedJobType != null)
                {
                    searchRequest.JobTypeId = SelectedJobType.Identifier;
                }

                try
                {
                    CorePagedRequest<JobDescriptionRequest> corePagedRequest = new CorePagedRequest<JobDescriptionRequest>(request, searchRequest);
                    result = await VMService.DataService.VesselServiceCoreAPI.GetJobDescription(corePagedRequest, token);
                }
                catch (OperationCanceledException)
                {

                }

                if (result != null && result.Result != null)
                {
                    // Each item reports its tick changes and outside edits back through this
                    // collection's callbacks.
                    var data = result.Result.Select(x => new JobDescriptionResponseViewModel(x, NavigationContext)
                    {
                        SelectionChanged = OnSelectedJobChanged,
                        ExternalChanges = RaiseExternalChanges
                    }).ToList();

                    if (data != null && data.Any())
                    {
                        // An item is selectable only if its job id is not excluded. For
                        // CounterBased, MultipleCounters and RunningHoursRange intervals, the job
                        // must also share a counter kind with the flags from SetDataForMapJob; any
                        // other interval type only needs a non-blank interval type id. Example: a
                        // RunningHoursRange job with only IsRunningHours set is not selectable
                        // while _isRunningHours is false.
                        data.ForEach(x => x.IsJobSelectable =
                            (!_jobIds.Contains(x.JobId) && (((x.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterBased))
                            || (x.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters))
                            || (x.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange)))
                            ? ((x.IsEvents && _isEvents) || (x.IsRunningHours && _isRunningHours) || (x.IsRevolution && _isRevolution))
                            : !string.IsNullOrWhiteSpace(x.JobIntervalTypeId))));
                    }
                    // Paging figures are passed through from the service response unchanged.
                    return new ScrollResult<List<JobDescriptionResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            return ScrollResult<List<JobDescriptionResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// A change of the base selected item is forwarded to SelectedItemChanged listeners as
        /// well.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            RaiseSelectedItemChanged();
        }

        /// <summary>
        /// Clears both callbacks so their holders are not called after cleanup, and cleans up the
        /// job type list before the base class runs its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }
            if (JobTypeList != null)
            {
                JobTypeList.Cleanup();
                JobTypeList = null;
            }
            base.Cleanup();
        }
    }
}
