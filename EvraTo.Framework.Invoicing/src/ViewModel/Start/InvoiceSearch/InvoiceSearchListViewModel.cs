/*
 * Drives an invoice search screen with four modes: header invoices, comparator invoices, OCR
 * received documents and crew invoices. All four modes share one set of filter fields and lookups.
 * Initialise creates one list view model per mode, subscribes to each one's selection event, and
 * starts InitializeData, which builds the search parameters, the lookups, the status lists and the
 * office list. The IsSearch flags decide which list InvoiceList exposes, and SearchInvoices turns
 * the shared filters into a request for that list's Refresh. Selection callbacks feed the
 * identifiers used by the download command, and Export writes the attached grid to an xlsx file
 * that is then opened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Controls;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting.Generated;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselSharedService;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceSearch
{
	public class InvoiceSearchListViewModel : BaseNavigationViewModel
	{
		#region Constants/Fields

		/// <summary>
		/// Attached property named "DataGrid" through which a view hands its grid to this type; its
		/// change callback copies the element into the static _dataGrid that Export reads.
		/// </summary>
		public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(InvoiceSearchListViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));
		/// <summary>
		/// Static, so it is shared by every instance: whichever element last had the attached
		/// property set is what Export uses, and Cleanup on any instance sets it back to null.
		/// </summary>
		public static VGridView _dataGrid = null;

		private ProjectLookupControlViewModel _projectLookupControl;
		private SpecialisedObservableCollection<Lookup> _invoiceStatusList;
		private HeaderSearchListViewModel _headerInvoices;
		private ComparatorSearchListViewModel _comparatorInvoices;
		private OcrSearchListViewModel _ocrInvoices;
		private CrewInvoiceSearchListViewModel _crewInvoices;
		/// <summary>
		/// Holds whichever of the four list view models matches the current mode, typed as
		/// BaseViewModel; SearchInvoices casts it back to the concrete type of the active mode
		/// before calling Refresh.
		/// </summary>
		private BaseViewModel _invoiceList;
		/// <summary>
		/// Filled by the selection callbacks and read by CanDownloadInvoice, so the download
		/// command is enabled only while a selection has supplied a non-blank document id.
		/// </summary>
		private string _selectedInvoiceIdentifier;
		private InvoiceSearchDetailsViewModel _invoiceDetailsView;
		private InvoiceSearchRequestViewModel _searchParameters;
		private CompanyLookupControlViewModel _companyLookup;
		private VesselLookupControlViewModel _vesselLookup;
		private SpecialisedObservableCollection<UserMenuItem> _myOfficeList;
		private bool _isSearchHeaderInvoice;
		private bool _isAdvancedFilterApplied;
		/// <summary>
		/// Label chosen per mode inside SearchInvoices and reused by ExportAsync for the file name
		/// and sheet header; it stays empty until a search has run.
		/// </summary>
		private string _headerName;
		/// <summary>
		/// Sent together with SelectedInvoiceIdentifier in the download request; only header and
		/// comparator selections give it a value, while OCR and crew selections set it to null.
		/// </summary>
		private string _ettIdOfSelectedInvoice;
		private bool _isSearchOcrInvoice;
		private List<DocumentProcessingStatus> _ocrStatusList;
		private DocumentProcessingStatus? _selectedOcrStatus;
		private long? _referenceId;
		private bool _isSearchCrewInvoice;
		private RelayCommand _searchInvoicesCommand;
		private RelayCommand _resetSearchFiltersCommand;
		private RelayCommand _downloadSelectedInvoiceCommand;
		private RelayCommand _exportCommand;

		#endregion

		#region Bound Properties

		public ProjectLookupControlViewModel ProjectLookupControl
		{
			get
			{
				return _projectLookupControl;
			}
			set
			{
				Set(() => ProjectLookupControl, ref _projectLookupControl, value);
			}
		}

		public SpecialisedObservableCollection<Lookup> InvoiceStatusList
		{
			get
			{
				return _invoiceStatusList;
			}

			set
			{
				Set(() => InvoiceStatusList, ref _invoiceStatusList, value);
			}
		}

		public BaseViewModel InvoiceList
		{
			get
			{
				return _invoiceList;
			}

			set
			{
				Set(() => InvoiceList, ref _invoiceList, value);
			}
		}

		public string SelectedInvoiceIdentifier
		{
			get
			{
				return _selectedInvoiceIdentifier;
			}

			set
			{
				// Set returns true only when the value really changes, so command enablement is
				// re-evaluated only on an actual change.
				if (Set(() => SelectedInvoiceIdentifier, ref _selectedInvoiceIdentifier, value))
					RaiseCommandChanges();
			}
		}

		public InvoiceSearchDetailsViewModel InvoiceDetailsView
		{
			get
			{
				return _invoiceDetailsView;
			}

			set
			{
				Set(() => InvoiceDetailsView, ref _invoiceDetailsView, value);
			}
		}

		public InvoiceSearchRequestViewModel SearchParameter
		{
			get
			{
				return _searchParameters;
			}

			set
			{
				Set(() => SearchParameter, ref _searchParameters, value);
			}
		}

		public CompanyLookupControlViewModel CompanyLookup
		{
			get
			{
				return _companyLookup;
			}

			set
			{
				Set(() => CompanyLookup, ref _companyLookup, value);
			}
		}

		public VesselLookupControlViewModel VesselLookup
		{
			get
			{
				return _vesselLookup;
			}

			set
			{
				Set(() => VesselLookup, ref _vesselLookup, value);
			}
		}

		public SpecialisedObservableCollection<UserMenuItem> MyOfficeList
		{
			get
			{
				return _myOfficeList;
			}

			set
			{
				Set(() => MyOfficeList, ref _myOfficeList, value);
			}
		}

		public bool IsSearchHeaderInvoice
		{
			get
			{
				return _isSearchHeaderInvoice;
			}

			set
			{
				// The three mode flags are independent booleans; when more than one is true,
				// OnIsSearchInvoiceChanged gives header priority, then OCR, then crew, and treats
				// all false as comparator mode. It also runs when a flag is switched off.
				if (Set(() => IsSearchHeaderInvoice, ref _isSearchHeaderInvoice, value))
					OnIsSearchInvoiceChanged();
			}
		}

		public bool IsAdvancedFilterApplied
		{
			get
			{
				return _isAdvancedFilterApplied;
			}

			set
			{
				// Unlike the other setters, this one re-raises command state even when the value
				// did not change, because the advanced filter gates several terms in
				// CanSearchInvoices.
				Set(() => IsAdvancedFilterApplied, ref _isAdvancedFilterApplied, value);

				RaiseCommandChanges();
			}
		}

		public bool IsSearchOcrInvoice
		{
			get
			{
				return _isSearchOcrInvoice;
			}
			set
			{
				if (Set(() => IsSearchOcrInvoice, ref _isSearchOcrInvoice, value))
					OnIsSearchInvoiceChanged();
			}
		}

		public List<DocumentProcessingStatus> OcrStatusList
		{
			get
			{
				return _ocrStatusList;
			}
			set
			{
				Set(() => OcrStatusList, ref _ocrStatusList, value);
			}
		}

		public DocumentProcessingStatus? SelectedOcrStatus
		{
			get
			{
				return _selectedOcrStatus;
			}
			set
			{
				if (Set(() => SelectedOcrStatus, ref _selectedOcrStatus, value))
					RaiseCommandChanges();
			}
		}

		public long? ReferenceId
		{
			get
			{
				return _referenceId;
			}

			set
			{
				if (Set(() => ReferenceId, ref _referenceId, value))
					RaiseCommandChanges();
			}
		}

		public bool IsSearchCrewInvoice
		{
			get
			{
				return _isSearchCrewInvoice;
			}
			set
			{
				if (Set(() => IsSearchCrewInvoice, ref _isSearchCrewInvoice, value))
					OnIsSearchInvoiceChanged();
			}
		}

		#endregion

		#region Attached Properties

		/// <summary>
		/// Sets the Datagrid element to this VM
		/// </summary>
		/// <param name="element">UIElement control</param>
		/// <param name="value">DataGrid for which the attached property is.</param>
		public static void SetDataGrid(DependencyObject element, VGridView value)
		{
			element.SetValue(VGridViewProperty, value);
		}
		/// <summary>
		///  Gets the DataGrid element to this VM
		/// </summary>
		/// <param name="element">UIElement control</param>
		public static VGridView GetDataGrid(DependencyObject element)
		{
			return (VGridView)element.GetValue(VGridViewProperty);
		}
		/// <summary>
		///  Called when the DataGrid is set for this UIElement
		/// </summary>
		/// <param name="obj">The UIElement to which the DataGrid is set</param>
		/// <param name="args">Property change arguments</param>
		public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			// Stores the element the property was set on, not args.NewValue; the as cast leaves
			// _dataGrid null when that element is not a VGridView.
			_dataGrid = obj as VGridView;
		}

		#endregion

		#region Constructor


		public InvoiceSearchListViewModel() : base("Invoice Search", "Invoice Search", new ResourceIcon("SearchGeometry"))
		{
			// Only design mode fills sample data here; at runtime every member is built in
			// Initialise and InitializeData instead.
			if (IsInDesignMode)
			{
				InvoiceStatusList = new SpecialisedObservableCollection<Lookup>();
				InvoiceStatusList.Add(new Lookup() { Description = "item 1", Identifier = "1" });
				SearchParameter = new InvoiceSearchRequestViewModel() { Entity = new InvoiceSearchRequest() };
				SearchParameter.AccountingCompanyId = "3488";
				SearchParameter.OrderNumber = "00630";
				SearchParameter.SupplierReferenceNumber = "01 April to 30 June 2009";
				SearchParameter.VoucherNumber = "090200GL";
				// FirstOrDefault cannot return null here because exactly one item was added just
				// above.
				SearchParameter.InvoiceStatusCodeId = InvoiceStatusList.FirstOrDefault().Identifier;

				CompanyLookupParameters companyParams = new CompanyLookupParameters
				{
					CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.PR, CompanyTypeEnum.TM, CompanyTypeEnum.MG, CompanyTypeEnum.VS },
					ShowCurrency = true,
					ShowCredit = false
				};

				ProjectLookupControl = new ProjectLookupControlViewModel(NavigationContext, ProjectCode_SelectionChanged);
				CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, companyParams, CompanyLookup_SelectedItemChanged);
				CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyId = "SYST00003338", CompanyName = "Rotterdam" });
				VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged);
				VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>() { Entity = new VesselLookupWrapper(new ManagementVesselDetail() { VesselId = "GLAS001", VesselName = "PHOENIX ALPHA" }) };

				SearchParameter.VesselId = VesselLookup.SelectedItem.Entity.VesselId;
				SearchParameter.SupplierId = CompanyLookup.SelectedItem.Entity.CompanyId;

				// The header list is built with a design context so that the designer's
				// SearchInvoices call below has a list to refresh.
				_headerInvoices = new HeaderSearchListViewModel(Common.Services.Default.NavigationContext.DesignContext());
				InvoiceList = _headerInvoices;
				IsSearchHeaderInvoice = true;
				SearchInvoices();
			}
		}

		#endregion

		#region ICommands

		public RelayCommand SearchInvoicesCommand
		{
			get
			{
				// Created lazily on first read; Cleanup nulls the field, so a later read builds a
				// new command bound to CanSearchInvoices.
				return _searchInvoicesCommand ?? (_searchInvoicesCommand = new RelayCommand(SearchInvoices, CanSearchInvoices));
			}
		}

		public RelayCommand ResetSearchFiltersCommand
		{
			get
			{
				return _resetSearchFiltersCommand ?? (_resetSearchFiltersCommand = new RelayCommand(ResetSearchFilters));
			}
		}

		public RelayCommand DownloadSelectedInvoiceCommand
		{
			get
			{
				return _downloadSelectedInvoiceCommand ?? (_downloadSelectedInvoiceCommand = new RelayCommand(DownloadInvoice, CanDownloadInvoice));
			}
		}

		public RelayCommand ExportCommand
		{
			get
			{
				return _exportCommand ?? (_exportCommand = new RelayCommand(Export));
			}
		}
		#endregion ICommands

		#region Command Methods

		/// <summary>
		/// Copies the chosen project's identifier into OrderProjectNo, or clears it when nothing is
		/// chosen. SearchInvoices sends this value only in header and comparator modes, and only
		/// while the advanced filter is applied.
		/// </summary>
		private void ProjectCode_SelectionChanged(LookupViewModel selectedItem)
		{
			if (selectedItem != null && selectedItem.Entity != null)
			{
				SearchParameter.OrderProjectNo = selectedItem.Entity.Identifier;
			}
			else
			{
				SearchParameter.OrderProjectNo = null;
			}

			RaiseCommandChanges();
		}
		/// <summary>
		/// Each mode enables search on its own set of filters. Because &amp;&amp; binds tighter
		/// than ||, IsProforma == true &amp;&amp; IsAdvancedFilterApplied acts as a single term.
		/// For example, in header mode with every text field blank, no dates, IsProforma true, the
		/// advanced filter off and no lookups chosen, every term is false and search stays
		/// disabled. InitializeData fills SupplierInvoiceDateFrom, so search is enabled in every
		/// mode until the dates are cleared.
		/// </summary>
		private bool CanSearchInvoices()
		{
			// OCR mode tests the typed SupplierId rather than the company lookup, and it also
			// accepts a chosen OCR status or a reference id under the advanced filter.
			if (IsSearchOcrInvoice)
			{
				return (SearchParameter != null
				&& (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId)
				|| !string.IsNullOrWhiteSpace(SearchParameter.SupplierId)
				|| !string.IsNullOrWhiteSpace(SearchParameter.SupplierReferenceNumber)
				|| !string.IsNullOrWhiteSpace(SearchParameter.InvoiceStatusCodeId)
				|| ReferenceId.HasValue && IsAdvancedFilterApplied
				|| SearchParameter.SupplierInvoiceDateFrom.HasValue
				|| SearchParameter.SupplierInvoiceDateTo.HasValue))
				|| (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null)
				|| (SelectedOcrStatus != null && SelectedOcrStatus.HasValue);
			}
			else if (IsSearchHeaderInvoice)
			{
				// Header mode is the only mode that accepts an order number.
				return (SearchParameter != null
				&& (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId)
				|| !string.IsNullOrWhiteSpace(SearchParameter.OrderNumber)
				|| !string.IsNullOrWhiteSpace(SearchParameter.SupplierReferenceNumber)
				|| !string.IsNullOrWhiteSpace(SearchParameter.VoucherNumber)
                || !string.IsNullOrWhiteSpace(SearchParameter.InvoiceStatusCodeId)
				|| SearchParameter.IsProforma == true && IsAdvancedFilterApplied
				|| SearchParameter.SupplierInvoiceDateFrom.HasValue
				|| SearchParameter.SupplierInvoiceDateTo.HasValue))
				|| (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null)
				|| (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null);
			}
			else if (IsSearchCrewInvoice)
			{
				// Crew mode has no proforma or order-number terms, matching the request fields the
				// crew branch of SearchInvoices fills.
				return (SearchParameter != null
				&& (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId)
				|| !string.IsNullOrWhiteSpace(SearchParameter.SupplierReferenceNumber)
				|| !string.IsNullOrWhiteSpace(SearchParameter.VoucherNumber)
				|| !string.IsNullOrWhiteSpace(SearchParameter.InvoiceStatusCodeId)
				|| SearchParameter.SupplierInvoiceDateFrom.HasValue
				|| SearchParameter.SupplierInvoiceDateTo.HasValue))
				|| (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null)
				|| (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null);
			}
			else
			{
				// Comparator mode accepts an office identifier in place of the accounting company,
				// voucher and status fields.
				return (SearchParameter != null
				&& (!string.IsNullOrWhiteSpace(SearchParameter.SupplierReferenceNumber)
				|| !string.IsNullOrWhiteSpace(SearchParameter.OfficeIdentifier)
				|| SearchParameter.IsProforma == true && IsAdvancedFilterApplied
				|| SearchParameter.SupplierInvoiceDateFrom.HasValue
				|| SearchParameter.SupplierInvoiceDateTo.HasValue))
				|| (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null)
				|| (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null);
			}
        }
		/// <summary>
		/// OCR mode goes straight to a received-documents request without running validation. Every
		/// other mode first requires Validate and ValidateVesselOrSupplier; the single &amp; makes
		/// both run, so both can show their messages before the search is refused.
		/// </summary>
		private void SearchInvoices()
		{
            if (IsSearchOcrInvoice && SearchParameter != null)
			{
				_headerName = "Invoice OCR";
				SearchReceivedDocumentsRequest request = new SearchReceivedDocumentsRequest();

				if (SearchParameter.SupplierInvoiceDateFrom.HasValue)
				{
					// .Date drops the time of day. In OCR mode each bound is sent on its own,
					// whereas the other modes send the dates only when both are set.
					request.FromDate = SearchParameter.SupplierInvoiceDateFrom.Value.Date;
				}

				if (SearchParameter.SupplierInvoiceDateTo.HasValue)
				{
					request.ToDate = SearchParameter.SupplierInvoiceDateTo.Value.Date;
				}

				// A chosen vessel with a VesselId takes precedence: its own accounting company
				// becomes the customer, and the typed AccountingCompanyId is used only when no
				// such vessel is chosen.
				if (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null 
					&& !string.IsNullOrWhiteSpace(VesselLookup.SelectedItem.Entity.VesselId))
				{
					request.VesselId = VesselLookup.SelectedItem.Entity.VesselId;
					request.CustomerId = VesselLookup.SelectedItem.Entity.AccountingCompanyId;
				}
				else if (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId))
				{
					request.CustomerId = SearchParameter.AccountingCompanyId;
				}

				if (CompanyLookup != null && CompanyLookup.SelectedItem != null  && CompanyLookup.SelectedItem.Entity != null
					&& !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId))
				{
					request.SupplierId = CompanyLookup.SelectedItem.Entity.CompanyId;
				}

				// The reference id filter is sent only while the advanced filter is applied, the
				// same condition CanSearchInvoices uses for it.
				if (IsAdvancedFilterApplied)
				{
					request.ReferenceId = ReferenceId;
				}

				if (SelectedOcrStatus != null && SelectedOcrStatus.HasValue)
				{
					// The chosen status is sent as its enum member name in a one-element list.
					request.Status = new List<string> { SelectedOcrStatus.Value.ToString() };
				}

				// Every OCR search asks for vessel customers, and the supplier reference number
				// field is reused as the invoice number.
				request.CustomerType = "VESSEL";
				request.InvoiceNumber = SearchParameter.SupplierReferenceNumber;

				(InvoiceList as OcrSearchListViewModel).Refresh(request);
			}
			else if (SearchParameter.Validate() & ValidateVesselOrSupplier())
			{
				// Hides the details pane before a header search, so no details from the previous
				// result set stay visible.
				if (IsSearchHeaderInvoice)
				{
					if (InvoiceDetailsView != null)
					{
						InvoiceDetailsView.IsVisible = false;
					}

					_headerName = "Invoice";
					InvoiceSearchRequest request = new InvoiceSearchRequest();
					request.OfficeIdentifier = SearchParameter.OfficeIdentifier;
					request.SupplierReferenceNumber = SearchParameter.SupplierReferenceNumber;
					request.VoucherNumber = SearchParameter.VoucherNumber;
					request.OrderNumber = SearchParameter.OrderNumber;
					request.InvoiceStatusCodeId = SearchParameter.InvoiceStatusCodeId;

					// A date range is sent only when both bounds are present; with just one bound
					// set, no date filter is applied.
					if (SearchParameter != null && SearchParameter.SupplierInvoiceDateFrom.HasValue && SearchParameter.SupplierInvoiceDateTo.HasValue)
					{
						request.SupplierInvoiceDateFrom = SearchParameter.SupplierInvoiceDateFrom.Value.Date;
						request.SupplierInvoiceDateTo = SearchParameter.SupplierInvoiceDateTo.Value.Date;
					}

					if (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null 
						&& !string.IsNullOrWhiteSpace(VesselLookup.SelectedItem.Entity.VesselId))
					{
						request.VesselId = VesselLookup.SelectedItem.Entity.VesselId;
						request.AccountingCompanyId = VesselLookup.SelectedItem.Entity.AccountingCompanyId;
					}
					else if (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId))
					{
						request.AccountingCompanyId = SearchParameter.AccountingCompanyId;
					}

					if (CompanyLookup != null && CompanyLookup.SelectedItem != null 
						&& CompanyLookup.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId))
					{
						request.SupplierId = CompanyLookup.SelectedItem.Entity.CompanyId;
					}

					// Amount range, proforma flag and project number are sent only while the
					// advanced filter is applied.
					if (IsAdvancedFilterApplied)
					{
						request.FromAmount = SearchParameter.FromAmount;
						request.ToAmount = SearchParameter.ToAmount;
						request.IsProforma = SearchParameter.IsProforma;
						request.OrderProjectNo = SearchParameter.OrderProjectNo;
					}

					(InvoiceList as HeaderSearchListViewModel).Refresh(request);
				}
				else if (IsSearchCrewInvoice)
				{
					// The crew request carries no office, order number, proforma or project
					// fields, and only the amounts are gated by the advanced filter.
					_headerName = "Crew Invoice";

					InvoiceSearchRequest request = new InvoiceSearchRequest();

					if (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null 
						&& !string.IsNullOrWhiteSpace(VesselLookup.SelectedItem.Entity.VesselId))
                    {
						request.VesselId = VesselLookup.SelectedItem.Entity.VesselId;
						request.AccountingCompanyId = VesselLookup.SelectedItem.Entity.AccountingCompanyId;
					}
					else if (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId))
					{
						request.AccountingCompanyId = SearchParameter.AccountingCompanyId;
					}

					if (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null 
						&& !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId))
					{
						request.SupplierId = CompanyLookup.SelectedItem.Entity.CompanyId;
					}

					if (SearchParameter != null && SearchParameter.SupplierInvoiceDateFrom.HasValue && SearchParameter.SupplierInvoiceDateTo.HasValue)
					{
						request.SupplierInvoiceDateFrom = SearchParameter.SupplierInvoiceDateFrom.Value.Date;
						request.SupplierInvoiceDateTo = SearchParameter.SupplierInvoiceDateTo.Value.Date;
					}

					request.SupplierReferenceNumber = SearchParameter.SupplierReferenceNumber;
					request.VoucherNumber = SearchParameter.VoucherNumber;
					request.InvoiceStatusCodeId = SearchParameter.InvoiceStatusCodeId;

					if (IsAdvancedFilterApplied)
					{
						request.FromAmount = SearchParameter.FromAmount;
						request.ToAmount = SearchParameter.ToAmount;
					}

					(InvoiceList as CrewInvoiceSearchListViewModel).Refresh(request);
				}
				else
				{
					// The comparator request sends no voucher, order number or status code, even
					// though those fields may be filled in the shared parameters.
					_headerName = "Invoice Comparator";
					InvoiceSearchRequest request = new InvoiceSearchRequest();

					request.OfficeIdentifier = SearchParameter.OfficeIdentifier;
					request.SupplierReferenceNumber = SearchParameter.SupplierReferenceNumber;

					if (SearchParameter != null && SearchParameter.SupplierInvoiceDateFrom.HasValue && SearchParameter.SupplierInvoiceDateTo.HasValue)
					{
						request.SupplierInvoiceDateFrom = SearchParameter.SupplierInvoiceDateFrom.Value.Date;
						request.SupplierInvoiceDateTo = SearchParameter.SupplierInvoiceDateTo.Value.Date;
					}

					if (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null 
						&& !string.IsNullOrWhiteSpace(VesselLookup.SelectedItem.Entity.VesselId))
					{
						request.VesselId = VesselLookup.SelectedItem.Entity.VesselId;
						request.AccountingCompanyId = VesselLookup.SelectedItem.Entity.AccountingCompanyId;
					}
					else if (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId))
					{
						request.AccountingCompanyId = SearchParameter.AccountingCompanyId;
					}

					if (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null 
						&& !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId))
					{
						request.SupplierId = CompanyLookup.SelectedItem.Entity.CompanyId;
					}

					if (IsAdvancedFilterApplied)
					{
						request.FromAmount = SearchParameter.FromAmount;
						request.ToAmount = SearchParameter.ToAmount;
						request.IsProforma = SearchParameter.IsProforma;
						request.OrderProjectNo = SearchParameter.OrderProjectNo;
					}

					(InvoiceList as ComparatorSearchListViewModel).Refresh(request);
				}
			}
		}
		/// <summary>
		/// Returns the screen to its starting state. It hides and cleans up the details pane,
		/// blanks every shared filter, clears the lookups, and rebuilds the project lookup. It then
		/// marks the lists as initial, empties their rows and re-selects the list for the current
		/// mode.
		/// </summary>
		private void ResetSearchFilters()
		{
			if (InvoiceDetailsView != null)
			{
				InvoiceDetailsView.IsVisible = false;
				InvoiceDetailsView.Cleanup();
			}

			if (SearchParameter != null)
			{
				SearchParameter.VesselId = null;
				SearchParameter.AccountingCompanyId = null;
				SearchParameter.SupplierId = null;
				SearchParameter.OfficeIdentifier = null;
				SearchParameter.SupplierReferenceNumber = null;
				SearchParameter.VoucherNumber = null;
				SearchParameter.OrderNumber = null;
				SearchParameter.InvoiceStatusCodeId = null;
				// Both dates become null here, unlike InitializeData, which fills a default range.
				// Search therefore stays disabled after a reset until some filter is set again.
				SearchParameter.SupplierInvoiceDateFrom = null;
				SearchParameter.SupplierInvoiceDateTo = null;
				SearchParameter.FromAmount = null;
				SearchParameter.ToAmount = null;
				// The proforma flag goes back to false rather than null, the same value
				// InitializeData starts with.
				SearchParameter.IsProforma = false;
				SearchParameter.OrderProjectNo = null;
			}

			if (VesselLookup != null)
				VesselLookup.Clear();

			if (CompanyLookup != null)
				CompanyLookup.Clear();

			if (ProjectLookupControl != null)
			{
				ProjectLookupControl.Clear();
				ProjectLookupControl.Cleanup();
				// A new project lookup replaces the cleaned-up one, still wired to
				// ProjectCode_SelectionChanged, so later selections keep updating OrderProjectNo.
				ProjectLookupControl = new ProjectLookupControlViewModel(NavigationContext, ProjectCode_SelectionChanged);
			}

			_headerInvoices.IsInitial = true;
			_comparatorInvoices.IsInitial = true;
			_ocrInvoices.IsInitial = true;

			if (_comparatorInvoices != null && _comparatorInvoices.InvoiceList != null)
			{
				// CleanupItems runs before Clear so the rows are cleaned up while the list still
				// holds them.
				_comparatorInvoices.InvoiceList.CleanupItems();
				_comparatorInvoices.InvoiceList.Clear();
			}

			if (_headerInvoices != null && _headerInvoices.InvoiceList != null)
			{
				_headerInvoices.InvoiceList.CleanupItems();
				_headerInvoices.InvoiceList.Clear();
			}

			if (_ocrInvoices != null && _ocrInvoices.InvoiceList != null)
			{
				_ocrInvoices.InvoiceList.CleanupItems();
				_ocrInvoices.InvoiceList.Clear();
			}

			if (_crewInvoices != null && _crewInvoices.CrewInvoiceList != null)
			{
				_crewInvoices.CrewInvoiceList.CleanupItems();
				_crewInvoices.CrewInvoiceList.Clear();
			}

			if (SelectedOcrStatus != null && SelectedOcrStatus.HasValue)
				SelectedOcrStatus = null;

			// OCR is tested first here; while only one mode flag is true, this picks the same list
			// as OnIsSearchInvoiceChanged.
			if (IsSearchOcrInvoice)
                InvoiceList = _ocrInvoices;
            else if (IsSearchHeaderInvoice)
                InvoiceList = _headerInvoices;
            else if (IsSearchCrewInvoice)
				InvoiceList = _crewInvoices;
			else
                InvoiceList = _comparatorInvoices;

			// The setter raises command changes only if ReferenceId actually changed; the explicit
			// call below covers the case where it was already null.
			ReferenceId = null;
            RaiseCommandChanges();
        }

		/// <summary>
		/// Initialise starts this method and discards its task. Everything up to the first await
		/// runs synchronously, so SearchParameter and the lookups already exist when Initialise
		/// returns; the status list and the office list arrive later.
		/// </summary>
		private async Task InitializeData()
		{
			SearchParameter = new InvoiceSearchRequestViewModel() { Entity = new InvoiceSearchRequest() };
			SearchParameter.IsProforma = false;
			// Validation rules are attached here, before any search runs, because SearchInvoices
			// relies on SearchParameter.Validate.
			SearchParameter.AddValidationRules();
			// Every edit to a filter field re-evaluates command enablement through this
			// subscription.
			SearchParameter.PropertyChanged += SearchParameter_PropertyChanged;

			// The default range runs from 1 January of the current year up to now; on 15 March
			// this gives 1 January to 15 March at the current time. Both bounds set means
			// CanSearchInvoices is true from the start.
			SearchParameter.SupplierInvoiceDateFrom = new DateTime(DateTime.Now.Year, 1, 1);
			SearchParameter.SupplierInvoiceDateTo = DateTime.Now;

			CompanyLookupParameters companyParams = new CompanyLookupParameters
			{
				CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.AA, CompanyTypeEnum.PR, CompanyTypeEnum.TM, CompanyTypeEnum.MG, CompanyTypeEnum.VS },
				ShowCurrency = true,
				ShowCredit = false
			};

			CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, companyParams, CompanyLookup_SelectedItemChanged);
			// The vessel lookup gets a design context and no callback, so
			// VesselLookup_SelectedItemChanged is not wired at runtime. Search, validation and
			// export read VesselLookup.SelectedItem directly instead.
			VesselLookup = new VesselLookupControlViewModel(Common.Services.Default.NavigationContext.DesignContext(), null);
			ProjectLookupControl = new ProjectLookupControlViewModel(NavigationContext, ProjectCode_SelectionChanged);
			UserMenuItem myOfficeList = new UserMenuItem();

			// Releases any earlier token before creating a new one, so the service calls below run
			// under a fresh token.
			ReleaseCurrentCancelationToken();
			var cancelToken = CreateCurrentCancelationToken();

			try
			{
				InvoiceStatusList = new SpecialisedObservableCollection<Lookup>(await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceStatusCodeList(cancelToken));
				myOfficeList = await VMService.DataService.VesselServiceCoreAPI.GetNavigationTreeLevel(
				new GetNavigationTreeLevelRequest
				{
					Item = new UserMenuItem
					{
						UserMenuItemType = UserMenuItemType.SupplierType
					},

					ShowVessels = false,

				}, cancelToken);
			}
			catch (OperationCanceledException) { }

			MyOfficeList = new SpecialisedObservableCollection<UserMenuItem>();

			// After a cancellation myOfficeList is still the empty UserMenuItem created above, so
			// this check passes and that item's Children are added.
			if (myOfficeList != null)
			{
				MyOfficeList.AddRange(myOfficeList.Children);
			}

			IEnumerable<DocumentProcessingStatus> ocrStatusList = EnumsHelper.GetValues<DocumentProcessingStatus>();

			OcrStatusList = new List<DocumentProcessingStatus>();

			if (ocrStatusList != null && ocrStatusList.Any())
			{
				OcrStatusList.AddRange(ocrStatusList);
				// The values are sorted by their description text, and the sorted copy replaces
				// the property, which raises its change notification.
				OcrStatusList = OcrStatusList.OrderBy(x => x.GetDescription()).ToList();
			}
		}

		private void SearchParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaiseCommandChanges();
		}

		/// <summary>
		/// Only the design-time constructor wires this handler. It ignores its argument and reads
		/// VesselLookup.SelectedItem instead; on clear it sets VesselId to an empty string and
		/// AccountingCompanyId to null.
		/// </summary>
		private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
		{
			if (VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null)
			{
				SearchParameter.VesselId = VesselLookup.SelectedItem.Entity.VesselId;
				SearchParameter.AccountingCompanyId = VesselLookup.SelectedItem.Entity.AccountingCompanyId;
			}
			else
			{
				SearchParameter.VesselId = "";
				SearchParameter.AccountingCompanyId = null;
			}

			RaiseCommandChanges();
		}

		private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
		{
			if (selectedItem != null && selectedItem.Entity != null)
			{
				SearchParameter.SupplierId = selectedItem.Entity.CompanyId;
			}
			else
			{
				// An empty string, like null, counts as blank to the IsNullOrWhiteSpace checks in
				// CanSearchInvoices.
				SearchParameter.SupplierId = "";
			}

			RaiseCommandChanges();
		}

		private bool CanDownloadInvoice()
		{
			return !string.IsNullOrWhiteSpace(SelectedInvoiceIdentifier);
		}

		/// <summary>
		/// Checks CanDownloadInvoice again so that a direct call without a selection does nothing.
		/// </summary>
		private void DownloadInvoice()
		{
			if (CanDownloadInvoice())
			{
				// The task is discarded. GetInvoiceDocument reports its own errors.
				var _ = GetInvoiceDocument();
			}
		}

		/// <summary>
		/// The IsBusy guard stops a second download from starting while one is running.
		/// Cancellation is ignored silently, any other error is shown as a warning, and the busy
		/// state is always removed.
		/// </summary>
		private async Task GetInvoiceDocument()
		{
			if (!IsBusy)
			{
				AddIsBusy();

				ReleaseCurrentCancelationToken();
				var cancelToken = CreateCurrentCancelationToken();

				string path = "";

				try
				{
					// The request is sent when either id is present; for OCR and crew selections
					// the EttId is null.
					if (!string.IsNullOrWhiteSpace(_ettIdOfSelectedInvoice) || !string.IsNullOrWhiteSpace(SelectedInvoiceIdentifier))
					{
						path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(
							new DownloadInvoiceDocumentRequest
							{
								EttId = _ettIdOfSelectedInvoice,
								IndId = SelectedInvoiceIdentifier,
							}, null, cancelToken
						);
					}

					if (!string.IsNullOrWhiteSpace(path))
					{
						// The file path returned by the download service is handed to the shell,
						// which opens it with its associated application.
						System.Diagnostics.Process.Start(path);
					}
				}
				catch (OperationCanceledException) { }
				catch (Exception ex)
				{
					VMService.DialogService.AlertOnUI(MessageType.Warning, ex.Message);
				}
				finally
				{
					RemoveIsBusy();
				}
			}
		}
		/// <summary>
		/// An async void command handler. It exports only when the active mode's list is not busy
		/// and either all of its pages are loaded or it has no rows; otherwise it tells the user to
		/// wait.
		/// </summary>
		private async void Export()
		{
			if (IsSearchOcrInvoice)
			{
				if (_ocrInvoices != null && _ocrInvoices.InvoiceList != null && (!_ocrInvoices.InvoiceList.IsBusy
							&& (_ocrInvoices.InvoiceList.IsAllPagesLoaded || !_ocrInvoices.InvoiceList.Any())))
				{
					// Exports the static _dataGrid, which is the grid last attached through the
					// DataGrid property, not a grid chosen per mode.
					await ExportAsync(_dataGrid);
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Info, "Please wait for all data to be loaded for Export.");
					return;
				}
			}
			else if (IsSearchHeaderInvoice)
			{
				if (_headerInvoices != null && _headerInvoices.InvoiceList != null && (!_headerInvoices.InvoiceList.IsBusy
					&& (_headerInvoices.InvoiceList.IsAllPagesLoaded || !_headerInvoices.InvoiceList.Any())))
				{
					await ExportAsync(_dataGrid);
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Info, "Please wait for all data to be loaded for Export.");
					return;
				}
			}
			else if (IsSearchCrewInvoice)
			{
				// The crew mode checks the loaded state of the crew list.
				if (_crewInvoices != null && _crewInvoices.CrewInvoiceList != null && (!_crewInvoices.CrewInvoiceList.IsBusy
					&& (_crewInvoices.CrewInvoiceList.IsAllPagesLoaded || !_crewInvoices.CrewInvoiceList.Any())))
				{
					await ExportAsync(_dataGrid);
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Info, "Please wait for all data to be loaded for Export.");
					return;
				}
			}
			else
			{
				if (_comparatorInvoices != null && _comparatorInvoices.InvoiceList != null && (!_comparatorInvoices.InvoiceList.IsBusy
					&& (_comparatorInvoices.InvoiceList.IsAllPagesLoaded || !_comparatorInvoices.InvoiceList.Any())))
				{
					await ExportAsync(_dataGrid);
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Info, "Please wait for all data to be loaded for Export.");
					return;
				}
			}
		}

		/// <summary>
		/// Builds an xlsx workbook from the grid in memory and passes it to the document service. A
		/// success message is shown and the file opened only when that service returns a path.
		/// </summary>
		private async Task ExportAsync(VGridView dataGrid)
		{
			string title = string.Empty;
			if (VesselLookup != null &&  VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null)
			{
				// With accounting company A and vessel name V chosen, this gives " - A (V)", which
				// is appended to the sheet header but not to the file name.
				title = " - " + VesselLookup.SelectedItem.Entity.AccountingCompanyId + " (" + VesselLookup.SelectedItem.Entity.VesselName + ")";
			}

			// The name is the header plus a short date, then hour, minute and second with no
			// padding. For example "Invoice 01-02-2024 9 5 7" is built with the numbers run
			// together as "957", so different times can produce the same name.
			string fileName = $"{_headerName} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}{DateTime.Now.Hour}{DateTime.Now.Minute}{DateTime.Now.Second}";
			string header = string.Format($"{_headerName + title}");

			IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();

			Stream stream = new MemoryStream();

			var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header);

			formatProvider.Export(workbook, stream);
			// The stream is rewound after writing, so the download service reads the workbook from
			// its first byte.
			stream.Seek(0, SeekOrigin.Begin);

			ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse
			{
				ByteStream = stream,
				Identifier = fileName + formatProvider.SupportedExtensions.First()
			};

			// Busy state covers only the download-service call; building the workbook above runs
			// before the busy state is set.
			AddIsBusy();
			string path = null;
			try
			{
				path = await VMService.DataService.DocumentService.ProcessDocumentDownload
					(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
			}
			catch (OperationCanceledException) { }
			catch (Exception ex)
			{
				VMService.DialogService.AlertOnUI(MessageType.Warning, ex.Message);
			}
			finally
			{
				RemoveIsBusy();
			}

			if (!string.IsNullOrWhiteSpace(path))
			{
				VMService.DialogService.AlertOnUI(MessageType.Success, "Exported successfully.");
				System.Diagnostics.Process.Start(path);
			}
		}

		#endregion Command Methods

		#region Protected/Internal Methods

		/// <summary>
		/// Only the commands that have a CanExecute predicate are re-raised, and only if they have
		/// already been created lazily; the base class then handles its own commands.
		/// </summary>
		public override void RaiseCommandChanges()
		{
			if (_searchInvoicesCommand != null)
				_searchInvoicesCommand.RaiseCanExecuteChanged();

			if (_downloadSelectedInvoiceCommand != null)
				_downloadSelectedInvoiceCommand.RaiseCanExecuteChanged();

			base.RaiseCommandChanges();
		}

		/// <summary>
		/// Creates the four list view models and subscribes to their selection events before any
		/// mode is chosen. Setting IsSearchHeaderInvoice already routes InvoiceList to the header
		/// list through OnIsSearchInvoiceChanged, and the next line assigns it again. It then
		/// starts InitializeData without awaiting it.
		/// </summary>
		protected override void Initialise()
		{
			base.Initialise();

			_headerName = string.Empty;

			_headerInvoices = new HeaderSearchListViewModel(NavigationContext);
			_headerInvoices.OnSelectedInvoiceChanged += OnSelectedInvoiceChanged;

			_comparatorInvoices = new ComparatorSearchListViewModel();
			_comparatorInvoices.OnSelectedInvoiceChanged += OnSelectedComparatorInvoiceChanged;

			_ocrInvoices = new OcrSearchListViewModel();
			_ocrInvoices.OnSelectedInvoiceChanged += OnSelectedOcrInvoiceChanged;

			_crewInvoices = new CrewInvoiceSearchListViewModel(NavigationContext);
			_crewInvoices.OnSelectedInvoiceChanged += OnSelectedCrewInvoiceChanged;

			InvoiceDetailsView = new InvoiceSearchDetailsViewModel(NavigationContext, false);

			IsSearchHeaderInvoice = true;
			InvoiceList = _headerInvoices;

			var _ = InitializeData();
		}
		/// <summary>
		/// A comparator selection supplies both the document id and the EttId for download, and it
		/// hides the details pane because comparator rows have no details view.
		/// </summary>
		private void OnSelectedComparatorInvoiceChanged(BaseScrollItem<ComparatorInvoiceSearchResponseViewModel> selectedItem)
		{
			if (selectedItem != null && selectedItem.Entity != null)
			{
				SelectedInvoiceIdentifier = selectedItem.Entity.InvoiceDocumentId;
				_ettIdOfSelectedInvoice = selectedItem.Entity.EttId;

				if (InvoiceDetailsView != null)
				{
					InvoiceDetailsView.IsVisible = false;
				}
			}
			else
			{
				SelectedInvoiceIdentifier = null;
				_ettIdOfSelectedInvoice = null;
			}
		}
		/// <summary>
		/// Requires the wrapped entity as well, because the details pane is bound to that inner
		/// entity. This is the only selection handler that shows the details pane.
		/// </summary>
		private void OnSelectedInvoiceChanged(BaseScrollItem<InvoiceSearchResponseViewModel> selectedItem)
		{
			if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.Entity != null)
			{
				SelectedInvoiceIdentifier = selectedItem.Entity.InvoiceDocumentId;
				_ettIdOfSelectedInvoice = selectedItem.Entity.EttId;

				if (InvoiceDetailsView != null)
				{
					InvoiceDetailsView.IsVisible = true;
					InvoiceDetailsView.SelectedInvoice = selectedItem.Entity.Entity;
				}
			}
			else
			{
				SelectedInvoiceIdentifier = null;
				_ettIdOfSelectedInvoice = null;
			}
		}


		/// <summary>
		/// Requires at least one of three things: an accounting company, taken from the chosen
		/// vessel or else from the typed field, a supplier from the company lookup, or a supplier
		/// reference number. For example, with no vessel, no supplier and a blank reference number,
		/// it shows a warning and returns false. The vessel counts only through its
		/// AccountingCompanyId, not its VesselId.
		/// </summary>
		private bool ValidateVesselOrSupplier()
		{
			bool res = true;

			string accCompanyId = null;
			string companyId = null;
			string invoiceNumber = null;

			if (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null 
				&& !string.IsNullOrWhiteSpace(VesselLookup.SelectedItem.Entity.AccountingCompanyId))
			{
				accCompanyId = VesselLookup.SelectedItem.Entity.AccountingCompanyId;
			}
			else if (!string.IsNullOrWhiteSpace(SearchParameter.AccountingCompanyId))
			{
				accCompanyId = SearchParameter.AccountingCompanyId;
			}
			if (CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null 
				&& !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId))
			{
				companyId = CompanyLookup.SelectedItem.Entity.CompanyId;
			}
			if (!string.IsNullOrWhiteSpace(SearchParameter.SupplierReferenceNumber))
			{
				invoiceNumber = SearchParameter.SupplierReferenceNumber;
			}

			if (string.IsNullOrWhiteSpace(accCompanyId) &&
			   string.IsNullOrWhiteSpace(companyId) &&
			   string.IsNullOrWhiteSpace(invoiceNumber))
			{
				VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Please select either a Supplier or a Vessel or a Invoice number to proceed with the search.");
				res = false;
			}

			return res;
		}


		/// <summary>
		/// An OCR selection clears SelectedInvoiceIdentifier and the EttId, so the download does not
		/// keep whatever id was picked earlier.
		/// </summary>
		private void OnSelectedOcrInvoiceChanged(BaseScrollItem<SearchReceivedDocumentsResponseViewModel> selectedItem)
		{
            // Both branches clear the same identifiers; a valid OCR selection additionally hides
            // the details pane.
            if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.Entity != null)
            {
                SelectedInvoiceIdentifier = null;
                _ettIdOfSelectedInvoice = null;

                if (InvoiceDetailsView != null)
                {
                    InvoiceDetailsView.IsVisible = false;
                }
            }
            else
            {
                SelectedInvoiceIdentifier = null;
                _ettIdOfSelectedInvoice = null;
            }
        }

		/// <summary>
		/// The crew selection clears _ettIdOfSelectedInvoice, so no EttId from an earlier
		/// selection is sent with the download.
		/// </summary>
		private void OnSelectedCrewInvoiceChanged(BaseScrollItem<CrewInvoiceSearchResponseViewModel> selectedItem)
		{
			if (selectedItem != null && selectedItem.Entity != null)
			{
				SelectedInvoiceIdentifier = selectedItem.Entity.InvoiceDocumentId;
				_ettIdOfSelectedInvoice = null;

				if (InvoiceDetailsView != null)
				{
					InvoiceDetailsView.IsVisible = false;
				}
			}
			else
			{
				SelectedInvoiceIdentifier = null;
				_ettIdOfSelectedInvoice = null;
			}
		}

		/// <summary>
		/// Header mode leaves the details pane as it is. Every other mode hides the pane and cleans
		/// it up, then command enablement is re-evaluated because each mode has its own search
		/// rules.
		/// </summary>
		private void OnIsSearchInvoiceChanged()
		{
            if (IsSearchHeaderInvoice)
            {
                InvoiceList = _headerInvoices;
			}
			else if (IsSearchOcrInvoice)
			{
				InvoiceList = _ocrInvoices;

				if (InvoiceDetailsView != null)
				{
					InvoiceDetailsView.IsVisible = false;
					InvoiceDetailsView.Cleanup();
				}
			}
			else if (IsSearchCrewInvoice)
			{
				InvoiceList = _crewInvoices;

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
			RaiseCommandChanges();
		}

		/// <summary>
		/// Unsubscribes from each list's selection event before cleaning it up, so no late callback
		/// reaches this instance. It then nulls the commands and lookups, and calls the base
		/// Cleanup last.
		/// </summary>
		public override void Cleanup()
		{
			if (InvoiceStatusList != null)
			{
				InvoiceStatusList.Cleanup();
				InvoiceStatusList.CleanupItems();
				InvoiceStatusList = null;
			}
			if (SearchParameter != null)
			{
				SearchParameter = null;
			}

			if (VesselLookup != null)
			{
				VesselLookup.Cleanup();
				VesselLookup = null;
			}

			if (CompanyLookup != null)
			{
				CompanyLookup.Cleanup();
				CompanyLookup = null;
			}

			if (MyOfficeList != null)
			{
				MyOfficeList.Cleanup();
				MyOfficeList.CleanupItems();
				MyOfficeList = null;
			}

			// Nulling the command fields means any later read of a command property builds a new
			// command.
			if (_downloadSelectedInvoiceCommand != null)
			{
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
			if (_headerInvoices != null)
			{
				_headerInvoices.OnSelectedInvoiceChanged -= OnSelectedInvoiceChanged;
				_headerInvoices.Cleanup();
				_headerInvoices = null;
			}

			if (_comparatorInvoices != null)
			{
				_comparatorInvoices.OnSelectedInvoiceChanged -= OnSelectedComparatorInvoiceChanged;
				_comparatorInvoices.Cleanup();
				_comparatorInvoices = null;
			}

			if (InvoiceList != null)
			{
				InvoiceList.Cleanup();
				InvoiceList = null;
			}
			if (SelectedInvoiceIdentifier != null)
			{
				SelectedInvoiceIdentifier = null;
			}
			if (InvoiceDetailsView != null)
			{
				InvoiceDetailsView = null;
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

			if (_ocrStatusList != null)
			{
				_ocrStatusList.Clear();
				_ocrStatusList = null;
			}

			if (_crewInvoices != null)
			{
				_crewInvoices.OnSelectedInvoiceChanged -= OnSelectedCrewInvoiceChanged;
				_crewInvoices.Cleanup();
				_crewInvoices = null;
			}

			_selectedOcrStatus = null;
			_exportCommand = null;

			// Because _dataGrid is static, this clears the grid reference for every instance, not
			// only this one.
			_dataGrid = null;

			base.Cleanup();
		}
		#endregion Protected/Internal Methods
	}
}
