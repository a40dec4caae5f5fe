/*
 * Maintains the editable list of invoice detail lines in a sales invoice creation wizard and keeps
 * generated tax lines in step with the tax codes chosen on ordinary lines. The constructor flags
 * incoming lines whose attribute bits carry IsTaxLine, sorts ordinary lines ahead of tax lines and
 * stores callbacks supplied by the parent view model. Additions, removals, range changes and
 * changes of IsInEditModeNew all call UpdateTaxLine, which adds, updates or removes tax lines and
 * recomputes TotalTaxAmount. Most of them then call RaiseCommandChanges, which notifies the
 * parent. RefreshItems loads currencies, units of measure, currency rates and table attributes in
 * parallel. Header currency, customer details and the credit flag are pushed onto each line
 * through setters, and Cleanup releases the lists and callbacks.
 */
using System;
using EvraTo.Framework.Common.Extensions;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resx;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using TaxCodeAndRateViewModel = EvraTo.Framework.Common.Module.ViewModelBase.TaxCodeAndRateViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels
{
    /// <summary>
    /// InvoiceLinesEditableCollectionViewModel
    /// </summary>
    public class InvoiceLinesEditableCollectionViewModel :
        BaseEditableCollection<InvoiceDetailTemporaryMainWrapperViewModel>
    {
        #region properties

        /// <summary>
        /// Parent callback run at the end of every UpdateTaxLine pass and after deletions. It is
        /// also handed to each new line, and Cleanup sets it to null.
        /// </summary>
        private Action _showServiceDateMandatoryRequired;
        /// <summary>
        /// Tax code that Create assigns to each line it builds from now on; lines that already
        /// exist are not touched.
        /// </summary>
        private TaxCodeAndRateViewModel? _headerTaxCode;
        /// <summary>
        /// Set only by Cleanup; once true, OnCollectionRangeChanged stops recalculating SubTotal1
        /// on the lines it receives.
        /// </summary>
        private bool _isCleaned;
        #region Events

        /// <summary>
        /// Parent callback invoked on every single-item change, every range change and every
        /// ValidateItem call; it is null until the constructor has finished loading the initial
        /// lines.
        /// </summary>
        private Action _onCollectionModified;

        #endregion
        /// <summary>
        /// Company and chart header ids, fixed at construction and passed to the constructor of
        /// every line created here.
        /// </summary>
        private readonly string _coyId;
        private readonly string _chartHeaderId;
        /// <summary>
        /// Base and header currency; both are added to the id list in GetCurrencyRate, and each new
        /// line receives them.
        /// </summary>
        private string _baseCurrency;
        private string _headerCurrency;
        /// <summary>
        /// Customer and client context stored by SetCustomerDetails so that Create can copy it onto
        /// lines added later.
        /// </summary>
        private string _customerId;
        private string _clientCoyId;
        private string _clientCompanyId;
        private bool _isCustomerCompanyTypeVessel;
        private bool _isClientCompanyTypeVessel;
        private string? _customerAccountingCompanyId;
        /// <summary>
        /// Parent callback run first in RaiseCommandChanges, before the edit-mode flag is synced.
        /// </summary>
        private Action _onRaiseCommandChanges;
        /// <summary>
        /// Not invoked in this class; it is only passed on to each line so the line can report its
        /// own total changes.
        /// </summary>
        private Action _onLineTotalAmountChange;
        /// <summary>
        /// Account id given to every generated tax line; it is also used to search the line's
        /// account lookup.
        /// </summary>
        private string? _defaultTaxAccount;
        /// <summary>
        /// Optional hook that lets the parent set the tax code selection on a freshly generated tax
        /// line before its lookups are bound.
        /// </summary>
        private Action<InvoiceDetailTemporaryMainWrapperViewModel>? _setSelectedTaxCode;
        /// <summary>
        /// Credit flag given to every new line; SetIsCreditProperty updates it together with the
        /// existing lines.
        /// </summary>
        private bool _isCreditInvoice;
        /// <summary>
        /// Deferred income account mappings, only forwarded to each new line.
        /// </summary>
        private List<DefferedMappedAccount> _deferredIncomeAccount;
        #region Constructor

        /// <summary>
        /// Stores the attribute list before scanning the lines, because tax-line detection reads
        /// it. The callbacks are assigned only after the initial lines are loaded.
        /// </summary>
        public InvoiceLinesEditableCollectionViewModel(INavigationContext context,
            List<InvoiceDetailTemporaryMainWrapperViewModel> itemsList, string coyId, string chartHeaderId,
            Action onCollectionChanged,
            string headerCurrency,
            string baseCurrency, DateTime? invoiceDate, Action onRaiseCommandChanges,
            Action onLineTotalAmountChange,
            bool isCreditInvoice = false,
            List<TableAttribute>? invoiceDetailAttributesList = null,
            string? defaultTaxAccount = null,
            Action<InvoiceDetailTemporaryMainWrapperViewModel>? setSelectedTaxCode = null,
            List<DefferedMappedAccount> deferredIncomeAccount = null,
            Action showServiceDateMandatoryRequired = null)
            : base(context)
        {
            _setSelectedTaxCode = setSelectedTaxCode;
            _defaultTaxAccount = defaultTaxAccount;
            _isCreditInvoice = isCreditInvoice;
            _invoiceDetailAttributesList = invoiceDetailAttributesList;

            // Lines are flagged as tax lines only when an attribute list was supplied; without
            // one, IsTaxLine keeps whatever value each line already had.
            if (itemsList is not null && itemsList.Any())
            {
                foreach (var item in itemsList)
                {
                    if (_invoiceDetailAttributesList is not null)
                    {
                        var attManager = new AttributeManager<TemporaryInvoiceDetailAttribute>(
                            _invoiceDetailAttributesList,
                            item.Attribute);
                        if (attManager.AttributeExists(TemporaryInvoiceDetailAttribute.IsTaxLine))
                        {
                            item.IsTaxLine = true;
                            item.UpdateTaxFilters();
                        }
                    }
                }

                itemsList = (from x in itemsList
                             orderby x.IsTaxLine, x.LineNumber
                             select x).ToList();
            }

            // Replaces any existing content of Items with the sorted lines; a null itemsList
            // leaves Items as it is.
            if (Items != null && itemsList != null)
            {
                Items.Clear();
                foreach (var item in itemsList)
                {
                    Items.Add(item);
                }

                    RaisePropertyChanged(() => Items);
            }

            _onRaiseCommandChanges = onRaiseCommandChanges;
            _onLineTotalAmountChange = onLineTotalAmountChange;
            InvoiceDate = invoiceDate;
             this._baseCurrency = baseCurrency;
             this._headerCurrency = headerCurrency;
             this._coyId = coyId;
             this._chartHeaderId = chartHeaderId;

             _onCollectionModified = onCollectionChanged;

             // Starts with an empty list so RemoveRange can append the row guids of deleted
             // persisted lines.
             DeletedInvoiceDetailLineRowGuid = new List<string>();
            _deferredIncomeAccount = deferredIncomeAccount;
            _showServiceDateMandatoryRequired = showServiceDateMandatoryRequired;
            // Resolves unit-of-measure selections only if UnitOfMeasureList is already loaded;
            // otherwise this does nothing and the UnitOfMeasureList setter resolves them later.
            SetSelectedUOM();
        }

        /// <summary>
        /// Design-time constructor: it sets no fields, so callbacks, currencies and lists stay
        /// null.
        /// </summary>
        public InvoiceLinesEditableCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion
        #region Setters

        /// <summary>
        /// setting header tax code
        /// </summary>
        /// <param name="headerTaxCode"></param>
        public void SetHeaderTaxCode(TaxCodeAndRateViewModel? headerTaxCode)
        {
            // Takes effect only for lines made by Create afterwards; it does not retag existing
            // lines or rerun tax generation.
            _headerTaxCode = headerTaxCode;
        }

        /// <summary>
        /// Special handling for isCredit
        /// on toggle update
        /// </summary>
        /// <param name="isCreditInvoice"></param>
        public void SetIsCreditProperty(bool isCreditInvoice)
        {
            // Stores the flag so later Create calls and generated tax lines use it, then pushes it
            // to every current line, tax lines included.
            _isCreditInvoice = isCreditInvoice;
            foreach (var line in Items)
            {
                line.SetIsCreditProperty(isCreditInvoice);
            }
        }

        /// <summary>
        /// Setting the Unit Of Measure for Row mapped from GL Code
        /// </summary>
        public void SetSelectedUOM()
        {
            // Fills only lines that have no selected unit yet, matching trimmed descriptions
            // case-insensitively; for example " kg " on a line matches a list entry "KG". A blank
            // UnitOfMeasure leaves the selection null.
            foreach (var invLine in Items)
            {
                if (invLine is not null && invLine.SelectedUnitOfMeasure is null)
                {
                    if (UnitOfMeasureList != null && UnitOfMeasureList.Any())
                    {
                        invLine.SelectedUnitOfMeasure = !string.IsNullOrWhiteSpace(invLine.UnitOfMeasure) ? UnitOfMeasureList.Find(x => string.Equals(x.UnitOfMeasureDesciption.Trim(), invLine.UnitOfMeasure.Trim(), StringComparison.InvariantCultureIgnoreCase)) : null;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the Tax rows
        /// </summary>
        public void UpdateTaxLine()
        {
            // A full pass runs only when some line has a TaxCode other than the empty string and
            // the collection is not in edit mode; otherwise the else branch only recomputes the
            // total.
            if (Items != null && Items.Any(x => x.TaxCode != "") && !IsInEditModeNew)
            {
                // Gathers the distinct tax code selections used by ordinary lines; tax lines are
                // excluded, so a generated line never sustains itself.
                var taxCodeList = Items.Where(x => x.SelectedTaxCode is not null && !x.IsTaxLine)
                    .Select(y => y.SelectedTaxCode).Distinct().ToArray();

                if (taxCodeList is not null && taxCodeList.Any())
                {
                    // Drops tax lines whose code no line uses any more. RemoveRange calls
                    // UpdateTaxLine again, so a nested pass completes before this loop continues.
                    if (Items.Any(x => !taxCodeList.Select(y => y.TaxCodeId).Contains(x.TaxCode) && x.IsTaxLine))
                    {
                        RemoveRange(Items.Where(x => !taxCodeList.Select(y => y.TaxCodeId).Contains(x.TaxCode) && x.IsTaxLine));
                    }

                    for (var i = 0; i < taxCodeList.Count(); i++)
                    {
                        // Codes whose TaxCode is "E" in either case get no generated line, and any
                        // existing tax line for them is left as it is.
                        if (taxCodeList[i].TaxCode.ToUpper() != "E")
                        {
                            var tax = taxCodeList[i].TaxCodeId;
                            // Sums TaxAmount over every line carrying this tax code id and rounds
                            // with Math.Round's default to-even rule; for example 1.005 + 2.10 =
                            // 3.105 becomes 3.10.
                            var taxAmount = Items.Any(y => y.TaxCode == tax)
                                ? Math.Round(Items.Where(y => y.TaxCode == tax).Sum(x => x.TaxAmount.GetValueOrDefault()), 2)
                                : decimal.Zero;
                            // An existing tax line for the code only has its Rate refreshed; its
                            // other amounts are not reset here.
                            if (Items.Any(x => x.IsTaxLine && x.TaxCode == tax))
                            {
                                Items.First(x => x.IsTaxLine && x.TaxCode == tax).Rate = taxAmount;
                            }
                            else
                            {
                                // Builds the attribute value from zero with only the IsTaxLine bit
                                // set, using the current attribute list.
                                var attManager = new AttributeManager<TemporaryInvoiceDetailAttribute>(_invoiceDetailAttributesList, 0L);
                                attManager.AddAttribute(TemporaryInvoiceDetailAttribute.IsTaxLine);
                                
                                // The new line gets the next number after the highest existing
                                // one; for example, with a maximum of 4 it becomes 5. Quantity is
                                // 1, and Rate, SubTotal2 and HeaderCurrencyAmount all equal the
                                // rounded tax amount. The description takes the form "description
                                // - 7.00%" through the F2 format.
                                var taxLine = new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext,
                                    _chartHeaderId, _coyId, _headerCurrency, _baseCurrency,
                                    ChangeEditStatus,
                                    CheckForAuxMissing, _onLineTotalAmountChange, _isCreditInvoice,
                                    _deferredIncomeAccount, _showServiceDateMandatoryRequired)
                                {
                                    Date = DateTime.SpecifyKind(InvoiceDate ?? DateTime.Today, DateTimeKind.Unspecified),
                                    LineNumber = Items.Max(x => x.LineNumber) + 1,
                                    Rate = taxAmount,
                                    Quantity = 1,
                                    SubTotal2 = taxAmount,
                                    HeaderCurrencyAmount = taxAmount,
                                    Attribute = (int)attManager.CurrentAttributeValue,
                                    ItemDescription =
                                        $"{taxCodeList[i].Entity.TaxDescription} - {taxCodeList[i].TaxRatePercentage:F2}%",
                                    IsMultiPart = IsMultiPart,
                                    IsMultiPartInvoiceChanged = IsMultiPart,
                                    CurrencyId = _headerCurrency,
                                    TaxCode = tax,
                                    AccountId = _defaultTaxAccount,
                                    IsTaxLine = true
                                };
                                // The order matters: tax code hook, lookup binding, account
                                // search, start of dirty marking, and only then Add, so the line
                                // is fully configured when it joins the collection.
                                _setSelectedTaxCode?.Invoke(taxLine);
                                taxLine.BindLookControls(true);
                                if (taxLine.AccountLookup is not null && !string.IsNullOrWhiteSpace(taxLine.AccountId))
                                {
                                    taxLine.AccountLookup.SearchBySearchText(taxLine.AccountId);
                                }
                                taxLine.SetStartMarkDirty();
                                Add(taxLine);
                            }
                        }
                    }
                }
                else
                {
                    // With no tax code left on any ordinary line, only tax lines with
                    // IsMarkDirtySet are removed; others stay in the list.
                    if (Items.Any(x => x.IsTaxLine && x.IsMarkDirtySet))
                    {
                        RemoveRange(Items.Where(x => x.IsTaxLine && x.IsMarkDirtySet));
                    }
                }
                // The total covers the TaxAmount of every item, tax lines included, rounded to two
                // decimals.
                TotalTaxAmount = Math.Round(Items.Sum(x => x.TaxAmount.GetValueOrDefault()), 2);
                RaisePropertyChanged(() => Items);
            }
            else
            {
                //// ReSharper disable PossibleMultipleEnumeration
                if (Items != null && Items.Any() && Items.Any(x => x.TaxCode != ""))
                {
                    TotalTaxAmount = Math.Round(Items.Sum(x => x.TaxAmount.GetValueOrDefault()), 2);
                }
                else
                {
                    TotalTaxAmount = decimal.Zero;
                }
            }
            // Runs after either branch, so the parent re-checks service-date requirements after
            // every tax pass.
            _showServiceDateMandatoryRequired?.Invoke();
        }

        /// <summary>
        /// sets customer detail to invoice detail lines
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="customerAccountingCompanyId"></param>
        /// <param name="clientCOyId"></param>
        /// <param name="cientCompanyId"></param>
        /// <param name="isCustomerCompanyTypeVessel"></param>
        /// <param name="isClientCompanyTypeVessel"></param>
        public void SetCustomerDetails(string customerId, string? customerAccountingCompanyId, string clientCOyId,
            string cientCompanyId, bool? isCustomerCompanyTypeVessel = false, bool? isClientCompanyTypeVessel = false)
        {
            // Stored first so Create can copy the same values onto later lines; a null vessel flag
            // is stored as false.
            _customerId = customerId;
            _customerAccountingCompanyId = customerAccountingCompanyId;
            _clientCoyId = clientCOyId;
            _clientCompanyId = cientCompanyId;
            _isCustomerCompanyTypeVessel = isCustomerCompanyTypeVessel ?? false;
            _isClientCompanyTypeVessel = isClientCompanyTypeVessel ?? false;
            // Pushes the same customer context to every existing line, tax lines included.
            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    item.SetCustomerDetails(_customerId, _customerAccountingCompanyId, _clientCoyId,
                        _clientCompanyId,
                        _isCustomerCompanyTypeVessel, _isClientCompanyTypeVessel);
                }
            }
        }

        #endregion
        #region Refresh

        /// <summary>
        /// loads the lookup data, currency rates and table attributes
        /// </summary>
        /// <param name="token"></param>
        public override async Task RefreshItems(CancellationToken token)
        {
            // All loading is delegated to BindData, which swallows cancellation.
            await BindData(token);
        }

        /// <summary>
        /// setting header currency, fetch rate, calculate amounts
        /// </summary>
        /// <param name="headerCurrency"></param>
        /// <param name="isCurrencyRateRequired"></param>
        public async Task SetHeaderCurrency(string headerCurrency, bool isCurrencyRateRequired)
        {
            // The header currency is set before fetching, because GetCurrencyRate adds
            // _headerCurrency to the ids it requests.
            _headerCurrency = headerCurrency;
            // Called with the default token, so this fetch cannot be cancelled from here.
            await GetCurrencyRate(default);
            // Lines are updated only when rates are available; if the fetch returns nothing, the
            // previously loaded CurrencyHistoryList is kept and used.
            if (Items.Any() && CurrencyHistoryList is not null && CurrencyHistoryList.Any())
            {
                foreach (var line in Items)
                {
                    line.HeaderCurrency = _headerCurrency;
                    if (isCurrencyRateRequired)
                    {
                        line.CalculateAmounts(CurrencyHistoryList);
                    }
                    // Tax lines also switch their own CurrencyId to the header currency, since
                    // generated tax lines are priced in it.
                    if (line.IsTaxLine)
                    {
                        line.CurrencyId = _headerCurrency;
                    }
                }
            }
        }

        /// <summary>
        /// setting header currency
        /// used on switching accounting CO
        /// </summary>
        /// <param name="headerCurrency"></param>
        /// <param name="isCalculationRequired"></param>
        public void SetHeaderCurrencyWithoutFetchingRate(string headerCurrency, bool isCalculationRequired)
        {
            // No fetch happens; this uses the rates already loaded. If none are loaded, the lines
            // keep their old header currency.
            _headerCurrency = headerCurrency;
            if (Items != null && Items.Any() && CurrencyHistoryList is not null && CurrencyHistoryList.Any())
            {
                foreach (var line in Items)
                {
                    line.HeaderCurrency = _headerCurrency;
                    if (isCalculationRequired)
                    {
                        line.CalculateAmounts(CurrencyHistoryList);
                    }
                }
            }
        }

        /// <summary>
        /// fetches currency rate 
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<List<CurrencyHistoryDetail>> GetCurrencyRate(CancellationToken token)
        {
            // The id list always includes the USD and SGD constants, plus each line's currency,
            // every lookup currency, and the header and base currencies when set. Distinct then
            // removes repeats, so USD appearing three times is requested once.
            var currencyIds = new List<string>();
            currencyIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.USD));
            currencyIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.SGD));
            currencyIds.AddRange((from x in Items select x.CurrencyId).Distinct().ToList());

            if (CurrencyList != null && CurrencyList.Any())
                currencyIds.AddRange((from i in CurrencyList select i.Identifier).Distinct().ToList());
            if (!string.IsNullOrEmpty(_headerCurrency))
                currencyIds.Add(_headerCurrency);
            if (!string.IsNullOrEmpty(_baseCurrency))
                currencyIds.Add(_baseCurrency);
            currencyIds = currencyIds.Distinct().ToList();

            var rateEntityList = new List<CurrencyHistoryDetail>();
            try
            {
                // Rates are requested as effective at the current time, not at InvoiceDate.
                // Cancellation is swallowed and yields the empty list, while other exceptions
                // propagate to the caller.
                rateEntityList = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(
                    currencyIds, DateTime.Now,
                    token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            // CurrencyHistoryList is replaced only by a non-empty result, so a failed or empty
            // fetch keeps the earlier rates.
            if (rateEntityList != null && rateEntityList.Any())
                CurrencyHistoryList = rateEntityList.ToList();
            return rateEntityList;
        }

        /// <summary>
        /// Change the inedit status
        /// </summary>
        public void ChangeEditStatus()
        {
            // Passed to every line as a callback, so a change on one line flags all lines through
            // SetMultipartDetailsChangedWithoutRaiseAction.
            if (Items != null && Items.Any())
            {
                foreach (var line in Items)
                {
                    line.SetMultipartDetailsChangedWithoutRaiseAction();
                }
            }
        }

        #endregion
        #region Commands

        /// <summary>
        /// Create action to be executed by VM
        /// </summary>
        /// <returns></returns>
        public override object Create()
        {
            // For a grouped invoice, the first add shows the warning once, records
            // IsMultiPartChanged and flags all lines; later adds skip the alert.
            if (IsMultiPart && !IsMultiPartChanged)
            {
                IsMultiPartChanged = true;
                VMService.DialogService.Alert("Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.");
                ChangeEditStatus();
            }
            // The number is one past the highest existing LineNumber, tax lines included, or 1 for
            // an empty list; for example, with a tax line numbered 5 the new line gets 6.
            var lineNumber = Items != null && Items.Any() ? Items.Max(x => x.LineNumber) : 0;
            lineNumber++;

            var detailLine = new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, _chartHeaderId,
                _coyId, _headerCurrency, _baseCurrency,
                ChangeEditStatus,
                CheckForAuxMissing, _onLineTotalAmountChange, _isCreditInvoice,
                _deferredIncomeAccount, _showServiceDateMandatoryRequired)
            {
                Date = DateTime.SpecifyKind(InvoiceDate ?? DateTime.Today, DateTimeKind.Unspecified),
                LineNumber = lineNumber,
                IsMultiPart = IsMultiPart,
                IsMultiPartInvoiceChanged = IsMultiPart
            };
            detailLine.SetCustomerDetails(_customerId, _customerAccountingCompanyId, _clientCoyId,
                _clientCompanyId, _isCustomerCompanyTypeVessel, _isClientCompanyTypeVessel);
            // Hooks UpdateTaxLine into the line so edits on it can regenerate tax lines.
            detailLine.AddTaxAction(UpdateTaxLine);
            if (_headerTaxCode is not null)
            {
                detailLine.SelectedTaxCode = _headerTaxCode;
            }
            // Lines of a master invoice get read-only auxiliary fields.
            if (IsMasterInvoice)
            {
                detailLine.IsAuxReadOnly = true;
            }
            return detailLine;
        }

        /// <summary>
        /// delete command
        /// </summary>
        protected override void ExecuteDelete()
        {
            // For a grouped invoice, deletion happens inside the dialog's Closed callback and only
            // when the user picks Yes; No or dismissal changes nothing.
            if (IsMultiPart && !IsMultiPartChanged)
            {
                var dialogParameters = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                   
                    Closed = (userSelection) =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartChanged = true;
                            if (Items != null && Items.Any())
                            {
                                if (SelectedItemCount > 0)
                                {
                                    // When every ordinary line is selected, all tax lines are
                                    // removed with them; for example, selecting 3 of 3 ordinary
                                    // lines alongside 2 tax lines removes all 5.
                                    if (SelectedItems != null && SelectedItems.Any() && Items != null &&
                                        Items.Any() && SelectedItems.Count() == Items.Count(x => !x.IsTaxLine))
                                    {
                                        RemoveRange(SelectedItems.Union(Items.Where(x => x.IsTaxLine)));
                                    }
                                    else
                                    {
                                        RemoveRange(SelectedItems);
                                    }
                                    
                                    ChangeEditStatus();
                                    _showServiceDateMandatoryRequired?.Invoke();
                                }
                            }
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                // Same removal rules as the confirmed path, without a prompt.
                if (Items != null && Items.Any())
                {
                    if (SelectedItemCount > 0)
                    {
                        if (SelectedItems != null && SelectedItems.Any() && Items != null && Items.Any() &&
                            SelectedItems.Count() == Items.Count(x => !x.IsTaxLine))
                        {
                            RemoveRange(SelectedItems.Union(Items.Where(x => x.IsTaxLine)));
                        }
                        else
                        {
                            RemoveRange(SelectedItems);
                        }

                        ChangeEditStatus();
                        _showServiceDateMandatoryRequired?.Invoke();
                    }
                }
            }

        }

        /// <summary>
        /// check if delete can be done
        /// </summary>
        /// <returns></returns>
        protected override bool CanDelete()
        {
            // Deletion needs a selection, no inline edit in progress and no tax line among the
            // selected items, so tax lines can only go through tax regeneration or the select-all
            // case.
            return (SelectedItem != null || (SelectedItems is not null && SelectedItems.OfType<InvoiceDetailTemporaryMainWrapperViewModel>().Any()))
                && !IsInEditMode && SelectedItems is not null && SelectedItems.Any() && !SelectedItems.Any(x => x.IsTaxLine);
        }

        /// <summary>
        /// deletion overriden list population
        /// </summary>
        /// <param name="list"></param>
        public override void RemoveRange(IEnumerable<InvoiceDetailTemporaryMainWrapperViewModel> list)
        {
            // Records the Rowguid text of lines that have one before they leave the list, so
            // deletions can be sent on later; lines without a Rowguid are skipped.
            if (list != null && list.Any(x => x.Rowguid != null))
            {
                DeletedInvoiceDetailLineRowGuid.AddRange((from x in list where x.Rowguid != null select x.Rowguid.ToString()).ToList());
            }
            // After base removal, commands are refreshed and tax lines regenerated, which may
            // recurse back into RemoveRange for stale tax lines.
            base.RemoveRange(list);
            RaiseCommandChanges();
            UpdateTaxLine();
            
        }

        /// <summary>
        /// delete message
        /// </summary>
        /// <returns></returns>
        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item?";
        }

        /// <summary>
        /// binding data
        /// </summary>
        /// <param name="cancelToken"></param>
        private async Task BindData(CancellationToken cancelToken)
        {
            // The busy counter is incremented before the four loads run in parallel and is always
            // decremented in finally, even when cancelled.
            AddIsBusy();
            try
            {
                await Task.WhenAll(
                    GetCurrencyList(cancelToken),
                    GetUnitOfMeasureListList(cancelToken),
                    GetCurrencyRate(cancelToken),
                    GetTableAttributes(cancelToken)).WithCatchCancellation();
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            // Unlike SetSelectedUOM, this reassigns the unit of every line, so a line whose
            // UnitOfMeasure is null loses any selection it had.
            if (Items != null && Items.Any() && UnitOfMeasureList != null && UnitOfMeasureList.Any())
            {
                foreach (var invLine in Items)
                {
                    invLine.SelectedUnitOfMeasure = invLine.UnitOfMeasure is not null ? UnitOfMeasureList.Find(x => string.Equals(x.UnitOfMeasureDesciption.Trim(), invLine.UnitOfMeasure.Trim(), StringComparison.InvariantCultureIgnoreCase)) : null;
                }
            }
        }

        /// <summary>
        /// populates invm table attributes
        /// </summary>
        /// <param name="cancelToken"></param>
        private async Task GetTableAttributes(CancellationToken cancelToken)
        {
            // Fetches the attributes of "INVDETAIL" only when none are held, so a list given by
            // the constructor or by SetInvoiceDetailTableAttributeList is kept.
            if (_invoiceDetailAttributesList == null || (_invoiceDetailAttributesList != null && !_invoiceDetailAttributesList.Any()))
            {
                //// ReSharper disable once PossibleNullReferenceException
                _invoiceDetailAttributesList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("INVDETAIL", cancelToken);
            }
        }

        /// <summary>
        /// used when toggling attributes in parent
        /// </summary>
        /// <param name="invoiceDetailTableAttributeList"></param>
        public void SetInvoiceDetailTableAttributeList(List<TableAttribute> invoiceDetailTableAttributeList)
        {
            // Replaces the list used by tax-line generation and CheckForAuxMissing; existing lines
            // are not rechecked.
            _invoiceDetailAttributesList = invoiceDetailTableAttributeList;
        }

        /// <summary>
        /// populates currency list
        /// </summary>
        /// <param name="cancelToken"></param>
        private async Task GetCurrencyList(CancellationToken cancelToken)
        {
            // Fetched only once; each description becomes identifier plus description, for example
            // identifier "ABC" with description "Name" shows as "ABC - Name".
            if (CurrencyList is null || !CurrencyList.Any())
            {
                var lookups = new List<Lookup>();
                //// ReSharper disable once PossibleNullReferenceException
                lookups = await VMService.DataService.AccountsServiceCoreAPI
                    .GetCurrenciesForLookup(cancelToken);
                if (lookups != null)
                    CurrencyList = (from l in lookups
                                    select new Lookup
                                    {
                                        Identifier = l.Identifier,
                                        Description = l.Identifier + " - " + l.Description
                                    }).ToList();
            }
        }


        /// <summary>
        /// fetches UOM list
        /// </summary>
        /// <param name="cancelToken"></param>
        private async Task GetUnitOfMeasureListList(CancellationToken cancelToken)
        {
            //// ReSharper disable once PossibleNullReferenceException
            UnitOfMeasureList = await VMService.DataService.AccountsServiceCoreAPI.GetUnitOfMeasureList(
                cancelToken);
        }

        /// <summary>
        /// starts dirty marking on all invoice lines
        /// </summary>
        public void StartDirtyMarking()
        {
            // Starts dirty tracking on every current line; lines added later start it themselves
            // only if generated as tax lines.
            if (Items != null && Items.Any())
            {
                foreach (var line in Items)
                {
                    line.SetStartMarkDirty();
                }
            }
        }


        #endregion
        #region Overrides

        #region Properties
        private decimal _totalTaxAmount;
        private List<Lookup> _currencyList;
        private List<UnitOfMeasureMain> _unitOfMeasureList;
        private List<string> _deletedInvoiceDetailLineRowGuid;
        private decimal? _remainingBalance;
        /// <summary>
        /// Outstanding amount that CalculateRemainingAmount subtracts from the line total.
        /// </summary>
        public decimal? OutStanding;
        /// <summary>
        /// When true, every collection change and item update recomputes RemainingBalance.
        /// </summary>
        public bool IsReverse;
        /// <summary>
        /// When true, Create marks new lines' auxiliary fields read-only.
        /// </summary>
        public bool IsMasterInvoice;
        private List<TableAttribute>? _invoiceDetailAttributesList = null;
        private List<CurrencyHistoryDetail> _currencyHistoryList;
        private bool _isInEditModeNew;
        /// <summary>
        /// Set returns true only on an actual change, so UpdateTaxLine runs once per transition;
        /// RaiseCommandChanges mirrors IsInEditMode into it, so leaving inline edit regenerates tax
        /// lines.
        /// </summary>
        public bool IsInEditModeNew
        {
            get => _isInEditModeNew;
            set
            {
                if (Set(() => IsInEditModeNew, ref _isInEditModeNew, value))
                    UpdateTaxLine();
            }
        }

        public decimal TotalTaxAmount
        {
            get => _totalTaxAmount;
            set
            {
                Set(() => TotalTaxAmount, ref _totalTaxAmount, value);
            }
        }

        /// <summary>
        /// invoice currency list
        /// </summary>
        public List<Lookup> CurrencyList
        {
            get => _currencyList;
            set => Set(() => CurrencyList, ref _currencyList, value);
        }

        /// <summary>
        /// UOM list
        /// </summary>
        public List<UnitOfMeasureMain> UnitOfMeasureList
        {
            get => _unitOfMeasureList;
            set
            {
                // Setting the list also fills units on lines that have no selection yet.
                Set(() => UnitOfMeasureList, ref _unitOfMeasureList, value);
                SetSelectedUOM();
            }
        }

        /// <summary>
        /// navigation invoice date
        /// </summary>
        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// deleted line guids on removal in wizard and invoice creation
        /// </summary>
        public List<string> DeletedInvoiceDetailLineRowGuid
        {
            get => _deletedInvoiceDetailLineRowGuid;
            set => Set(() => DeletedInvoiceDetailLineRowGuid, ref _deletedInvoiceDetailLineRowGuid, value);
        }

        /// <summary>
        /// credit note reverse remaining balance property
        /// </summary>
        public decimal? RemainingBalance
        {
            get => _remainingBalance;
            set => Set(() => RemainingBalance, ref _remainingBalance, value);
        }

        /// <summary>
        /// IsMultiPart is copied onto new lines; IsMultiPartChanged becomes true once the user
        /// accepts breaking the group, and the warnings then stop.
        /// </summary>
        public bool IsMultiPart { get; set; }
        public bool IsMultiPartChanged { get; set; }

        /// <summary>
        /// check if add button should be displayed basd on invoice line edit mode
        /// </summary>
        public bool ShowAddButton => !IsInEditMode;

        /// <summary>
        /// displaying currency history in wizard
        /// </summary>
        public List<CurrencyHistoryDetail> CurrencyHistoryList
        {
            get => _currencyHistoryList;
            set => Set(() => CurrencyHistoryList, ref _currencyHistoryList, value);
        }
        #endregion

        /// <summary>
        /// on command changes
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Parent callback first, then the edit-mode sync, which may run UpdateTaxLine, and the
            // base refresh last.
            _onRaiseCommandChanges?.Invoke();
            IsInEditModeNew = IsInEditMode;
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// on new collection
        /// </summary>
        /// <param name="action"></param>
        /// <param name="items"></param>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action,
            List<InvoiceDetailTemporaryMainWrapperViewModel> items)
        {
            // Each affected line gets its account selection resolved, its SubTotal1 recalculated
            // unless Cleanup has run, and its auxiliary-missing bit refreshed.
            foreach (var detailLine in items)
            {
                detailLine.SetAccountSelectedItemBasedOnAccId();
                if (!_isCleaned)
                {
                    detailLine.CalculateSubTotal1();
                }
                CheckForAuxMissing(detailLine);
                RaisePropertyChanged(() => detailLine.IsAuxMissing);
            }
            _onCollectionModified?.Invoke();

            if (IsReverse)
            {
                CalculateRemainingAmount();
            }

            // The base handler runs before tax regeneration, unit resolution and the command
            // refresh.
            base.OnCollectionRangeChanged(action, items);
            UpdateTaxLine();
            SetSelectedUOM();
            RaiseCommandChanges();
        }

        /// <summary>
        /// on new collection
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Single-item changes follow the same order as range changes, without the per-line
            // preparation.
            _onCollectionModified?.Invoke();

            if (IsReverse)
            {
                CalculateRemainingAmount();
            }
            
            base.OnCollectionChanged(e);
            UpdateTaxLine();
            SetSelectedUOM();
            RaiseCommandChanges();
        }

        /// <summary>
        /// on changing selected item, show or hide add, edit, delete commands
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// on changing multi selected items, show or hide add, edit, delete commands
        /// </summary>
        /// <param name="items"></param>
        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// on updating item in inline edit save
        /// </summary>
        /// <param name="item"></param>
        protected override void UpdateItem(InvoiceDetailTemporaryMainWrapperViewModel item)
        {
            // Refreshes the auxiliary-missing bit and the remaining balance, then stores a clone
            // of the auxiliary lookups before the base saves the item.
            if (item is not null)
            {
                CheckForAuxMissing(item);
            }
            if (IsReverse)
            {
                CalculateRemainingAmount();
            }
            if (item.AuxiliaryLookups is not null)
            {
                item.AuxiliaryLookups.CloneAuxiliary();
            }
            base.UpdateItem(item);
        }

        /// <summary>
        /// wizard and new invoice creation, total amount of negative value of rate for credit notes
        /// </summary>
        public void CalculateRemainingAmount()
        {
            // RemainingBalance is the sum of HeaderCurrencyAmount minus OutStanding, with the sign
            // flipped; for example 100 − 150 = −50 becomes 50. A null OutStanding gives null, and
            // an empty list leaves the old value.
            int multiplier = -1;
            if (Items is not null && Items.Any())
            {
                RemainingBalance = Items.Select(x => x.HeaderCurrencyAmount).Sum() -
                    OutStanding;
                if (RemainingBalance != decimal.Zero)
                {
                    RemainingBalance = RemainingBalance * multiplier;
                }
            }
        }

        /// <summary>
        /// maintain aux missing attribute based on aux values not filled in for aux bearing columns
        /// <param name="item"></param>
        /// </summary>
        public void CheckForAuxMissing(InvoiceDetailTemporaryMainWrapperViewModel item)
        {
            // Does nothing until the attribute list is loaded. Otherwise it sets or clears the
            // IsAuxMissing bit and the line's flag together, then writes the new attribute value
            // back.
            if (item is not null && _invoiceDetailAttributesList is not null && _invoiceDetailAttributesList.Any())
            {
                AttributeManager<TemporaryInvoiceDetailAttribute> attManager = new AttributeManager<TemporaryInvoiceDetailAttribute>(_invoiceDetailAttributesList, item.Attribute);
                if (item.CheckIsAuxMissing())
                {
                    attManager.AddAttribute(TemporaryInvoiceDetailAttribute.IsAuxMissing);
                    item.SetAuxMissingAttributeValue(true);
                }
                else
                {
                    attManager.RemoveAttribute(TemporaryInvoiceDetailAttribute.IsAuxMissing);
                    item.SetAuxMissingAttributeValue(false);
                }
                item.Attribute = (int)attManager.CurrentAttributeValue;
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// validates the item on inline edit save
        /// </summary>
        /// <param name="item"></param>
        /// <param name="oldValues"></param>
        /// <returns></returns>
        protected override bool ValidateItem(InvoiceDetailTemporaryMainWrapperViewModel? item,
            IDictionary<string, object?>? oldValues)
        {
            // The parent is notified even when validation fails; a null item is invalid.
            _onCollectionModified?.Invoke();
            return item != null && item.Validate();
        }

        /// <summary>
        /// inline cancel event handling
        /// </summary>
        /// <param name="item"></param>
        /// <param name="oldValues"></param>
        protected override void Cancel(InvoiceDetailTemporaryMainWrapperViewModel item,
            IDictionary<string, object?>? oldValues)
        {
            // Reverts auxiliary values changed during the cancelled inline edit before the base
            // restores the old values.
            if (item is not null)
            {
                item.RestoreAuxiliary();
            }
            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// event notifiers removal
        /// </summary>
        public override void Cleanup()
        {
            // The flag is set first so range changes during teardown skip subtotal recalculation;
            // lists are cleared before being released, and callbacks are nulled so later ?.Invoke
            // calls do nothing.
            _isCleaned = true;
            if (CurrencyHistoryList != null)
            {
                CurrencyHistoryList.Clear();
                CurrencyHistoryList = null;
            }

            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }
            
            if (_unitOfMeasureList != null)
            {
                _unitOfMeasureList.Clear();
                _unitOfMeasureList = null;
            }

            if (_deletedInvoiceDetailLineRowGuid != null)
            {
                _deletedInvoiceDetailLineRowGuid.Clear();
                _deletedInvoiceDetailLineRowGuid = null;
            }

            if (_invoiceDetailAttributesList != null)
            {
                _invoiceDetailAttributesList.Clear();
                _invoiceDetailAttributesList = null;
            }

            if (_headerTaxCode is not null)
            {
                _headerTaxCode = null;
            }
            if (_deferredIncomeAccount is not null)
            {
                _deferredIncomeAccount.Clear();
                _deferredIncomeAccount = null;
            }
            if (_showServiceDateMandatoryRequired is not null)
            {
                _showServiceDateMandatoryRequired = null;
            }

            _onRaiseCommandChanges = null;
            _onLineTotalAmountChange = null;
            _onCollectionModified = null;
            _setSelectedTaxCode = null;

            // Base cleanup runs last, after all local state is released.
            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
