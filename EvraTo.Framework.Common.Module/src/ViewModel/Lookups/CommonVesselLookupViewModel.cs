/*
 * Drives the full vessel lookup page. Refresh reads a VesselLookupParameter into the filter fields
 * and the caller's callback. Initialise creates the VesselList preview from those fields, and
 * Search copies the current name, company id and flags into VesselList.VesselFilter before
 * refreshing it. SelectCommand hands VesselList.SelectedItem to the callback and closes the page.
 * Cleanup detaches from VesselList and drops the callback and both commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class CommonVesselLookupViewModel : BaseNavigationViewModel
    {
        private bool _isVesselInPurchasingManagement;
        private bool _showPurchasingDateColumns;
        /// <summary>
        /// The caller's callback, set from the VesselLookupParameter; because it is public it can
        /// also be assigned directly.
        /// </summary>
        public Action<BaseScrollItem<VesselLookupWrapper>> OnSelectedVesselChange;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        private string _searchText;
        /// <summary>
        /// True until the first search runs; Search turns it off.
        /// </summary>
        private bool _isInitialLoad;
        private bool _isVesselsCurrentlyInManagement;
        private string _accountingCompanyId;
        private string _vesselName;
        /// <summary>
        /// Created in Initialise, or in the constructor at design time. Cleanup sets it back to
        /// null.
        /// </summary>
        private CommonVesselLookupPreviewViewModel _vesselList;
        private bool _fetchOnlyActivatedAccountingCompanies;
        /// <summary>
        /// Reaches the preview only through Search, because the filter built in Initialise doesn't
        /// set it.
        /// </summary>
        private bool? _avoidCoyIdCheck;

        public bool ShowPurchasingDateColumns
        {
            get { return _showPurchasingDateColumns; }
            set { Set(() => ShowPurchasingDateColumns, ref _showPurchasingDateColumns, value); }
        }

       

        public string SearchText
        {
            get { return _searchText; }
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
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }

        public bool IsVesselsCurrentlyInManagement
        {
            get { return _isVesselsCurrentlyInManagement; }
            set { Set(() => IsVesselsCurrentlyInManagement, ref _isVesselsCurrentlyInManagement, value); }
        }

        /// <summary>
        /// Set returns true only when the value actually changed, so the commands are re-evaluated
        /// only then. This keeps the Search button in step with CanSearch as the field is edited.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                if (Set(() => AccountingCompanyId, ref _accountingCompanyId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                if (Set(() => VesselName, ref _vesselName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public CommonVesselLookupPreviewViewModel VesselList
        {
            get { return _vesselList; }
            set { Set(() => VesselList, ref _vesselList, value); }
        }

        #region Command

        /// <summary>
        /// Each command is created on first access; Cleanup clears its field, so a later access
        /// builds a new one.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));

        public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));

        #endregion Command

        /// <summary>
        /// At design time this fills sample values and loads a preview list so the page shows
        /// content; at run time nothing is set here.
        /// </summary>
        public CommonVesselLookupViewModel() : base("Vessel Lookup", "Vessel Lookup", null)
        {
            if (IsInDesignMode)
            {
                VesselName = "Vessel";
                AccountingCompanyId = "3456";
                VesselList =
                    new CommonVesselLookupPreviewViewModel(
                        new EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselLookupSearchRequest()
                            {VesselName = "SILVER"});
                VesselList.Refresh();
            }
        }

        /// <summary>
        /// Builds the preview from the values held at this moment. Values set afterwards reach the
        /// preview only when Search copies them in.
        /// </summary>
        protected override void Initialise()
        {
            IsInitialLoad = true;
            VesselList = new CommonVesselLookupPreviewViewModel(new EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselLookupSearchRequest()
            {
                AccountingCompanyId = AccountingCompanyId,
                VesselName = VesselName,
                IsVesselsCurrentlyInManagement = IsVesselsCurrentlyInManagement,
                FetchOnlyActivatedAccountingCompanies = _fetchOnlyActivatedAccountingCompanies,
                IsVesselInPurchasingManagement = _isVesselInPurchasingManagement
            });
            // Paired with the removal in Cleanup, so the preview's event no longer references this
            // view model once the page is cleaned up.
            VesselList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        /// <summary>
        /// Reads the caller's settings and callback from the parameter the lookup is opened with.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        /// <summary>
        /// Re-evaluates Search and Select first, then the base class's commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            SelectCommand?.RaiseCanExecuteChanged();
            SearchCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Anything other than a VesselLookupParameter, null included, leaves the current values
        /// and callback untouched.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is VesselLookupParameter)
            {
                var action = parameter as VesselLookupParameter;
                if (action != null)
                {
                    IsVesselsCurrentlyInManagement = action.IsVesselsCurrentlyInManagement;
                    // This is the callback that OnSelected later invokes with the chosen vessel.
                    OnSelectedVesselChange = action.SelectedVesselChange;
                    ShowPurchasingDateColumns = action.ShowPurchasingDateColumns;
                    _fetchOnlyActivatedAccountingCompanies = action.FetchOnlyActivatedAccountingCompanies;
                    _avoidCoyIdCheck = action.AvoidCoyIdCheck;
                    _isVesselInPurchasingManagement = action.IsVesselsInPurchasingManagement;
                }
            }
        }

        /// <summary>
        /// Either field filled is enough. For example, VesselName "" with AccountingCompanyId
        /// "3456" gives true, while both null or empty gives false.
        /// </summary>
        private bool CanSearch()
        {
            return !string.IsNullOrEmpty(VesselName) || !string.IsNullOrEmpty(AccountingCompanyId);
        }

        private void Search()
        {
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }

            // Copies the six filter values again on every search, so flags from Refresh and edits
            // to the fields take effect even if they changed after Initialise.
            VesselList.VesselFilter.AccountingCompanyId = AccountingCompanyId;
            VesselList.VesselFilter.VesselName = VesselName;
            VesselList.VesselFilter.IsVesselsCurrentlyInManagement = IsVesselsCurrentlyInManagement;
            VesselList.VesselFilter.FetchOnlyActivatedAccountingCompanies = _fetchOnlyActivatedAccountingCompanies;
            VesselList.VesselFilter.AvoidCoyIdCheck = _avoidCoyIdCheck;
            VesselList.VesselFilter.IsVesselInPurchasingManagement = _isVesselInPurchasingManagement;
            VesselList.Refresh();
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            return VesselList != null && VesselList.SelectedItem != null;
        }

        /// <summary>
        /// The callback runs only when a selection exists, but the page closes either way.
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {
                if (OnSelectedVesselChange != null)
                {
                    OnSelectedVesselChange.Invoke(VesselList.SelectedItem);
                }
            }

            RaiseCommandChanges();
            Close();
        }

        /// <summary>
        /// Unsubscribes before cleaning up the preview and setting it to null. It then drops the
        /// callback so the caller is no longer referenced, and clears the command fields so they
        /// are rebuilt on next access.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselList != null)
            {
                VesselList.OnSelectedItemChange -= OnSelectedItemChanged;
                VesselList.Cleanup();
                VesselList = null;
            }

            OnSelectedVesselChange = null;
            _searchCommand = null;
            _selectCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Raises the change notification on every set, even for an equal value, unlike the
        /// Set-based properties above.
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

        /// <summary>
        /// Uses the same always-notify setter; the value reaches the preview in Initialise and
        /// again on each Search.
        /// </summary>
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
