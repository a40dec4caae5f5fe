/*
 * Loads job search results page by page through the base scroll collection. The filter properties
 * (category, interval type, name, type and criticality) are built into a search request inside
 * GetItems. That request goes to the PMS library service together with the paging request and
 * cancellation token. Each result is wrapped in a row view model, wired back to
 * OnSelectedItemChanged and marked as already mapped when its id appears in MappedJobs.
 * SearchCommand and RefreshComponentMaintainer reload through Refresh. Criticality and selection
 * changes notify the host through OnRaiseChanges.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkJobMaintainer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.PMSLibrary;
    using EvraTo.DataServices.Shared;

    public partial class JobLinksMaintainerScrollCollectionViewModel : BaseScrollCollection<GenericSearchJobResponseViewModel>
    {
        /// <summary>
        /// Starts at All so that SearchCommand is enabled from the outset; a null value disables it
        /// and leaves IsCritical out of the request.
        /// </summary>
        private Criticality? _selectedCriticality = Criticality.All;
        private string _categoryId;
        private string _jobIntervalTypeId;
        private string _jobName;
        private string _jobTypeId;
        /// <summary>
        /// Only read in GetItems, so a new list affects rows on the next load; setting it does not
        /// reload.
        /// </summary>
        private List<string> _mappedJobs;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        /// <summary>
        /// Optional host callback, invoked when criticality or item selection changes, for example
        /// to re-query command state.
        /// </summary>
        public Action OnRaiseChanges { get; set; }

        public string Category
        {
            get => _categoryId;
            // Shares _categoryId with CategoryId; setting it only notifies, and the list reloads
            // only after Refresh.
            set => Set(() => Category, ref _categoryId, value);
        }

        public string JobIntervalTypeId
        {
            get => _jobIntervalTypeId;
            set => Set(() => JobIntervalTypeId, ref _jobIntervalTypeId, value);
        }

        public string JobName
        {
            get => _jobName;
            set => Set(() => JobName, ref _jobName, value);
        }

        public Criticality? SelectedCriticality
        {
            get => _selectedCriticality;
            set
            {
                // Set returns true only when the value actually changes, so reassigning the same
                // criticality does not invoke the callback.
                if (Set(() => SelectedCriticality, ref _selectedCriticality, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string JobTypeId
        {
            get => _jobTypeId;
            set => Set(() => JobTypeId, ref _jobTypeId, value);
        }

        public List<string> MappedJobs
        {
            get => _mappedJobs;
            set => Set(() => MappedJobs, ref _mappedJobs, value);
        }

        /// <summary>
        /// Gets the search command.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Created once and cached; CanSearchJob is its can-execute check.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchJob, CanSearchJob));
            }
        }

        /// <summary>
        /// Gets the clear command.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobLinksMaintainerScrollCollectionViewModel"/> class.
        /// </summary>
        public JobLinksMaintainerScrollCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
        }

        /// <summary>
        /// Also called by each row's SelectionChanged, so selecting any row reaches the host
        /// callback before the base handling.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        protected override async Task<ScrollResult<List<GenericSearchJobResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Starts as a non-null response so that a cancelled call still reaches the null checks
            // below.
            var jobsMaintainerList = new PagedResponse<List<GenericSearchJobResponse>> { };
            var searchRequest = new GenericSearchJobRequest { CategoryId = Category, JobIntervalTypeId = JobIntervalTypeId, JobName = JobName, JobTypeId = JobTypeId };
            if (SelectedCriticality.HasValue)
            {
                // Left unset when criticality is null, so the search is then not filtered by
                // criticality.
                searchRequest.IsCritical = Convert.ToInt16(SelectedCriticality.Value.GetKeyValue());
            }

            try
            {
                jobsMaintainerList = await VMService.DataService.PMSLibraryService.SearchGenericJobs(searchRequest, request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Runs whether the call completes, is cancelled or throws; other exceptions still
                // propagate after this.
                RemoveIsBusy();
            }

            if (jobsMaintainerList != null && jobsMaintainerList.Result != null)
            {
                // Compares each JobId with MappedJobs by exact string equality; a null MappedJobs
                // marks nothing as mapped.
                var data = jobsMaintainerList.Result.Select(x => new GenericSearchJobResponseViewModel(x, NavigationContext)
                {
                    SelectionChanged = OnSelectedItemChanged,
                    IsAlreadyMapped = _mappedJobs != null && _mappedJobs.Any(job => job == x.JobId)
                }).ToList();

                // Paging totals come from the service response unchanged.
                return new ScrollResult<List<GenericSearchJobResponseViewModel>>(data, jobsMaintainerList.TotalPages, jobsMaintainerList.TotalRecords, jobsMaintainerList.PageSize, jobsMaintainerList.PageNumber);
            }
            else
                return ScrollResult<List<GenericSearchJobResponseViewModel>>.EmptyResult();

        }

        /// <summary>
        /// Raise the commands change wherever required.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (OnRaiseChanges != null)
            {
                this.OnRaiseChanges();
            }
        }

        /// <summary>
        /// Method to refresh the job search
        /// </summary>
        public void SearchJob()
        {
            // Reloads through GetItems using the current filter values.
            Refresh();
        }

        /// <summary>
        /// Clear Search
        /// </summary>
        private void ClearSearch()
        {
            // Category is kept, so the list stays on the current category; clearing does not
            // reload.
            JobName = null;
            SelectedCriticality = Criticality.All;
            JobTypeId = null;
            JobIntervalTypeId = null;
        }

        /// <summary>
        /// Can Search Job
        /// </summary>
        private bool CanSearchJob()
        {
            // Only a null criticality blocks searching.
            return SelectedCriticality != null;
        }

        public void RefreshComponentMaintainer(string categoryId)
        {
            // Writes the field directly, so neither Category nor CategoryId raises a change
            // notification before the reload.
            _categoryId = categoryId;
            Refresh();
        }

        public override void Cleanup()
        {
            // After cleanup, reading SearchCommand or ClearCommand creates new commands.
            if (OnRaiseChanges != null)
            {
                OnRaiseChanges = null;
            }

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            if (_clearCommand != null)
            {
                _clearCommand = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Same field as Category, but it notifies only CategoryId, so bindings to Category are not
        /// told of the change.
        /// </summary>
        public string CategoryId
        {
            get { return _categoryId; }
            set
            {
                _categoryId = value;
                RaisePropertyChanged(() => CategoryId);
            }
        }
    }
}
