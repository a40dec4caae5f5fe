/*
 * Shows the vessel-profile part of one management record: a client portfolio list for that record
 * and a fixed set of explanatory texts for the authorization limit columns. The header for those
 * columns carries the group currency from global settings, or "USD" when none is set. The
 * constructor builds the portfolio list, refreshes it and fills the text properties, in that
 * order. Busy state is raised before the portfolio refresh and cleared by the list's
 * OnRefreshComplete event, so the two must stay wired together. Cleanup detaches that handler and
 * disposes both the portfolio list and the management detail it was given.
 */
using EvraTo.Framework.Common.ViewModel;
using ViewModelBase = EvraTo.Framework.Common.Module.ViewModelBase;
using ViewModel = EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ManagementVesselProfileDetailsViewModel : BaseViewModel
    {
        #region Properties

        private ViewModelBase.VesselManagementDetailViewModel _selectedVesselManagementDetail;
        public ViewModelBase.VesselManagementDetailViewModel SelectedVesselManagementDetail
        {
            get { return _selectedVesselManagementDetail; }
            set { Set(() => SelectedVesselManagementDetail, ref _selectedVesselManagementDetail, value); }
        }

        private ViewModelBase.ClientPortfolioCollectionViewModel _clientPortfolioList;
        public ViewModelBase.ClientPortfolioCollectionViewModel ClientPortfolioList
        {
            get { return _clientPortfolioList; }
            set { Set(() => ClientPortfolioList, ref _clientPortfolioList, value); }
        }

        private string _authorizationLimitNote;
        /// <summary>
        /// The text properties below have getters only; their fields are set once in
        /// SetAuthorizationLimitAdditionalDetails, which raises the change notifications itself.
        /// </summary>
        public string AuthorizationLimitNote { get { return _authorizationLimitNote; } }
        private string _vesselAuthorizationLimit;
        public string VesselAuthorizationLimit { get { return _vesselAuthorizationLimit; } }
        private string _officeAuthorizationLimit;
        public string OfficeAuthorizationLimit { get { return _officeAuthorizationLimit; } }
        private string _level1AuthorizationLimit;
        public string Level1AuthorizationLimit { get { return _level1AuthorizationLimit; } }
        private string _level2AuthorizationLimit;
        public string Level2AuthorizationLimit { get { return _level2AuthorizationLimit; } }
        private string _level3AuthorizationLimit;
        public string Level3AuthorizationLimit { get { return _level3AuthorizationLimit; } }
        private string _clientAuthorizationLimit;
        public string ClientAuthorizationLimit { get { return _clientAuthorizationLimit; } }
        private string _freightLimit;
        public string FreightLimit { get { return _freightLimit; } }

        private string _groupCurrency;
        public string GroupCurrency { get { return _groupCurrency; } set { Set(() => GroupCurrency, ref _groupCurrency, value); } }

        private string _authorizationLimitHeader;
        public string AuthorizationLimitHeader { get { return _authorizationLimitHeader; } set { Set(() => AuthorizationLimitHeader, ref _authorizationLimitHeader, value); } }


        #endregion Properties

        #region Constructors

        public ManagementVesselProfileDetailsViewModel(INavigationContext navigationContext, ViewModelBase.VesselManagementDetailViewModel selectedVesselManagementDetail)
            : base(navigationContext)
        {
            _selectedVesselManagementDetail = selectedVesselManagementDetail;
            // Falls back to "USD" when global settings are missing or their group currency is
            // blank.
            GroupCurrency = VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency) 
                                ? VMService.ModuleService.GlobalSettings.GroupCurrency : "USD";
            // Must run after GroupCurrency is set; for example "EUR" gives "Authorization Limit
            // (EUR)".
            AuthorizationLimitHeader = string.Format("Authorization Limit ({0})", GroupCurrency);
            // The list must exist before RefreshClientPortfolioList, which does nothing while it
            // is null.
            InitialiseClientPortfolioList();
            RefreshClientPortfolioList();
            SetAuthorizationLimitAdditionalDetails();
        }

        #endregion Constructors

        #region Private Methods

        private void InitialiseClientPortfolioList()
        {
            // Built once, and only when a management detail was supplied; with no detail there is
            // no list and no busy state is raised.
            if (_clientPortfolioList == null && _selectedVesselManagementDetail != null)
            {
                ClientPortfolioList = new ViewModelBase.ClientPortfolioCollectionViewModel(NavigationContext, _selectedVesselManagementDetail.VesselManagementId);
                // Pairs with the AddIsBusy in RefreshClientPortfolioList, so every refresh of the
                // list clears its busy entry when it completes.
                ClientPortfolioList.OnRefreshComplete += RemoveIsBusy;
            }
        }

        private void RefreshClientPortfolioList()
        {
            if (_clientPortfolioList != null)
            {
                // Busy is added here but removed only through OnRefreshComplete, not when this
                // call returns.
                AddIsBusy();
                _clientPortfolioList.Refresh();
            }
        }
        /// <summary>
        /// Fills each text field directly and raises a change notification per property, since the
        /// properties have no setters.
        /// </summary>
        private void SetAuthorizationLimitAdditionalDetails()
        {
            _authorizationLimitNote = "Authorization Limits for Purchase Orders and Invoices:";
            RaisePropertyChanged(() => AuthorizationLimitNote);
            _vesselAuthorizationLimit = "If an amount is displayed, the Fleet Manager and Purchasing Manager must also approve the PO. If zero, no additional approval is required.";
            RaisePropertyChanged(() => VesselAuthorizationLimit);
            _officeAuthorizationLimit = "The PO can be issued with Superintendent’s authorization up to this amount (no additional approval required). Above this level, the Fleet Manager and Purchasing Manager must also authorize.";
            RaisePropertyChanged(() => OfficeAuthorizationLimit);
            _level1AuthorizationLimit = "Above this level, those with Level 1 authorization must approve the PO (e.g. Technical Director) before it can be issued (in addition to Office approval).";
            RaisePropertyChanged(() => Level1AuthorizationLimit);
            _level2AuthorizationLimit = "Above this level, those with Level 2 authorization must approve the PO (e.g. Managing Director) before it can be issued (in addition to Level 1 approval).";
            RaisePropertyChanged(() => Level2AuthorizationLimit);
            _level3AuthorizationLimit = "Above this level, those with Level 3 authorization must approve the PO (e.g. CEO) before it can be issued (in addition to Office approval).";
            RaisePropertyChanged(() => Level3AuthorizationLimit);
            _clientAuthorizationLimit = "Above this level, Clients must provide approval for the PO before it can be issued. If 0, no additional approval is required.";
            RaisePropertyChanged(() => ClientAuthorizationLimit);
            _freightLimit = "This freight order exceeds the authorisation limit, please ensure you have requested approval before issuing.";
            RaisePropertyChanged(() => FreightLimit);
        }

        #endregion Private Methods

        public override void Cleanup()
        {
            if(_selectedVesselManagementDetail != null)
            {
                // The detail passed to the constructor is cleaned up here, so the caller should
                // not go on using it after this view model is cleaned up.
                _selectedVesselManagementDetail.Cleanup();
                _selectedVesselManagementDetail = null;
            }
            if (_clientPortfolioList != null)
            {
                // The handler is detached before the list is cleaned up, so the list no longer
                // holds a reference back to this view model.
                ClientPortfolioList.OnRefreshComplete -= RemoveIsBusy;
                _clientPortfolioList.Cleanup();
                _clientPortfolioList = null;
            }
            base.Cleanup();
        }
    }
}
