/*
 * Drives a package search screen where the user picks a site through a lookup, a package type and
 * subtype, in or out status, and a date range. PackageSearchRequest is the shared state. Its
 * PropertyChanged handler clears fields that depend on each other, keeps IsPackageTypeIn in step
 * and re-evaluates the search command. A search validates the form and then pushes the request
 * entity into PackageList through Reset, SetFilters and Refresh, in that order. Navigating in with
 * a DatabaseReplicationParameter replaces the request and runs that search at once. Cleanup
 * unhooks handlers and releases every child view model and list.
 */
namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.SiteWisePackagesHUB
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.Replication;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Enumerations.Replication;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class SiteWisePackageHubViewModel : BaseNavigationViewModel
    {
        #region Fields

        private ReplicationSiteDetailsLookupControlViewModel _siteListLookupControl;
        private SiteWisePackageCollectionViewModel _packageList;
        /// <summary>
        /// Mirrors whether the request's package type is In. The property-changed handler
        /// recomputes it on every request change.
        /// </summary>
        private bool _isPackageTypeIn;
        /// <summary>
        /// Set only when a search runs, so it follows the last executed search and not later edits
        /// to the form.
        /// </summary>
        private bool _isLogPackage;
        private bool _showResendRemarks;
        private PackageDetailRequestViewModel _packageSearchRequest;
        private SpecialisedObservableCollection<PackageType> _packageTypeList;
        private SpecialisedObservableCollection<PackageSubType> _packageSubTypeList;
        private SpecialisedObservableCollection<PackageInStatus> _packageInStatusList;
        private SpecialisedObservableCollection<PackageOutStatus> _packageOutStatusList;
        private string _siteListSearchText;
        private RelayCommand _searchPackagesCommand;
        private RelayCommand _clearCommand;

        #endregion

        #region Public Properties
        public ReplicationSiteDetailsLookupControlViewModel SiteListLookupControl
        {
            get { return _siteListLookupControl; }
            set { Set(() => SiteListLookupControl, ref _siteListLookupControl, value); }
        }

        public SiteWisePackageCollectionViewModel PackageList
        {
            get { return _packageList; }
            set { Set(() => PackageList, ref _packageList, value); }
        }

        public bool IsPackageTypeIn
        {
            get { return _isPackageTypeIn; }
            set { Set(() => IsPackageTypeIn, ref _isPackageTypeIn, value); }
        }

        public bool IsLogPackage
        {
            get { return _isLogPackage; }
            set { Set(() => IsLogPackage, ref _isLogPackage, value); }
        }

        public bool ShowResendRemarks
        {
            get { return _showResendRemarks; }
            set { Set(() => ShowResendRemarks, ref _showResendRemarks, value); }
        }

        public PackageDetailRequestViewModel PackageSearchRequest
        {
            get { return _packageSearchRequest; }
            set { Set(() => PackageSearchRequest, ref _packageSearchRequest, value); }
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

        public SpecialisedObservableCollection<PackageInStatus> PackageInStatusList
        {
            get { return _packageInStatusList; }
            set { Set(() => PackageInStatusList, ref _packageInStatusList, value); }
        }

        public SpecialisedObservableCollection<PackageOutStatus> PackageOutStatusList
        {
            get { return _packageOutStatusList; }
            set { Set(() => PackageOutStatusList, ref _packageOutStatusList, value); }
        }

        public string SiteListSearchText
        {
            get { return _siteListSearchText; }
            set { Set(() => SiteListSearchText, ref _siteListSearchText, value); }
        }

        public RelayCommand SearchPackagesCommand
        {
            // Created on first access. Its CanExecute is CanSearchPackageDetails, which
            // RaiseCommandChanges asks to be re-queried.
            get { return _searchPackagesCommand ?? (_searchPackagesCommand = new RelayCommand(SearchPackageDetails, CanSearchPackageDetails)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails)); }
        }

        #endregion

        public SiteWisePackageHubViewModel()
            : base("Package List", "Package List", new ResourceIcon("ManageLocationGeometry"))
        {
            AddValidationRules();
        }

        protected override void Initialise()
        {
            PackageList = new SiteWisePackageCollectionViewModel(NavigationContext);
            InitialiseDropdown();

            // OnSiteChanged is passed as the selection callback, and typed text is tracked
            // separately so the validation rule can spot text that matches no selected site.
            SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, OnSiteChanged);
            SiteListLookupControl.OnCurrentSearchTextChanged += SiteCurrentSearchTextChanged;
            // PackageSearchRequest is only created below, so on a first Initialise this call finds
            // it null and changes nothing.
            SetDefaultValues();

            PackageSearchRequest = new PackageDetailRequestViewModel(NavigationContext);
            // The handler is attached before the Out/Log assignments so that it can react to them
            // and set IsPackageTypeIn to false for Out.
            PackageSearchRequest.PropertyChanged += PackageSearchRequest_PropertyChanged;
            PackageSearchRequest.PackageType = PackageType.Out;
            PackageSearchRequest.PackageSubType = PackageSubType.Log;
        }

        public override void RaiseCommandChanges()
        {
            if (SearchPackagesCommand != null)
            {
                SearchPackagesCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        protected override void Refresh(object parameter)
        {
            var linkageParameter = parameter as DatabaseReplicationParameter;
            // The parameter is acted on only when it carries a listing request and both a vessel
            // id and a vessel name. Any other parameter falls straight through to the base
            // refresh.
            if (linkageParameter != null && linkageParameter.PackageListingRequest != null && !string.IsNullOrWhiteSpace(linkageParameter.VesselId) && !string.IsNullOrWhiteSpace(linkageParameter.VesselName))
            {
                // The form and lookup are cleared first so that no earlier input mixes with the
                // request built from the parameter.
                ClearDetails();
                PackageSearchRequest = new PackageDetailRequestViewModel(linkageParameter.PackageListingRequest, NavigationContext);
                PackageSearchRequest.PropertyChanged += PackageSearchRequest_PropertyChanged;
                if (this.PackageList != null)
                {
                    this.PackageList.Reset();
                    this.PackageList.SetFilters(this.PackageSearchRequest.Entity);
                    this.PackageList.Refresh();
                }

                if (this.SiteListLookupControl != null)
                {
                    // The lookup shows a site built from the parameter rather than one fetched
                    // from the list. A missing SiteId becomes 0 through GetValueOrDefault.
                    this.SiteListLookupControl.SelectedItem = new BaseScrollItem<SiteDetail>(new SiteDetail() { SiteId = linkageParameter.PackageListingRequest.SiteId.GetValueOrDefault(), SiteName = linkageParameter.VesselName, SiteNo = linkageParameter.VesselId }, NavigationContext);
                }
            }

            base.Refresh(parameter);
        }

        private void AddValidationRules()
        {
            // The rule fails when text is typed but no site is selected. For example, typing "abc"
            // without picking an entry gives "Select valid site or clear input", while an empty
            // box or a real selection passes.
            ValidationRules.Add(nameof(SiteListSearchText), () =>
            {
                if (this.SiteListLookupControl.SelectedItem == null && !string.IsNullOrEmpty(this.SiteListSearchText))
                {
                    return "Select valid site or clear input";
                }

                return null;
            });
        }

        /// <summary>
        /// Does nothing while PackageSearchRequest is null. Otherwise it makes In/Log the defaults
        /// and shows resend remarks for In.
        /// </summary>
        private void SetDefaultValues()
        {
            if (PackageSearchRequest != null)
            {
                IsPackageTypeIn = true;
                ShowResendRemarks = IsPackageTypeIn;
                PackageSearchRequest.PackageType = PackageType.In;
                PackageSearchRequest.PackageSubType = PackageSubType.Log;
            }
        }

        private void PackageSearchRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChanged)
        {
            // Clearing FromDate also clears ToDate, so an end date never stays without a start
            // date.
            if (propertyChanged.PropertyName == nameof(PackageSearchRequest.FromDate) && !PackageSearchRequest.FromDate.HasValue)
            {
                this.PackageSearchRequest.ToDate = null;
            }

            // In and out statuses belong to different package types, so a type change drops both
            // statuses.
            if (propertyChanged.PropertyName == nameof(PackageSearchRequest.PackageType))
            {
                PackageSearchRequest.PackageInStatus = null;
                PackageSearchRequest.PackageOutStatus = null;
            }

            this.IsPackageTypeIn = this.PackageSearchRequest.PackageType == PackageType.In;

            // Any change to the request can flip CanSearchPackageDetails, so the command is
            // re-queried after every change.
            this.RaiseCommandChanges();
        }

        private void OnSiteChanged(BaseScrollItem<SiteDetail> selectedSite)
        {
            // A cleared selection gives a null SiteId through the null-conditional chain. Clearing
            // the search text afterwards keeps the validation rule from flagging the chosen site's
            // text.
            PackageSearchRequest.SiteId = selectedSite?.Entity?.SiteId;
            this.RaiseCommandChanges();
            this.SiteListSearchText = null;
        }

        private void SiteCurrentSearchTextChanged(string searchText)
        {
            if (this.SiteListLookupControl != null)
            {
                this.SiteListSearchText = this.SiteListLookupControl.CurrentTextSearch;
            }
        }

        private void InitialiseDropdown()
        {
            PackageTypeList = new SpecialisedObservableCollection<PackageType>();
            // Every PackageType value is offered. The same is done for subtypes and in statuses
            // below.
            foreach (PackageType efRecordStatus in System.Enum.GetValues(typeof(PackageType)))
            {
                this.PackageTypeList.Add(efRecordStatus);
            }

            PackageSubTypeList = new SpecialisedObservableCollection<PackageSubType>();
            foreach (PackageSubType efRecordStatus in System.Enum.GetValues(typeof(PackageSubType)))
            {
                this.PackageSubTypeList.Add(efRecordStatus);
            }

            PackageInStatusList = new SpecialisedObservableCollection<PackageInStatus>();
            foreach (PackageInStatus efRecordStatus in System.Enum.GetValues(typeof(PackageInStatus)))
            {
                this.PackageInStatusList.Add(efRecordStatus);
            }

            PackageOutStatusList = new SpecialisedObservableCollection<PackageOutStatus>();
            foreach (PackageOutStatus efRecordStatus in System.Enum.GetValues(typeof(PackageOutStatus)))
            {
                // Out statuses offer every value except Loading and Completed.
                if (efRecordStatus != PackageOutStatus.Loading && efRecordStatus != PackageOutStatus.Completed)
                {
                    this.PackageOutStatusList.Add(efRecordStatus);
                }
            }
        }

        /// <summary>
        /// Type and subtype must both be set, plus at least one narrowing filter: a site, a from
        /// date, an in status or an out status. A to date on its own does not enable the search.
        /// For example, type Out, subtype Log and only ToDate set gives false, and adding FromDate
        /// gives true.
        /// </summary>
        private bool CanSearchPackageDetails()
        {
            return this.PackageSearchRequest != null
                && this.PackageSearchRequest.PackageType != null
                && this.PackageSearchRequest.PackageSubType != null 
                && (this.PackageSearchRequest.SiteId != null 
                    || this.PackageSearchRequest.FromDate != null 
                    || (PackageSearchRequest.ToDate != null && this.PackageSearchRequest.FromDate != null)
                    || this.PackageSearchRequest.PackageInStatus != null
                    || this.PackageSearchRequest.PackageOutStatus != null);  
        }

        private void SearchPackageDetails()
        {
            // Validate runs the rules from AddValidationRules, so unmatched site text blocks the
            // search.
            if (this.Validate())
            {
                IsLogPackage = PackageSearchRequest.PackageSubType == PackageSubType.Log;
                this.ShowResendRemarks = this.IsPackageTypeIn;
                // Only the status that matches the chosen type is kept, so the entity sent to the
                // list never carries the other direction's status.
                if (PackageSearchRequest.PackageType == PackageType.In && PackageSearchRequest.PackageOutStatus != null)
                {
                    PackageSearchRequest.PackageOutStatus = null;
                }
                else if (PackageSearchRequest.PackageType == PackageType.Out && PackageSearchRequest.PackageInStatus != null)
                {
                    PackageSearchRequest.PackageInStatus = null;
                }

                if (this.PackageList != null)
                {
                    // The list is reset before the new filters are set and the refresh runs, so
                    // rows from the previous search are not kept.
                    this.PackageList.Reset();
                    this.PackageList.SetFilters(this.PackageSearchRequest.Entity);
                    this.PackageList.Refresh();
                }
            }
        }

        /// <summary>
        /// Resets the form to Out/Log with no site, dates or statuses. This is a different default
        /// from the In/Log set by SetDefaultValues.
        /// </summary>
        private void ClearDetails()
        {
            if (PackageSearchRequest != null)
            {
                PackageSearchRequest.SiteId = null;
                PackageSearchRequest.FromDate = null;
                PackageSearchRequest.ToDate = null;
                PackageSearchRequest.PackageInStatus = null;
                PackageSearchRequest.PackageOutStatus = null;
                PackageSearchRequest.PackageType = PackageType.Out;
                PackageSearchRequest.PackageSubType = PackageSubType.Log;
            }

            if (this.SiteListLookupControl != null)
            {
                this.SiteListLookupControl.SelectedItem = null;
                this.SiteListLookupControl.Clear();
            }

            if (this.PackageList != null)
            {
                // The list is reset but not refreshed, so it stays as Reset leaves it until the
                // next search.
                this.PackageList.Reset();
            }

            this.SiteListSearchText = null;
        }

        public override void Cleanup()
        {
            if (this.PackageList != null)
            {
                this.PackageList.Cleanup();
                this.PackageList = null;
            }

            if (this.SiteListLookupControl != null)
            {
                // The handler is unhooked before the reference is dropped, so the lookup no longer
                // calls back into this view model.
                this.SiteListLookupControl.OnCurrentSearchTextChanged -= SiteCurrentSearchTextChanged;
                this.SiteListLookupControl.Cleanup();
                this.SiteListLookupControl.SelectedItem = null;
                this.SiteListLookupControl = null;
            }

            if (this.PackageSearchRequest != null)
            {
                this.PackageSearchRequest.Cleanup();
                // Unsubscribing here stops the request's change events from reaching a view model
                // that has been cleaned up.
                this.PackageSearchRequest.PropertyChanged -= PackageSearchRequest_PropertyChanged;
                this.PackageSearchRequest = null;
            }

            if (this.PackageTypeList != null)
            {
                this.PackageTypeList.Cleanup();
                this.PackageTypeList = null;
            }

            if (this.PackageSubTypeList != null)
            {
                this.PackageSubTypeList.Cleanup();
                this.PackageSubTypeList = null;
            }

            if (this.PackageInStatusList != null)
            {
                this.PackageInStatusList.Cleanup();
                this.PackageInStatusList = null;
            }

            if (this.PackageOutStatusList != null)
            {
                this.PackageOutStatusList.Cleanup();
                this.PackageOutStatusList = null;
            }

            // The lazy getters would build new commands if they were read after cleanup.
            _searchPackagesCommand = null;
            _clearCommand = null;

            base.Cleanup();
        }
    }
}
