/*
 * Loads paged job search results for a selected vessel and exposes the commands a job-mapping view
 * uses to search, clear filters, open a job and pick a system area. Filters come from the bound
 * properties and from either RefreshJobDetails or a hierarchy-explorer selection, which arrives
 * through the MVVM Light Messenger under the token ID plus the VCAL description. GetItems asks
 * GetSearchJobRequest for a request, and that method returns null while no vessel id is known,
 * which yields an empty page with no service call. Command enablement is refreshed through
 * RaiseCommandChanges whenever criticality or the system-area selection changes. Cleanup
 * unregisters the messenger token and drops the commands and callbacks.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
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
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class MapJobsToComponentsScrollCollection : BaseScrollCollection<SearchJobResponseViewModel>
    {
        #region Properties
        /// <summary>
        /// Handed to every row created in GetItems, so a change to any row's IsSelected is reported
        /// here.
        /// </summary>
        public Action OnIsSelectedChanged;
        public Action SelectedItemChanged;
        #endregion

        #region Protected Variables
        /// <summary>
        /// Set from SelectedVessel's Identifier; while it is null, GetSearchJobRequest returns null
        /// and no search runs.
        /// </summary>
        protected string _vesselId;
        protected string _categoryId;
        protected string _topsystemAreaId;
        #endregion

        #region Private Variable
        private UserMenuItem _selectedVessel;
        private string _jobName;
        private Criticality? _selectedCriticality;
        private string _jobTypeId;
        private string _jobIntervalTypeId;
        private string _systemAreaName;
        private RelayCommand _hierarchyExplorerCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _viewJobCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// _vesselId follows only a changed, non-null vessel; assigning null keeps the previous
        /// vessel id for searches.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    if (SelectedVessel != null)
                    {
                        _vesselId = SelectedVessel.Identifier;
                    }
                }
            }
        }
        public string JobName
        {
            get { return _jobName; }
            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }
        /// <summary>
        /// Any change re-evaluates command state, because CanSearchJob requires a non-null
        /// criticality.
        /// </summary>
        public Criticality? SelectedCriticality
        {
            get { return _selectedCriticality; }
            set
            {
                if (Set(() => SelectedCriticality, ref _selectedCriticality, value))
                {
                    RaiseCommandChanges();
                }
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
        public string SystemAreaName
        {
            get
            {
                return _systemAreaName;
            }
            set
            {
                Set(() => SystemAreaName, ref _systemAreaName, value);
            }
        }
        /// <summary>
        /// Created on first read. CanOpenHierarchyExplorer always returns true, and
        /// HierarchyExplorer itself does nothing without a vessel.
        /// </summary>
        public RelayCommand HierarchyExplorerCommand
        {
            get
            {
                return _hierarchyExplorerCommand ?? (_hierarchyExplorerCommand = new RelayCommand(HierarchyExplorer, CanOpenHierarchyExplorer));
            }
        }
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchJob, CanSearchJob));
            }
        }
        /// <summary>
        /// Has no CanExecute, so clearing is always available.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
            }
        }
        public RelayCommand ViewJobCommand
        {
            get
            {
                return _viewJobCommand ?? (_viewJobCommand = new RelayCommand(ViewJob, CanViewJob));
            }
        }
        #endregion

        /// <summary>
        /// The registration token must match the one used in Cleanup and the ID plus VCAL pair
        /// passed in HierarchyExplorer, or the system-area selection is never received.
        /// </summary>
        public MapJobsToComponentsScrollCollection(Common.Services.INavigationContext context, UserMenuItem selectedVessel)
            : base(context, false)
        {
            Messenger.Default.Register<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.VCAL), RecieveObject);
            AutoPage = true;
            SelectedVessel = selectedVessel;
            // Sets _vesselId directly as well, so it matches the vessel even if the setter's Set
            // reported no change.
            if (SelectedVessel != null)
            {
                _vesselId = SelectedVessel.Identifier;
            }
            // Starting at All instead of null makes the search command executable from the start.
            SelectedCriticality = Criticality.All;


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
        protected override async Task<ScrollResult<List<SearchJobResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            AddIsBusy();

            PagedResponse<List<SearchJobResponse>> result = null;

            SearchJobRequest searchRequest = GetSearchJobRequest();

            // Page settings are applied only when both a paging request and a search request
            // exist.
            if (request != null && searchRequest != null)
            {
                searchRequest.PageNumber = request.PageNumber;
                searchRequest.PageSize = 1000;
            }
            try
            {
                // A null request, meaning no vessel id, skips the service call, leaves result null
                // and produces an empty page.
                if (searchRequest != null)
                {
                    result = await VMService.DataService.SSMarinePMSJobAPI.GetJobDetail(searchRequest, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty result list is treated like a failed or cancelled call and returns
            // EmptyResult instead of an empty page with totals.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new SearchJobResponseViewModel(x, NavigationContext) { OnIsSelectedChanged = RaiseOnIsSelectedChanged }).ToList();
                return new ScrollResult<List<SearchJobResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<SearchJobResponseViewModel>>.EmptyResult();
        }
        private bool CanViewJob()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// Blank vessel, job or system-area values are passed as null; the navigation carries this
        /// collection's ID as its origin along with fixed flag values.
        /// </summary>
        private void ViewJob()
        {
            string vesselName = SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.DisplayText) ? SelectedVessel.DisplayText : null;
            string vesselId = SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) ? SelectedVessel.Identifier : null;
            string jobId = SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.JobId) ? SelectedItem.JobId : null;
            string systemAreaId = SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.SystemAreaId) ? SelectedItem.SystemAreaId : null;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(vesselName, vesselId, jobId, systemAreaId, ID, false, true, NavigationContext, false, false, false, false);
        }
        public void SearchJob()
        {
            Refresh();
        }
        /// <summary>
        /// Resets criticality to All rather than null, so searching stays enabled. The category and
        /// system-area filters are kept, and nothing reloads until SearchCommand runs.
        /// </summary>
        private void ClearSearch()
        {
            JobName = null;
            SelectedCriticality = Criticality.All;
            JobTypeId = null;
            JobIntervalTypeId = null;
        }


        /// <summary>
        /// A category with a blank SyaId filters by CategoryId; otherwise the category is cleared
        /// and the search uses the system-area id. Either way it reloads at once. selectedCategory
        /// must be non-null.
        /// </summary>
        public void RefreshJobDetails(ComponentCategoryTreeResponseViewModel selectedCategory)
        {
            _categoryId = string.IsNullOrWhiteSpace(selectedCategory.SyaId) ? selectedCategory.CategoryId : null;
            _topsystemAreaId = selectedCategory.SyaId;
            SearchJob();
        }
        private bool CanSearchJob()
        {
            return SelectedCriticality != null;
        }

        /// <summary>
        /// Reading the command properties creates the commands if they do not exist yet, so both
        /// are always notified.
        /// </summary>
        protected void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            if (ViewJobCommand != null)
            {
                ViewJobCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion
        /// <summary>
        /// Opens the retrieve-jobs view only when a vessel is selected, passing this collection's
        /// ID.
        /// </summary>
        private void NavigateRetrieveJobs()
        {
            if (SelectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRetrieveJobView(NavigationContext, SelectedVessel, ID);

            }

        }
        private bool CanNavigateRetrieveJobs()
        {
            return true;
        }

        /// <summary>
        /// Reloads only on a true result; false leaves the current pages unchanged.
        /// </summary>
        private void RefreshJob(bool result)
        {
            if (result)
            {
                Refresh();
            }

        }

        /// <summary>
        /// Unlike ClearSearch, this leaves SelectedCriticality and the category and system-area
        /// filters untouched.
        /// </summary>
        public void ResetCollection()
        {
            JobName = null;
            JobTypeId = null;
            JobIntervalTypeId = null;
        }
        private void RaiseSelectedItemChanged()
        {
            SelectedItemChanged?.Invoke();
        }

        /// <summary>
        /// Returns null while _vesselId is null. Otherwise it builds a full-text request from the
        /// current fields and adds IsCritical, as a 16-bit conversion of the criticality key, only
        /// when a criticality is selected.
        /// </summary>
        private SearchJobRequest GetSearchJobRequest()
        {
            SearchJobRequest searchJobRequest = null;
            if (_vesselId != null)
            {

                searchJobRequest = new SearchJobRequest
                {
                    VesselId = _vesselId,
                    CategoryId = _categoryId,
                    IsFulltextSearch = true,
                    JobName = JobName,
                    TopSystemAreaId = _topsystemAreaId,
                    JobTypeId = JobTypeId,
                    JobIntervalTypeId = JobIntervalTypeId
                };

                if (SelectedCriticality != null)
                {
                    searchJobRequest.IsCritical = Convert.ToInt16(SelectedCriticality.Value.GetKeyValue());
                }
            }
            return searchJobRequest;
        }
        private void RaiseOnIsSelectedChanged()
        {
            if (OnIsSelectedChanged != null)
            {
                OnIsSelectedChanged();
            }
        }

        /// <summary>
        /// Objects of any other type are ignored. A category sets both the category id and its
        /// top-level system-area id, whereas RefreshJobDetails keeps only one of them. Receiving a
        /// category does not reload the list, so the next search applies it.
        /// </summary>
        private void RecieveObject(object recievedObject)
        {
            if (recievedObject is ComponentCategoryTreeResponseViewModel)
            {
                ComponentCategoryTreeResponseViewModel componentCategory = recievedObject as ComponentCategoryTreeResponseViewModel;
                if (componentCategory != null)
                {
                    _categoryId = componentCategory.CategoryId;
                    _topsystemAreaId = componentCategory.TopLevelSystemAreaId;
                    SystemAreaName = componentCategory.Name;
                    RaiseCommandChanges();
                }

            }
        }


        private bool CanOpenHierarchyExplorer()
        {
            return true;
        }
        /// <summary>
        /// Without a selected vessel nothing opens. The parameter carries the same ID and the VCAL
        /// selection that make up the messenger token registered in the constructor.
        /// </summary>
        private void HierarchyExplorer()
        {
            if (SelectedVessel != null)
            {
                HierarchyExplorerParameter persistanceParams = new HierarchyExplorerParameter(SelectedVessel.Identifier, SelectedVessel.DisplayText, ID, HierarchySelection.VCAL)
                {
                    IsVcalloutVisible = false,
                    PopupOriginModule = VesselModules.PlannedMaintenanceSystem.GetKeyValue(),
                    Title = "Select System Area"
                };
                VMService.ModuleNavigationService.Common.NavigateHierarchySystemArea(NavigationContext, persistanceParams);
            }
        }

        /// <summary>
        /// Unregistering with the exact token used at registration stops further selections from
        /// reaching RecieveObject. Setting SelectedCriticality to null goes through its setter,
        /// which raises a property change and command notifications before the command fields are
        /// dropped.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.VCAL), RecieveObject);
            if (SelectedCriticality != null)
            {
                SelectedCriticality = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            _viewJobCommand = null;
            _clearCommand = null;
            SelectedItemChanged = null;
            OnIsSelectedChanged = null;
            _hierarchyExplorerCommand = null;
            base.Cleanup();
        }
    }
}
