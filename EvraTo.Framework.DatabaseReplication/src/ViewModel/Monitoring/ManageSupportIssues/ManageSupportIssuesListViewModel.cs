/*
 * Drives a support-issue search screen. Initialise builds the side office filter, a search request
 * that starts three months back and a site lookup. It then fills the resolve-status and category
 * dropdowns and asks for a first search. Any edit to the request re-checks whether searching is
 * allowed, and a category change also reloads the issue types. Search copies the chosen dropdown
 * values into the request's id fields and hands the request entity to the issue collection that
 * Refresh creates. The side filter's apply action and the "ResolveRemarkSaveToken" message both
 * run the same search, and Cleanup unregisters that message and releases the filter.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.DatabaseReplication.Data;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ManageSupportIssues
{
    public class ManageSupportIssuesListViewModel : BaseNavigationViewModel
    {
        #region Fields

        private SupportIssueCollectionViewModel _supportIssueList;
        private SupportRemarksSearchRequestViewModel _searchRequest;
        /// <summary>
        /// A parent may set this before Initialise runs. Otherwise Initialise creates it and hooks
        /// its apply action.
        /// </summary>
        private ReplicationOfficeListingSideViewModel _sideFilter;

        private string _selectedOfficeName;
        /// <summary>
        /// Copied from the side filter in FilterAction. On each search it becomes the request's
        /// CompanyId, and it stays null until a filter has been applied.
        /// </summary>
        private string _selectedOfficeId;

        private ReplicationSiteDetailsWithCompanyLookupControlViewModel _siteListLookupControl;
        private List<Lookup> _categoryTypeList;
        /// <summary>
        /// Replaced by GetIssueTypeList whenever the selected category changes, and emptied in
        /// place by Clear.
        /// </summary>
        private List<Lookup> _issueTypeList;
        private List<Lookup> _resolveStatusList;

        #endregion

        #region Properties

        public SupportIssueCollectionViewModel SupportIssueList
        {
            get { return _supportIssueList; }
            set { Set(() => SupportIssueList, ref _supportIssueList, value); }
        }

        public SupportRemarksSearchRequestViewModel SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        public ReplicationOfficeListingSideViewModel SideFilter
        {
            get { return _sideFilter; }
            set { Set(() => SideFilter, ref _sideFilter, value); }
        }

        public string SelectedOfficeName
        {
            get { return _selectedOfficeName; }
            set { Set(() => SelectedOfficeName, ref _selectedOfficeName, value); }
        }

        public string SelectedOfficeId
        {
            get { return _selectedOfficeId; }
            set { Set(() => SelectedOfficeId, ref _selectedOfficeId, value); }
        }

        public ReplicationSiteDetailsWithCompanyLookupControlViewModel SiteListLookupControl
        {
            get { return _siteListLookupControl; }
            set
            {
                // Set returns true only when the value really changed, so the commands are
                // re-checked only on an actual change.
                if (Set(() => SiteListLookupControl, ref _siteListLookupControl, value))
                {
                    // On changing, we need to verify whether we can validate the controls properties
                    // For that we call the SearchCommand RaiseCanExecuteChanged
                    RaiseCommandChanges();
                }
            }
        }

        public List<Lookup> CategoryTypeList
        {
            get { return _categoryTypeList; }
            set { Set(() => CategoryTypeList, ref _categoryTypeList, value); }
        }

        public List<Lookup> IssueTypeList
        {
            get { return _issueTypeList; }
            set { Set(() => IssueTypeList, ref _issueTypeList, value); }
        }

        public List<Lookup> ResolveStatusList
        {
            get { return _resolveStatusList; }
            set { Set(() => ResolveStatusList, ref _resolveStatusList, value); }
        }

        #endregion

        #region Commands

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Created on first access. CanSearch decides whether it is enabled, and Cleanup drops
            // it so that the next access builds a new one.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        #endregion

        #region Constructors

        public ManageSupportIssuesListViewModel() : base
        (
            "Manage Support Issues",
            "Manage Support Issues",
            new ResourceIcon("DocumentGeometry")

        )
        { 
            // The resolve view model sends a message with this token after a save that did not
            // come from the dashboard, and this view model answers by searching again.
            Messenger.Default.Register<string>(this, "ResolveRemarkSaveToken", OnResolveRemarkSave);
        }

        #endregion

        #region Methods (Overrides)

        protected override async void Initialise()
        {
            // Check to see if it is already set (by the parent)
            if (SideFilter == null)
            {
                // This is the first usage of the filter, so we load it locally
                SideFilter = new ReplicationOfficeListingSideViewModel(NavigationContext);

                // The handler is attached only to a filter created here, and not to one set by a
                // parent.
                SideFilter.ApplyFilterAction += FilterAction;
            }

            SearchRequest = new SupportRemarksSearchRequestViewModel(new SupportRemarksSearchRequest(), NavigationContext, false);
            // For example, if today is 15 June, FromDate becomes 15 March. A non-null FromDate
            // alone satisfies CanSearch, so searching is enabled from the start.
            SearchRequest.FromDate = DateTime.Today.AddMonths(-3);
            // The handler is attached after FromDate is set, so that default does not go through
            // SearchRequest_PropertyChanged.
            SearchRequest.PropertyChanged += SearchRequest_PropertyChanged;

            RaisePropertyChanged(() => SearchRequest);

            SiteListLookupControl = new ReplicationSiteDetailsWithCompanyLookupControlViewModel(
                NavigationContext, SiteListLookupControl_SelectedItemChanged);

            // The dropdowns, including the first Search, finish before base.Initialise runs.
            await InitialiseDropdowns();

            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            // A new collection replaces the old one on each refresh. Search does nothing until
            // this collection exists.
            SupportIssueList = new SupportIssueCollectionViewModel(NavigationContext);
        }

        public override void RaiseCommandChanges()
        {
            // Set the SearchCommand to be enabled or not (whether it's allowed)
            SearchCommand?.RaiseCanExecuteChanged();
        }

        #endregion

        #region Methods (Events)

        /// <summary>
        /// The message content is ignored, and any save message simply reruns the current search.
        /// </summary>
        private void OnResolveRemarkSave(object obj)
        {
            Search();
        }
        #endregion

        #region Methods (Helpers)

        private async Task InitialiseDropdowns()
        {
            ResolveStatusList = new List<Lookup>();
            // Search maps these identifiers: "All" sends IsResolved as null, "Yes" sends true and
            // "No" sends false.
            ResolveStatusList.Add(new Lookup() { Identifier = "All", Description = "All" });
            ResolveStatusList.Add(new Lookup() { Identifier = "Yes", Description = "Yes" });
            ResolveStatusList.Add(new Lookup() { Identifier = "No", Description = "No" });

            // This defaults to the "All" entry.
            SearchRequest.SelectedResolveStatus = ResolveStatusList.FirstOrDefault();

            CancellationToken token = CreateCurrentCancelationToken();
            // Categories are loaded before the first search is run.
            await Task.WhenAll
            (
                GetCategoryList(token)
            );

            Search();
        }

        private async Task GetIssueTypeList()
        {
            CancellationToken token = CreateCurrentCancelationToken();
            // The selected category's Identifier is converted to an int, or 0 is used when no
            // category (or no request) exists.
            int supportCategoryId = (SearchRequest != null && SearchRequest.SelectedCategoryType != null) ? Convert.ToInt32(SearchRequest.SelectedCategoryType.Identifier) : 0;

            #region Try-Catch

            AddIsBusy();
            try
            {
                IssueTypeList = await VMService.DataService.ReplicationCoreAPI
                    .GetSupportIssueTypes(supportCategoryId, token);
            }
            catch (OperationCanceledException)
            {
                // Means that the task was explicity canceled
            }
            finally
            {
                // This can be called from a background thread
                RemoveIsBusy();
            }

            #endregion
        }

        private async Task GetCategoryList(CancellationToken token)
        {
            #region Try-Catch

            AddIsBusy();
            try
            {
                CategoryTypeList = await VMService.DataService.ReplicationCoreAPI
                    .GetSupportCategories(token);
            }
            catch (OperationCanceledException)
            {
                // Means that the task was explicity canceled
            }
            finally
            {
                // This can be called from a background thread
                RemoveIsBusy();
            }

            #endregion
        }

        /// <summary>
        /// A missing site or site entity clears SiteId. The command re-check then lets CanSearch
        /// see the new selection.
        /// </summary>
        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteDetail> selectedSite)
        {
            if (selectedSite != null && selectedSite.Entity != null)
            {
                SearchRequest.SiteId = selectedSite.Entity.SiteId;
            }
            else
            {
                SearchRequest.SiteId = null;
            }

            // To change the CanSearch on this command
            RaiseCommandChanges();
        }

        #endregion

        #region SearchRequest_Properties

        private void SearchRequest_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            // Let's raise the change on the commands to allow them to change status, as any property change
            // may have to change whether you are allowed to Save, Load, Export, etc.
            RaiseCommandChanges();

            // Every property change re-checks the commands, but only a category change reloads the
            // issue types.
            if (eventOccurred != null && !string.IsNullOrEmpty(eventOccurred.PropertyName))
            {
                if (eventOccurred.PropertyName.Equals(nameof(SearchRequest.SelectedCategoryType)))
                {
                    // The issue types load without being awaited, and the handler returns at once.
                    Task GetIssueTypeOnCategoryChanged = GetIssueTypeList();
                }
            }
        }
        #endregion

        #region Methods (Helpers)

        /// <summary>
        /// Resets the search criteria and empties the lists. It does not reset
        /// SelectedResolveStatus or the office, and it does not run a search. Setting
        /// SelectedCategoryType to null raises the request's change handler, which reloads the
        /// issue types with category 0.
        /// </summary>
        private void Clear()
        {
            if (_searchRequest != null)
            {
                _searchRequest.SiteId = null;
                _searchRequest.SupportIssueId = null;
                _searchRequest.SelectedCategoryType = null;
                _searchRequest.SelectedIssueType = null;
                // This is a chained assignment: ToDate is set to null first, and FromDate then
                // takes that null. _searchRequest and SearchRequest are the same object here.
                _searchRequest.FromDate = SearchRequest.ToDate = null;
                _searchRequest.SupportIssueTypeId = SearchRequest.IssueCategoryId = null;

                RaisePropertyChanged(() => SearchRequest);
            }

            if (IssueTypeList != null)
            {
                IssueTypeList.Clear();
            }

            if (SupportIssueList != null)
            {
                SupportIssueList.Clear();
            }

            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.SelectedItem = null;
                SiteListLookupControl.Clear();
            }
        }

        private bool CanSearch()
        {
            // Needs at least one criterion. The resolve status does not count, so after Clear,
            // with only "All" left, the command stays disabled until a site, id, date, category or
            // issue type is set.
            return SearchRequest != null &&
            (
                SearchRequest.SiteId.HasValue
                || SearchRequest.SupportIssueId.HasValue
                || SearchRequest.FromDate.HasValue
                || SearchRequest.ToDate.HasValue
                || SearchRequest.SelectedIssueType != null
                || SearchRequest.SelectedCategoryType != null
                || (SiteListLookupControl != null
                    && SiteListLookupControl.SelectedItem != null
                    && SiteListLookupControl.SelectedItem.Entity != null)
            );
        }

        private void Search()
        {
            // Skipped when the collection has not yet been created by Refresh.
            if (SearchRequest != null && SupportIssueList != null)
            {
                // The selected lookups are turned into the request's numeric ids, and a missing
                // selection becomes null.
                SearchRequest.IssueCategoryId = SearchRequest.SelectedCategoryType != null ? Convert.ToInt32(SearchRequest.SelectedCategoryType.Identifier) : null;
                SearchRequest.SupportIssueTypeId = SearchRequest.SelectedIssueType != null ? Convert.ToInt32(SearchRequest.SelectedIssueType.Identifier) : null;
                // For example, "No" gives IsResolved = false, and both "All" and no selection give
                // null.
                SearchRequest.IsResolved = (SearchRequest.SelectedResolveStatus != null && SearchRequest.SelectedResolveStatus.Identifier != "All") ? SearchRequest.SelectedResolveStatus.Identifier == "Yes" : null;
                SearchRequest.CompanyId = SelectedOfficeId;

                // The collection is emptied before it gets the new parameters and reloads, so
                // stale rows are not kept.
                SupportIssueList.Clear();
                SupportIssueList.SetRequestParameter(SearchRequest.Entity);
                SupportIssueList.Refresh();
            }
        }

        #endregion

        #region Methods (Event - ApplyFilter)

        private void FilterAction()
        {
            // If the side filter is missing, both office values become null.
            SelectedOfficeName = (SideFilter != null) ? SideFilter.SelectedOfficeName : null;
            SelectedOfficeId = (SideFilter != null) ? SideFilter.SelectedOfficeId : null;

            if (SiteListLookupControl != null)
            {
                // The office id is passed to the site lookup and the collection before Search, so
                // all of them use the same office.
                SiteListLookupControl.SelectedOfficeId = SelectedOfficeId;
            }

            if (SupportIssueList != null)
            {
                SupportIssueList.SelectedOfficeId = SelectedOfficeId;
            }

            Search();
        }

        #endregion

        #region Methods (Cleanup)

        public override void Cleanup()
        {
            // This call matches the registration in the constructor.
            Messenger.Default.Unregister<string>(this, "ResolveRemarkSaveToken", OnResolveRemarkSave);

            if (SideFilter != null)
            {
                SideFilter.Cleanup();
                SideFilter = null;
            }

            _searchCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
