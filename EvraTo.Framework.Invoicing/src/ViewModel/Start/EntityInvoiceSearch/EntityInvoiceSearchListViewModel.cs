/*
 * Drives an invoice search screen with three result modes: header invoices, comparator invoices,
 * and OCR-received documents. Two flags select the mode, and both false means comparator. Each
 * mode has its own list view model, and InvoiceList points at the active one. Filters come from
 * SearchParameter and three lookups: the lookups' selection callbacks copy IDs into
 * SearchParameter, and its PropertyChanged re-evaluates which commands are enabled. A search
 * builds a request and refreshes the active list, whose row selection drives the details panel and
 * the download command. Export writes the attached grid to an xlsx file.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.IO;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using System.Diagnostics;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceSearch
{
    public class EntityInvoiceSearchListViewModel : BaseNavigationViewModel
    {
        #region Fields

        private AllEntityProjectLookupControlViewModel _projectLookupControl;
        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private SpecialisedObservableCollection<Lookup> _invoiceStatusList;
        /// <summary>
        /// Holds whichever of the three result list view models is active. Typed as BaseViewModel,
        /// so SearchInvoices casts it back to the concrete list type for the current mode.
        /// </summary>
        private BaseViewModel _invoiceList;
        /// <summary>
        /// Together with _isSearchOcrInvoice this picks the mode: header when set, OCR when the OCR
        /// flag is set, comparator when both are false. Which flag is checked first differs between
        /// methods.
        /// </summary>
        private bool _isSearchHeaderInvoice;
        private bool _isAdvancedFilterApplied;
        /// <summary>
        /// These three list view models are created once in Initialise and reused across mode
        /// switches. Switching modes swaps which one InvoiceList exposes, so each keeps its loaded
        /// rows.
        /// </summary>
        private EntityHeaderSearchListViewModel _headerInvoices;
        private EntityComparatorSearchListViewModel _comparatorInvoices;
        private EntityOcrSearchListViewModel _ocrInvoices;
        private EntityInvoiceSearchDetailsViewModel _invoiceDetailsView;
        /// <summary>
        /// Set from the selected row: the header invoice document id or the comparator document id.
        /// OCR rows always clear it. The download command is enabled only while this is non-blank.
        /// </summary>
        private string _selectedInvoiceIdentifier;
        private EntityInvoiceSearchRequestViewModel _searchParameters;
        private CompanyLookupControlViewModel _companyLookup;
        /// <summary>
        /// Prefix of the export file name and sheet header. It is empty until the first search sets
        /// it to the mode's label, so exporting before any search gives a name that starts with a
        /// space.
        /// </summary>
        private string _headerName;
        /// <summary>
        /// Only header row selection assigns this. It is sent with the selected identifier when
        /// downloading a header invoice.
        /// </summary>
        private string _ettId;
        private bool _isSearchOcrInvoice;
        private List<DocumentProcessingStatus> _ocrStatusList;
        private DocumentProcessingStatus? _selectedOcrStatus;
        /// <summary>
        /// Counted as a filter, and sent in the OCR request, only while IsAdvancedFilterApplied is
        /// true.
        /// </summary>
        private long? _referenceId;

        //Commands
        private RelayCommand _searchInvoicesCommand;
        private RelayCommand _resetSearchFiltersCommand;
        private RelayCommand _downloadSelectedInvoiceCommand;
        private RelayCommand _exportCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the project lookup.
        /// </summary>
        /// <value>
        /// The project lookup.
        /// </value>
        public AllEntityProjectLookupControlViewModel ProjectLookupControl
        {
            get { return _projectLookupControl; }
            set { Set(() => ProjectLookupControl, ref _projectLookupControl, value); }
        }

        /// <summary>
        /// Gets or sets the accounting company lookup.
        /// </summary>
        /// <value>
        /// The accounting company lookup.
        /// </value>
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set { Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        }

        /// <summary>
        /// Gets or sets the invoice status list.
        /// </summary>
        /// <value>
        /// The invoice status list.
        /// </value>
        public SpecialisedObservableCollection<Lookup> InvoiceStatusList
        {
            get { return _invoiceStatusList; }
            set { Set(() => InvoiceStatusList, ref _invoiceStatusList, value); }
        }

        /// <summary>
        /// Gets or sets the invoice list.
        /// </summary>
        /// <value>
        /// The invoice list.
        /// </value>
        public BaseViewModel InvoiceList
        {
            get { return _invoiceList; }
            set { Set(() => InvoiceList, ref _invoiceList, value); }
        }

        /// <summary>
        /// Changing either mode flag swaps InvoiceList, clears the grid's column filters and
        /// re-evaluates commands, through OnIsSearchInvoiceChanged.
        /// </summary>
        public bool IsSearchHeaderInvoice
        {
            get { return _isSearchHeaderInvoice; }
            set
            {
                if (Set(() => IsSearchHeaderInvoice, ref _isSearchHeaderInvoice, value))
                {
                    // Runs only when Set reports a real change, so assigning the same value again
                    // does not reset grid filters.
                    OnIsSearchInvoiceChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is advanced filter applied.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is advanced filter applied; otherwise, <c>false</c>.
        /// </value>
        public bool IsAdvancedFilterApplied
        {
            get { return _isAdvancedFilterApplied; }
            set
            {
                // Unlike the other setters, this one raises command changes even when the value is
                // unchanged. That is needed because CanSearchInvoices counts ReferenceId only
                // while this flag is on.
                Set(() => IsAdvancedFilterApplied, ref _isAdvancedFilterApplied, value);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets or sets the invoice details view.
        /// </summary>
        /// <value>
        /// The invoice details view.
        /// </value>
        public EntityInvoiceSearchDetailsViewModel InvoiceDetailsView
        {
            get { return _invoiceDetailsView; }
            set { Set(() => InvoiceDetailsView, ref _invoiceDetailsView, value); }
        }

        /// <summary>
        /// Gets or sets the selected invoice identifier.
        /// </summary>
        /// <value>
        /// The selected invoice identifier.
        /// </value>
        public string SelectedInvoiceIdentifier
        {
            get { return _selectedInvoiceIdentifier; }
            set
            {
                // A new identifier re-evaluates the download command, whose CanExecute depends
                // only on this value.
                if (Set(() => SelectedInvoiceIdentifier, ref _selectedInvoiceIdentifier, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the search parameter.
        /// </summary>
        /// <value>
        /// The search parameter.
        /// </value>
        public EntityInvoiceSearchRequestViewModel SearchParameter
        {
            get { return _searchParameters; }
            set { Set(() => SearchParameter, ref _searchParameters, value); }
        }

        /// <summary>
        /// Gets or sets the entity lookup.
        /// </summary>
        /// <value>
        /// The entity lookup.
        /// </value>
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set { Set(() => CompanyLookup, ref _companyLookup, value); }
        }

        /// <summary>
        /// Setting this to true makes OCR the active mode in every method that checks it first.
        /// Search, reset and export all check it before the header flag.
        /// </summary>
        public bool IsSearchOcrInvoice
        {
            get { return _isSearchOcrInvoice; }
            set
            {
                if (Set(() => IsSearchOcrInvoice, ref _isSearchOcrInvoice, value))
                {
                    OnIsSearchInvoiceChanged();
                }
            }
        }

        public List<DocumentProcessingStatus> OcrStatusList
        {
            get { return _ocrStatusList; }
            set { Set(() => OcrStatusList, ref _ocrStatusList, value); }
        }

        /// <summary>
        /// The OCR status is sent as a one-element list holding the enum member's name. It is also
        /// enough on its own to enable search in OCR mode.
        /// </summary>
        public DocumentProcessingStatus? SelectedOcrStatus
        {
            get { return _selectedOcrStatus; }
            set
            {
                if (Set(() => SelectedOcrStatus, ref _selectedOcrStatus, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the reference identifier.
        /// </summary>
        /// <value>
        /// The reference identifier.
        /// </value>
        public long? ReferenceId
        {
            get { return _referenceId; }
            set
            {
                if (Set(() => ReferenceId, ref _referenceId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Registers an attached property named DataGrid with this type as owner. The view sets it
        /// on the grid so the view model can read the grid's rows and filters for export.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty =
    DependencyProperty.RegisterAttached("DataGrid", typeof(EvraTo.Framework.Resource.Controls.VGridView), typeof(EntityInvoiceSearchListViewModel), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataGridChanged)));

        /// <summary>
        /// Called by XAML when the attached property is set on an element.
        /// </summary>
        public static void SetDataGrid(DependencyObject element, EvraTo.Framework.Resource.Controls.VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }

        public static EvraTo.Framework.Resource.Controls.VGridView GetDataGrid(DependencyObject element)
        {
            return (EvraTo.Framework.Resource.Controls.VGridView)element.GetValue(VGridViewProperty);
        }

        /// <summary>
        /// Called when [data grid changed].
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Stores the element the property is attached to, not the assigned value. If that
            // element is not a VGridView, the cast gives null and export stays disabled.
            _dataGrid = obj as EvraTo.Framework.Resource.Controls.VGridView;
        }

        /// <summary>
        /// Static, so it is shared by every instance of this view model. The most recently attached
        /// grid wins, and Cleanup on any instance clears it for all of them.
        /// </summary>
        public static EvraTo.Framework.Resource.Controls.VGridView _dataGrid = null;
        
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityInvoiceSearchListViewModel"/> class.
        /// </summary>
        public EntityInvoiceSearchListViewModel() :
            base("Invoice Search", "Invoice Search", new ResourceIcon("SearchGeometry"))
        {

        }
        #endregion

        #region Commands

        /// <summary>
        /// Gets the search vessels invoices command.
        /// </summary>
        /// <value>
        /// The search vessels invoices command.
        /// </value>
        public RelayCommand SearchInvoicesCommand
        {
            // Commands are created on first access, usually when the view binds. Until then the
            // backing fields are null, which is why RaiseCommandChanges null-checks them.
            get
            {
                if (_searchInvoicesCommand == null)
                    _searchInvoicesCommand = new RelayCommand(SearchInvoices, CanSearchInvoices);
                return _searchInvoicesCommand;
            }
        }

        public RelayCommand ResetSearchFiltersCommand
        {
            get
            {
                if (_resetSearchFiltersCommand == null)
                    _resetSearchFiltersCommand = new RelayCommand(ResetSearchFilters);
                return _resetSearchFiltersCommand;
            }
        }

        /// <summary>
        /// Gets the download selected invoice command.
        /// </summary>
        /// <value>
        /// The download selected invoice command.
        /// </value>
        public RelayCommand DownloadSelectedInvoiceCommand
        {
            get
            {
                if (_downloadSelectedInvoiceCommand == null)
                {
                    _downloadSelectedInvoiceCommand = new RelayCommand(DownloadInvoice, CanDownloadInvoice);
                }
                return _downloadSelectedInvoiceCommand;
            }
        }

        public RelayCommand ExportCommand
        {
            get
            {
                if (_exportCommand == null)
                    _exportCommand = new RelayCommand(Export, CanExport);
                return _exportCommand;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Only the search and download commands are refreshed here. Reset has no CanExecute,
            // and export is refreshed separately through RaiseExportCommand when a list finishes
            // loading.
            if (_searchInvoicesCommand != null)
                _searchInvoicesCommand.RaiseCanExecuteChanged();
            if (_downloadSelectedInvoiceCommand != null)
                _downloadSelectedInvoiceCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Initialises data and commands for this sub-view instance.
        /// </summary>
        protected override void Initialise()
        {
            // The base setup runs first because NavigationContext, used by the child view models
            // below, comes from the navigation base.
            base.Initialise();

            _headerName = string.Empty;
            // The header and comparator lists take the navigation context, while the OCR list is
            // built without one. Each list raises its own selection event, handled by a
            // mode-specific method.
            _headerInvoices = new EntityHeaderSearchListViewModel(this.NavigationContext);
            _headerInvoices.OnSelectedInvoiceChanged += OnSelectedInvoiceChanged;

            _comparatorInvoices = new EntityComparatorSearchListViewModel(this.NavigationContext);
            _comparatorInvoices.OnSelectedInvoiceChanged += OnSelectedComparatorInvoiceChanged;

            _ocrInvoices = new EntityOcrSearchListViewModel();
            _ocrInvoices.OnSelectedInvoiceChanged += OnSelectedOcrInvoiceChanged;

            // The details panel starts hidden. Only header row selection shows it and fills
            // SelectedInvoice; the other modes hide it.
            InvoiceDetailsView = new EntityInvoiceSearchDetailsViewModel(this.NavigationContext, false);

            // Setting the flag through the property calls OnIsSearchInvoiceChanged, which already
            // assigns _headerInvoices. The explicit assignment below keeps InvoiceList set even if
            // the flag was already true and no change fired.
            IsSearchHeaderInvoice = true;
            InvoiceList = _headerInvoices;

            // Not awaited. The synchronous part, which builds SearchParameter and the three
            // lookups, runs before Initialise returns. The invoice status list arrives later, once
            // the service call completes.
            InitializeData();
        }

        /// <summary>
        /// Called when [selected comparator invoice changed].
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void OnSelectedComparatorInvoiceChanged(BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel> selectedItem)
        {
            // Comparator rows only record the document id. The details panel is hidden because it
            // is filled only from header invoices.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                SelectedInvoiceIdentifier = selectedItem.Entity.DocumentId;
                if (InvoiceDetailsView != null)
                    InvoiceDetailsView.IsVisible = false;
            }
            else
            {
                SelectedInvoiceIdentifier = null;
            }
        }

        /// <summary>
        /// Called when [selected invoice changed].
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void OnSelectedInvoiceChanged(BaseScrollItem<EntityInvoiceSearchResponseViewModel> selectedItem)
        {
            // Requires the nested Entity as well, because the details panel is given
            // selectedItem.Entity.Entity. A row without it clears the selection, and the panel
            // keeps whatever it showed before.
            if (selectedItem != null && selectedItem.Entity != null
                && selectedItem.Entity.Entity != null)
            {
                SelectedInvoiceIdentifier = selectedItem.Entity.InvoiceDocumentId;
                // Captured alongside the identifier so the header download request can send both
                // ids.
                _ettId = selectedItem.Entity.InvoiceDocEttId;
                if (InvoiceDetailsView != null)
                {
                    InvoiceDetailsView.IsVisible = true;
                    InvoiceDetailsView.SelectedInvoice = selectedItem.Entity.Entity;
                }
            }
            else
            {
                SelectedInvoiceIdentifier = null;
            }
        }

        /// <summary>
        /// Determines whether this instance [can search invoices].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can search invoices]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSearchInvoices()
        {
            // Search is enabled only when at least one filter is set, and the filters that count
            // depend on the mode. Example: in OCR mode with only ReferenceId filled and the
            // advanced filter off, every term is false, so the command stays disabled.
            if (IsSearchOcrInvoice)
            {
                // OCR mode accepts the supplier id, the OCR status and ReferenceId (only with the
                // advanced filter on). It does not accept order or voucher numbers.
                return SearchParameter != null && (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId) ||
                    !string.IsNullOrWhiteSpace(SearchParameter.SupplierId) || !string.IsNullOrWhiteSpace(SearchParameter.SupplierReferenceNumber) ||
                    SearchParameter.InvoiceStatusCodeId.HasValue || (ReferenceId.HasValue && IsAdvancedFilterApplied) ||
                    SearchParameter.SupplierInvoiceDateFrom.HasValue || SearchParameter.SupplierInvoiceDateTo.HasValue ||
                    (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null && AccountingCompanyLookup.SelectedItem.Entity != null) || 
                    (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null) ||
                    (ProjectLookupControl != null && ProjectLookupControl.SelectedItem != null && ProjectLookupControl.SelectedItem.Entity != null) || (SelectedOcrStatus.HasValue && SelectedOcrStatus.HasValue));
            }
            else if (IsSearchHeaderInvoice)
            {
                // Header mode accepts order number, voucher number and invoice status in addition
                // to the common filters.
                return SearchParameter != null && (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId) ||
                    !string.IsNullOrWhiteSpace(SearchParameter.OrderNumber) || !string.IsNullOrWhiteSpace(SearchParameter.SupplierReferenceNumber) ||
                    !string.IsNullOrWhiteSpace(SearchParameter.VoucherNumber) || SearchParameter.InvoiceStatusCodeId.HasValue ||
                    SearchParameter.SupplierInvoiceDateFrom.HasValue || SearchParameter.SupplierInvoiceDateTo.HasValue ||
                    (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null && AccountingCompanyLookup.SelectedItem.Entity != null) ||
                    (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null) ||
                    (ProjectLookupControl != null && ProjectLookupControl.SelectedItem != null && ProjectLookupControl.SelectedItem.Entity != null));
            }
            else
            {
                // Comparator mode accepts only supplier reference, the date bounds and the three
                // lookup selections. A typed accounting company id, status, order or voucher
                // number alone does not enable search.
                return SearchParameter != null && (!string.IsNullOrWhiteSpace(SearchParameter.SupplierReferenceNumber) ||
                    SearchParameter.SupplierInvoiceDateFrom.HasValue || SearchParameter.SupplierInvoiceDateTo.HasValue ||
                    (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null && AccountingCompanyLookup.SelectedItem.Entity != null) ||
                    (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null) ||
                    (ProjectLookupControl != null && ProjectLookupControl.SelectedItem != null && ProjectLookupControl.SelectedItem.Entity != null));
            }
        }

        /// <summary>
        /// Searches the invoices.
        /// </summary>
        private void SearchInvoices()
        {
            // OCR mode sends a request without running SearchParameter.Validate or the
            // supplier/entity check. The other modes join the two validators with a
            // non-short-circuit &, so both run and both can report their messages before the
            // search is rejected.
            if (IsSearchOcrInvoice && SearchParameter != null)
            {
                _headerName = "Invoice OCR";
                var request = new SearchReceivedDocumentsRequest();

                // Dates are cut to midnight and given DateTimeKind.Unspecified. For example, a
                // picked value of 14:30 local time becomes 00:00 of the same day with no Local or
                // Utc kind, so it is treated as a plain calendar date.
                if (SearchParameter.SupplierInvoiceDateFrom.HasValue)
                    request.FromDate = new DateTime(SearchParameter.SupplierInvoiceDateFrom.Value.Date.Ticks, DateTimeKind.Unspecified);
                if (SearchParameter.SupplierInvoiceDateTo.HasValue)
                    request.ToDate = new DateTime(SearchParameter.SupplierInvoiceDateTo.Value.Date.Ticks, DateTimeKind.Unspecified);
                // A selected accounting company in the lookup takes priority. The typed or
                // callback-filled SearchParameter value is the fallback, and the same order is
                // used in every mode and in ValidateVesselOrSupplier.
                if (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null && AccountingCompanyLookup.SelectedItem.Entity != null
                        && !string.IsNullOrWhiteSpace(AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId))
                {
                    request.CustomerId = AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId;
                }
                else if (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId))
                {
                    request.CustomerId = SearchParameter.AccountingCompanyId;
                }                
                // The supplier filter comes only from the company lookup's selection, never from
                // SearchParameter.SupplierId.
                if (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null
                    && !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId))
                {
                    request.SupplierId = CompanyLookup.SelectedItem.Entity.CompanyId;
                }
                // ReferenceId is passed, even when null, only while the advanced filter is on.
                // Otherwise the request keeps its default.
                if (IsAdvancedFilterApplied)
                {
                    request.ReferenceId = ReferenceId;
                }
                // The enum value is converted with ToString, so the service receives the member
                // name rather than its number.
                if (SelectedOcrStatus.HasValue && SelectedOcrStatus.HasValue)
                {
                    request.Status = new List<string> { SelectedOcrStatus.Value.ToString() };
                }
                // The customer type is fixed for this screen, and the invoice number is filled
                // from the supplier reference field even when that field is empty.
                request.CustomerType = "ENTITY";
                request.InvoiceNumber = SearchParameter.SupplierReferenceNumber;

                ((EntityOcrSearchListViewModel)InvoiceList).Refresh(request);
                ((EntityOcrSearchListViewModel)InvoiceList).InvoiceList.OnRefreshComplete += RaiseExportCommand;
            }
            else if (SearchParameter.Validate() & ValidateVesselOrSupplier())
            {
                // The search runs only when both validators passed. Within it, the header flag
                // picks the header list, and anything else falls to the comparator.
                if (IsSearchHeaderInvoice)
                {
                    // A new header search hides and clears the details panel, so it cannot keep
                    // showing an invoice from the previous result set.
                    if (InvoiceDetailsView != null)
                    {
                        InvoiceDetailsView.IsVisible = false;
                        InvoiceDetailsView.Cleanup();
                    }

                    _headerName = "Invoice";
                    // The request is mapped field by field from the view model, and only the
                    // lookup-backed ids are resolved with lookup-first precedence.
                    var searchParameter = new EntityInvoiceSearchRequest();
                    searchParameter.SupplierReferenceNumber = SearchParameter.SupplierReferenceNumber;
                    searchParameter.VoucherNumber = SearchParameter.VoucherNumber;
                    searchParameter.OrderNumber = SearchParameter.OrderNumber;
                    searchParameter.InvoiceStatusCodeId = SearchParameter.InvoiceStatusCodeId;

                    if (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null && AccountingCompanyLookup.SelectedItem.Entity != null
                        && !string.IsNullOrWhiteSpace(AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId))
                    {
                        searchParameter.AccountingCompanyId = AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId;
                    }
                    else if (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId))
                    {
                        searchParameter.AccountingCompanyId = SearchParameter.AccountingCompanyId;
                    }
                    if (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null
                        && !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId))
                    {
                        searchParameter.SupplierId = CompanyLookup.SelectedItem.Entity.CompanyId;
                    }
                    // The amount range and project number are sent only with the advanced filter
                    // on. The project number comes from the lookup's selected SopId, not from
                    // SearchParameter.ProjectNo.
                    if (IsAdvancedFilterApplied)
                    {
                        searchParameter.FromAmount = SearchParameter.FromAmount;
                        searchParameter.ToAmount = SearchParameter.ToAmount;
                        if (ProjectLookupControl != null && ProjectLookupControl.SelectedItem != null && ProjectLookupControl.SelectedItem.Entity != null
                        && !string.IsNullOrWhiteSpace(ProjectLookupControl.SelectedItem.Entity.SopId))
                        {
                            searchParameter.ProjectNo = ProjectLookupControl.SelectedItem.Entity.SopId;
                        }
                    }
                    // Both date bounds are read with .Value unconditionally. This depends on
                    // SearchParameter.Validate having passed for these fields.
                    searchParameter.SupplierInvoiceDateFrom = new DateTime(SearchParameter.SupplierInvoiceDateFrom.Value.Date.Ticks, DateTimeKind.Unspecified);
                    searchParameter.SupplierInvoiceDateTo = new DateTime(SearchParameter.SupplierInvoiceDateTo.Value.Date.Ticks, DateTimeKind.Unspecified);

                    ((EntityHeaderSearchListViewModel)InvoiceList).Refresh(searchParameter);
                    ((EntityHeaderSearchListViewModel)InvoiceList).InvoiceList.OnRefreshComplete += RaiseExportCommand;
                }
                else
                {
                    // The comparator request reuses the header request type but omits voucher
                    // number, order number and status.
                    _headerName = "Invoice Comparator";
                    var searchParameter = new EntityInvoiceSearchRequest();
                    searchParameter.SupplierReferenceNumber = SearchParameter.SupplierReferenceNumber;
                    if (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null && AccountingCompanyLookup.SelectedItem.Entity != null
                        && !string.IsNullOrWhiteSpace(AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId))
                    {
                        searchParameter.AccountingCompanyId = AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId;
                    }
                    else if (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId))
                    {
                        searchParameter.AccountingCompanyId = SearchParameter.AccountingCompanyId;
                    }
                    if (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null
                        && !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId))
                    {
                        searchParameter.SupplierId = CompanyLookup.SelectedItem.Entity.CompanyId;
                    }
                    if (IsAdvancedFilterApplied)
                    {
                        searchParameter.FromAmount = SearchParameter.FromAmount;
                        searchParameter.ToAmount = SearchParameter.ToAmount;
                        if (ProjectLookupControl != null && ProjectLookupControl.SelectedItem != null && ProjectLookupControl.SelectedItem.Entity != null
                        && !string.IsNullOrWhiteSpace(ProjectLookupControl.SelectedItem.Entity.SopId))
                        {
                            searchParameter.ProjectNo = ProjectLookupControl.SelectedItem.Entity.SopId;
                        }
                    }

                    // The same date normalisation as the header branch: time of day is dropped and
                    // the kind becomes Unspecified.
                    searchParameter.SupplierInvoiceDateFrom = new DateTime(SearchParameter.SupplierInvoiceDateFrom.Value.Date.Ticks, DateTimeKind.Unspecified);
                    searchParameter.SupplierInvoiceDateTo = new DateTime(SearchParameter.SupplierInvoiceDateTo.Value.Date.Ticks, DateTimeKind.Unspecified);

                    ((EntityComparatorSearchListViewModel)InvoiceList).Refresh(searchParameter);
                    ((EntityComparatorSearchListViewModel)InvoiceList).InvoiceList.OnRefreshComplete += RaiseExportCommand;                  
                }
            }
        }

        /// <summary>
        /// Resets the search filters.
        /// </summary>
        private void ResetSearchFilters()
        {
            // The details panel is hidden and emptied before the filters are cleared, so no stale
            // invoice stays visible after a reset.
            if (InvoiceDetailsView != null)
            {
                InvoiceDetailsView.IsVisible = false;
                InvoiceDetailsView.SelectedInvoiceDetails = null;
                InvoiceDetailsView.Cleanup();
            }

            // Every filter is set back to null, including VesselId, which no other method here
            // writes. Each assignment may raise PropertyChanged and re-evaluate commands.
            if (SearchParameter != null)
            {
                SearchParameter.VesselId = null;
                SearchParameter.AccountingCompanyId = null;
                SearchParameter.SupplierId = null;
                SearchParameter.SupplierReferenceNumber = null;
                SearchParameter.VoucherNumber = null;
                SearchParameter.OrderNumber = null;
                SearchParameter.InvoiceStatusCodeId = null;
                SearchParameter.SupplierInvoiceDateFrom = null;
                SearchParameter.SupplierInvoiceDateTo = null;
                SearchParameter.FromAmount = null;
                SearchParameter.ToAmount = null;
                SearchParameter.ProjectNo = null;
            }

            // Clearing the lookup selections may fire their selection callbacks, which write ""
            // rather than null into the matching SearchParameter fields. CanSearchInvoices treats
            // both as empty.
            if (AccountingCompanyLookup != null)
                AccountingCompanyLookup.SelectedItem = null;

            if (ProjectLookupControl != null)
                ProjectLookupControl.SelectedItem = null;

            // The company lookup is reset through its own Clear method rather than by nulling
            // SelectedItem like the other two lookups.
            if (CompanyLookup != null)
                CompanyLookup.Clear();

            // All three lists are marked initial, regardless of which mode is active, so each one
            // returns to its initial state the next time it is shown.
            _headerInvoices.IsInitial = true;
            _comparatorInvoices.IsInitial = true;
            _ocrInvoices.IsInitial = true;

            // Each list's items get CleanupItems before Clear, so the row view models are cleaned
            // up before they are removed.
            if(_comparatorInvoices != null)
            {
                if (_comparatorInvoices.InvoiceList != null)
                {
                    _comparatorInvoices.InvoiceList.CleanupItems();
                    _comparatorInvoices.InvoiceList.Clear();
                }
            }
            if (_headerInvoices != null)
            {
                if (_headerInvoices.InvoiceList != null)
                {
                    _headerInvoices.InvoiceList.CleanupItems();
                    _headerInvoices.InvoiceList.Clear();
                }
            }
            if (_ocrInvoices != null)
            {
                if (_ocrInvoices.InvoiceList != null)
                {
                    _ocrInvoices.InvoiceList.CleanupItems();
                    _ocrInvoices.InvoiceList.Clear();
                }
            }
            // Clearing the OCR status goes through the property, so command CanExecute is
            // re-evaluated.
            if ((SelectedOcrStatus != null && SelectedOcrStatus.HasValue))
            {
                SelectedOcrStatus = null;
            }
            // InvoiceList is reassigned for the current mode. OCR is checked first here, matching
            // SearchInvoices.
            if (IsSearchOcrInvoice)
            {
                InvoiceList = _ocrInvoices;
            }
            else if (IsSearchHeaderInvoice)
            {
                InvoiceList = _headerInvoices;
            }
            else
            {
                InvoiceList = _comparatorInvoices;
            }
            // Reset through the property, followed by an explicit refresh, so the search command's
            // enabled state matches the now-empty filters.
            ReferenceId = null;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Initializes the data.
        /// </summary>
        private async Task InitializeData()
        {
            // A fresh request model gets validation rules and a PropertyChanged hook. Any filter
            // edit then re-evaluates command CanExecute through SearchParameter_PropertyChanged.
            SearchParameter = new EntityInvoiceSearchRequestViewModel() { Entity = new EntityInvoiceSearchRequest() { } };
            SearchParameter.AddValidationRules();
            SearchParameter.PropertyChanged += SearchParameter_PropertyChanged;

            // The company lookup searches across five company types, showing currency and hiding
            // credit. Its selection fills SupplierId through CompanyLookup_SelectedItemChanged.
            CompanyLookupParameters parameters = new CompanyLookupParameters()
            {
                CompanyTypes = new List<CompanyTypeEnum>()
                {
                    CompanyTypeEnum.Department,
                    CompanyTypeEnum.Supplier,
                    CompanyTypeEnum.Vessel,
                    CompanyTypeEnum.Entity,
                    CompanyTypeEnum.Other
                },
                ShowCurrency = true,
                ShowCredit = false
            };

            // Each lookup receives a callback, which copies its selection into SearchParameter
            // and, for the company and accounting company lookups, refreshes commands.
            CompanyLookup = new CompanyLookupControlViewModel(this.NavigationContext, parameters, CompanyLookup_SelectedItemChanged, false);
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(this.NavigationContext, AccountingCompany_SelectionChanged);
            ProjectLookupControl = new AllEntityProjectLookupControlViewModel(this.NavigationContext, ProjectLookupControl_SelectedItemChanged);
            

            // Any earlier token is released before a new one is made, so only the latest load can
            // be cancelled through this view model.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // If the load is cancelled, InvoiceStatusList keeps its previous value, which is
                // null on first load. The removal below then does nothing because of its null
                // check.
                InvoiceStatusList = new SpecialisedObservableCollection<Lookup>(await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceStatusCodeList(cancelToken));
            }
            catch (OperationCanceledException)
            { }

            // The quarantine-hold status is taken out of the choices, so users cannot filter by
            // it.
            if (InvoiceStatusList != null && InvoiceStatusList.Any())
                InvoiceStatusList.Remove(InvoiceStatusList.FirstOrDefault(x => x.Identifier == EnumsHelper.GetKeyValue(InvoiceStatus.QuarantineHold)));

            // Every DocumentProcessingStatus member is offered, sorted by its description text
            // rather than by enum value.
            var ocrStatusList = EnumsHelper.GetValues<DocumentProcessingStatus>();
            OcrStatusList = new List<DocumentProcessingStatus>();
            if (ocrStatusList != null && ocrStatusList.Any())
            {
                OcrStatusList.AddRange(ocrStatusList);
                // The property is assigned a new list here, after being assigned an empty one
                // above, so the view is notified again with the sorted items.
                OcrStatusList = OcrStatusList.OrderBy(x => x.GetDescription()).ToList();
            }
        }

        private void SearchParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any SearchParameter property change refreshes the search and download commands,
            // which keeps CanSearchInvoices current as fields are typed.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Accountings the company selection changed.
        /// </summary>
        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // A cleared selection writes an empty string rather than null, and
            // ValidateVesselOrSupplier then falls through to no accounting company.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                SearchParameter.AccountingCompanyId = selectedItem.Entity.AccountingCompanyId;
            }
            else
            {
                SearchParameter.AccountingCompanyId = "";
            }
            RaiseCommandChanges();
        }
        private void ProjectLookupControl_SelectedItemChanged(EntityProjectLookupViewModel selectedItem)
        {
            // This callback does not refresh commands itself, unlike the other two lookup
            // callbacks. Command state only updates if ProjectNo raises SearchParameter's
            // PropertyChanged.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.SopId))
            {
                SearchParameter.ProjectNo = selectedItem.SopId;
            }
            else
            {
                SearchParameter.ProjectNo = "";
            }
        }

        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // Copies the selected company id into SearchParameter.SupplierId. SearchInvoices
            // itself reads the id from the lookup's own selection.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                SearchParameter.SupplierId = selectedItem.Entity.CompanyId;
            }
            else
            {
                SearchParameter.SupplierId = "";
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance [can download invoice].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can download invoice]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanDownloadInvoice()
        {
            // Whitespace-only identifiers count as no selection. In OCR mode this is always false,
            // because OCR row selection nulls the identifier.
            return !string.IsNullOrWhiteSpace(SelectedInvoiceIdentifier);
        }

        /// <summary>
        /// Downloads the invoice.
        /// </summary>
        private void DownloadInvoice()
        {
            // The check is repeated because Execute can be invoked without consulting CanExecute.
            if (CanDownloadInvoice())
            {
                // The task is not awaited, so the command returns at once while the download runs.
                var task = GetInvoiceDocument();
            }
        }

        private async Task GetInvoiceDocument()
        {
            // The busy guard makes a second click during a download do nothing, instead of
            // starting a parallel download.
            if (!IsBusy)
            {
                AddIsBusy();
                // Releasing the current token before creating a new one means this download
                // replaces any operation still tracked by that token.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                try
                {
                    // invoice document
                    string path = null;

                    // Header invoices use the invoice download call with both the document id and
                    // _ettId. The comparator path sends the selected identifier as EttId together
                    // with a fixed second id.
                    if (IsSearchHeaderInvoice)
                    {
                        // Skipped only when both ids are blank. In that case path stays null and
                        // nothing is opened.
                        if (!string.IsNullOrWhiteSpace(_ettId) || !string.IsNullOrWhiteSpace(SelectedInvoiceIdentifier))
                            path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                            {
                                EttId = _ettId,
                                IndId = SelectedInvoiceIdentifier
                            }, null, cancelToken);
                    }
                    else
                    {
                        path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                        {
                            EttId = SelectedInvoiceIdentifier,
                            EtxId = "GLAS00000153"
                        }, null, cancelToken);

                    }
                    // An empty path means nothing was downloaded. Otherwise Process.Start opens
                    // the file with its associated program.
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException)
                { }

                // Reached after success or cancellation, so the busy flag taken at the start is
                // released in those cases.
                RemoveIsBusy();
            }
        }

        private bool CanExport()
        {
            // Export is enabled only while the attached grid shows at least one row. This is
            // re-checked when a list finishes a refresh, through RaiseExportCommand.
            return _dataGrid != null && _dataGrid.Items != null && _dataGrid.Items.Count > 0;
        }

        /// <summary>
        /// Exports this instance.
        /// </summary>
        private async void Export()
        {
            // Loading is paged, so export waits until every page is in the grid. Otherwise the
            // spreadsheet would hold only the rows loaded so far.
            if (IsSearchOcrInvoice)
            {
                // OCR mode also allows export when the list is empty, but not while it is busy.
                // The header and comparator modes require IsAllPagesLoaded only.
                if (_ocrInvoices != null && _ocrInvoices.InvoiceList != null && (!_ocrInvoices.InvoiceList.IsBusy && (_ocrInvoices.InvoiceList.IsAllPagesLoaded || !_ocrInvoices.InvoiceList.Any())))
                {
                    await ExportAsync(_dataGrid);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Please wait for all data to be loaded for Export.");
                    return;
                }
            }
            else if ((IsSearchHeaderInvoice && _headerInvoices != null && _headerInvoices.InvoiceList != null && _headerInvoices.InvoiceList.IsAllPagesLoaded) || (!IsSearchHeaderInvoice && _comparatorInvoices != null && _comparatorInvoices.InvoiceList != null && _comparatorInvoices.InvoiceList.IsAllPagesLoaded))
            {
                // The grid, not the list view model, is exported, so the rows appear in the grid's
                // current column layout and filters.
                await ExportAsync(_dataGrid);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Please wait for all data to be loaded for Export.");
                return;
            }
        }

        private async Task ExportAsync(EvraTo.Framework.Resource.Controls.VGridView dataGrid)
        {
            // Example: _headerName "Invoice" with AccountingCompanyId "A1" gives "Invoice - A1". A
            // blank id leaves just "Invoice".
            var headerName = string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId) ? _headerName : $"{_headerName} - {SearchParameter.AccountingCompanyId}";
            // Slashes and backslashes in the short date become dashes so the name is a valid file
            // name. Hour, minute and second are joined without padding, so 9:05:07 becomes "957".
            var fileName = $"{headerName} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}{DateTime.Now.Minute}{DateTime.Now.Second}";

            string header = headerName;

            string path = null;
            try
            {
            // The workbook is built from the grid and written as xlsx into memory. The download
            // service then saves it and returns a path.
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The stream is handed to the download response and not disposed here.
            Stream stream = new MemoryStream();
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);            
            formatProvider.Export(workbook, stream);
            // Export leaves the stream position at its end, so it is rewound to let the download
            // service read the file from the first byte.
            stream.Seek(0, SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the provider's first supported extension, so the file name
            // matches the written format.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy flag is taken only around the save call, and the finally block always
            // releases it, even if the save throws.
            AddIsBusy();
            try
            {
                // The returned path is used to open the file. An empty or null path skips the
                // success message.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator()
                {
                }, new CustomQueueRequest()
                {
                    HideDownloadedDocumentOnUI = false,
                });
            }
            finally
            {
                RemoveIsBusy();
            }
            }
            catch (Exception ex)
            {
                // Any failure while building or saving the workbook is shown as a warning, and the
                // method returns before the success branch.
                VMService.DialogService.AlertOnUI(MessageType.Warning, ex.Message);
                return;
            }
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Exported successfully.");
                Process.Start(path);
            }
        }

        private void RaiseExportCommand()
        {
            // Attached to each list's OnRefreshComplete by SearchInvoices, so the export button's
            // state follows the newly loaded rows.
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Clears the grid filters.
        /// </summary>
        private void ClearGridFilters()
        {
            // Without an attached grid there are no filters to clear, so mode switches simply skip
            // this step.
            if (_dataGrid != null)
            {
                // Notifications are suspended so that clearing every column's filters triggers one
                // refilter on resume instead of one per column.
                _dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var column in _dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                _dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Validates the vessel or supplier.
        /// </summary>
        /// <returns></returns>
        private bool ValidateVesselOrSupplier()
        {
            // The check passes when either an accounting company or a supplier is chosen. With
            // neither, it warns and returns false, and the search does not run.
            bool result = true;
            string accountCompanyId = null;
            string companyId = null;
            // The accounting company is resolved with the same lookup-first, then SearchParameter,
            // order that the request builders use.
            if (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null && AccountingCompanyLookup.SelectedItem.Entity != null
                        && !string.IsNullOrWhiteSpace(AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId))
            {
                accountCompanyId = AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId;
            }
            else if (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId))
            {
                accountCompanyId = SearchParameter.AccountingCompanyId;
            }
            if (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null
                && !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId))
            {
                companyId = CompanyLookup.SelectedItem.Entity.CompanyId;
            }
            // Only the lookup selection counts as a supplier here. A SupplierId set on
            // SearchParameter alone does not satisfy the check.
            if (string.IsNullOrWhiteSpace(accountCompanyId) && string.IsNullOrWhiteSpace(companyId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select either a Supplier or a Entity to proceed with the search.");
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Runs when the OCR list's selection changes. Both branches leave the identifier null, and
        /// a non-empty OCR selection also hides the details panel.
        /// </summary>
        private void OnSelectedOcrInvoiceChanged(BaseScrollItem<SearchReceivedDocumentsResponseViewModel> selectedItem)
        {
            // Selecting an OCR row clears SelectedInvoiceIdentifier, so download stays
            // disabled for it.
            if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.Entity != null)
            {
                SelectedInvoiceIdentifier = null;
                if (InvoiceDetailsView != null)
                    InvoiceDetailsView.IsVisible = false;
            }
            else
            {
                SelectedInvoiceIdentifier = null;
            }
        }

        /// <summary>
        /// Called when [is search invoice changed].
        /// </summary>
        private void OnIsSearchInvoiceChanged()
        {
            // Column filters from the previous mode are cleared before the grid is rebound to
            // another list.
            ClearGridFilters();

            // The header flag is checked first here, while search, reset and export check the OCR
            // flag first. This only matters if both flags are true.
            if (IsSearchHeaderInvoice)
            {
                InvoiceList = _headerInvoices;
            }
            else if(IsSearchOcrInvoice)
            {
                InvoiceList = _ocrInvoices;

                // The OCR and comparator modes hide and clean the details panel, which only header
                // invoices fill.
                if (InvoiceDetailsView != null)
                {
                    InvoiceDetailsView.IsVisible = false;
                    InvoiceDetailsView.Cleanup();
                }
            }
            else
            {
                InvoiceList = _comparatorInvoices;

                if (InvoiceDetailsView != null)
                {
                    InvoiceDetailsView.IsVisible = false;
                    InvoiceDetailsView.Cleanup();
                }
            }

            // Search CanExecute depends on the mode, so it is re-evaluated after every switch.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up before their references are dropped. Fields are
            // assigned directly, so no property-changed notifications fire during teardown.
            if (_invoiceStatusList != null)
            {
                _invoiceStatusList.Cleanup();
                _invoiceStatusList.CleanupItems();
                _invoiceStatusList = null;
            }

            if (_searchParameters != null)
            {
                // The request model is dropped without removing the PropertyChanged handler that
                // InitializeData attached.
                _searchParameters = null;
            }

            if (_accountingCompanyLookup != null)
            {
                _accountingCompanyLookup.Cleanup();
                _accountingCompanyLookup = null;
            }

            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }

            //Commands
            if (_downloadSelectedInvoiceCommand != null)
            {
                // Command references are dropped, so a later property access would build new
                // commands.
                _downloadSelectedInvoiceCommand = null;
            }
            if (_resetSearchFiltersCommand != null)
            {
                _resetSearchFiltersCommand = null;
            }
            if (_searchInvoicesCommand != null)
            {
                _searchInvoicesCommand = null;
            }

            // The selection and refresh-complete handlers are detached before each list's Cleanup,
            // so nothing calls back into this instance while it is torn down.
            if (_headerInvoices != null)
            {
                _headerInvoices.OnSelectedInvoiceChanged -= OnSelectedInvoiceChanged;
                _headerInvoices.InvoiceList.OnRefreshComplete -= RaiseExportCommand;
                _headerInvoices.Cleanup();
                _headerInvoices = null;
            }

            if(_comparatorInvoices != null)
            {
                _comparatorInvoices.OnSelectedInvoiceChanged -= OnSelectedComparatorInvoiceChanged;
                _comparatorInvoices.InvoiceList.OnRefreshComplete -= RaiseExportCommand;
                _comparatorInvoices.Cleanup();
                _comparatorInvoices = null;
            }

            // InvoiceList refers to one of the three lists handled in this method, so that list
            // receives a Cleanup call through this field as well.
            if (_invoiceList != null)
            {
                _invoiceList.Cleanup();
                _invoiceList = null;
            }

            if (_selectedInvoiceIdentifier != null)
            {
                _selectedInvoiceIdentifier = null;
            }

            if (_invoiceDetailsView != null)
            {
                _invoiceDetailsView = null;
            }
            if (_projectLookupControl != null)
            {
                _projectLookupControl.Cleanup();
                _projectLookupControl = null;
            }
            if (_ocrInvoices != null)
            {
                _ocrInvoices.OnSelectedInvoiceChanged -= OnSelectedOcrInvoiceChanged;
                _ocrInvoices.Cleanup();
                _ocrInvoices = null;
            }
            if(_ocrStatusList != null)
            {
                _ocrStatusList.Clear();
                _ocrStatusList = null;
            }
            // The export command and OCR status are cleared directly, without raising
            // notifications.
            _selectedOcrStatus = null;
            _exportCommand = null;
            // Clears the static grid reference that every instance shares, so export is disabled
            // until a grid is attached again.
            _dataGrid = null;
            // The base cleanup runs last, after all child view models and handlers here have been
            // released.
            base.Cleanup();
        }
        #endregion
    }
}
