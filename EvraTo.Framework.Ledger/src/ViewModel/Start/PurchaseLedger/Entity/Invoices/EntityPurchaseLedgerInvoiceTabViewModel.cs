/*
 * Drives the invoices tab of one accounting company's purchase ledger: it keeps a search form,
 * runs searches, downloads documents and exports the result grid. Refresh takes the selected
 * company, builds a fresh PurchaseLedgerSearchRequestViewModel and runs the search command through
 * Clear. Search reads that form and fills exactly one of two lists: an invoice comparator list
 * when the chosen status is Matched, otherwise a purchase ledger list driven by a new
 * PurchaseLedgerInvoiceSearchRequest. While building the ledger request it also composes the
 * sub-header text that ExportAsync later writes above the exported grid. Memo messages received
 * through the default Messenger re-run Search, and Cleanup unregisters them and releases every
 * child view model.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger;
using EvraTo.Framework.Resource.Controls;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity.Invoices
{
    /// <summary>
    /// Tab view model titled "INVOICES"; the parameterized constructor marks it as the entity
    /// variant, and Refresh must run before searching because it creates the search request.
    /// </summary>
    public class EntityPurchaseLedgerInvoiceTabViewModel : TabItemViewModel
    {
        #region ---- Public Member(s) ----

        /// <summary>
        /// Built in Refresh from the entity's base currency: "USD" gives "FUNCTIONAL AMOUNT (USD)",
        /// while a blank currency leaves "FUNCTIONAL AMOUNT " with a trailing space.
        /// </summary>
        private string _functionalAmountHeader;
        public string FunctionalAmountHeader
        {
            get { return _functionalAmountHeader; }
            set { Set(() => FunctionalAmountHeader, ref _functionalAmountHeader, value); }
        }

        /// <summary>
        /// Starts true and is switched to false by the first Search, so the view can tell whether
        /// any search has run yet.
        /// </summary>
        private bool _isInitialLoad = true;
        public bool IsInitialLoad
        {
            get { return _isInitialLoad;}
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value);}
        }

        #endregion

        #region ---- Private Member(s) ----

        /// <summary>
        /// Stays false under the design-time constructor and becomes true in the runtime
        /// constructor; Refresh passes it on to the search request it creates.
        /// </summary>
        private readonly bool _isEntity = false;

        /// <summary>
        /// Holds the last Refresh argument as AccountingCompanyPreviewWrapperViewModel, or null
        /// when the argument is of another type.
        /// </summary>
        AccountingCompanyPreviewWrapperViewModel _parameter;
        #endregion

        #region ---- Constructor(s) ----

        /// <summary>
        /// Runtime constructor: it prepares the optional grid columns and subscribes to the memo
        /// messages that re-run the search.
        /// </summary>
        public EntityPurchaseLedgerInvoiceTabViewModel(INavigationContext context) : base(context, "INVOICES", false)
        {
            #region ---- PurchaseLedgerListAdditionalColumnsWrapper ----
            // Only these two enum values are offered as optional columns.
            List<PurchaseLedgerListAdditionalColumnsEnum> additionalColumnsEnums = new List<PurchaseLedgerListAdditionalColumnsEnum>
            {
                PurchaseLedgerListAdditionalColumnsEnum.Account,
                PurchaseLedgerListAdditionalColumnsEnum.Description
            };
            _isEntity = true;
            // Filtering the full enum list keeps the enum's own order rather than this list's
            // order; every wrapper starts unselected, which matches IsAccountVisible and
            // IsDescriptionVisible both starting false.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(EnumsHelper.GetValues<PurchaseLedgerListAdditionalColumnsEnum>().Where(p => additionalColumnsEnums.Contains(p)).Select(x => new PurchaseLedgerListAdditionalColumnsWrapper
            {
                IsSelected = false,
                AdditionalColumn = x
            }).ToList());
            #endregion

            #region ---- Register Messages ----
            // Registered under the "RefreshEntityMemo" token, and RefreshMemo also checks the
            // message text, so a search runs only when both the token and the content match.
            Messenger.Default.Register<string>(this, "RefreshEntityMemo", RefreshMemo);
            // Receives every CreateMemoSource message; RefreshAfterCreateMemo ignores every source
            // except EntityLedger.
            Messenger.Default.Register<CreateMemoSource>(this, RefreshAfterCreateMemo);
            #endregion
        }

        /// <summary>
        /// Designer-only constructor; outside design mode it leaves SearchRequest null, so Search
        /// and CanSearch do nothing until Refresh supplies one.
        /// </summary>
        public EntityPurchaseLedgerInvoiceTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "INVOICES", false)
        {
            if (IsInDesignMode)
            {
                // Sample search request with a Pending status and a preset account so the designer
                // can render a populated search.
                this.SearchRequest = new PurchaseLedgerSearchRequestViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "tqah", "ch00000001", null, true, null, false, false, false);
                Lookup selectedLookup = new Lookup { Identifier = "S1", Description = "Sample Marine Supplies Ltda." };
                this.SearchRequest.SelectedClientInvoiceStatus = InvoiceStatusViewCategory.Pending;
                this.SearchRequest.HavingAccountLookup = new ChartDetailAccountLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, "LEDGER") { SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "160031ID" }, base.NavigationContext) };
                Search();
            }
        }

        #endregion

        #region ---- Public Method(s) ----

        /// <summary>
        /// Rebuilds the tab for a newly selected company. When the argument is not an
        /// AccountingCompanyPreviewWrapperViewModel with an Entity, only the as-at flag is reset
        /// and base.Refresh runs.
        /// </summary>
        public override void Refresh(object parameter)
        {
            IsAsAtDateAmount = false;
            _parameter = parameter as AccountingCompanyPreviewWrapperViewModel;

            if (_parameter != null && _parameter.Entity != null)
            {
                // Example: BaseCurrency "EUR" gives the header "FUNCTIONAL AMOUNT (EUR)".
                FunctionalAmountHeader = "FUNCTIONAL AMOUNT " + (string.IsNullOrWhiteSpace(_parameter.Entity.BaseCurrency) ? "" : "(" + _parameter.Entity.BaseCurrency + ")");
                // The culture's short date can contain slashes, so both kinds of slash are
                // replaced with dashes to keep the value usable as a file name.
                ExportPurchaseLedgerFileName = string.Format(_parameter.Entity.AccountingCompanyId + "_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
                ExportInvoiceComparatorFileName = string.Format(_parameter.Entity.AccountingCompanyId + "_Purchase Ledger_Invoice Comparator_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
                _coy_Id = string.Empty;
                _coy_Id = _parameter.Entity.AccountingCompanyId;

                // The inactive flag is kept for Search, where it is inverted and passed to each
                // new PurchaseLedgerListViewModel.
                _isCoyInactive = _parameter.IsInactive;
                _coyIdShortName = _parameter.CoyAndCoyNameDisplay;
                // RaiseCanSearchCommandExecute is handed over as a callback, so changes in the
                // form can make SearchCommand re-check CanSearch.
                this.SearchRequest = new PurchaseLedgerSearchRequestViewModel(base.NavigationContext, _parameter.Entity.AccountingCompanyId, _parameter.ChartHeaderId, RaiseCanSearchCommandExecute, _isEntity, null, true, false, false);
                SearchRequest.AddValidationRules();
                this.SearchRequest.SetDefaultParameters();
                // A previously chosen account is cleared so the new company starts with no account
                // filter.
                if (this.SearchRequest.HavingAccountLookup != null)
                {
                    this.SearchRequest.HavingAccountLookup.Clear();
                }
                // Clear restores the default parameters and executes SearchCommand, so a refresh
                // also attempts a search with those defaults.
                Clear();
                // The setter below runs after Clear, so advanced filters are reset and hidden once
                // more after the search command has fired.
                IsAdvancedFilter = false;
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Message handler: only memos created from the entity ledger trigger a new search.
        /// </summary>
        private void RefreshAfterCreateMemo(CreateMemoSource source)
        {
            if (source == CreateMemoSource.EntityLedger)
            {
                Search();
            }
        }
        /// <summary>
        /// The message text must equal the registration token; any other text under that token is
        /// ignored.
        /// </summary>
        private void RefreshMemo(string message)
        {
            if (message == "RefreshEntityMemo") // Refresh Memo
            {
                Search();
            }
        }

        /// <summary>
        /// Handler for checking or unchecking an optional column; the command parameter is the
        /// wrapper that was toggled.
        /// </summary>
        private void SetSelectedColumnsNumber(object item)
        {
            PurchaseLedgerListAdditionalColumnsWrapper selectedColumn = null;
            if (item != null)
            {
                selectedColumn = item as PurchaseLedgerListAdditionalColumnsWrapper;
            }

            // Only a real wrapper argument updates anything; with a null or different object
            // nothing changes, including the count.
            if (SearchRequest != null && AdditionalColumnsWrapper != null && selectedColumn != null)
            {
                this.AddIsBusy();
                // Recounts selected wrappers each time instead of adjusting by one, so the count
                // stays right whatever order toggles arrive in.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Count(x => x.IsSelected);

                // Converts to a nullable enum; anything that is not this enum becomes null and
                // matches neither branch.
                var column = selectedColumn.AdditionalColumn as PurchaseLedgerListAdditionalColumnsEnum?;
                if (column == PurchaseLedgerListAdditionalColumnsEnum.Account)
                {
                    // Visibility only changes here; the next Search sends IsAccountVisible as
                    // IsFetchAccount, so the account data is requested only after a new search.
                    IsAccountVisible = selectedColumn.IsSelected;
                }
                else if (column == PurchaseLedgerListAdditionalColumnsEnum.Description)
                {
                    // Likewise feeds IsFetchInvoiceText on the next Search.
                    IsDescriptionVisible = selectedColumn.IsSelected;
                }
                this.RemoveIsBusy();
            }
        }

        #endregion

        #region ---- Search ----

        /// <summary>
        /// Created in Refresh and replaced on every Refresh; Search, CanSearch and Clear all read
        /// the form from it.
        /// </summary>
        private PurchaseLedgerSearchRequestViewModel _searchRequest;
        public PurchaseLedgerSearchRequestViewModel SearchRequest
        {
            get { return this._searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }
        private bool _isInvoiceComparatorSelected;
        /// <summary>
        /// Set by Search to true only for the Matched status; it selects the comparator list and
        /// the export file name prefix.
        /// </summary>
        public bool IsInvoiceComparatorSelected
        {
            get { return _isInvoiceComparatorSelected; }
            set
            {
                Set(() => IsInvoiceComparatorSelected, ref _isInvoiceComparatorSelected, value);
            }
        }
        private bool _isSelectedVoucherPosted;
        /// <summary>
        /// Set by Search to false for the Unposted and Deleted statuses and true for every other
        /// status.
        /// </summary>
        public bool IsSelectedVoucherPosted
        {
            get { return _isSelectedVoucherPosted; }
            set
            {
                Set(() => IsSelectedVoucherPosted, ref _isSelectedVoucherPosted, value);
            }
        }

        /// <summary>
        /// Recreated by every non-Matched search and set to null by the cleanup before each search.
        /// </summary>
        private PurchaseLedgerListViewModel _purchaseLedgerInvoiceList;
        public PurchaseLedgerListViewModel PurchaseLedgerInvoiceList
        {
            get { return _purchaseLedgerInvoiceList; }
            set { Set(() => PurchaseLedgerInvoiceList, ref _purchaseLedgerInvoiceList, value); }
        }

        /// <summary>
        /// Recreated by every Matched search; the other branch leaves it null after cleanup.
        /// </summary>
        private InvoiceComparatorListViewModel _invoiceComparatorList;
        public InvoiceComparatorListViewModel InvoiceComparatorList
        {
            get { return _invoiceComparatorList; }
            set { Set(() => InvoiceComparatorList, ref _invoiceComparatorList, value); }
        }

        private string _exportPurchaseLedgerFileName;
        public string ExportPurchaseLedgerFileName
        {
            get { return _exportPurchaseLedgerFileName; }
            set { Set(() => ExportPurchaseLedgerFileName, ref this._exportPurchaseLedgerFileName, value); }
        }
        private string _exportInvoiceComparatorFileName;
        public string ExportInvoiceComparatorFileName
        {
            get { return _exportInvoiceComparatorFileName; }
            set { Set(() => ExportInvoiceComparatorFileName, ref this._exportInvoiceComparatorFileName, value); }
        }

        private string _coy_Id;
        private string _coyIdShortName;
        private CultureInfo _cultureToRestore;

        private DateTime? _asAtDate;
        private DateTime? _fromEffectiveDate;
        private DateTime? _toEffectiveDate;
        private string _accountName;
        private string _exportSubHeaderText;
        private bool _isCoyInactive;

        private bool _isAdvancedFilter;
        /// <summary>
        /// Mirrors the flag into SearchRequest on every set, even when the value is unchanged, and
        /// switching it off always resets the advanced filters.
        /// </summary>
        public bool IsAdvancedFilter
        {
            get { return _isAdvancedFilter; }
            set
            {
                Set(() => IsAdvancedFilter, ref _isAdvancedFilter, value);

                if (SearchRequest != null)
                {
                    SearchRequest.IsAdvancedFilter = IsAdvancedFilter;
                    if (!IsAdvancedFilter)
                    {
                        SearchRequest.ResetAdvFilters();
                    }
                }
            }
        }

        /// <summary>
        /// Filled by GetVesselDetail; set to null when a lookup returns nothing.
        /// </summary>
        private VesselManagementEntityViewModel _vesselDetail;
        public VesselManagementEntityViewModel VesselDetail
        {
            get { return _vesselDetail; }
            set { Set(() => VesselDetail, ref _vesselDetail, value); }
        }

        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                // Commands are created lazily on first access; Cleanup sets the backing fields to
                // null, so a later access builds a new command.
                return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber));
            }
        }

        private SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        public SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        private bool _isAccountVisible;
        public bool IsAccountVisible
        {
            get { return _isAccountVisible; }
            set { Set(() => IsAccountVisible, ref _isAccountVisible, value); }
        }

        private bool _isDescriptionVisible;
        public bool IsDescriptionVisible
        {
            get { return _isDescriptionVisible; }
            set { Set(() => IsDescriptionVisible, ref _isDescriptionVisible, value); }
        }

        private bool _isAsAtDateAmount;
        public bool IsAsAtDateAmount
        {
            get { return _isAsAtDateAmount; }
            set { Set(() => IsAsAtDateAmount, ref _isAsAtDateAmount, value); }
        }

        private SpecialisedObservableCollection<Lookup> _lineDetailsList;
        public SpecialisedObservableCollection<Lookup> LineDetailsList
        {
            get { return _lineDetailsList; }
            set
            {
                Set(() => LineDetailsList, ref _lineDetailsList, value);
            }
        }

        private RelayCommand<object> _getLineDetailsCommand;
        public RelayCommand<object> GetLineDetailsCommand
        {
            get
            {
                return _getLineDetailsCommand ?? (_getLineDetailsCommand = new RelayCommand<object>(GetLineDetailsList));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // CanSearch decides whether the view can run Search; RaiseCanSearchCommandExecute
                // asks the view to re-check it.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                // Bound to the reset button; it restores defaults and runs the search command
                // again.
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        private RelayCommand<PurchaseLedgerDetailsViewModel> _downloadInvoiceNonPODocumentCommand;
        public RelayCommand<PurchaseLedgerDetailsViewModel> DownloadInvoiceNonPODocumentCommand
        {
            get { return _downloadInvoiceNonPODocumentCommand ?? (_downloadInvoiceNonPODocumentCommand = new RelayCommand<PurchaseLedgerDetailsViewModel>(DownloadInvoiceNonPODocument)); }
        }

        private RelayCommand<string> _downloadInvoiceDocumentCommand;
        public RelayCommand<string> DownloadInvoiceDocumentCommand
        {
            get { return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<string>(DownloadInvoiceDocument)); }
        }

        private RelayCommand<string> _downloadRemittanceAdviceDocumentCommand;
        public RelayCommand<string> DownloadRemittanceAdviceDocumentCommand
        {
            get { return _downloadRemittanceAdviceDocumentCommand ?? (_downloadRemittanceAdviceDocumentCommand = new RelayCommand<string>(DownloadRemittanceAdviceDocument)); }
        }

        private RelayCommand<InvoiceComparatorDetailWrapper> _navigateToOrderCommand;
        public RelayCommand<InvoiceComparatorDetailWrapper> NavigateToOrderCommand
        {
            get
            {
                return _navigateToOrderCommand ?? (_navigateToOrderCommand = new RelayCommand<InvoiceComparatorDetailWrapper>(NavigateOrder));
            }
        }

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand
        {
            // Enabled only when the view passes a grid instance.
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters)); }
        }

        private RelayCommand<string> _getVesselDetailCommand;
        public RelayCommand<string> GetVesselDetailCommand
        {
            get { return _getVesselDetailCommand ?? (_getVesselDetailCommand = new RelayCommand<string>(GetVesselDetail)); }
        }

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            // No can-execute check; ExportPurchaseLedgerList decides at run time whether the data
            // is ready.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportPurchaseLedgerList)); }
        }

        /// <summary>
        /// Runs one search. The previous lists are cleaned first and exactly one new list is built,
        /// so export can tell from which list is set what the last search showed.
        /// </summary>
        private void Search()
        {
            if (SearchRequest == null) return;
            if (IsInitialLoad) IsInitialLoad = false;

            CleanupPurchaseLedgerInvoiceList();
            CleanupInvoiceComparatorList();

            // Matched shows the comparator list instead of the ledger list.
            IsInvoiceComparatorSelected = SearchRequest.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Matched;

            IsSelectedVoucherPosted = (SearchRequest.SelectedClientInvoiceStatus != InvoiceStatusViewCategory.Unposted && SearchRequest.SelectedClientInvoiceStatus != InvoiceStatusViewCategory.Deleted);
            if (IsInvoiceComparatorSelected)
            {
                InvoiceComparatorList = new InvoiceComparatorListViewModel(NavigationContext);
                // Direct cast, so Parameter must be an AccountingCompanyLedgerViewModel on this
                // path.
                InvoiceComparatorList.AccoutingCompanyId = ((AccountingCompanyLedgerViewModel)Parameter).Entity.AccountingCompanyId;
                // Cleared before Refresh so the comparator list loads without a user menu item.
                InvoiceComparatorList.UserMenuItem = null;

                InvoiceComparatorList.Refresh();
            }
            else
            {
                // Builds the text written under the export title. Each part ends in trailing
                // spaces so the parts stay apart, for example "Status - Pending      " followed by
                // an as-at part when that date is shown.
                this._exportSubHeaderText = "";
                if (this.SearchRequest != null)
                {
                    this._exportSubHeaderText = "Status - " + (this.SearchRequest == null || this.SearchRequest.Entity == null ? "" : this.SearchRequest.Entity.StatusCategory.ToString()) + "      ";
                    // The as-at date is kept only while that field is visible; a hidden field
                    // gives null and an empty label segment.
                    this._asAtDate = SearchRequest.IsAtDateVisible && SearchRequest.Entity != null ? SearchRequest.Entity.AsAtDate : null;
                    // Dates use the "dd MMM yyyy" pattern, giving a two-digit day, an abbreviated
                    // month and a four-digit year.
                    var asAtDateString = !SearchRequest.IsAtDateVisible ? ""
                        : ("As At Date - " + (_asAtDate.HasValue ? _asAtDate.Value.Date.ToString("dd MMM yyyy") : "") + "    ");

                    this._exportSubHeaderText += asAtDateString;
                    // The from and to effective dates appear only when the range fields are
                    // visible, just as they are sent to the request below.
                    this._fromEffectiveDate = SearchRequest.AreFromToDatesVisible && SearchRequest.Entity != null ? SearchRequest.Entity.FromEffectiveDate : null;
                    var fromDateString = !SearchRequest.AreFromToDatesVisible ? ""
                        : ("From Date - " + (_fromEffectiveDate.HasValue ? _fromEffectiveDate.Value.Date.ToString("dd MMM yyyy") : "") + "    ");

                    this._exportSubHeaderText += fromDateString;

                    this._toEffectiveDate = SearchRequest.AreFromToDatesVisible && SearchRequest.Entity != null ? SearchRequest.Entity.ToEffectiveDate : null;
                    var toDateString = !SearchRequest.AreFromToDatesVisible ? ""
                        : ("To Date - " + (_toEffectiveDate.HasValue ? _toEffectiveDate.Value.Date.ToString("dd MMM yyyy") : "") + "    ");

                    this._exportSubHeaderText += toDateString;
                    // Uses the account's display text, not its id; nothing is added when no
                    // account is selected.
                    this._accountName = (this.SearchRequest.HavingAccountLookup != null && this.SearchRequest.HavingAccountLookup.SelectedItem != null) ? this.SearchRequest.HavingAccountLookup.SelectedItem.ChartAccountDisplay : "";
                    if (!string.IsNullOrWhiteSpace(this._accountName))
                    {
                        this._exportSubHeaderText = this._exportSubHeaderText + "Account Code - " + this._accountName + "    ";
                    }
                    if (!string.IsNullOrWhiteSpace(this.SearchRequest.SupplierName))
                    {
                        this._exportSubHeaderText = this._exportSubHeaderText + "Supplier Name - " + this.SearchRequest.SupplierName + "    ";
                    }
                    // Adds a line break only when at least one invoice-level filter is set, so
                    // those filters start on a second header line and no blank line appears
                    // otherwise.
                    if (!(string.IsNullOrWhiteSpace(this.SearchRequest.InvoiceNumber) && string.IsNullOrWhiteSpace(this.SearchRequest.InvoiceCurrency) && this.SearchRequest.InvTotalFrom == null && this.SearchRequest.InvTotalTo == null && this.SearchRequest.InvoiceFromDate == null && this.SearchRequest.InvoiceToDate == null && this.SearchRequest.InvPayDueDate == null))
                    {
                        this._exportSubHeaderText += "\n";
                    }

                    // These checks read the form's own properties, while the request below reads
                    // the same values from SearchRequest.Entity.
                    if (!string.IsNullOrWhiteSpace(this.SearchRequest.InvoiceNumber))
                    {
                        this._exportSubHeaderText = this._exportSubHeaderText + "Invoice Number - " + this.SearchRequest.InvoiceNumber + "    ";
                    }

                    if (!string.IsNullOrWhiteSpace(this.SearchRequest.InvoiceCurrency))
                    {
                        this._exportSubHeaderText = this._exportSubHeaderText + "Invoice Currency - " + this.SearchRequest.InvoiceCurrency + "    ";
                    }

                    if (this.SearchRequest.InvTotalFrom != null)
                    {
                        this._exportSubHeaderText = this._exportSubHeaderText + "Invoice Total From - " + this.SearchRequest.InvTotalFrom.ToString() + "    ";
                    }

                    if (this.SearchRequest.InvTotalTo != null)
                    {
                        this._exportSubHeaderText = this._exportSubHeaderText + "Invoice Total To - " + this.SearchRequest.InvTotalTo.ToString() + "    ";
                    }

                    if (this.SearchRequest.InvoiceFromDate != null)
                    {
                        // These dates use the default ToString of the current culture, not the "dd
                        // MMM yyyy" pattern used for the effective dates.
                        this._exportSubHeaderText = this._exportSubHeaderText + "Invoice From Date - " + this.SearchRequest.InvoiceFromDate.ToString() + "    ";
                    }

                    if (this.SearchRequest.InvoiceToDate != null)
                    {
                        this._exportSubHeaderText = this._exportSubHeaderText + "Invoice To Date - " + this.SearchRequest.InvoiceToDate.ToString() + "    ";
                    }

                    if (this.SearchRequest.InvPayDueDate != null)
                    {
                        this._exportSubHeaderText = this._exportSubHeaderText + "Invoice Pay Due Date - " + this.SearchRequest.InvPayDueDate.ToString() + "    ";
                    }
                }
                

                // Built with the entity vessel type; the third argument is true only for an active
                // company.
                PurchaseLedgerInvoiceList = new PurchaseLedgerListViewModel(base.NavigationContext, VesselEntityType.Entity, !_isCoyInactive);
                // After each list refresh, RaiseCommandChanges makes the export and clear-filter
                // commands re-check their state.
                PurchaseLedgerInvoiceList.OnRefreshComplete += OnRefreshComplete;

                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest = new PurchaseLedgerInvoiceSearchRequest();
                // From here SearchRequest.Entity is read without a null check, so it must be set
                // whenever this branch runs.
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.AccountingCompanyId = SearchRequest.Entity.AccountingCompanyId;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.StatusCategory = SearchRequest.Entity.StatusCategory;
                // Rebuilding the DateTime from year, month and day drops the time part. A value
                // with a time of day is sent as midnight of that day, with
                // DateTimeKind.Unspecified.
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.AsAtDate = SearchRequest.IsAtDateVisible && SearchRequest.Entity.AsAtDate != null ? new DateTime(SearchRequest.Entity.AsAtDate.Value.Year, SearchRequest.Entity.AsAtDate.Value.Month, SearchRequest.Entity.AsAtDate.Value.Day) : null;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.FromEffectiveDate = SearchRequest.AreFromToDatesVisible && SearchRequest.Entity.FromEffectiveDate != null ? new DateTime(SearchRequest.Entity.FromEffectiveDate.Value.Year, SearchRequest.Entity.FromEffectiveDate.Value.Month, SearchRequest.Entity.FromEffectiveDate.Value.Day) : null;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.ToEffectiveDate = SearchRequest.AreFromToDatesVisible && SearchRequest.Entity.ToEffectiveDate != null ? new DateTime(SearchRequest.Entity.ToEffectiveDate.Value.Year, SearchRequest.Entity.ToEffectiveDate.Value.Month, SearchRequest.Entity.ToEffectiveDate.Value.Day) : null;
                // The account code is sent only when the form reports that the account code filter
                // applies; otherwise it is null.
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.FromAccountCode = SearchRequest.IsAccountCodeSearchParameterApplicable ? SearchRequest.Entity.FromAccountCode : null;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsFetchAccount = this.IsAccountVisible;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsForEntityAccountingCompany = true;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.SupplierName = this.SearchRequest.Entity.SupplierName;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsFetchInvoiceText = this.IsDescriptionVisible;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.InvoiceNumber = this.SearchRequest.Entity.InvoiceNumber;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.InvoiceCurrency = this.SearchRequest.Entity.InvoiceCurrency;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.InvTotalFrom = this.SearchRequest.Entity.InvTotalFrom;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.InvTotalTo = this.SearchRequest.Entity.InvTotalTo;
                // Invoice dates are sent only when the effective date range is hidden, so the two
                // date ranges are never sent together.
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.InvoiceFromDate = !this.SearchRequest.AreFromToDatesVisible && SearchRequest.Entity.InvoiceFromDate != null ? SearchRequest.Entity.InvoiceFromDate.Value.Date : null;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.InvoiceToDate = !this.SearchRequest.AreFromToDatesVisible && SearchRequest.Entity.InvoiceToDate != null ? SearchRequest.Entity.InvoiceToDate.Value.Date : null;
                // Only the date part of the pay-due date is sent.
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.InvPayDueDate = this.SearchRequest.Entity.InvPayDueDate == null ? null : SearchRequest.Entity.InvPayDueDate.Value.Date;
                PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.TypeIdentifier = SearchRequest.Entity.TypeIdentifier;
                // The as-at amount option counts only while the as-at date is visible; otherwise
                // false is always sent.
                if (SearchRequest.IsAtDateVisible)
                {
                    PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsAsAtDateAmount = SearchRequest.Entity.IsAsAtDateAmount;
                }
                else
                {
                    PurchaseLedgerInvoiceList.PurchaseLedgerSearchRequest.IsAsAtDateAmount = false;
                }
                // Starts loading with the finished request; completion is reported through
                // OnRefreshComplete.
                PurchaseLedgerInvoiceList.Refresh();
            }
        }


        /// <summary>
        /// Requires a valid form and a chosen status, plus complete dates for whichever date mode
        /// is shown. Example: range fields visible with only FromDate set fails unless the as-at
        /// field is also visible and filled; when neither date mode is visible, no date is needed.
        /// </summary>
        protected bool CanSearch()
        {
            return SearchRequest != null &&
                SearchRequest.IsValid &&
                SearchRequest.SelectedClientInvoiceStatus.HasValue &&
                ((SearchRequest.AreFromToDatesVisible && SearchRequest.FromDate != null && SearchRequest.ToDate != null)
                || (SearchRequest.IsAtDateVisible && SearchRequest.AsAtDate != null)
                || (!SearchRequest.AreFromToDatesVisible && !SearchRequest.IsAtDateVisible));
        }

        /// <summary>
        /// Command handler for a voucher row; it needs a non-blank voucher string and a company id
        /// from Parameter, and param.Entity must be non-null.
        /// </summary>
        private async void GetLineDetailsList(object voucher)
        {
            string voucherNumber = voucher as string;

            AccountingCompanyLedgerViewModel param = Parameter as AccountingCompanyLedgerViewModel;
            if (param != null)
            {
                if (!string.IsNullOrWhiteSpace(voucherNumber) && !string.IsNullOrWhiteSpace(param.Entity.AccountingCompanyId))
                {
                    await GetLineDetailsListAsync(param.Entity.AccountingCompanyId, voucherNumber);
                }
            }
        }

        /// <summary>
        /// Reuses the existing collection, emptying it first, so the view stays bound to the same
        /// list across lookups.
        /// </summary>
        private async Task GetLineDetailsListAsync(string coyId, string voucherNumber)
        {
            if (LineDetailsList == null)
            {
                LineDetailsList = new SpecialisedObservableCollection<Lookup>();
            }
            else
            {
                LineDetailsList.Cleanup();
            }

            // The current cancellation token is replaced before the request; the download methods
            // below also replace the same shared token.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            List<Lookup> result = null;

            LineDetailsList.AddIsBusy();
            try
            {
                if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(voucherNumber))
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(coyId, voucherNumber, token);
                }
                // A null or empty result leaves the list empty rather than null.
                if (result != null && result.Any())
                {
                    LineDetailsList.AddRange(result);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                LineDetailsList.RemoveIsBusy();
            }
        }

        /// <summary>
        /// SearchRequest must already exist; Refresh creates it before calling this. The argument
        /// passed to Execute is ignored because SearchCommand takes no parameter.
        /// </summary>
        private void Clear()
        {
            IsAsAtDateAmount = false;
            SearchRequest.SetDefaultParameters();
            SearchRequest.ResetAdvFilters();
            SearchCommand.Execute(true);
        }

        /// <summary>
        /// Downloads a non-PO invoice by entity id, company id and voucher number, then opens the
        /// saved file.
        /// </summary>
        private async void DownloadInvoiceNonPODocument(PurchaseLedgerDetailsViewModel selectedDocument)
        {
            if (selectedDocument != null)
            {
                this.AddIsBusy();
                try
                {
                    this.ReleaseCurrentCancelationToken();
                    var cancelToken = this.CreateCurrentCancelationToken();

                    string path = string.Empty;

                    path =  await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new Common.Model.DocumentAPI.DownloadInvoiceDocumentRequest()
                    {
                        EttId = selectedDocument.DocumentEttId,
                        CoyId = selectedDocument.AccountingCompanyID,
                        InhVoucher = selectedDocument.VoucherNumber
                    }, cancelToken);

                    // A blank path means nothing was saved, so nothing is opened.
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Starts the download and keeps the returned task without awaiting it, so the command
        /// returns at once.
        /// </summary>
        private void DownloadInvoiceDocument(string documentId)
        {
            var clear = GetInvoiceDocument(documentId);
        }

        /// <summary>
        /// Same start-and-return pattern as DownloadInvoiceDocument, for remittance advice.
        /// </summary>
        private void DownloadRemittanceAdviceDocument(string documentId)
        {
            var clear = GetRemittanceAdviceDocument(documentId);
        }

        /// <summary>
        /// Downloads an invoice document by its id alone and opens the resulting file; null or
        /// empty ids are ignored.
        /// </summary>
        private async Task GetInvoiceDocument(string documentId)
        {
            if (!string.IsNullOrEmpty(documentId))
            {
                this.AddIsBusy();
                try
                {
                    this.ReleaseCurrentCancelationToken();
                    var cancelToken = this.CreateCurrentCancelationToken();

                    string path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new Common.Model.DocumentAPI.DownloadInvoiceDocumentRequest()
                    {
                        IndId = documentId
                    }, cancelToken);
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Downloads a remittance advice using the id as EttId together with a fixed EtxId, then
        /// opens the file.
        /// </summary>
        private async Task GetRemittanceAdviceDocument(string documentId)
        {
            if (!string.IsNullOrEmpty(documentId))
            {
                this.AddIsBusy();
                try
                {
                    this.ReleaseCurrentCancelationToken();
                    var cancelToken = this.CreateCurrentCancelationToken();

                    string path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new Common.Model.DocumentAPI.DownloadDocumentRequest()
                    {
                        EttId = documentId,
                        EtxId = "GLAS00000020"
                    }, cancelToken);
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Public because it is passed to the search request as a callback; it only asks bindings
        /// to re-check CanSearch.
        /// </summary>
        public void RaiseCanSearchCommandExecute()
        {
            this.SearchCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Opens the purchase order in the purchasing module; both the order number and the company
        /// id must be non-empty.
        /// </summary>
        private void NavigateOrder(InvoiceComparatorDetailWrapper selectedPurchaseOrderDetails)
        {
            if (selectedPurchaseOrderDetails != null &&
                selectedPurchaseOrderDetails.Entity != null &&
                !string.IsNullOrEmpty(selectedPurchaseOrderDetails.Entity.OrderNumber) &&
                !string.IsNullOrEmpty(selectedPurchaseOrderDetails.Entity.AccountingCompanyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(
                    selectedPurchaseOrderDetails.Entity.OrderNumber,
                    selectedPurchaseOrderDetails.Entity.AccountingCompanyId);
            }
        }

        #region Reset

        /// <summary>
        /// Clears the ledger list's contents and drops the reference, leaving the view with no
        /// list.
        /// </summary>
        private void Reset()
        {
            if (PurchaseLedgerInvoiceList != null)
            {
                PurchaseLedgerInvoiceList.Clear();
                PurchaseLedgerInvoiceList = null;
            }
        }

        #endregion Reset

        #region Clear Filters

        /// <summary>
        /// Notifications are suspended while every column's filters are cleared, so the grid
        /// re-filters once instead of once per column.
        /// </summary>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        #endregion Clear Filters

        #region Commands Accesiblity

        /// <summary>
        /// Callback raised by the ledger list when its refresh finishes.
        /// </summary>
        private void OnRefreshComplete()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only commands that were already created are notified, so reading the properties here
        /// would not create new commands.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
            if (_clearFilterCommand != null)
            {
                _clearFilterCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanClearFilters(VGridView arg)
        {
            return arg != null;
        }

        #endregion Commands Accesiblity

        /// <summary>
        /// Loads the vessel details for an aux id. The old details show busy during the call and
        /// are then replaced, or set to null when nothing comes back.
        /// </summary>
        private async void GetVesselDetail(string selectedAuxId)
        {
            if (selectedAuxId != null)
            {
                if (VesselDetail != null)
                {
                    VesselDetail.Cleanup();
                    VesselDetail.AddIsBusy();
                }
                EvraTo.Framework.Common.Model.Finance.VesselManagementDetailsResponse result = null;
                try
                {
                    // A new token is created here without releasing the previous one first, unlike
                    // the download methods.
                    result = await VMService.DataService.SSFinanceAPI.GetVesselManagementDetails(selectedAuxId, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    if (VesselDetail != null)
                    {
                        VesselDetail.RemoveIsBusy();
                    }
                }

                // After cancellation the result is null, so the details are cleared rather than
                // left stale.
                VesselDetail = null;
                if (result != null)
                {
                    VesselDetail = new VesselManagementEntityViewModel(result, base.NavigationContext);
                }
            }
        }

        /// <summary>
        /// Exports only when the data is ready: the ledger list exists, is not busy and has either
        /// all pages loaded or no rows, or else the comparator list meets the same test. Example: a
        /// ledger list with rows but only some pages loaded, and no comparator list, shows the
        /// warning.
        /// </summary>
        private async void ExportPurchaseLedgerList(VGridView grid)
        {
            if (!(this.PurchaseLedgerInvoiceList == null || this.PurchaseLedgerInvoiceList.IsBusy || !this.PurchaseLedgerInvoiceList.IsAllPagesLoaded && this.PurchaseLedgerInvoiceList.Any())
                || this._invoiceComparatorList != null && !this._invoiceComparatorList.IsBusy && (this._invoiceComparatorList.IsAllPagesLoaded || !this._invoiceComparatorList.Any())) await this.ExportAsync(grid); else VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Please wait for all data to be loaded for Export.");
        }

        /// <summary>
        /// Builds an xlsx workbook from the grid in memory, hands it to the document service, and
        /// opens the saved file on success.
        /// </summary>
        private async System.Threading.Tasks.Task ExportAsync(VGridView grid)
        {
            string fileName = string.Empty;

            // The time part is not zero-padded: hour 9, minute 5, second 3 become "9-5-3".
            if (IsInvoiceComparatorSelected)
                fileName = string.Format("PurchaseLedger_InvoiceComparator_{0}_{1} {2}-{3}-{4}", _coy_Id, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            else
                fileName = string.Format("PurchaseLedger_{0}_{1} {2}-{3}-{4}", _coy_Id, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            // The title line holds the company display text; the sub-header from the last Search
            // follows on the next line.
            string header = string.Format("PURCHASE LEDGER  -  {0} \n {1}", _coyIdShortName, _exportSubHeaderText);

            Telerik.Windows.Documents.Spreadsheet.FormatProviders.IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            Stream stream = new MemoryStream();
            Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook = EvraTo.Framework.Common.Module.Helper.Data.ExportGridHelper.CreateWorkbook(grid, header, false, true);

            formatProvider.Export(workbook, stream);
            // The stream is rewound to the start after writing so the download reads the whole
            // workbook.
            stream.Seek(0, SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the format provider, so the name matches the xlsx format.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // Busy is shown only for the download step, not while the workbook is built.
            this.AddIsBusy();
            string path = null;

            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new Common.Model.CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            // The success message and the opening of the file need a non-blank path; a cancelled
            // download shows neither.
            if (!string.IsNullOrWhiteSpace(path))
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Data exported successfully.");
                Process.Start(path);
            }
        }

        #endregion Search

        /// <summary>
        /// Unregisters the messages with the same tokens used at registration, cleans up and drops
        /// every child view model, clears the lazily created commands, and finally calls the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "RefreshEntityMemo", RefreshMemo);
            Messenger.Default.Unregister<CreateMemoSource>(this, RefreshAfterCreateMemo);

            #region Search

            if (this._searchRequest != null)
            {
                this._searchRequest.Cleanup();
                this._searchRequest = null;
            }

            #endregion Search

            if (this._additionalColumnsWrapper != null)
            {
                this._additionalColumnsWrapper.Cleanup();
                this._additionalColumnsWrapper = null;
            }

            if (this._lineDetailsList != null)
            {
                this._lineDetailsList.Cleanup();
                this._lineDetailsList = null;
            }

            if (this._vesselDetail != null)
            {
                this._vesselDetail.Cleanup();
                this._vesselDetail = null;
            }

            CleanupPurchaseLedgerInvoiceList();
            CleanupInvoiceComparatorList();

            #region Commands

            // Clearing the backing fields means any later access to a command property builds a
            // new command.
            _searchCommand = null;
            _clearCommand = null;
            _downloadInvoiceNonPODocumentCommand = null;
            _downloadInvoiceDocumentCommand = null;
            _getLineDetailsCommand = null;
            _additionalColumnCheckUncheckedCommand = null;
            _downloadRemittanceAdviceDocumentCommand = null;
            _navigateToOrderCommand = null;
            _clearFilterCommand = null;
            _getVesselDetailCommand = null;
            this._isAsAtDateAmount = false;

            #endregion Commands

            // Base Cleanup
            base.Cleanup();
        }

        /// <summary>
        /// Clears the rows, cleans up the items and then the list itself before dropping it; the
        /// field is set directly, so no change notification is raised.
        /// </summary>
        private void CleanupInvoiceComparatorList()
        {
            if (this._invoiceComparatorList != null)
            {
                this._invoiceComparatorList.Clear();
                this._invoiceComparatorList.CleanupItems();
                this._invoiceComparatorList.Cleanup();
                this._invoiceComparatorList = null;
            }
        }

        /// <summary>
        /// Uses the property setter, so the view is notified that the ledger list is gone.
        /// </summary>
        private void CleanupPurchaseLedgerInvoiceList()
        {
            if (this.PurchaseLedgerInvoiceList != null)
            {
                this.PurchaseLedgerInvoiceList.Cleanup();
                this.PurchaseLedgerInvoiceList  = null;
            }
        }
    }
}
