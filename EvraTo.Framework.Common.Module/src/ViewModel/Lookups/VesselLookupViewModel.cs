/*
 * Drives the vessel lookup screen: the user enters a vessel name or an accounting company id, runs
 * a search that fills a preview list, and confirms one row. Refresh takes the filter flags and the
 * selection callback from a VesselLookupParameter. Initialise builds the preview list with a first
 * filter and subscribes to its selection changes. Search copies every current value into that
 * list's filter before refreshing it. OnSelected hands the chosen row to OnSelectedVesselChange
 * and closes the screen, while Cleanup unsubscribes and releases the list, the callback and the
 * commands.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.ViewModel;

    public partial class VesselLookupViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Set from the parameter in Refresh and sent to the preview list as IsPFDLoy on each
        /// Search.
        /// </summary>
        private bool? _isPostFixtureCoy; // NOSONAR
        private bool _isVesselInPurchasingManagement;
        private bool _showPurchasingDateColumns;
        private string _searchText;
        /// <summary>
        /// True from Initialise until the first Search runs.
        /// </summary>
        private bool _isInitialLoad;
        private bool _isVesselsCurrentlyInManagement;
        private string _accountingCompanyId;
        private string _vesselName;
        private VesselLookupPreviewViewModel _vesselList;
        private bool _fetchOnlyActivatedAccountingCompanies;
        private bool? _avoidCoyIdCheck;
        private List<string> _vesselTypes;
        private bool _isFetchActiveUserResVessel;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        #endregion Private Fields

        #region Public Properties

        public bool ShowPurchasingDateColumns
        {
            get
            {
                return _showPurchasingDateColumns;
            }

            set
            {
                _ = Set(() => ShowPurchasingDateColumns, ref _showPurchasingDateColumns, value);
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsInitialLoad
        {
            get
            {
                return _isInitialLoad;
            }

            set
            {
                _ = Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        public bool IsVesselsCurrentlyInManagement
        {
            get
            {
                return _isVesselsCurrentlyInManagement;
            }

            set
            {
                _ = Set(() => IsVesselsCurrentlyInManagement, ref _isVesselsCurrentlyInManagement, value);
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }

            set
            {
                // A change here or to VesselName re-checks CanSearch, so the search command
                // becomes available as soon as either field is filled.
                if (Set(() => AccountingCompanyId, ref _accountingCompanyId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string VesselName
        {
            get
            {
                return _vesselName;
            }

            set
            {
                if (Set(() => VesselName, ref _vesselName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public VesselLookupPreviewViewModel VesselList
        {
            get
            {
                return _vesselList;
            }

            set
            {
                _ = Set(() => VesselList, ref _vesselList, value);
            }
        }

        public List<string> VesselTypes
        {
            get
            {
                return _vesselTypes;
            }

            set
            {
                _ = Set(() => VesselTypes, ref _vesselTypes, value);
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                // The command is created on first read; Cleanup nulls the field, so a later read
                // builds a new command.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }
        #endregion Public Properties

        #region Public Delegates

        /// <summary>
        /// Set from the parameter in Refresh and called with the chosen row in OnSelected.
        /// </summary>
        [SuppressMessage("Design", "CA1003:Use generic event handler instances", Justification = ".....")]
        public Action<BaseScrollItem<VesselLookupWrapper>> OnSelectedVesselChange;

        #endregion Public Delegates

        #region Constructor

        public VesselLookupViewModel() : base("Vessel Lookup", "Vessel Lookup", null)
        {
            // Design-time only: fills sample search values and a sample list so the designer has
            // data to show.
            if (IsInDesignMode)
            {
                VesselName = "Vessel";
                AccountingCompanyId = "3456";

                VesselList = new VesselLookupPreviewViewModel(new ManagementVesselFilter { VesselName = "SILVER" });
                VesselList.Refresh();
            }
        }

        #endregion Constructor

        #region Protected Methods

        protected override void Initialise()
        {
            IsInitialLoad = true;
            // The first filter carries only the values held so far. Search overwrites every filter
            // field before each query, including the flags that are not set here.
            VesselList = new VesselLookupPreviewViewModel(new ManagementVesselFilter
            {
                AccountingCompanyId = AccountingCompanyId,
                VesselName = VesselName,
                IsVesselsCurrentlyInManagement = IsVesselsCurrentlyInManagement,
                FetchOnlyActivatedAccountingCompanies = _fetchOnlyActivatedAccountingCompanies,
                IsVesselInPurchasingManagement = _isVesselInPurchasingManagement
            });
            // Removed again in Cleanup before the list is released.
            VesselList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        protected override void Refresh(object parameter)
        {
            // Any other parameter type leaves every value unchanged.
            if (parameter is VesselLookupParameter extra)
            {
                IsVesselsCurrentlyInManagement = extra.IsVesselsCurrentlyInManagement;
                OnSelectedVesselChange = extra.SelectedVesselChange;
                ShowPurchasingDateColumns = extra.ShowPurchasingDateColumns;
                _fetchOnlyActivatedAccountingCompanies = extra.FetchOnlyActivatedAccountingCompanies;
                _avoidCoyIdCheck = extra.AvoidCoyIdCheck;
                _isVesselInPurchasingManagement = extra.IsVesselsInPurchasingManagement;
                _isPostFixtureCoy = extra.IsPostFixtureCoy;
                // Takes the caller's list reference; Cleanup later clears that list.
                _vesselTypes = extra.VesselTypes;
                _isFetchActiveUserResVessel = extra.IsFetchActiveUserResVessel;
            }
        }

        public override void RaiseCommandChanges()
        {
            // Reading the command properties creates the commands when needed, so neither call is
            // skipped; both commands then re-query CanSelect and CanSearch.
            SelectCommand?.RaiseCanExecuteChanged();
            SearchCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion Protected Methods

        #region Private Methods

        private bool CanSearch()
        {
            // At least one field must be non-empty. For example, an empty VesselName with an
            // AccountingCompanyId set still allows a search.
            return !string.IsNullOrEmpty(VesselName) || !string.IsNullOrEmpty(AccountingCompanyId);
        }

        private void Search()
        {
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }

            // Every filter field is copied from the current values before each refresh, so flags
            // set by Refresh after Initialise still reach the query.
            VesselList.VesselFilter.AccountingCompanyId = AccountingCompanyId;
            VesselList.VesselFilter.VesselName = VesselName;
            VesselList.VesselFilter.IsVesselsCurrentlyInManagement = IsVesselsCurrentlyInManagement;
            VesselList.VesselFilter.FetchOnlyActivatedAccountingCompanies = _fetchOnlyActivatedAccountingCompanies;
            VesselList.VesselFilter.AvoidCoyIdCheck = _avoidCoyIdCheck;
            VesselList.VesselFilter.IsVesselInPurchasingManagement = _isVesselInPurchasingManagement;
            VesselList.VesselFilter.IsPFDLoy = _isPostFixtureCoy;
            VesselList.VesselFilter.VesselTypes = _vesselTypes;
            VesselList.VesselFilter.IsFetchActiveUserResVessel = _isFetchActiveUserResVessel;

            VesselList.Refresh();
            // Re-checks both commands so SelectCommand matches the list's selection after the
            // refresh.
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            return VesselList != null && VesselList.SelectedItem != null;
        }

        private void OnSelected()
        {
            // The callback runs only when a row is selected, but the screen closes either way.
            if (CanSelect())
            {
                OnSelectedVesselChange?.Invoke(VesselList.SelectedItem);
            }
            RaiseCommandChanges();
            Close();
        }

        public override void Cleanup()
        {
            // Unsubscribes before the list is cleaned up and dropped, so the released list no
            // longer calls back into this view model.
            if (VesselList is not null)
            {
                VesselList.OnSelectedItemChange -= OnSelectedItemChanged;
                VesselList.Cleanup();
                VesselList = null;
            }

            // This is the list received through the parameter, so clearing it also empties the
            // caller's list; the vessel control passes its own copy for that reason.
            if (_vesselTypes is not null)
            {
                _vesselTypes.Clear();
                _vesselTypes = null;
            }

            OnSelectedVesselChange = null;
            _searchCommand = null;
            _selectCommand = null;

            base.Cleanup();
        }

        #endregion Private Methods

        /// <summary>
        /// Unlike the Set-based properties, this raises PropertyChanged on every assignment, even
        /// when the value is unchanged; Initialise and Search both read the field behind it.
        /// </summary>
        public bool IsVesselInPurchasingManagement
        {
            get { return _isVesselInPurchasingManagement; }
            set
            {
                _isVesselInPurchasingManagement = value;
                RaisePropertyChanged(() => IsVesselInPurchasingManagement);
            }
        }

        public bool FetchOnlyActivatedAccountingCompanies
        {
            get { return _fetchOnlyActivatedAccountingCompanies; }
            set
            {
                _fetchOnlyActivatedAccountingCompanies = value;
                RaisePropertyChanged(() => FetchOnlyActivatedAccountingCompanies);
            }
        }
    }
}
