/*
 * Wraps a sales grouped-invoice consolidated search request so its filter fields can be bound,
 * calling AddConditionalIsDirty only when a value really changes. Choosing a status category
 * resets the default dates and recomputes which date, receipt bank and receipt currency filters
 * are visible. For receipt categories with a company set, it also loads company currencies and
 * builds a bank lookup. Switching the advanced filter on loads invoice currencies once, and
 * switching it off clears those filters. A command loads ledger status codes once and narrows them
 * to the selected category, and Cleanup releases lookups and lists before the base cleanup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedgerConsolidated
{
	public class SalesGroupedInvoiceConsolidatedSearchRequestViewModel : BaseEntityWrapper<SalesGroupedInvoiceConsolidatedSearchRequest>
	{
        /// <summary>
        /// Wraps an existing request with no further setup, so the status list, lookups and default
        /// dates are not initialised here and ClientInvoiceStatusList returns null.
        /// </summary>
        public SalesGroupedInvoiceConsolidatedSearchRequestViewModel(SalesGroupedInvoiceConsolidatedSearchRequest entity, INavigationContext context)
            : base(entity, context)
        {
        }

		/// <summary>
		/// Last bank chosen in the bank lookup, kept only so Cleanup can release it.
		/// </summary>
		private BankLookupWrapper _bankSelectedItem;
		private string _chartHeaderId;
		/// <summary>
		/// Cache of ledger status codes filled once by GetClientInvoiceStatusDetails; null means
		/// not yet loaded or the last load returned nothing.
		/// </summary>
		private List<InvoiceLedgerStatusCodeViewModel> _clientInvoiceStatusCategoryList;
		private List<InvoiceLedgerStatusCodeViewModel> _selectedclientInvoiceStatusCategoryList;
		private BankLookupControlViewModel _BankCodeLookup;
		private List<string> _currencyList;
		private ChartDetailAccountLookupControlViewModel _havingAccountLookup;
		/// <summary>
		/// Every value of the category enum, filled only by the constructor that takes a company
		/// and chart header.
		/// </summary>
		private readonly List<SalesInvoiceStatusViewCategory> _clientInvoiceStatusList;
		/// <summary>
		/// Backing field for SelectedClientInvoiceStatus; a null written through the property is
		/// replaced by OutStandingInvoice.
		/// </summary>
		private SalesInvoiceStatusViewCategory? _selectedClientInvoiceStatus;
		private bool _isFromToDatesVisible;
		private bool _isAtDateVisible;
		private bool _isReceiptBankLookupVisible;
		private bool _isReceiptCurrencyVisible;
		private bool _isAdvancedFilter;
		private List<Lookup> _invCurrencyList;
		private RelayCommand _showClientInvoiceStatusDetailsCommand;

		/// <summary>
		/// Like the other entity-backed properties below, this does nothing when Entity is null,
		/// writes and calls AddConditionalIsDirty only when the value differs, and raises
		/// PropertyChanged even for an equal value.
		/// </summary>
		public string AccountCode
		{
			get
			{
				return Entity?.AccountCode;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.AccountCode, value))
					{
						Entity.AccountCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountCode);
				}
			}
		}
		public string AccountingCompanyId
		{
			get
			{
				return Entity?.AccountingCompanyId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.AccountingCompanyId, value))
					{
						Entity.AccountingCompanyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountingCompanyId);
				}
			}
		}
		public DateTime? AsAtDate
		{
			get
			{
				return Entity?.AsAtDate;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.AsAtDate, value))
					{
						Entity.AsAtDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AsAtDate);
				}
			}
		}
		public DateTime? FromDate
		{
			get
			{
				return Entity?.FromDate;
			}
			set
			{
				if (Entity != null)
				{
					// The value is cut back to midnight before the comparison, so picking another
					// time on the same day counts as no change; 5 March 14:30 is stored as 5 March
					// 00:00:00.
					OnFromDateChanging(ref value);
					if (!object.Equals(Entity.FromDate, value))
					{
						Entity.FromDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FromDate);
				}
			}
		}
		public DateTime? ToDate
		{
			get
			{
				return Entity?.ToDate;
			}
			set
			{
				if (Entity != null)
				{
					// The value is pushed to 23:59:59 of its day before the comparison, so a
					// search up to this date covers the whole day; 5 March 09:00 becomes 5 March
					// 23:59:59.
					OnToDateChanging(ref value);
					if (!object.Equals(Entity.ToDate, value))
					{
						Entity.ToDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ToDate);
				}
			}
		}
		public SalesInvoiceStatusViewCategory StatusCategory
		{
			get
			{
				// Returns the enum default rather than throwing when no entity is wrapped.
				return (Entity == null) ? default(SalesInvoiceStatusViewCategory) : Entity.StatusCategory;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.StatusCategory, value))
					{
						Entity.StatusCategory = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusCategory);
				}
			}
		}
		public string ReceiptBankAccount
		{
			get
			{
				return Entity?.ReceiptBankAccount;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ReceiptBankAccount, value))
					{
						Entity.ReceiptBankAccount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReceiptBankAccount);
				}
			}
		}
		public string ReceiptCurrencyId
		{
			get
			{
				return Entity?.ReceiptCurrencyId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ReceiptCurrencyId, value))
					{
						Entity.ReceiptCurrencyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReceiptCurrencyId);
				}
			}
		}
		public string CustomerId
		{
			get
			{
				return Entity?.CustomerId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CustomerId, value))
					{
						Entity.CustomerId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CustomerId);
				}
			}
		}
		public string CurrencyId
		{
			get
			{
				return Entity?.CurrencyId;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CurrencyId, value))
					{
						Entity.CurrencyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CurrencyId);
				}
			}
		}
		public string FunctionalCurrency
		{
			get
			{
				return Entity?.FunctionalCurrency;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.FunctionalCurrency, value))
					{
						Entity.FunctionalCurrency = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FunctionalCurrency);
				}
			}
		}
		public string InvoiceNumber
		{
			get
			{
				return Entity?.InvoiceNumber;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InvoiceNumber, value))
					{
						Entity.InvoiceNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoiceNumber);
				}
			}
		}
		public decimal? InvAmountFrom
		{
			get
			{
				return Entity?.InvAmountFrom;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InvAmountFrom, value))
					{
						Entity.InvAmountFrom = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvAmountFrom);
				}
			}
		}
		public decimal? InvAmountTo
		{
			get
			{
				return Entity?.InvAmountTo;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InvAmountTo, value))
					{
						Entity.InvAmountTo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvAmountTo);
				}
			}
		}

		public List<InvoiceLedgerStatusCodeViewModel> SelectedclientInvoiceStatusCategoryList
		{
			get { return _selectedclientInvoiceStatusCategoryList; }
			set { Set(() => SelectedclientInvoiceStatusCategoryList, ref _selectedclientInvoiceStatusCategoryList, value); }
		}
		public BankLookupControlViewModel BankCodeLookup
		{
			get { return _BankCodeLookup; }
			set { Set(() => BankCodeLookup, ref _BankCodeLookup, value); }
		}
		public List<string> CurrencyList
		{
			get { return _currencyList; }
			set { Set(() => CurrencyList, ref _currencyList, value); }
		}
		public ChartDetailAccountLookupControlViewModel HavingAccountLookup
		{
			get { return _havingAccountLookup; }
			set { Set(() => HavingAccountLookup, ref _havingAccountLookup, value); }
		}
		public List<SalesInvoiceStatusViewCategory> ClientInvoiceStatusList
		{
			get
			{
				return _clientInvoiceStatusList;
			}
		}
		public SalesInvoiceStatusViewCategory? SelectedClientInvoiceStatus
		{
			get { return _selectedClientInvoiceStatus; }
			// Both paths end by resetting the dates to their defaults, so any date the user typed
			// is lost whenever a category is chosen.
			set
			{
				if (value.HasValue)
				{
					Set(() => SelectedClientInvoiceStatus, ref _selectedClientInvoiceStatus, value);
					// Writes the entity directly, bypassing StatusCategory, so neither
					// AddConditionalIsDirty nor a StatusCategory change notification runs; Entity
					// must be non-null here.
					Entity.StatusCategory = value.Value;
					// Receipt categories need the company's currencies and a bank lookup scoped to
					// that company, and without a company id neither is built.
					if ((value == SalesInvoiceStatusViewCategory.ReceiptReceived || value == SalesInvoiceStatusViewCategory.ReceiptApplied) && Entity.AccountingCompanyId != null)
					{
						GetCurrencies();
						// A new lookup replaces BankCodeLookup each time a receipt category is
						// chosen, with OnSelectedBankChanged as its selection callback.
						BankCodeLookup = new BankLookupControlViewModel(NavigationContext, OnSelectedBankChanged, Entity.AccountingCompanyId);
					}
				}
				else
				{
					// A null selection falls back to OutStandingInvoice, and the change is raised
					// by hand because the field is set directly.
					Entity.StatusCategory = SalesInvoiceStatusViewCategory.OutStandingInvoice;
					_selectedClientInvoiceStatus = SalesInvoiceStatusViewCategory.OutStandingInvoice;
					RaisePropertyChanged(() => SelectedClientInvoiceStatus);
				}
				SetDefaultDates();
				SetDateFilterVisibility();
			}
		}
		public bool IsFromToDatesVisible
		{
			get { return _isFromToDatesVisible; }
			set
			{
				// SetDateFilterVisibility writes these same flags from the selected category, so a
				// value written from outside is overwritten at once; recursion ends because the
				// recomputed value equals the stored one and Set returns false.
				if (Set(() => IsFromToDatesVisible, ref _isFromToDatesVisible, value))
				{
					SetDateFilterVisibility();
				}
			}
		}
		public bool IsAtDateVisible
		{
			get { return _isAtDateVisible; }
			set
			{
				if (Set(() => IsAtDateVisible, ref _isAtDateVisible, value))
				{
					SetDateFilterVisibility();
				}
			}
		}
		public bool IsReceiptBankLookupVisible
		{
			get { return _isReceiptBankLookupVisible; }
			set
			{
				if (Set(() => IsReceiptBankLookupVisible, ref _isReceiptBankLookupVisible, value))
				{
					SetDateFilterVisibility();
				}
			}
		}
		public bool IsReceiptCurrencyVisible
		{
			get { return _isReceiptCurrencyVisible; }
			set
			{
				if (Set(() => IsReceiptCurrencyVisible, ref _isReceiptCurrencyVisible, value))
				{
					SetDateFilterVisibility();
				}
			}
		}
		public bool IsAdvancedFilter
		{
			get { return _isAdvancedFilter; }
			set
			{
				// The result of Set is ignored, so the reset or load branch runs on every write,
				// even one that repeats the current value.
				Set(() => IsAdvancedFilter, ref _isAdvancedFilter, value);
				if (!_isAdvancedFilter)
				{
					ResetAdvFilters();
				}
				else
				{
					// Invoice currencies are fetched only when none are held yet, so toggling the
					// filter does not reload them.
					if (InvCurrencyList == null || !InvCurrencyList.Any())
					{
						GetCurrencyLookup();
					}
				}
			}
		}

		public List<Lookup> InvCurrencyList
		{
			get { return _invCurrencyList; }
			set { Set(() => InvCurrencyList, ref _invCurrencyList, value); }
		}
		public RelayCommand ShowClientInvoiceStatusDetailsCommand
		{
			// Created lazily on first read and reused afterwards; Cleanup drops it so the next
			// read builds a new one.
			get { return _showClientInvoiceStatusDetailsCommand ?? (_showClientInvoiceStatusDetailsCommand = new RelayCommand(ShowClientInvoiceStatusDetails)); }
		}

		public SalesGroupedInvoiceConsolidatedSearchRequestViewModel(INavigationContext context, string accountingCompanyId, string chartHeaderId)
			: base(new SalesGroupedInvoiceConsolidatedSearchRequest(), context, false, false, true)
		{
			Entity = new SalesGroupedInvoiceConsolidatedSearchRequest();
			Entity.AccountingCompanyId = accountingCompanyId;
			_clientInvoiceStatusList = EnumsHelper.GetValues<SalesInvoiceStatusViewCategory>().ToList();
			// The company id must already be on the entity here, since the setter checks it before
			// building the bank lookup.
			SelectedClientInvoiceStatus = SalesInvoiceStatusViewCategory.OutStandingInvoice;
			// Must be set before BindData, which puts it into the account lookup filter.
			_chartHeaderId = chartHeaderId;
			BindData();
			// Runs last and sets the category back to null, which resolves to OutStandingInvoice
			// and redoes the dates.
			SetDefaultParameters();
		}
		public SalesGroupedInvoiceConsolidatedSearchRequestViewModel(SalesGroupedInvoiceConsolidatedSearchRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{

		}


		#region Methods
		/// <summary>
		/// Runs as a command handler, so it is async void and any exception escaping the await is
		/// not observed by a caller.
		/// </summary>
		private async void ShowClientInvoiceStatusDetails()
		{
			await GetClientInvoiceStatusDetails();
			// If the load failed, was cancelled or returned nothing, the cache is still null and
			// the shown list keeps its previous contents.
			if (_clientInvoiceStatusCategoryList != null)
			{
				if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.CreditNotesNotIssued)
				{
					// CreditNotesNotIssued and AllClientInvoice use the same filter: sales credit
					// notes, receipts and credit notes to claim.
					SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.SalesCreditNote) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Receipt) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.CreditNoteToClaim)).Select(x => x).ToList();
				}
				if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.AllClientInvoice)
				{
					SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.SalesCreditNote) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Receipt) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.CreditNoteToClaim)).Select(x => x).ToList();
				}
				if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.OutStandingInvoice)
				{
					// Outstanding invoices show sales credit notes plus any code whose status
					// number equals the Paid key converted to an int.
					SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.SalesCreditNote) || x.StatusCode == Convert.ToInt32(EnumsHelper.GetKeyValue(InvoiceStatus.Paid))).Select(x => x).ToList();
				}
				if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptReceived)
				{
					SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Receipt) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.CreditNoteToClaim)).Select(x => x).ToList();
				}
				if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptApplied)
				{
					SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCode == Convert.ToInt32(EnumsHelper.GetKeyValue(InvoiceStatus.Paid))).Select(x => x).ToList();
				}
			}
		}
		private async Task GetClientInvoiceStatusDetails()
		{
			// Loads only once; later calls reuse the cache.
			if (_clientInvoiceStatusCategoryList == null)
			{
				// Releases the previous operation's token before taking the current one for this
				// request.
				ReleaseCurrentCancelationToken();
				var token = GetCurrentCancellationToken();
				AddIsBusy();
				List<InvoiceLedgerStatusCode> entity = null;
				try
				{
					entity = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceLedgerStatusCode(token);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
				// An empty result leaves the cache null, so the next call tries the load again.
				if (entity != null && entity.Any())
				{
					_clientInvoiceStatusCategoryList = new List<InvoiceLedgerStatusCodeViewModel>(entity.Select(e => new InvoiceLedgerStatusCodeViewModel(e, NavigationContext)).ToList());
				}
			}
		}
		public void SetDefaultParameters()
		{
			// Null resolves to OutStandingInvoice in the setter, which already resets dates and
			// visibility.
			SelectedClientInvoiceStatus = null;
			SetDefaultDates();
			if (HavingAccountLookup != null)
			{
				HavingAccountLookup.SelectedItem = null;
			}
			if (BankCodeLookup != null)
			{
				BankCodeLookup.SelectedItem = null;
			}
			// Clears the receipt currency choices and the receipt and invoice filters, but leaves
			// CurrencyId and the amount range for ResetAdvFilters.
			CurrencyList = null;
			CustomerId = null;
			ReceiptCurrencyId = null;
			ReceiptBankAccount = null;
			InvoiceNumber = null;
		}
		private void SetDefaultDates()
		{

			// FromDate becomes 1 January of the current year at midnight, and ToDate becomes
			// 23:59:59 today through its setter; on any day in 2024 that is 1 January 2024
			// 00:00:00 to the end of that day.
			FromDate = new DateTime(DateTime.Now.Year, 1, 1);
			AsAtDate = DateTime.Now;
			ToDate = DateTime.Now;
		}

		/// <summary>
		/// Selection callback for the account lookup: copies the chosen account id into
		/// AccountCode, or clears it when the selection is cleared.
		/// </summary>
		private void HavingAccountLookupSelectedItemChanged(ChartAccountDetailResponseViewModel item)
		{
			if (item != null)
			{
				AccountCode = item.AccountId;
			}
			else
			{
				AccountCode = null;
			}
		}
		private void BindData()
		{
			// Builds the lookup only once, so repeated calls keep the existing selection.
			if (HavingAccountLookup == null)
			{
				HavingAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, HavingAccountLookupSelectedItemChanged, "LEDGER");
				// Restricts accounts to the chart header given to the constructor and to the
				// ledger posting type, excludes paying accounts and does not limit the list to
				// active accounts.
				HavingAccountLookup.Filter = new ChartAccountDetailRequest { ChartHeaderId = _chartHeaderId, ChdPosting = EnumsHelper.GetKeyValue(AccountType.Ledger), IsPayingAccount = false, FetchOnlyActiveAccounts = false };
			}
		}
		/// <summary>
		/// Async void, so callers cannot await it; CurrencyList is filled only after the service
		/// responds and is left unchanged when the response is null.
		/// </summary>
		public async void GetCurrencies()
		{
			AddIsBusy();
			try
			{
				// Releasing first means a request still running from an earlier call is told to
				// cancel before a fresh token is created.
				ReleaseCurrentCancelationToken();
				var token = CreateCurrentCancelationToken();
				var lookups = await VMService.DataService.ShipsureMaintainerService.GetCompanyCurrencyListByCoyId(Entity.AccountingCompanyId, token);
				if (lookups != null)
				{
					CurrencyList = lookups.Select(x => x).ToList();
				}
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				// RemoveIsBusy runs whether the call succeeds, is cancelled or fails.
				RemoveIsBusy();
			}
		}
		/// <summary>
		/// Selection callback for the bank lookup: the selection is kept for Cleanup, and its chart
		/// detail account number becomes ReceiptBankAccount, or null when there is none.
		/// </summary>
		private void OnSelectedBankChanged(BankLookupWrapper selectedItem)
		{
			_bankSelectedItem = selectedItem;
			if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.ChartDetailAccountNo != null)
			{
				ReceiptBankAccount = selectedItem.Entity.ChartDetailAccountNo;
			}
			else
			{
				ReceiptBankAccount = null;
			}
		}
		/// <summary>
		/// Clears the advanced filters; clearing the account lookup selection is left to its
		/// callback to update AccountCode.
		/// </summary>
		public void ResetAdvFilters()
		{
			if (HavingAccountLookup != null)
			{
				HavingAccountLookup.SelectedItem = null;
			}
			InvoiceNumber = null;
			CurrencyId = null;
			InvAmountFrom = null;
			InvAmountTo = null;
		}
		private async void GetCurrencyLookup()
		{
			var token = GetCurrentCancellationToken();
			List<Lookup> lookups = null;
			// The list is emptied before the fetch, so the invoice currency list is empty while
			// the request runs.
			InvCurrencyList = new List<Lookup>();
			AddIsBusy();
			try
			{
				lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			if (lookups != null && lookups.Any())
			{
				// Both Identifier and Description take the identifier, so the list shows currency
				// codes.
				InvCurrencyList = lookups.Select(l => new Lookup { Identifier = l.Identifier, Description = l.Identifier }).ToList();
			}
		}
		/// <summary>
		/// For example, ReceiptReceived with a company shows the from-to dates, bank lookup and
		/// receipt currency and hides the as-at date; OutStandingInvoice shows only the as-at date;
		/// a null category hides every filter.
		/// </summary>
		private void SetDateFilterVisibility()
		{
			IsFromToDatesVisible = (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptReceived || SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptApplied || SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.CreditNotesNotIssued || SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.AllClientInvoice);
			IsAtDateVisible = (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.OutStandingInvoice);

			IsReceiptBankLookupVisible = (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptReceived ||
						  SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptApplied) && Entity.AccountingCompanyId != null;

			IsReceiptCurrencyVisible = (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptReceived ||
						  SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptApplied) && Entity.AccountingCompanyId != null;
		}
		private void OnFromDateChanging(ref DateTime? value)
		{
			if (value.HasValue)
			{
				// Rebuilding the value also sets its kind to Unspecified whatever kind the input
				// had.
				value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, 0, 0, 0, DateTimeKind.Unspecified);
			}
		}

		private void OnToDateChanging(ref DateTime? value)
		{
			if (value.HasValue)
			{
				value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, 23, 59, 59, DateTimeKind.Unspecified);
			}
		}
		#endregion

		/// <summary>
		/// The status list is readonly, so it is only emptied; the other lists and lookups are
		/// released and nulled before the base cleanup runs last.
		/// </summary>
		public override void Cleanup()
		{
			if (_bankSelectedItem != null)
			{
				_bankSelectedItem.Cleanup();
				_bankSelectedItem = null;
			}
			if (_clientInvoiceStatusCategoryList != null)
			{
				_clientInvoiceStatusCategoryList.Clear();
				_clientInvoiceStatusCategoryList = null;
			}
			if (_selectedclientInvoiceStatusCategoryList != null)
			{
				_selectedclientInvoiceStatusCategoryList.Clear();
				_selectedclientInvoiceStatusCategoryList = null;
			}
			if (_BankCodeLookup != null)
			{
				// Goes through the field, so no change notification is raised while tearing down.
				_BankCodeLookup.Cleanup();
				_BankCodeLookup = null;
			}
			if (_havingAccountLookup != null)
			{
				_havingAccountLookup.Cleanup();
				_havingAccountLookup = null;
			}
			if (_clientInvoiceStatusList != null)
			{
				_clientInvoiceStatusList.Clear();
			}
			if (_selectedClientInvoiceStatus != null)
			{
				_selectedClientInvoiceStatus = null;
			}
			if (_currencyList != null)
			{
				_currencyList.Clear();
				_currencyList = null;
			}
			if (_invCurrencyList != null)
			{
				_invCurrencyList.Clear();
				_invCurrencyList = null;
			}
			_showClientInvoiceStatusDetailsCommand = null;
			base.Cleanup();
		}
	}
}
