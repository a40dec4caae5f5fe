/*
 * Drives a dialog that links a supplier, or any supplier, and a set of client companies to an
 * invoice schedule rate. Refresh reads the caller's parameters and builds the supplier,
 * responsible-office and owner company lookups. Initialise and Search build the client grid the
 * user picks from. Property setters keep the direct/indirect flags, the any-supplier and
 * any-client options and the command states in step. Save checks the choice and fills the shared
 * InvCfgRequestDetail entity along one of three paths, chosen by IsRechargePrecoding and
 * IsDirectInvoice. It then sends the entity to the accounts service, closes the dialog and
 * messages the parent screen with the schedule rate ID.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Base;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.ShipSure;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Language;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using CompanyType = EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    /// <summary>
    /// Relies on inherited dirty and busy tracking, cancellation tokens, dialog and data services,
    /// and the Refresh/Initialise hooks overridden below.
    /// </summary>
    public class AddSupplierDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region prop

        #region private property

        /// <summary>
        /// Offers only activated, AP-valid Supplier companies. Its selection becomes the
        /// destination company on indirect saves and the source company on recharge saves.
        /// </summary>
        private CompanyLookupControlViewModel _supplierLookup;
        /// <summary>
        /// Client grid, replaced by each Search. Its SelectedItems supply the company list on every
        /// save path.
        /// </summary>
        private ApplicableForCompanyCollection _clientList;
        private string _labelValue;
        private string _coyAndCoyNameDisplay;
        private IEnumerable<KeyValuePair<CompanyType, string>> _filterType;
        /// <summary>
        /// Null means no filter is chosen, so Search queries all four types held in FilterType.
        /// </summary>
        private KeyValuePair<CompanyType, string>? _selectedFilterType;
        /// <summary>
        /// True only while the selected filter is ClientOffice. It gates the responsible office,
        /// owner and vessel type filters.
        /// </summary>
        private bool _isFilterLookUpsEnable;
        private CompanyLookupControlViewModel _responsibleOfficeLookup;
        /// <summary>
        /// Request wrapper shared by all save paths. Refresh recreates it, and it carries the
        /// schedule rate ID used in the closing message.
        /// </summary>
        private INVCFGIndirectRequestMainViewModel _invCfgRequestDetail;
        /// <summary>
        /// When true, saves send a null supplier company ID instead of the lookup's selection.
        /// </summary>
        private bool _isAnySupplier;
        /// <summary>
        /// When true, saves send an empty company list and the 50-client limit is skipped.
        /// </summary>
        private bool _isAnyClient;
        private string _supplierLabelValue;
        /// <summary>
        /// Chooses the save path: true goes to the recharge precoding path, false to the
        /// direct/indirect path. It starts true and is replaced by the "isSupplier" parameter.
        /// </summary>
        private bool _isRechargePrecoding;
        /// <summary>
        /// Accounting company ID from the caller. It is the source company on direct and indirect
        /// saves, the destination on recharge saves, and the ID the chosen supplier is compared
        /// with.
        /// </summary>
        private string companyCoyId;
        private string _clientListLabelValue;
        private string _clientSearchLabelValue;
        private string _gridClientLabelValue;
        private bool _isDirectInvoice;
        private bool _isIndirectInvoice;
        private bool _isAnySupplierEnable;
        private CompanyLookupControlViewModel _ownerCompanyLookup;
        private List<VesselManOffType> _vesselManagementTypes;
        private VesselManOffType? _selectedVesselManagementType;
        /// <summary>
        /// Passed into each new client list, and on its own enough to enable Search.
        /// </summary>
        private bool _fetchOnlyAPEnabled;
        private string _searchText;
        private string _supplierLookUpLabelValue;
        private bool _isAnyClientEnable;
        #endregion private property

        #region public property

        public CompanyLookupControlViewModel SupplierLookup
        {
            get { return _supplierLookup; }
            set { Set(() => SupplierLookup, ref _supplierLookup, value); }
        }

        public ApplicableForCompanyCollection ClientList
        {
            get { return _clientList; }
            set { Set(() => ClientList, ref _clientList, value); }
        }

        public string LabelValue
        {
            get { return _labelValue; }
            set { Set(() => LabelValue, ref _labelValue, value); }
        }

        public string CoyAndCoyNameDisplay
        {
            get { return _coyAndCoyNameDisplay; }
            set { Set(() => CoyAndCoyNameDisplay, ref _coyAndCoyNameDisplay, value); }
        }

        #endregion public property

        #region view Properties

        public IEnumerable<KeyValuePair<CompanyType, string>> FilterType
        {
            get { return _filterType; }
            set { Set(() => FilterType, ref _filterType, value); }
        }

        public KeyValuePair<CompanyType, string>? SelectedFilterType
        {
            get { return _selectedFilterType; }
            set
            {
                // Set returns true only on a real change, so filter status and command states are
                // recomputed once per new value.
                if (Set(() => SelectedFilterType, ref _selectedFilterType, value))
                {
                    ChangeClientFilterStatus();
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsFilterLookUpsEnable
        {
            get { return _isFilterLookUpsEnable; }
            set { Set(() => IsFilterLookUpsEnable, ref _isFilterLookUpsEnable, value); }
        }

        public CompanyLookupControlViewModel ResponsibleOfficeLookup
        {
            get { return _responsibleOfficeLookup; }
            set { Set(() => ResponsibleOfficeLookup, ref _responsibleOfficeLookup, value); }
        }

        public INVCFGIndirectRequestMainViewModel InvCfgRequestDetail
        {
            get { return _invCfgRequestDetail; }
            set { Set(() => InvCfgRequestDetail, ref _invCfgRequestDetail, value); }
        }

        public bool IsAnySupplier
        {
            get { return _isAnySupplier; }
            set
            {
                // A change marks the dialog dirty, which is what enables Save.
                if (Set(() => IsAnySupplier, ref _isAnySupplier, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsAnyClient
        {
            get { return _isAnyClient; }
            set
            {
                // Any change, on or off, clears the current client ticks through
                // OnIsAnyClientSelected.
                if (Set(ref _isAnyClient, value))
                {
                    OnIsAnyClientSelected();
                }
            }
        }

        public string SupplierLabelValue
        {
            get { return _supplierLabelValue; }
            set { Set(() => SupplierLabelValue, ref _supplierLabelValue, value); }
        }

        public bool IsRechargePrecoding
        {
            get { return _isRechargePrecoding; }
            set { Set(() => IsRechargePrecoding, ref _isRechargePrecoding, value); }
        }

        public string ClientListLabelValue
        {
            get { return _clientListLabelValue; }
            set { Set(() => ClientListLabelValue, ref _clientListLabelValue, value); }
        }

        public string ClientSearchLabelValue
        {
            get { return _clientSearchLabelValue; }
            set { Set(() => ClientSearchLabelValue, ref _clientSearchLabelValue, value); }
        }

        public string GridClientLabelValue
        {
            get { return _gridClientLabelValue; }
            set { Set(() => GridClientLabelValue, ref _gridClientLabelValue, value); }
        }

        public bool IsDirectInvoice
        {
            get { return _isDirectInvoice; }
            set
            {
                // The handler acts only when the flag becomes true; turning it off does nothing
                // here.
                if (Set(ref _isDirectInvoice, value))
                {
                    OnIsDirectInvoiceSet();
                }
            }
        }

        public bool IsIndirectInvoice
        {
            get { return _isIndirectInvoice; }
            set
            {
                // Same pattern as IsDirectInvoice: only the change to true has an effect.
                if (Set(ref _isIndirectInvoice, value))
                {
                    OnIsIndirectInvoiceSet();
                }
            }
        }

        public bool IsAnySupplierEnable
        {
            get { return _isAnySupplierEnable; }
            set
            {
                // Re-checks whether the supplier selection may be kept under the new enable state.
                if (Set(ref _isAnySupplierEnable, value))
                {
                    OnIsAnySupplierEnableChanged();
                }
            }
        }

        public CompanyLookupControlViewModel OwnerCompanyLookup
        {
            get { return _ownerCompanyLookup; }
            set { Set(() => OwnerCompanyLookup, ref _ownerCompanyLookup, value); }
        }

        public List<VesselManOffType> VesselManagementTypes
        {
            get { return _vesselManagementTypes; }
            set { Set(() => VesselManagementTypes, ref _vesselManagementTypes, value); }
        }

        public VesselManOffType? SelectedVesselManagementType
        {
            get { return _selectedVesselManagementType; }
            set
            {
                // Pushes the chosen type into the current client list.
                if (Set(() => SelectedVesselManagementType, ref _selectedVesselManagementType, value))
                    OnSelectedVesselTypeChanged();
            }
        }

        public bool FetchOnlyAPEnabled
        {
            get { return this._fetchOnlyAPEnabled; }
            set
            {
                if (Set(() => FetchOnlyAPEnabled, ref _fetchOnlyAPEnabled, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string SearchText
        {
            get { return this._searchText; }
            set
            {
                // Search text alone can enable Search, so CanSearch is re-queried on each edit.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string SupplierLookUpLabelValue
        {
            get { return _supplierLookUpLabelValue; }
            set { Set(() => SupplierLookUpLabelValue, ref _supplierLookUpLabelValue, value); }
        }

        public bool IsAnyClientEnable
        {
            get { return _isAnyClientEnable; }
            set { Set(() => IsAnyClientEnable, ref _isAnyClientEnable, value); }
        }

        #endregion view Properties

        #region commands

        #region save Command

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            // Created lazily, so RaiseCommandChanges must skip it until it exists.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion save Command

        #region search Command

        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        #endregion search Command

        #region clear Command

        private RelayCommand _clearCommand;

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
        }

        #endregion clear Command

        #region is any Supplier Command

        private RelayCommand _isAnySupplierCommand;

        public RelayCommand IsAnySupplierCommand
        {
            get
            {
                // Has no CanExecute, so it is always enabled. It re-applies the any-supplier rule
                // to the lookup selection.
                return _isAnySupplierCommand
                       ?? (_isAnySupplierCommand = new RelayCommand(GetEnableSupplierLookup));
            }
        }

        #endregion is any Supplier Command

        #endregion commands

        #endregion prop

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSupplierDetailsDialogViewModel"/> class.
        /// </summary>
        public AddSupplierDetailsDialogViewModel()
             : base("Add Applicable company", "Add Applicable company", null)
        {
            // Sample label for the designer only.
            if (IsInDesignMode)
            {
                LabelValue = "Select Supplier";
            }

            // Default used when Refresh gets no parameter dictionary, so that case follows the
            // recharge path.
            IsRechargePrecoding = true;
        }

        #region Init
        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            // A fresh request each refresh, so values from an earlier save do not carry over.
            InvCfgRequestDetail = new INVCFGIndirectRequestMainViewModel(new INVCFGIndirectRequestMain(), NavigationContext);
            if (parameter != null)
            {
                // A parameter of any other type is ignored and the defaults stay.
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;

                if (parameters != null)
                {
                    // All four keys must exist with these types. A missing key throws
                    // KeyNotFoundException, and a wrong type throws InvalidCastException.
                    CoyAndCoyNameDisplay = (string)parameters["CoyAndCoyNameDisplay"];
                    IsRechargePrecoding = (bool)parameters["isSupplier"];
                    companyCoyId = (string)parameters["AccountingCompanyId"];
                    InvCfgRequestDetail.Entity.IsrId = (string)parameters["InvScheduleRateId"];
                }
            }

            CompanyLookupParameters supplierLookupParams = new CompanyLookupParameters();
            supplierLookupParams.FetchAPValid = true;
            // Both AP flags are set, so only AP-valid suppliers are offered.
            supplierLookupParams.FetchOnlyApValid = true;
            supplierLookupParams.CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Supplier };
            supplierLookupParams.FetchOnlyActivatedAccountingCompanies = true;

            // SupplierLookupItemChanged runs on each selection to check the same-company rule and
            // mark the dialog dirty.
            SupplierLookup = new CompanyLookupControlViewModel(NavigationContext, supplierLookupParams
                                                               , SupplierLookupItemChanged, false);

            // Supplier branches and branch groups with full-text search. With no change callback,
            // the selection is read only when Search runs.
            CompanyLookupParameters responsibleOfficeLookupParams = new CompanyLookupParameters();
            responsibleOfficeLookupParams.CompanyTypes = new List<CompanyTypeEnum>();
            responsibleOfficeLookupParams.CompanyTypes.Add(CompanyTypeEnum.SupplierBranch);
            responsibleOfficeLookupParams.CompanyTypes.Add(CompanyTypeEnum.SupplierBranchGroup);
            responsibleOfficeLookupParams.IsFullTextSearch = true;
            responsibleOfficeLookupParams.FetchOnlyActivatedAccountingCompanies = true;
            ResponsibleOfficeLookup = new CompanyLookupControlViewModel(NavigationContext, responsibleOfficeLookupParams, null, false);

            // Owner filter; like the responsible office lookup, it is read only by Search.
            OwnerCompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Owner },
                FetchAPValid = true,
                FetchOnlyActivatedAccountingCompanies = true
            }, null, false);

            // These flags are set after the lookups exist because their handlers use
            // SupplierLookup. IsIndirectInvoice turning true sets IsAnyClientEnable false, so the
            // next line must follow it to re-enable any-client in the recharge case. Example:
            // recharge true gives indirect on, any-client enabled and direct off.
            IsIndirectInvoice = IsRechargePrecoding == true ? true : false;
            IsAnyClientEnable = IsRechargePrecoding == true ? true : false;

            // In the non-recharge case, direct turning true runs OnIsDirectInvoiceSet, which
            // clears IsAnySupplier and the supplier selection.
            IsDirectInvoice = IsRechargePrecoding == true ? false : true;
            RaiseCommandChanges();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Warns when the chosen supplier's accounting company equals the caller's, but keeps the
        /// selection. The dialog is marked dirty either way.
        /// </summary>
        private void SupplierLookupItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                if (selectedItem.Entity.AccountingCompanyId == companyCoyId)
                {
                    VMService.DialogService.Alert("Supplier and customer cannot be same.");
                }
            }
            OnSelectedItemChanged();
        }

        /// <summary>
        /// Change callback shared by the supplier lookup and client lists. Marking the dialog dirty
        /// turns CanSave true, and the commands are re-queried.
        /// </summary>
        private void OnSelectedItemChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            VesselManagementTypes = BindVesselTypes();

            // Only these four company types are offered as filters, and a Search with no filter
            // uses all of them.
            FilterType = EnumsHelper.GetEnumDataSource<CompanyType>()
                .Where(x => x.Key == CompanyType.ClientOfficeCode
                           || x.Key == CompanyType.ClientOffice || x.Key == CompanyType.Supplier
                             || x.Key == CompanyType.Owner);

            // Starts with all four filter types and no responsible office or owner. Search
            // replaces this list with one built from the current filters.
            ClientList = new ApplicableForCompanyCollection(SearchText, FilterType.Select(f => f.Key).ToList()
                      , null, false, false, true, null, null, _fetchOnlyAPEnabled
                      , true, false
                      , OnSelectedItemChanged);
        }

        /// <summary>
        /// Outside recharge mode, re-runs the direct and indirect handlers after a client list
        /// loads, so whichever flag is on re-applies its supplier and any-client settings.
        /// </summary>
        private void OnRefreshClientListComplete()
        {
            if (!IsRechargePrecoding)
            {
                OnIsDirectInvoiceSet();
                OnIsIndirectInvoiceSet();
            }
        }

        /// <summary>
        /// Only these two management types are offered.
        /// </summary>
        private List<VesselManOffType> BindVesselTypes()
        {
            return new List<VesselManOffType>() { VesselManOffType.Management, VesselManOffType.ManagementOffice };
        }

        private void OnSelectedVesselTypeChanged()
        {
            // A null selection is not pushed, so the list keeps its last type until Search builds
            // a new list.
            if (SelectedVesselManagementType.HasValue && ClientList != null)
            {
                ClientList.VesselManagementType = SelectedVesselManagementType;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Save and Search are the commands whose CanExecute depends on this state. Clear always
        /// returns true, and the any-supplier command has no CanExecute.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Blocks closing while a save call holds the busy state.
            return !IsBusy && base.CanClose();
        }

        private bool CanSearch()
        {
            // True when a filter with non-null display text is chosen, the search text is not
            // blank, or AP-only is on. Example: no filter, text "  " and AP-only off give false.
            return ((SelectedFilterType.HasValue && SelectedFilterType.Value.Value != null)
                   || !string.IsNullOrWhiteSpace(SearchText)
                    || FetchOnlyAPEnabled == true);
        }
        #endregion Init

        #region Event

        private void OnIsAnySupplierEnableChanged()
        {
            GetEnableSupplierLookup();
        }

        private void OnIsDirectInvoiceSet()
        {
            // Direct invoices take no supplier, so any-supplier and the lookup are cleared, and
            // any-client becomes available.
            if (IsDirectInvoice == true)
            {
                IsAnySupplier = false;
                SupplierLookup.SelectedItem = null;
                SupplierLookup.Clear();
                IsAnyClientEnable = true;
                RaiseCommandChanges();
            }
        }

        private void OnIsIndirectInvoiceSet()
        {
            // Indirect invoices may use any supplier but not any client.
            if (IsIndirectInvoice == true)
            {
                IsAnySupplierEnable = true;
                IsAnyClientEnable = false;
            }
        }
        #endregion Event

        #region search

        private void Search()
        {
            // Blank text is normalised to an empty string.
            string search = !string.IsNullOrWhiteSpace(SearchText) ? SearchText : string.Empty;

            List<CompanyType> companyTypes = new List<CompanyType>();

            // Example: with the Supplier filter chosen only [Supplier] is sent; with no filter,
            // all four types.
            if (SelectedFilterType == null)
                companyTypes = FilterType.Select(f => f.Key).ToList();
            else
            {
                companyTypes = new List<CompanyType>();
                companyTypes.Add(SelectedFilterType.Value.Key);
            }

            string respCompanyId = null;
            string ownerId = null;
            // ChangeClientFilterStatus clears these lookups unless the filter is ClientOffice, so
            // they normally narrow only ClientOffice searches.
            if (ResponsibleOfficeLookup.SelectedItem != null)
            {
                respCompanyId = ResponsibleOfficeLookup.SelectedItem.Entity.CompanyId;
            }

            if (OwnerCompanyLookup.SelectedItem != null)
            {
                ownerId = OwnerCompanyLookup.SelectedItem.Entity.CompanyId;
            }

            // A new list replaces the old one, so earlier ticks are dropped.
            ClientList = new ApplicableForCompanyCollection(search, companyTypes
                                                            , companyType: null
                                                            , showCurrency: false, showCredit: false
                                                            , fetchAPValid: true
                                                            , responsibleOfficeId: respCompanyId, ownerId: ownerId
                                                            , fetchOnlyAPEnable: _fetchOnlyAPEnabled
                                                            , fetchActivatedAccoutningCompanies: true
                                                            , isAgent: false
                                                            , actionParameter: OnSelectedItemChanged
                                                            );

            // The vessel type is set on the new list before it is refreshed.
            if (SelectedVesselManagementType.HasValue)
            {
                ClientList.VesselManagementType = SelectedVesselManagementType;
            }

            ClientList.Refresh();
            ClientList.OnRefreshComplete += OnRefreshClientListComplete;
        }
        #endregion search

        #region clear

        private bool CanClear()
        {
            return true;
        }

        /// <summary>
        /// Resets the filter inputs only; the client list, its ticks, the supplier and the invoice
        /// flags remain. Clearing SelectedFilterType also disables the filter lookups through its
        /// setter.
        /// </summary>
        private void Clear()
        {
            ResponsibleOfficeLookup.SelectedItem = null;
            OwnerCompanyLookup.SelectedItem = null;
            SelectedVesselManagementType = null;
            SelectedFilterType = null;
            FetchOnlyAPEnabled = false;
            SearchText = null;
        }
        #endregion clear

        private void GetEnableSupplierLookup()
        {
            // Keeps the current supplier only when any-supplier is off, any-supplier is enabled
            // and something is selected; otherwise the selection is cleared. Example: ticking
            // any-supplier and running the command empties the lookup.
            SupplierLookup.SelectedItem = IsAnySupplier == false && IsAnySupplierEnable == true
                                      && SupplierLookup != null && SupplierLookup.SelectedItem != null
                                              ? SupplierLookup.SelectedItem : null;
        }

        /// <summary>
        /// The IDs are copied first, so unticking rows does not alter the sequence being iterated.
        /// Each ticked row is made current and then unticked.
        /// </summary>
        private void OnIsAnyClientSelected()
        {
            if (ClientList != null && ClientList.SelectedItems != null)
            {
                List<string> companyIds = ClientList.SelectedItems.Select(x => x.CompanyId).ToList();
                foreach (string id in companyIds)
                {
                    ClientList.SelectedItem = ClientList.FirstOrDefault(x => x.CompanyId == id);
                    if (ClientList.SelectedItem != null)
                    {
                        ClientList.SelectedItem.IsSelected = false;
                    }
                }
            }
            AddIsDirty();
            RaiseCommandChanges();
        }
        #region Save
        private bool CanSave()
        {
            // Enabled only after a change marked the dialog dirty.
            return IsDirty;
        }

        private void Save()
        {
            // More than 50 ticked clients is rejected unless any-client is set, since that sends
            // no list. Example: 51 ticked with any-client off shows an error. The wording says
            // "clients" in recharge or indirect mode and "customers" in direct mode.
            if (ClientList != null && ClientList.SelectedItems != null && ClientList.SelectedItems.Count > 50 && !IsAnyClient)
            {
                if (IsRechargePrecoding == true || (IsRechargePrecoding == false && IsIndirectInvoice == true))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot select be more than 50 clients.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot select more than 50 customers.");
                }
            }
            else
            {
                // Recharge precoding has its own path; otherwise IsDirectInvoice chooses inside
                // SaveIndirectInvoiceRelations.
                if (IsRechargePrecoding == true)
                {
                    SaveRechargePrecodingIndirectInvoiceRelations();
                }
                else
                {
                    SaveIndirectInvoiceRelations();
                }
            }
        }

        /// <summary>
        /// Indirect path: the caller's company is the source, the supplier (or null for any
        /// supplier) the destination, and the ticked clients the company list. A direct invoice is
        /// handed on to SaveDirectInvoiceRelations.
        /// </summary>
        private void SaveIndirectInvoiceRelations()
        {
            if (IsDirectInvoice == false)
            {
                InvCfgRequestDetail.Entity.SourceCoyId = companyCoyId;
                InvCfgRequestDetail.Entity.Attribute = 1;

                /*If isAllClients flag is true then do not send any company in the list to server as all clients are selected.*/
                InvCfgRequestDetail.Entity.companyList = new List<string>();
                List<string> lstCompanyIds = new List<string>();
                // Any-client replaces this list with an empty one two lines below.
                if (ClientList != null && ClientList.SelectedItems != null && ClientList.SelectedItems.Any())
                {
                    lstCompanyIds.AddRange(ClientList.SelectedItems.Select(x => x.CompanyId).ToList());
                }
                InvCfgRequestDetail.Entity.companyList = IsAnyClient == true ? new List<string>() : lstCompanyIds;

                // A supplier or any-supplier is required; without either, the else branch reports
                // a missing group company.
                if ((SupplierLookup != null && SupplierLookup.SelectedItem != null) || IsAnySupplier == true)
                {
                    // An indirect request with a supplier but no clients is offered as a direct
                    // invoice. Yes clears the list, adds the supplier's ID if there is one, clears
                    // the destination and saves; No saves nothing. Example: supplier S and no
                    // clients give companyList [S] and a null destination.
                    if (IsAnyClient == false && (ClientList != null && ClientList.SelectedItemCount == 0))
                    {
                        InvCfgRequestDetail.Entity.isDirectInvoice = false;
                        InvCfgRequestDetail.Entity.DestinationCmpId = IsAnySupplier == true ? null :
                                (SupplierLookup.SelectedItem != null && !string.IsNullOrEmpty(SupplierLookup.SelectedItem.Entity.CompanyId)) ? SupplierLookup.SelectedItem.Entity.CompanyId : null;
                        DialogParameters supplierConfirm = new DialogParameters()
                        {
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Content = "Rate schedule will be saved as Direct Invoice.Would you like to continue?",
                            Closed = (userSelection) =>
                            {
                                if (userSelection != null && userSelection == true)
                                {
                                    InvCfgRequestDetail.isDirectInvoice = true;
                                    InvCfgRequestDetail.Entity.companyList.Clear();
                                    if (!string.IsNullOrEmpty(InvCfgRequestDetail.Entity.DestinationCmpId))
                                    {
                                        InvCfgRequestDetail.Entity.companyList.Add(InvCfgRequestDetail.Entity.DestinationCmpId);
                                    }
                                    InvCfgRequestDetail.Entity.DestinationCmpId = null;
                                    SaveInvoiceRelation(InvCfgRequestDetail);
                                }
                            }
                        };
                        VMService.DialogService.Confirm(supplierConfirm);
                    }
                    else
                    {
                        // A supplier that also appears among the ticked clients is rejected before
                        // anything is sent.
                        if (SupplierLookup != null && SupplierLookup.SelectedItem != null && InvCfgRequestDetail.Entity.companyList.Any(x => x == SupplierLookup.SelectedItem.Entity.CompanyId))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Customer cannot be same as group company");
                            return;
                        }

                        // Source, attribute and direct flag are written again here with the same
                        // values set above.
                        InvCfgRequestDetail.Entity.SourceCoyId = companyCoyId;
                        InvCfgRequestDetail.Entity.Attribute = 1;
                        InvCfgRequestDetail.Entity.isDirectInvoice = false;
                        InvCfgRequestDetail.Entity.DestinationCmpId = IsAnySupplier == true ? null :
                            (SupplierLookup.SelectedItem != null && !string.IsNullOrEmpty(SupplierLookup.SelectedItem.Entity.CompanyId)) ? SupplierLookup.SelectedItem.Entity.CompanyId : null;
                        SaveInvoiceRelation(InvCfgRequestDetail);
                    }
                }
                else
                {
                    if (SupplierLookup == null || SupplierLookup.SelectedItem == null || IsAnySupplier == false)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Please select Group Company.");
                    }
                    else if (ClientList == null || (ClientList.SelectedItems == null || !ClientList.SelectedItems.Any()))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Please select customer.");
                    }
                }
            }
            else
            {
                SaveDirectInvoiceRelations();
            }
        }

        /// <summary>
        /// Direct path: at least one ticked client is needed unless any-client is set. The caller's
        /// company is the source, and no destination is written.
        /// </summary>
        private void SaveDirectInvoiceRelations()
        {
            if (IsAnyClient == false && (ClientList != null && ClientList.SelectedItemCount == 0))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please select atleast one customer.");
            }
            else
            {
                InvCfgRequestDetail.Entity.SourceCoyId = companyCoyId;
                InvCfgRequestDetail.Entity.Attribute = 1;
                InvCfgRequestDetail.Entity.isDirectInvoice = true;

                /*If isAllClients flag is true then do not send any company in the list to server as all clients are selected.*/
                InvCfgRequestDetail.Entity.companyList = new List<string>();
                List<string> lstCompanyIds = new List<string>();
                if (ClientList != null && ClientList.SelectedItems != null)
                {
                    lstCompanyIds.AddRange(ClientList.SelectedItems.Select(x => x.CompanyId).ToList());
                }
                InvCfgRequestDetail.Entity.companyList = IsAnyClient == true ? new List<string>() : lstCompanyIds;

                SaveInvoiceRelation(InvCfgRequestDetail);
            }
        }

        /// <summary>
        /// Reverses the direction: the supplier (or null for any supplier) is the source and the
        /// caller's company the destination. Example: supplier S, company C and clients [A, B] give
        /// source S, destination C and list [A, B].
        /// </summary>
        private void SaveRechargePrecodingIndirectInvoiceRelations()
        {
            // Validation runs before anything is written. It first rejects a request with neither
            // a supplier nor clients, then a supplier that is also among the ticked clients.
            if (SupplierLookup != null && SupplierLookup.SelectedItem == null && IsAnySupplier == false && (IsAnyClient == false && ((ClientList.SelectedItems == null && ClientList.SelectedItemCount == 0))))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please select any supplier and atleaset one client.");
            }
            else if (SupplierLookup != null && SupplierLookup.SelectedItem != null && IsAnySupplier == false && IsAnyClient == false && (ClientList.SelectedItems != null && ClientList.SelectedItemCount > 0
                && ClientList.SelectedItems.Any(x => x.CompanyId == SupplierLookup.SelectedItem.Entity.CompanyId)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Customer cannot be same as group company");
            }
            else
            {
                if ((SupplierLookup != null && SupplierLookup.SelectedItem != null) || IsAnySupplier == true)
                {
                    // Any-client sends an empty list; otherwise at least one ticked client is
                    // required.
                    if (IsAnyClient == true || (ClientList.SelectedItems != null && ClientList.SelectedItemCount > 0))
                    {
                        InvCfgRequestDetail.Entity.companyList = new List<string>();
                        List<string> companyIds = new List<string>();
                        if (ClientList.SelectedItems != null)
                        {
                            companyIds.AddRange(ClientList.SelectedItems.Select(x => x.CompanyId).ToList());
                        }
                        InvCfgRequestDetail.Entity.SourceCoyId = IsAnySupplier == true ? null :
                                                            (SupplierLookup.SelectedItem != null && !string.IsNullOrEmpty(SupplierLookup.SelectedItem.Entity.CompanyId)) ? SupplierLookup.SelectedItem.Entity.CompanyId : null;
                        InvCfgRequestDetail.Entity.DestinationCoyId = companyCoyId;
                        InvCfgRequestDetail.Entity.companyList = IsAnyClient == true ? new List<string>() : companyIds;
                        InvCfgRequestDetail.Entity.Attribute = 1;

                        SaveInvoiceRelation(InvCfgRequestDetail);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Please select customer.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Please select Group Company.");
                }
            }
        }

        /// <summary>
        /// Async void, so callers cannot await it, and only OperationCanceledException is caught. A
        /// new cancellation token is taken for this call, and the busy state is removed in finally
        /// even if the call fails.
        /// </summary>
        public async void SaveInvoiceRelation(INVCFGIndirectRequestMainViewModel invRequest)
        {
            bool result = false;
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                // Sends the whole entity together with the recharge flag.
                result = await VMService.DataService.AccountsServiceCoreAPI.SaveIndirectInvoiceRelations(new SaveIndirectInvoiceRelationRequest()
                {
                    InvCfgDetail = InvCfgRequestDetail.Entity,
                    IsRechargePrecoding = IsRechargePrecoding
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Any result other than true, including a cancelled call that leaves result false,
            // shows the already-added message.
            if (result == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Companies added successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Companies already added.");
            }
            // The dialog closes whatever the result.
            CloseAfterSave();

            // Sends a new rate-details wrapper for the saved IsrId, using the parent navigation
            // context's ID as the message token, so only recipients registered on that token
            // receive it.
            Messenger.Default.Send<InvoiceSchRateDetailsWrapperViewModel>(new InvoiceSchRateDetailsWrapperViewModel(new InvoiceScheduleRateDetailsMain { IsrId = InvCfgRequestDetail.Entity.IsrId }, NavigationContext, null, false), NavigationContext.ParentNavigationContext.ID);
        }
        #endregion Save

        /// <summary>
        /// Filter lookups apply only to ClientOffice; any other filter, or none, disables them and
        /// clears the vessel type, responsible office and owner. Example: switching from
        /// ClientOffice to Owner empties all three.
        /// </summary>
        private void ChangeClientFilterStatus()
        {
            IsFilterLookUpsEnable = SelectedFilterType.HasValue && SelectedFilterType.Value.Key == CompanyType.ClientOffice;
            SelectedVesselManagementType = IsFilterLookUpsEnable == false ? null : SelectedVesselManagementType;
            ResponsibleOfficeLookup.SelectedItem = IsFilterLookUpsEnable == true ? ResponsibleOfficeLookup.SelectedItem : null;
            OwnerCompanyLookup.SelectedItem = IsFilterLookUpsEnable == true ? OwnerCompanyLookup.SelectedItem : null;
        }

        #region clean up for the mermory leakage

        /// <summary>
        /// Cleans up the child view models and drops every reference before base cleanup. Nulled
        /// commands would be recreated by their lazy getters if read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_clientList != null)
            {
                _clientList.Cleanup();
                _clientList = null;
            }

            if (_supplierLookup != null)
            {
                _supplierLookup.Cleanup();
                _supplierLookup = null;
            }

            if (_responsibleOfficeLookup != null)
            {
                _responsibleOfficeLookup.Cleanup();
                _responsibleOfficeLookup = null;
            }

            if (_ownerCompanyLookup != null)
            {
                _ownerCompanyLookup.Cleanup();
                _ownerCompanyLookup = null;
            }

            if (_invCfgRequestDetail != null)
            {
                _invCfgRequestDetail.Cleanup();
                _invCfgRequestDetail = null;
            }

            if (_vesselManagementTypes != null)
            {
                _vesselManagementTypes.Clear();
                _vesselManagementTypes = null;
            }

            _filterType = null;
            _saveCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            _isAnySupplierCommand = null;

            base.Cleanup();
        }
        #endregion clean up for the mermory leakage
    }
}
