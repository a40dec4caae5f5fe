/*
 * Wraps a consolidated vessel sales invoice header for the invoice screen. It holds the customer
 * lookup, the tax-regime country, the supplier bank, the approval routing and the collection of
 * invoice lines. The constructor copies the screen's settings into the entity, builds the customer
 * lookup, the company callout and the lines collection, registers for line lists sent on this
 * screen's messenger channel, and adds validation rules. It then loads the lines and, when a
 * customer is already stored, resolves it back into the lookup without waiting. GetAllServiceData
 * later loads routing, attribute definitions and supplier banks; the attribute manager it builds
 * must exist before ValidateHeader runs, and changes to currency, date or country are pushed down
 * into the lines collection.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated;

namespace EvraTo.Framework.SalesInvoicing.ViewModel
{
    public class VesselSalesInvoiceHeaderConsolidatedWrapperViewModel : ConsolidatedVessInvoiceHeaderResponseViewModel
    {
        #region Public Properties

        /// <summary>
        /// Invoked by OnRaiseCommandChange, which the lines collection receives as its
        /// RaiseCommandChanges callback, and by RaiseValueChanged after an attribute change;
        /// Cleanup sets it to null so no further notifications reach the owner.
        /// </summary>
        public Action OnValueChanges;

        public Action<string> SetHeaderCurrency;

        /// <summary>
        /// Replaced by a new empty list in both constructors, so callers can add ids without a null
        /// check.
        /// </summary>
        public List<string> DeletedIndIds
        {
            get
            {
                return _deletedIndIds;
            }
            set
            {
                Set(() => DeletedIndIds, ref _deletedIndIds, value);
            }
        }

        public bool IsCreditNote
        {
            get
            {
                return _isCreditNote;
            }
            set
            {
                Set(() => IsCreditNote, ref _isCreditNote, value);
            }
        }

        public string ChartHeaderId
        {
            get { return _chartHeaderId; }
            set { Set(() => ChartHeaderId, ref _chartHeaderId, value); }
        }

        public string SupplierCompanyName
        {
            get { return _supplierCompanyName; }
            set { Set(() => SupplierCompanyName, ref _supplierCompanyName, value); }
        }

        public List<AccountingCompanyBankDetail> BankList
        {
            get { return _bankList; }
            set { Set(() => BankList, ref _bankList, value); }
        }

        /// <summary>
        /// Computed from currency, customer and country, and false while editing a reversal; it has
        /// no backing field, so OnSelectedCountryChanged, CustomerLookup_SelectedItemChanged and
        /// BindBankList (only when banks exist) raise its change notification by hand.
        /// </summary>
        public bool CanUserAddNewRows
        {
            get
            {
                return CurrencyId != null
                    && !string.IsNullOrEmpty(DestinationCompanyId)
                    && !string.IsNullOrEmpty(CountryId) && !IsReversedEdit;
            }
        }

        /// <summary>
        /// Set by BindBankList to the opposite of IsReversedEdit each time banks are bound.
        /// </summary>
        public bool IsbankEnabled
        {
            get { return _isbankEnabled; }
            set { Set(() => IsbankEnabled, ref _isbankEnabled, value); }
        }

        public bool IsAttributeVisible
        {
            get { return _isAttributeVisible; }
            set { Set(() => IsAttributeVisible, ref _isAttributeVisible, value); }
        }

        /// <summary>
        /// Looks up the bank name for BankDetailId in BankList and returns an empty string when the
        /// list is null, empty or has no matching BankId.
        /// </summary>
        public string SelectedBank
        {
            get
            {
                if (BankList != null && BankList.Any())
                {
                    var selectedBank = BankList.Where(x => x.BankId == this.BankDetailId).FirstOrDefault();
                    if (selectedBank != null)
                    {
                        return selectedBank.BankName;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the description of the routing lookup whose Identifier equals DepartmentId, or
        /// an empty string when routing is not loaded, no department is set or none matches.
        /// </summary>
        public string SelectedInvoiceRouting
        {
            get
            {
                if (InvoiceRouting != null && InvoiceRouting.Any() && !string.IsNullOrEmpty(this.DepartmentId))
                {
                    var selectedRouting = InvoiceRouting.Where(x => x.Identifier == this.DepartmentId).FirstOrDefault();
                    if (selectedRouting != null)
                    {
                        return selectedRouting.Description;
                    }
                }
                return string.Empty;
            }
        }

        public List<Lookup> InvoiceRouting
        {
            get
            {
                return _invoiceRouting;
            }
            set
            {
                Set(() => InvoiceRouting, ref _invoiceRouting, value);
            }
        }

        /// <summary>
        /// Created in the constructor to fetch company entity details by company id through
        /// ShipsureMaintainerService; Cleanup disposes of it and sets it to null.
        /// </summary>
        public CalloutViewModel<string, CompanyEntityDetails> InvoicingCompanyDetail
        {
            get;
            private set;
        }

        /// <summary>
        /// Cleanup sets the backing field to null, which is why most methods below test it for null
        /// before use.
        /// </summary>
        public VesselInvoiceLinesConsolidatedCollectionViewModel SalesInvoiceDetail
        {
            get
            {
                return _salesInvoiceDetail;
            }
            set
            {
                Set(() => SalesInvoiceDetail, ref _salesInvoiceDetail, value);
            }
        }

        public CompanyLookupControlViewModel CustomerLookup
        {
            get
            {
                return _customerLookup;
            }
            set
            {
                Set(() => CustomerLookup, ref _customerLookup, value);
            }
        }

        /// <summary>
        /// The setter calls OnSelectedCountryChanged even when the value is unchanged, and does not
        /// await it, so tax codes are rebound after the setter returns and any exception stays in
        /// the discarded Task.
        /// </summary>
        public CountryDetails SelectedCountry
        {
            get
            {
                return _selectedCountry;
            }
            set
            {
                Set(() => SelectedCountry, ref _selectedCountry, value);
                OnSelectedCountryChanged();
            }
        }

        /// <summary>
        /// Filled by GetCompanyAddress as newline-separated address parts and read by the customer
        /// selection handler as the invoice address preamble.
        /// </summary>
        public string CustAddress
        {
            get
            {
                return _custAddress;
            }
            set
            {
                Set(() => CustAddress, ref _custAddress, value);
            }
        }

        /// <summary>
        /// Set to true by SetReverseCreditNoteProperties.
        /// </summary>
        public bool IsPartialCreditInvoice
        {
            get
            {
                return _isPartialCreditInvoice;
            }
            set
            {
                Set(() => IsPartialCreditInvoice, ref _isPartialCreditInvoice, value);
            }
        }

        /// <summary>
        /// While true, CanUserAddNewRows is false and BindBankList disables the bank selection.
        /// </summary>
        public bool IsReversedEdit
        {
            get
            {
                return _isReversedEdit;
            }
            set
            {
                Set(() => IsReversedEdit, ref _isReversedEdit, value);
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselSalesInvoiceHeaderConsolidatedWrapperViewModel"/> class.
        /// </summary>
        public VesselSalesInvoiceHeaderConsolidatedWrapperViewModel() : base(NavigationContext.DesignContext())
        {
            // The design-time constructor has no entity settings to copy and only guarantees a
            // non-null DeletedIndIds.
            if (DeletedIndIds == null)
            {
                DeletedIndIds = new List<string>();
            }
        }

        /// <summary>
        /// Wraps a consolidated vessel sales invoice header with the settings the invoice screen
        /// opens it with. The lines are wrapped and loaded at once; OnRefreshComplete, when given,
        /// runs after they have loaded.
        /// </summary>
        public VesselSalesInvoiceHeaderConsolidatedWrapperViewModel(VesselSalesInvoiceHeaderConsolidatedWrapperParameters parameters)
            : base(parameters.Entity, parameters.Context, parameters.MarkIsDirty)
        {
            OnValueChanges = parameters.OnValueChanges;
            _baseCurrency = parameters.BaseCurrency;
            _localCurrency = parameters.LocalCurrency;
            // These mode flags are read later by PrepareAttributeManager,
            // CustomerLookup_SelectedItemChanged and GetSelectedItem, not here.
            _isInEditMode = parameters.IsInEditMode;
            _isInCopyMode = parameters.IsCopyMode;
            _isReverseInvoice = parameters.IsReverseInvoice;
            IsCreditNote = parameters.IsCreditNote;
            IsReversedEdit = parameters.IsReversedEdit;
            ChartHeaderId = parameters.ChartHeaderId;
            SupplierCompanyName = parameters.SupplierCompanyName;
            // Source ids and currency are filled only when the entity lacks them, so an invoice
            // opened for edit, copy or reversal keeps its own stored values.
            if (string.IsNullOrWhiteSpace(Entity.SourceCompanyId))
            {
                Entity.SourceCompanyId = parameters.SourceCompanyId;
            }
            if (string.IsNullOrWhiteSpace(Entity.SourceCoyId))
            {
                Entity.SourceCoyId = parameters.SupplierCoyId;
            }
            // A blank currency in the parameters never overwrites a blank entity currency, so the
            // CurrencyId validation rule can still report it missing.
            if (string.IsNullOrWhiteSpace(Entity.CurrencyId) && !string.IsNullOrWhiteSpace(parameters.CurrencyId))
            {
                Entity.CurrencyId = parameters.CurrencyId;
            }
            DeletedIndIds = new List<string>();

            // The lookup offers only the four company types below; GetSelectedItem searches with
            // the same four, so a stored customer is resolved from the same set the user could
            // pick from.
            CustomerLookup = new CompanyLookupControlViewModel(NavigationContext,
                new CompanyLookupParameters
                {
                    CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.AccountingOnly, CompanyTypeEnum.CargoCustomer, CompanyTypeEnum.FinanceCreditors, CompanyTypeEnum.VesselCustomer },
                    FetchAPValid = true,
                    FetchOnlyActivatedAccountingCompanies = true
                },
                CustomerLookup_SelectedItemChanged);
            InvoicingCompanyDetail = new CalloutViewModel<string, CompanyEntityDetails>(NavigationContext, (companyId, token) => VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token));
            // The lines collection gets the invoice date as it is now; later date changes reach it
            // through AfterInvoiceDateChanged, and line edits flow back through
            // OnRaiseCommandChange to OnValueChanges.
            SalesInvoiceDetail = new VesselInvoiceLinesConsolidatedCollectionViewModel(new VesselInvoiceLinesConsolidatedCollectionParameters
            {
                Context = NavigationContext,
                VessInvoiceDetailList = Entity.ConsolidatedVessInvoiceDetailTemporaries,
                ChartHeaderId = parameters.ChartHeaderId,
                BaseCurrency = parameters.BaseCurrency,
                CoyId = parameters.SupplierCoyId,
                InvoiceDate = InvoiceDate,
                RaiseCommandChanges = OnRaiseCommandChange,
                LocalCurrency = parameters.LocalCurrency,
                IsReverseInvoice = parameters.IsReverseInvoice,
                OnRefreshAction = parameters.OnRefreshComplete,
                ParentCoyItem = parameters.ParentCoyItem
            });
            // Kept in step afterwards by AfterCurrencyIdChanged.
            SalesInvoiceDetail.HeaderCurrencyId = CurrencyId;

            // Registering with the navigation context id as token limits AddBasicLineItem to line
            // lists sent on this screen's channel; Cleanup unregisters with the same token and
            // handler.
            Messenger.Default.Register<List<VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel>>(this, NavigationContext.ID, AddBasicLineItem);
            AddValidationRules();

            // Loads the wrapped lines; the collection runs the OnRefreshComplete callback from the
            // parameters after they have loaded.
            SalesInvoiceDetail.Refresh();
            if (!string.IsNullOrWhiteSpace(DestinationCompanyId))
            {
                // The Task is discarded, so the constructor returns before the customer lookup is
                // filled and any failure stays in that Task.
                _ = GetSelectedItem(DestinationCompanyId);
            }
        }

        #endregion Ctor

        #region Private Method

        /// <summary>
        /// Prepares lines received over the messenger and appends them. Each line takes the header
        /// currency, base and local currency, invoice date and attribute list. Its unit of measure
        /// is kept only when its description appears in the collection's list, otherwise cleared.
        /// Lines are then numbered on from the highest existing Invline and get UpdateTaxLine as
        /// their tax action. A null list is ignored.
        /// </summary>
        private void AddBasicLineItem(List<VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel> basicLineItems)
        {
            if (basicLineItems != null)
            {
                int n = 0;
                foreach (VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel invoiceLine in basicLineItems)
                {
                    invoiceLine.HeaderCurrency = CurrencyId;
                    invoiceLine.BaseCurrency = _baseCurrency;
                    invoiceLine.LineItemDate = InvoiceDate;
                    invoiceLine.InvoiceDetailAttributesList = SalesInvoiceDetail.InvoiceDetailAttributesList;
                    invoiceLine.LocalCurrency = _localCurrency;
                    // Units are matched by description text; when the collection has no unit list,
                    // the line's unit is left as received.
                    if (SalesInvoiceDetail != null && SalesInvoiceDetail.UnitOfMeasureList != null && SalesInvoiceDetail.UnitOfMeasureList.Any())
                    {
                        if (!SalesInvoiceDetail.UnitOfMeasureList.Select(x => x.UnitOfMeasureDesciption).Contains(invoiceLine.LineItemUom))
                        {
                            invoiceLine.LineItemUom = null;
                        }
                        else
                        {
                            invoiceLine.SelectedUnitOfMeasure = SalesInvoiceDetail.UnitOfMeasureList.Where(z => z.UnitOfMeasureDesciption.Equals(invoiceLine.LineItemUom)).Select(x => x).FirstOrDefault();
                        }
                    }

                    if (n == 0 && SalesInvoiceDetail != null && SalesInvoiceDetail.Any())
                    {
                        n = SalesInvoiceDetail.Max(x => x.Invline);
                    }
                    n++;
                    invoiceLine.Invline = n;
                    invoiceLine.BindLookControls();
                    invoiceLine.AddTaxAction(new Action(SalesInvoiceDetail.UpdateTaxLine));
                }
                // Lines are added only after the loop, so Max above sees only the lines already in
                // the collection.
                SalesInvoiceDetail.AddRange(basicLineItems);
            }
        }

        /// <summary>
        /// Moves CountryId to the chosen tax regime and rebinds tax codes. When the country is
        /// cleared, Validate (this class's override, running header and detail checks) runs before
        /// CountryId is emptied.
        /// </summary>
        public async Task OnSelectedCountryChanged()
        {
            if (SelectedCountry == null)
            {
                Validate();
                CountryId = string.Empty;
            }
            else
            {
                CountryId = SelectedCountry.CntId;
            }

            if (SalesInvoiceDetail != null)
            {
                // Tax codes are cleared in every case, so lines never keep codes from the previous
                // regime; new codes are bound and applied to existing lines only when a country is
                // set.
                SalesInvoiceDetail.ClearTaxCodeList();

                if (!string.IsNullOrWhiteSpace(CountryId))
                {
                    await SalesInvoiceDetail.BindTaxCode(CountryId);
                    if (SalesInvoiceDetail.Any())
                        SalesInvoiceDetail.SetTaxCodeForDetailLines();
                }
            }

            RaisePropertyChanged(() => CanUserAddNewRows);
        }

        /// <summary>
        /// Restores the customer lookup from stored ids. With an accounting company id it runs a
        /// paged company search using that id as the name filter and keeps the result whose
        /// CompanyId equals destinationCompanyId. Without one, it fetches company details by
        /// company id and builds a minimal search item from them. Cancellation leaves the data null
        /// and the lookup unchanged.
        /// </summary>
        private async Task GetSelectedItem(string destinationCompanyId)
        {
            if (!string.IsNullOrWhiteSpace(DestinationCoyId))
            {
                CompanySearchRequest searchRequest = new CompanySearchRequest();
                searchRequest.CompanyName = DestinationCoyId;
                searchRequest.FetchAPValid = true;
                searchRequest.FetchDefaultCredit = true;
                searchRequest.CompanyTypeIds = new List<string> {
                    EnumsHelper.GetKeyValue(CompanyTypeEnum.AccountingOnly),
                    EnumsHelper.GetKeyValue(CompanyTypeEnum.CargoCustomer),
                    EnumsHelper.GetKeyValue(CompanyTypeEnum.FinanceCreditors),
                    EnumsHelper.GetKeyValue(CompanyTypeEnum.VesselCustomer)
                };

                EvraTo.DataServices.Shared.PagedResponse<List<CompanySearchResponse>> data = null;
                try
                {
                    var token = GetCurrentCancellationToken();
                    // AddIsBusy inside try and RemoveIsBusy in finally keep the busy count paired
                    // whether the call completes or is cancelled.
                    AddIsBusy();
                    data = await VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged(new EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request.SearchCompaniesPagedRequest()
                    {
                        SearchRequest = searchRequest,
                        PageRequest = new PagedRequest()
                    }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (data != null && data.Result != null && data.Result.Any())
                {
                    var item = data.Result.Where(x => x.CompanyId == destinationCompanyId).FirstOrDefault();
                    // For a reverse invoice, the item's credit days are overwritten with the
                    // invoice's current PaymentTerm, so the restored customer carries the term
                    // already on the invoice rather than the customer's default.
                    if (this._isReverseInvoice)
                    {
                        item.CreditDays = PaymentTerm;
                    }
                    CustomerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(item, NavigationContext);
                }
            }
            else if (!string.IsNullOrWhiteSpace(destinationCompanyId))
            {
                CompanyRequestDetails data = null;
                try
                {
                    var token = GetCurrentCancellationToken();
                    AddIsBusy();
                    data = await VMService.DataService.ShipsureMaintainerService.CompanyDetailsByCmpId(destinationCompanyId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (data != null)
                {
                    CustomerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
                    {
                        CompanyName = data.CompanyName,
                        CompanyId = data.CompanyId,
                        AccountingCompanyId = DestinationCoyId
                    }, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Passed to the lines collection as RaiseCommandChanges so that changes in the lines reach
        /// the owner through OnValueChanges.
        /// </summary>
        private void OnRaiseCommandChange()
        {
            if (OnValueChanges != null)
            {
                OnValueChanges();
            }
        }

        /// <summary>
        /// Handles a customer pick or clear from the lookup. It copies the customer's ids to the
        /// header and the lines and awaits the address fetch before reading CustAddress. Outside
        /// edit mode it also sets the payment term and the address preamble, and rejects a customer
        /// equal to the supplier. Being async void, any exception after the first await is not
        /// returned to the lookup.
        /// </summary>
        private async void CustomerLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                string addressPreamble = null;
                // A blank accounting company id is stored as null, not as an empty string.
                DestinationCoyId = string.IsNullOrWhiteSpace(selectedItem.Entity.AccountingCompanyId) ? null : selectedItem.Entity.AccountingCompanyId;
                DestinationCompanyId = selectedItem.Entity.CompanyId;
                await GetCompanyAddress(DestinationCompanyId);
                addressPreamble = CustAddress;
                if (SalesInvoiceDetail != null)
                {
                    SalesInvoiceDetail.CustomerCoyId = selectedItem.Entity.AccountingCompanyId;
                    SalesInvoiceDetail.CustomerCompanyId = selectedItem.Entity.CompanyId;
                }
                RaisePropertyChanged(() => CanUserAddNewRows);

                // In edit mode, the stored payment term and preamble are left as they were.
                if (!_isInEditMode)
                {
                    // Negative credit days become 0; for example -5 gives 0 and 30 gives 30, and a
                    // missing value converts to 0.
                    PaymentTerm = Convert.ToInt32(selectedItem.Entity.CreditDays) >= 0 ? Convert.ToInt32(selectedItem.Entity.CreditDays) : 0;
                    // DestinationCompanyId has already been set above before this check; the
                    // lookup is cleared after the alert.
                    if (selectedItem.Entity.CompanyId == SourceCompanyId)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Customer and supplier cannot be same.");
                        CustomerLookup.Clear();
                    }
                    else
                    {
                        // Preambles up to 192 characters are kept whole; longer ones are cut to
                        // their first 191 characters, so a 250-character address gives 191.
                        Entity.InvoiceAddressPreamble = (string.IsNullOrWhiteSpace(addressPreamble) || addressPreamble.Length <= 192) ? addressPreamble : addressPreamble.Substring(0, 191);
                        RaisePropertyChanged(() => InvoiceAddressPreamble);
                    }
                }
            }
            else
            {
                // A cleared selection also clears the customer ids held by the lines collection.
                DestinationCompanyId = null;
                DestinationCoyId = null;
                if (SalesInvoiceDetail != null)
                {
                    SalesInvoiceDetail.CustomerCoyId = null;
                    SalesInvoiceDetail.CustomerCompanyId = null;
                }
            }
            // Runs on both branches, so commands are re-evaluated after a selection as well as
            // after a clear.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds CustAddress from the company's street, town, state and post code, each followed
        /// by a newline, and ends with the country description without a trailing newline. Parts
        /// that are blank are skipped, so a company with only street and country gives
        /// "street\ncountry".
        /// </summary>
        private async Task GetCompanyAddress(string destinationCompanyId)
        {
            CompanyEntityDetails company = null;
            var token = CreateCurrentCancelationToken();
            // Emptied before the fetch, so a cancelled or empty result leaves an empty address
            // rather than the previous customer's.
            CustAddress = string.Empty;
            try
            {
                company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(destinationCompanyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            if (company != null)
            {
                if (!string.IsNullOrWhiteSpace(company.CmpAddr))
                {
                    CustAddress = CustAddress + company.CmpAddr + "\n";
                }
                if (!string.IsNullOrWhiteSpace(company.CmpTown))
                {
                    CustAddress = CustAddress + company.CmpTown + "\n";
                }
                if (!string.IsNullOrWhiteSpace(company.CmpState))
                {
                    CustAddress = CustAddress + company.CmpState + "\n";
                }
                if (!string.IsNullOrWhiteSpace(company.CmpPostCode))
                {
                    CustAddress = CustAddress + company.CmpPostCode + "\n";
                }
                if (company.Country != null && !string.IsNullOrWhiteSpace(company.Country.CntDesc))
                {
                    CustAddress += company.Country.CntDesc;
                }
            }
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Runs the routing, attribute and bank loads concurrently under one busy marker and
        /// swallows cancellation. It must complete before ValidateHeader, which reads the attribute
        /// manager built here.
        /// </summary>
        public async Task GetAllServiceData()
        {
            try
            {
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                await Task.WhenAll(GetInvoiceRoutingList(token), PrepareAttributeManager(token), GetSupplierBanks(token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches only while the list is null or empty, so repeated calls do not refetch a loaded
        /// list. A null result becomes an empty list, which the next call will try to fill again; a
        /// loaded list is sorted by description.
        /// </summary>
        private async Task GetInvoiceRoutingList(CancellationToken token)
        {
            if (InvoiceRouting == null || (InvoiceRouting != null && !InvoiceRouting.Any()))
            {
                try
                {
                    InvoiceRouting = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter { IsValidAPInvoice = true } , false, token);
                }
                catch (OperationCanceledException) { }
                if (InvoiceRouting != null)
                {
                    InvoiceRouting = InvoiceRouting.OrderBy(x => x.Description).ToList();
                }
                else
                {
                    InvoiceRouting = new List<Lookup>();
                }
            }
        }

        /// <summary>
        /// Adds or removes one attribute flag and writes the combined value back to Attribute; it
        /// does nothing until the attribute manager exists.
        /// </summary>
        private void ChangeAttributeValue(bool attributeAdded, TemporaryInvoiceHeaderAttribute attribute)
        {
            if (_attributeManager != null)
            {
                if (attributeAdded)
                {
                    _attributeManager.AddAttribute(attribute);
                }
                else
                {
                    _attributeManager.RemoveAttribute(attribute);
                }
                Attribute = (int)_attributeManager.CurrentAttributeValue;
            }
        }

        /// <summary>
        /// Builds the attribute manager once, from the header attribute definitions and the current
        /// Attribute value. Draft is always added and written straight to the entity. In copy mode,
        /// approval, issue and reversal flags are then stripped. In reverse mode, the value is
        /// saved as ReversedInvoiceAttribute, Issued and ReversedByRefund are removed, and the
        /// credit-note flags are flipped. New invoices get CreditNote only when requested. If the
        /// fetch is cancelled, no manager is built and a later call retries.
        /// </summary>
        private async Task PrepareAttributeManager(CancellationToken token)
        {
            if (_attributeManager == null)
            {
                try
                {
                    _attributeDefinitionsForInvoiceHeader = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(vesInvHeader, token);
                }
                catch (OperationCanceledException) { }
                if (_attributeDefinitionsForInvoiceHeader != null)
                {
                    _attributeManager = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeDefinitionsForInvoiceHeader, Attribute);
                    _attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.Draft);
                    this.Entity.Attribute = (int)_attributeManager.CurrentAttributeValue;
                    // The flags are read after Draft is added and before any of the changes below,
                    // so each removal acts on the attribute as stored.
                    bool _awaitingApproval = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.AwaitingApproval);
                    bool _approved = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Approved);
                    bool _issued = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Issued);
                    bool _disapproved = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Disapproved);
                    bool _partiallyReversedByCreditNote = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.PartiallyReversedByCreditNote);
                    bool _reversedByCreditNote = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.ReversedByCreditNote);

                    if (_isInEditMode || _isInCopyMode || _isReverseInvoice)
                    {
                        // For existing invoices, the credit-note state comes from the stored flags
                        // and overrides the value passed in by the screen.
                        IsCreditNote = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditNote);
                        if (_isInCopyMode)
                        {
                            if (_awaitingApproval)
                            {
                                ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.AwaitingApproval);
                            }

                            if (_approved)
                            {
                                ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.Approved);
                            }

                            if (_issued)
                            {
                                ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.Issued);
                            }

                            if (_disapproved)
                            {
                                ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.Disapproved);
                            }
                            if (_partiallyReversedByCreditNote)
                            {
                                ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.PartiallyReversedByCreditNote);
                            }
                            if (_reversedByCreditNote)
                            {
                                ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.ReversedByCreditNote);
                            }
                        }
                        else if (_isReverseInvoice)
                        {
                            // The value is saved before the changes below, so
                            // UpdateParentInvoiceAttributeInReverse starts from the original
                            // invoice's flags.
                            this.ReversedInvoiceAttribute = (int)_attributeManager.CurrentAttributeValue;
                            ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.Issued);
                            ChangeAttributeValue(false, TemporaryInvoiceHeaderAttribute.ReversedByRefund);
                            // Reversing an invoice adds CreditNote and ReversedByCreditNote;
                            // reversing a credit note removes both. IsCreditNote is then re-read
                            // so it matches the new flags.
                            ChangeAttributeValue(!IsCreditNote, TemporaryInvoiceHeaderAttribute.CreditNote);
                            ChangeAttributeValue(!IsCreditNote, TemporaryInvoiceHeaderAttribute.ReversedByCreditNote);
                            IsCreditNote = _attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditNote);
                        }
                    }
                    else
                    {
                        if (_isCreditNote)
                        {
                            ChangeAttributeValue(true, TemporaryInvoiceHeaderAttribute.CreditNote);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads unmasked bank details for the source (supplier) company and binds them for the
        /// current currency. It does nothing when there is no entity or source company id, and
        /// holds its own busy count inside the one taken by GetAllServiceData.
        /// </summary>
        public async Task GetSupplierBanks(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (this.Entity != null && !string.IsNullOrEmpty(this.Entity.SourceCompanyId))
                {
                    var req = new GetCompanyBankDetailsRequest();
                    req.CompanyId = this.Entity.SourceCompanyId;
                    req.IsMaskDetails = false;

                    BankList = await VMService.DataService.AccountsServiceCoreAPI.GetCompanyBankDetails(req, token);
                    BindBankList(CurrencyId);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Auto-selects a bank only when none is chosen and exactly one bank matches the currency.
        /// For example, one USD bank is picked for USD, while two USD banks leave the choice empty.
        /// An existing selection is never replaced.
        /// </summary>
        private void BindBankList(string currency)
        {
            IsbankEnabled = !IsReversedEdit;

            if (this.BankList != null && this.BankList.Any())
            {
                if (string.IsNullOrWhiteSpace(this.BankDetailId))
                {
                    if (this.BankList.Count(x => x.CurrencyId == currency) == 1)
                    {
                        this.BankDetailId = this.BankList.FirstOrDefault(x => x.CurrencyId == currency).BankId;
                    }
                }
                RaisePropertyChanged(() => CanUserAddNewRows);
            }
        }

        /// <summary>
        /// Each rule returns an error message when its property is blank or missing, and null when
        /// it is valid.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => CurrencyId, () =>
            {
                if (string.IsNullOrWhiteSpace(CurrencyId))
                {
                    return "Currency is Missing.";
                }

                return null;
            });

            AddPropertyValidation(() => InvoiceDate, () =>
            {
                if (!InvoiceDate.HasValue)
                {
                    return "Date is missing.";
                }

                return null;
            });

            AddPropertyValidation(() => BankDetailId, () =>
            {
                if (string.IsNullOrWhiteSpace(BankDetailId))
                {
                    return "Bank is missing.";
                }

                return null;
            });

            AddPropertyValidation(() => DestinationCompanyId, () =>
            {
                if (string.IsNullOrWhiteSpace(DestinationCompanyId))
                {
                    return "Customer is missing.";
                }

                return null;
            });

            AddPropertyValidation(() => NoteDescription, () =>
            {
                if (string.IsNullOrWhiteSpace(NoteDescription))
                {
                    return "Description is missing.";
                }

                return null;
            });

            AddPropertyValidation(() => DepartmentId, () =>
            {
                if (string.IsNullOrWhiteSpace(DepartmentId))
                {
                    return "Approval Routing is missing.";
                }

                return null;
            });

            AddPropertyValidation(() => SelectedCountry, () =>
            {
                if (SelectedCountry == null)
                {
                    return "Tax Regime is missing.";
                }

                return null;
            });
        }

        /// <summary>
        /// Enforces the sign of the total: a credit note must not be positive, a sales invoice must
        /// not be negative, and zero always fails. For example, -100 passes for a credit note and
        /// 50 fails with an alert. Property rules run only when the amount checks pass, because
        /// &amp;&amp; short-circuits. For a non-zero total, the attribute manager must already be
        /// built.
        /// </summary>
        public bool ValidateHeader()
        {
            bool validHeader = true;
            if (SalesInvoiceDetail.TotalHeaderAmount != 0)
            {
                if (_attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditNote) && SalesInvoiceDetail.TotalHeaderAmount > 0)
                {
                    validHeader = false;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Total invoice amount cannot be positive for Credit Note.");
                }
                else if (!_attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditNote) && SalesInvoiceDetail.TotalHeaderAmount < 0)
                {
                    validHeader = false;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Total invoice amount cannot be negative for Sales Invoice.");
                }
            }
            else
            {
                validHeader = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Total invoice amount cannot be zero.");
            }
            return validHeader && base.Validate();
        }

        public bool ValidateDetails()
        {
            // Requires at least one line. All stops at the first line that fails Validate, so
            // later lines are not validated, and only one alert is shown.
            bool isDetailsValid = SalesInvoiceDetail != null && SalesInvoiceDetail.Any() && SalesInvoiceDetail.All(x => x.Validate());
            if (!isDetailsValid)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Mandatory details are missing.");
            }
            return isDetailsValid;
        }

        /// <summary>
        /// Invoked by AfterAttributeChanged to forward attribute changes to the owner.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (OnValueChanges != null)
            {
                OnValueChanges();
            }
        }

        /// <summary>
        /// Turns this header into a partial credit note against the invoice it currently holds. The
        /// description is prefixed with a reversal heading and separator, then cut to 2000
        /// characters. The preamble is cut to 96 characters. Voucher, issue date, invoice number
        /// and customer reference are blanked, and the reason is recorded.
        /// </summary>
        public void SetReverseCreditNoteProperties(string reverseReason, string reasonId)
        {
            IsPartialCreditInvoice = true;
            IsCreditNote = true;

            var noteDescription = $"PARTIAL CREDIT NOTE REVERSING INVOICE {InvoiceNumber ?? string.Empty}\n --------------------------- \n{NoteDescription ?? string.Empty}";
            if (noteDescription != null)
            {
                NoteDescription = noteDescription.Length > 2000 ? noteDescription.Substring(0, 2000) : noteDescription;
            }

            if (InvoiceAddressPreamble != null)
            {
                InvoiceAddressPreamble = InvoiceAddressPreamble.Length > 96 ? InvoiceAddressPreamble.Substring(0, 96) : InvoiceAddressPreamble;
            }

            Voucher = string.Empty;
            IssueDate = null;
            // The current InvId must be captured as ReversedInvoiceId before InvId is cleared on
            // the next line.
            ReversedInvoiceId = InvId;
            InvId = string.Empty;
            InvoiceNumber = string.Empty;
            InvoiceCreditNoteReason = reverseReason;
            InvoiceCreditNoteReasonCategoryId = reasonId;
            InvoiceCustomerRefNumber = string.Empty;
        }

        /// <summary>
        /// Computes the reversed invoice's new flags from the saved ReversedInvoiceAttribute, or 0
        /// when none was saved. When the negated credit-note total minus OutStandingAmount is zero,
        /// the flag becomes ReversedByCreditNote; otherwise PartiallyReversedByCreditNote. For
        /// example, a -400 total with 400 outstanding gives 0 and full reversal, while 1000
        /// outstanding gives 600 and partial. Nothing happens until the attribute definitions are
        /// loaded.
        /// </summary>
        public void UpdateParentInvoiceAttributeInReverse()
        {
            if (_attributeDefinitionsForInvoiceHeader != null)
            {
                var attributeManager = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeDefinitionsForInvoiceHeader, ReversedInvoiceAttribute.HasValue ? ReversedInvoiceAttribute.Value : 0);
                attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.PartiallyReversedByCreditNote);

                decimal? balanceAmount = (-SalesInvoiceDetail.TotalHeaderAmount) - SalesInvoiceDetail.OutStandingAmount;
                if (balanceAmount == 0)
                {
                    attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.PartiallyReversedByCreditNote);
                    attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.ReversedByCreditNote);
                }

                ReversedInvoiceAttribute = (int)attributeManager.CurrentAttributeValue;
            }
        }

        /// <summary>
        /// Public entry point that reruns the invoice-date handling on demand.
        /// </summary>
        public void AfterInvoiceDateIsSet()
        {
            AfterInvoiceDateChanged();
        }
        #endregion Public Methods

        #region Public Overriden Methods

        /// <summary>
        /// Detail checks, and their alert, run only when the header passes, because &amp;&amp;
        /// short-circuits.
        /// </summary>
        public override bool Validate()
        {
            var validItem = ValidateHeader() && ValidateDetails();
            return validItem;
        }

        public override void AfterAttributeChanged()
        {
            RaiseValueChanged();
        }

        /// <summary>
        /// Async void: the new currency is applied to the lines and awaited before the bank list is
        /// rebound for it. Any exception after the await does not reach the caller.
        /// </summary>
        protected async override void AfterCurrencyIdChanged()
        {
            if (SalesInvoiceDetail != null)
            {
                SalesInvoiceDetail.HeaderCurrencyId = CurrencyId;
                await SalesInvoiceDetail.SetHeaderCurrency(CurrencyId, true);
            }

            BindBankList(CurrencyId);
        }

        /// <summary>
        /// For a new date, fetches currency rates. When any are returned, every line first gets the
        /// date and its own copy of the rate list, then a second pass recalculates amounts. The
        /// header total (all lines) and tax total (tax lines only) are recomputed even when no
        /// rates were returned. Cancellation is swallowed and the busy count is released in
        /// finally.
        /// </summary>
        protected async override void AfterInvoiceDateChanged()
        {
            if (InvoiceDate != null && SalesInvoiceDetail != null)
            {
                AddIsBusy();
                try
                {
                    SalesInvoiceDetail.InvoiceDate = InvoiceDate;
                    List<CurrencyHistoryDetail> currencyHistories = await SalesInvoiceDetail.GetCurrencyRate();
                    if (currencyHistories != null && currencyHistories.Any())
                    {
                        foreach (var line in SalesInvoiceDetail)
                        {
                            line.HeaderDate = InvoiceDate.Value;
                            line.RateEntityList = currencyHistories.ToList();
                        }

                        foreach (var line in SalesInvoiceDetail)
                        {
                            line.CalculateAmounts(currencyHistories.ToList());
                        }
                    }

                    if (this.SalesInvoiceDetail != null && this.SalesInvoiceDetail.Any())
                    {
                        this.SalesInvoiceDetail.TotalHeaderAmount = this.SalesInvoiceDetail.Select(x => x.LineItemHcur).Sum();
                        this.SalesInvoiceDetail.TotalTaxAmount = this.SalesInvoiceDetail.Where(x => x.IsTaxLine).Select(x => x.LineItemHcur).Sum();
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Unregisters from the messenger first, so no line lists arrive while the collections are
        /// torn down. It then cleans up, empties and drops each child and list, clears
        /// OnValueChanges, and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<VesselInvoiceDetailTemporaryConsolidatedMainWrapperViewModel>>(this, this.NavigationContext.ID, AddBasicLineItem);
            if (_salesInvoiceDetail != null)
            {
                _salesInvoiceDetail.Cleanup();
                _salesInvoiceDetail.Clear();
                _salesInvoiceDetail = null;
            }

            if (_invoiceRouting != null)
            {
                _invoiceRouting.Clear();
                _invoiceRouting = null;
            }

            if (_bankList != null)
            {
                _bankList.Clear();
                _bankList = null;
            }

            if (_attributeManager != null)
            {
                _attributeManager = null;
            }

            if (InvoicingCompanyDetail != null)
            {
                InvoicingCompanyDetail.Cleanup();
                InvoicingCompanyDetail = null;
            }

            if (CustomerLookup != null)
            {
                CustomerLookup.Cleanup();
                CustomerLookup.Clear();
                CustomerLookup = null;
            }

            if(_attributeDefinitionsForInvoiceHeader != null)
            {
                _attributeDefinitionsForInvoiceHeader.Clear();
                _attributeDefinitionsForInvoiceHeader = null;
            }
            OnValueChanges = null;
            base.Cleanup();
        }

        #endregion Public Overriden Methods

        #region Private Fields

        private List<string> _deletedIndIds;

        private string _localCurrency;

        private string _baseCurrency;

        /// <summary>
        /// Table name passed to GetTableAttributesByName to fetch the header attribute definitions.
        /// </summary>
        const string vesInvHeader = "VESINVHEADER";

        /// <summary>
        /// Null until PrepareAttributeManager builds it, and again after Cleanup.
        /// </summary>
        private AttributeManager<TemporaryInvoiceHeaderAttribute> _attributeManager;

        private bool _isCreditNote;

        private string _chartHeaderId;

        private string _supplierCompanyName;

        private List<AccountingCompanyBankDetail> _bankList;

        private bool _isbankEnabled;

        public bool _isAttributeVisible;

        private List<Lookup> _invoiceRouting;

        private VesselInvoiceLinesConsolidatedCollectionViewModel _salesInvoiceDetail;

        private CompanyLookupControlViewModel _customerLookup;

        private CountryDetails _selectedCountry;

        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        private readonly bool _isReverseInvoice;

        private string _custAddress;

        private bool _isPartialCreditInvoice;

        private bool _isReversedEdit;
        private bool _isInEditMode;
        private bool _isInCopyMode;
        #endregion Private Fields

        /// <summary>
        /// Cached by PrepareAttributeManager and reused by UpdateParentInvoiceAttributeInReverse to
        /// build a separate manager for the reversed invoice.
        /// </summary>
        List<TableAttribute> _attributeDefinitionsForInvoiceHeader;
    }
}
