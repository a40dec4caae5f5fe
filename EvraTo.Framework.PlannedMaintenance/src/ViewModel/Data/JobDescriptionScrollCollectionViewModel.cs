/*
 * Pages job descriptions for one vessel into a scrolling list, filtered by job name, description
 * keyword, a full-text flag, a map-job flag and a job type picked from a drop-down that loads
 * asynchronously during construction. The base class calls GetItems for each page, and every
 * returned row is wrapped in a view model whose selection and external-change callbacks lead back
 * into this class. Whether a row can be selected depends on the excluded job ids and on the
 * counter flags from SetDataForMapJob, so those flags should be set before pages load. Selection
 * state is mirrored into IsSelectAll and reported to the owner through the SelectedItemChanged and
 * ExternalChanges delegates, which Cleanup clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Data;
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

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class JobDescriptionScrollCollectionViewModel : BaseScrollCollection<JobDescriptionResponseViewModel>
    {
        #region Properties

        /// <summary>
        /// Callbacks assigned by the owner; RaiseSelectedItemChanged and RaiseExternalChanges
        /// invoke them only when they are not null.
        /// </summary>
        public Action SelectedItemChanged;
        public Action ExternalChanges;

        private string _vesselId;
        private string _jobTypeId;
        /// <summary>
        /// Job ids that can never be selected; GetItems calls Contains on this list for every
        /// loaded row, so it has to be non-null by the time results arrive.
        /// </summary>
        private List<string> _jobIds;
        /// <summary>
        /// These four counter flags are written only by SetDataForMapJob and read in GetItems for
        /// counter-based jobs.
        /// </summary>
        private bool _isRunningHours;
        private bool _isRevolution;
        private bool _isEvents;
        private bool _noCounters;
        private string _jobName;
        private bool _isMapJob;
        private bool _canSearchAllText;

        public string JobName
        {
            get { return _jobName; }
            set
            {
                if (Set(() => JobName, ref _jobName, value))
                {
                    // Full-text search is offered only while the name has visible text, so a value
                    // of "  " turns it off.
                    CanSearchAllText = !string.IsNullOrWhiteSpace(JobName);
                    RaiseSelectedItemChanged();
                }
            }
        }

        public bool IsMapJob
        {
            get { return _isMapJob; }
            set { Set(() => IsMapJob, ref _isMapJob, value); }
        }

        public bool CanSearchAllText
        {
            get { return _canSearchAllText; }
            set { Set(() => CanSearchAllText, ref _canSearchAllText, value); }
        }

        private bool _isSelectAll = false;

        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            set
            {
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    // Pushes the new value down to the rows; OnSelectedJobChanged writes the
                    // backing field directly so that row-driven updates do not re-enter this
                    // setter.
                    SelectAllParts();
                }
            }
        }

        private string _jobDescription;

        public string JobDescription
        {
            get { return _jobDescription; }
            set { Set(() => JobDescription, ref _jobDescription, value); }
        }

        private bool _isSearchAllText;

        public bool IsSearchAllText
        {
            get { return _isSearchAllText; }
            set { Set(() => IsSearchAllText, ref _isSearchAllText, value); }
        }

        private SpecialisedObservableCollection<Lookup> _jobTypeList;
        public SpecialisedObservableCollection<Lookup> JobTypeList
        {
            get { return _jobTypeList; }
            set
            {
                Set(() => JobTypeList, ref _jobTypeList, value);
            }
        }

        private Lookup _selectedJobType;
        public Lookup SelectedJobType
        {
            get { return _selectedJobType; }
            set
            {
                if (Set(() => SelectedJobType, ref _selectedJobType, value))
                {
                    RaiseSelectedItemChanged();
                }
            }
        }

        #endregion

        #region Constructor

        public JobDescriptionScrollCollectionViewModel(INavigationContext context, string vesselId, string jobTypeId, List<string> jobIds) : base(context, false)
        {
            _vesselId = vesselId;
            _jobTypeId = jobTypeId;
            // Starts the lookup load without waiting for it; _jobTypeId is assigned first because
            // the continuation reads it to preselect a type.
            GetDropDown();
            _jobIds = jobIds;

            // Sample lookups give the designer something to display, since no service call
            // completes there.
            if (IsInDesignMode)
            {
                JobTypeList = new SpecialisedObservableCollection<Lookup>();
                JobTypeList.Add(new Lookup { Identifier = "1", Description = "Adjust (ADJ)" });
                JobTypeList.Add(new Lookup { Identifier = "2", Description = "Analysis (ANY)" });
                SelectedJobType = JobTypeList.FirstOrDefault();
            }
        }
        #endregion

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

        #region Reload

        public void SearchJob()
        {
            this.Refresh();
        }
        #endregion
        private void GetDropDown()
        {
            // The task is discarded, so construction finishes before the job types arrive.
            Task task = GetJobTypeList();
        }

        private async Task GetJobTypeList()
        {
            IEnumerable<Lookup> jobTypeList = null;
            AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                jobTypeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.Planed, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled call leaves jobTypeList null, which leaves the drop-down unchanged.
            if (jobTypeList != null && jobTypeList.Any())
            {
                if (JobTypeList == null)
                {
                    JobTypeList = new SpecialisedObservableCollection<Lookup>();
                }
                JobTypeList.AddRange(jobTypeList);
                // Picks the entry whose Identifier matches the constructor's job type id, or null
                // if none matches; the setter then notifies the owner.
                SelectedJobType = JobTypeList.FirstOrDefault(x => x.Identifier == this._jobTypeId);
            }
        }

        public void ResetSearchParameters()
        {
            JobName = string.Empty;
            IsSearchAllText = false;
            JobDescription = string.Empty;
            // The job type selection is cleared only when there are types to choose from.
            if (JobTypeList != null && JobTypeList.Any())
            {
                SelectedJobType = null;
            }
        }

        private void SelectAllParts()
        {
            if (Items != null && Items.Any())
            {
                if (IsSelectAll)
                {
                    // Select-all marks only selectable rows, whereas clearing below unmarks every
                    // row, including unselectable ones.
                    Items.Where(y => y.IsJobSelectable).ToList()
                        .ForEach(x => x.IsSelected = true);
                }
                else
                {
                    Items.ToList().ForEach(x => x.IsSelected = false);
                }
            }
        }

        private void OnSelectedJobChanged()
        {
            // The predicate matches a selectable row that is unselected, or any row once every row
            // is unselectable. For example, two selectable rows that are both selected plus one
            // unselectable row match nothing, giving true. A single unselected selectable row
            // gives false, and so do three unselectable rows. An empty list gives true.
            _isSelectAll = !Items.Where(x => !(x.IsSelected || x.IsJobSelectable == false) || Items.Count() == Items.Where(y => y.IsJobSelectable == false).Count()).Any();
            // Raised by hand because the backing field was written without going through the
            // setter.
            RaisePropertyChanged(() => IsSelectAll);
            RaiseSelectedItemChanged();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        protected override async Task<ScrollResult<List<JobDescriptionResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Without a vessel id no request is sent and an empty page is returned.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                PagedResponse<List<JobDescriptionResponse>> result = null;
                JobDescriptionRequest searchRequest = new JobDescriptionRequest()
                {
                    VesselId = _vesselId,
                    IsFullTextSearch = IsSearchAllText,
                    JobName = JobName,
                    JobDescriptionKeyword = this.JobDescription,
                    RequiredJobInterval = IsMapJob
                };

                // Leaving JobTypeId unset when nothing is selected means the request carries no
                // job type filter.
                if (SelectedJobType != null)
                {
                    searchRequest.JobTypeId = SelectedJobType.Identifier;
                }
                try
                {
                    CorePagedRequest<JobDescriptionRequest> cpRequest = new CorePagedRequest<JobDescriptionRequest>(request, searchRequest);

                    result = await VMService.DataService.VesselServiceCoreAPI.GetJobDescription(cpRequest, token);
                }
                catch (OperationCanceledException)
                {

                }
                // A cancelled request leaves result null and drops through to the empty result at
                // the end.
                if (result != null && result.Result != null)
                {
                    // Each row reports its selection changes to OnSelectedJobChanged, which keeps
                    // IsSelectAll in step, and forwards its external changes to the owner.
                    List<JobDescriptionResponseViewModel> data = result.Result.Select(x => new JobDescriptionResponseViewModel(x, NavigationContext)
                    {
                        SelectionChanged = OnSelectedJobChanged,
                        ExternalChanges = RaiseExternalChanges
                    }).ToList();

                    if (data != null && data.Any())
                    {
                        data.ForEach(x =>
                        {
                            // A row is selectable only when it is not in the excluded ids. For the
                            // CounterBased, MultipleCounters and RunningHoursRange interval types,
                            // the row must also share at least one counter kind with the flags;
                            // any other type needs only a non-blank interval type id. For example,
                            // a counter-based row with IsRunningHours set, when only _isEvents is
                            // set here, is not selectable.
                            x.IsJobSelectable = !_jobIds.Contains(x.JobId) && ((x.JobIntervalTypeId == EnumsHelper.GetKeyValue(Enumerations.ScheduleJobIntervalType.CounterBased)
                                || x.JobIntervalTypeId == EnumsHelper.GetKeyValue(Enumerations.ScheduleJobIntervalType.MultipleCounters)
                                || x.JobIntervalTypeId == EnumsHelper.GetKeyValue(Enumerations.ScheduleJobIntervalType.RunningHoursRange))
                                ? ((x.IsEvents && _isEvents)
                                    || (x.IsRunningHours && _isRunningHours)
                                    || (x.IsRevolution && _isRevolution))
                                : !string.IsNullOrWhiteSpace(x.JobIntervalTypeId)
                                );
                        });
                    }
                    // Paging figures come straight from the service response, so the base class
                    // pages exactly as the server reports.
                    return new ScrollResult<List<JobDescriptionResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize,
                            result.PageNumber);
                }
            }

            return ScrollResult<List<JobDescriptionResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // The base class updates its own state first, and then the owner is told.
            base.OnSelectedItemChanged();
            RaiseSelectedItemChanged();
        }

        #region Clean

        /// <summary>
        /// Dropping the delegates releases the owner, and the job type lookups are cleaned up
        /// before the base class cleans up.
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
        #endregion
    }
}
