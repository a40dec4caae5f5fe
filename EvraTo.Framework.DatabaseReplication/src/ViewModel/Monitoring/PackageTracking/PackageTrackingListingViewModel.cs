/*
 * Drives a package tracking search screen. The user fills a PackageTrackerRequestViewModel and may
 * pick a site from a lookup; Search then hands the request entity to
 * PackageTrackingCollectionViewModel, which clears, takes the parameter and reloads. Initialise
 * builds the request, the site lookup and the package type and subtype choice lists. Refresh
 * creates the result collection, so Search does nothing until Refresh has run. Edits to the
 * request, a new lookup control or a site selection all call RaiseCommandChanges, which makes the
 * Search button re-query CanSearch, and Cleanup detaches the request handler and releases the
 * lookup, request and result list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.Data;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.PackageTracking
{
    public class PackageTrackingListingViewModel : BaseNavigationViewModel
    {
        #region <<< Fields >>>
        private PackageTrackerRequestViewModel _searchRequest;
        private PackageTrackingCollectionViewModel _packageTrackingList;
        private SpecialisedObservableCollection<PackageType> _packageTypeList;
        private SpecialisedObservableCollection<PackageSubType> _packageSubTypeList;
        private ReplicationSiteDetailsLookupControlViewModel _siteListLookupControl;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        #endregion

        #region <<< Properties >>>
        public PackageTrackerRequestViewModel SearchRequest
        {
            get { return _searchRequest; }
            set
            {
                Set(() => SearchRequest, ref _searchRequest, value);
            }
        }
        public PackageTrackingCollectionViewModel PackageTrackingList
        {
            get { return _packageTrackingList; }
            set { Set(() => PackageTrackingList, ref _packageTrackingList, value); }
        }
        public SpecialisedObservableCollection<PackageType> PackageTypeList
        {
            get { return _packageTypeList; }
            set { Set(() => PackageTypeList, ref _packageTypeList, value); }
        }
        public SpecialisedObservableCollection<PackageSubType> PackageSubTypeList
        {
            get { return _packageSubTypeList; }
            set { Set(() => PackageSubTypeList, ref _packageSubTypeList, value); }
        }
        public ReplicationSiteDetailsLookupControlViewModel SiteListLookupControl
        {
            get { return _siteListLookupControl; }
            set
            {
                // Set returns true only when the reference actually changes, so Search
                // availability is re-checked just for a new lookup control, including the null
                // assigned in Cleanup.
                if (Set(() => SiteListLookupControl, ref _siteListLookupControl, value))
                    RaiseCommandChanges();
            }
        }
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }
        #endregion
        public PackageTrackingListingViewModel() : base("Package Tracking", "Package Tracking", new ResourceIcon("PackageTrackingGeometry"))
        {
            // At design time there is no live navigation context, so a design context is hooked
            // and one sample row is added so the designer shows a populated list.
            if (IsInDesignMode)
            {
                HookContext(Framework.Common.Services.Default.NavigationContext.DesignContext());
                PackageTrackingList = new PackageTrackingCollectionViewModel(NavigationContext);
                PackageTrackingList.Add(new Framework.Common.Module.ViewModelBase.PackageTrackerDetailViewModel(NavigationContext, false)
                {
                    VesselId = "Glas000005874",
                    VesselName = "Example Voyager",
                    PackageNumber = 1235,
                    Date = DateTime.Today,
                    Description = "Process reading file started",
                    RunId = 1254
                });
            }
        }
        protected override void Initialise()
        {
            // The request starts as a Service package of Normal subtype; Clear leaves these two
            // values untouched.
            SearchRequest = new PackageTrackerRequestViewModel(NavigationContext, false);
            SearchRequest.PackageType = PackageType.Service;
            SearchRequest.PackageSubType = PackageSubType.Normal;

            // Every property change on the request re-evaluates CanSearch, so typing a criterion
            // enables Search at once; Cleanup removes this handler again.
            SearchRequest.PropertyChanged += SearchRequest_PropertyChanged;

            // The lookup reports selections through this callback, which copies the chosen site's
            // SiteId into the request.
            SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, this.SiteListLookupControl_SelectedItemChanged);

            PackageTypeList = new SpecialisedObservableCollection<PackageType>();
            // Enum.GetValues yields every declared value ordered by underlying value, so the
            // choice list always matches the enum without a hand-kept list.
            foreach (var type in Enum.GetValues(typeof(PackageType)))
            {
                PackageTypeList.Add((PackageType)type);
            }

            PackageSubTypeList = new SpecialisedObservableCollection<PackageSubType>();
            foreach (var type in Enum.GetValues(typeof(PackageSubType)))
            {
                PackageSubTypeList.Add((PackageSubType)type);
            }
        }
        protected override void Refresh(object parameter)
        {
            // Each refresh replaces the result list with an empty collection; Search depends on
            // this instance because it skips the reload while PackageTrackingList is null.
            PackageTrackingList = new PackageTrackingCollectionViewModel(NavigationContext);
        }

        public override void RaiseCommandChanges()
        {
            // The getter creates the command on first use, so this call also builds SearchCommand
            // if nothing has bound to it yet.
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
        }
        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteDetail> selectedSite)
        {
            // A cleared lookup or an item without an entity removes the site filter by setting
            // SiteId to null rather than keeping the previous site.
            if (selectedSite != null && selectedSite.Entity != null)
            {
                SearchRequest.SiteId = selectedSite.Entity.SiteId;
            }
            else
            {
                SearchRequest.SiteId = null;
            }
            RaiseCommandChanges();
        }
        private void SearchRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }
        private void Clear()
        {
            if (_searchRequest != null)
            {

                // Only the free criteria are reset, and PackageType and PackageSubType keep their
                // values; RaisePropertyChanged afterwards makes bindings to SearchRequest re-read
                // the changed object.
                _searchRequest.SiteId = null;
                SearchRequest.Description = null;
                _searchRequest.FromDate = SearchRequest.ToDate = null;
                _searchRequest.RunId = SearchRequest.PackageNumber = null;
                RaisePropertyChanged(() => SearchRequest);
            }
            if (SiteListLookupControl != null)
            {
                // Resetting the lookup as well keeps the shown site in step with the SiteId
                // cleared above.
                SiteListLookupControl.SelectedItem = null;
                SiteListLookupControl.Clear();
            }
        }
        private bool CanSearch()
        {
            // True when at least one narrowing criterion is present: site id, non-blank
            // description, either date, package number, run id, or a lookup selection with an
            // entity. Package type and subtype never count, so a request holding only FromDate =
            // today enables Search, while one with only the default Service/Normal does not.
            // Returns false when no request exists.
            return SearchRequest != null ? (SearchRequest.SiteId != null || !string.IsNullOrWhiteSpace(SearchRequest.Description) || SearchRequest.FromDate != null || SearchRequest.ToDate != null || SearchRequest.PackageNumber != null || SearchRequest.RunId != null || (SiteListLookupControl != null && SiteListLookupControl.SelectedItem != null && SiteListLookupControl.SelectedItem.Entity != null)) : false;
        }
        private void Search()
        {
            if (SearchRequest != null && SearchRequest != null)
            {
                if (PackageTrackingList != null)
                {
                    // The order matters: old rows are cleared, the request entity is passed as the
                    // parameter, and only then does Refresh load rows for it.
                    PackageTrackingList.Clear();
                    PackageTrackingList.SetRequestParameter(SearchRequest.Entity);
                    PackageTrackingList.Refresh();
                }
            }
        }

        public override void Cleanup()
        {
            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.Cleanup();
                SiteListLookupControl = null;
            }

            if (SearchRequest != null)
            {
                // The handler is removed before the request is cleaned up and dropped, so later
                // changes on the old request no longer reach RaiseCommandChanges.
                SearchRequest.PropertyChanged -= SearchRequest_PropertyChanged;
                SearchRequest.Cleanup();
                SearchRequest = null;
            }
            if (PackageTrackingList != null)
            {
                PackageTrackingList.Cleanup();
                PackageTrackingList = null;
            }
            _searchCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }
    }
}
