/*
 * Loads an existing sales invoice so it can be edited, copied into a new invoice, or turned into a
 * reversing credit note, and then saves it back through the accounts data service. Refresh reads a
 * parameter dictionary and fetches the invoice header and the accounting company. It then builds
 * the Invoice wrapper in one of three modes through PrepareInvoiceHeader and loads global settings
 * and the wrapper's own details. SaveCommand runs SaveInvoice, which validates the header and
 * lines, fetches current exchange rates to recompute line amounts and the total, and hands off to
 * SaveSalesInvoice. SaveSalesInvoice posts the request, reports the result, broadcasts refresh
 * messages and closes the view through the close callback. The IsCopy and IsGeneratedByReversed
 * flags set in Refresh decide how the invoice is built and how it is saved.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CopyEditSalesInvoiceViewModels
{
    using EvraTo.Framework.Common.Services.Default;

    /// <summary>
    /// Detail view model whose Invoice property is replaced on every Refresh that finds a header,
    /// so bindings follow the newest wrapper.
    /// </summary>
    public class CopyEditInvoiceDetailViewModel : DetailViewModel

    {
        /// <summary>
        /// Id of the source invoice, recorded by GetCopyHeader and handed to the new wrapper as
        /// CopyInvoiceId in copy mode.
        /// </summary>
        private string _copyInvoiceId;
        private const string _defaultUOMForRechargeRecoveryLines = "Each";
        /// <summary>
        /// Set to false when Refresh starts and to true only after every loading step has run.
        /// </summary>
        private bool _isModuleLoaded = false;
        /// <summary>
        /// Base currency from the refresh parameters; it is copied to Invoice.BaseCurrency and
        /// added to the currencies whose rates SaveInvoice fetches.
        /// </summary>
        private string _baseCurrency;
        /// <summary>
        /// Invoked after a save completes, or when Cancel passes its checks; cleared in Cleanup.
        /// </summary>
        private Action _closeAction;
        private Action _onRefreshComplete;
        /// <summary>
        /// Read only in reversal mode, where SaveSalesInvoice sends it as IsMultiPartInvoiceEdited.
        /// </summary>
        private bool _isDeleteMultiPartGroup = false;
        /// <summary>
        /// Sales order preview passed in through Refresh; it is sent back by message after a save
        /// when the invoice carries a sales order number.
        /// </summary>
        private EntitySalesOrdersPreviewViewModel _orderSummaryDetailsForRefresh = null;
       
        public SalesInvoiceHeaderWrapperViewModel Invoice { get => _invoice; set => Set(() => Invoice, ref _invoice, value); }
        /// <summary>
        /// Set raises the change only when the value differs, and the extra RaisePropertyChanged
        /// raises it again even when the value is unchanged.
        /// </summary>
        public bool IsCopy { get => _isCopy; set { Set(() => IsCopy, ref _isCopy, value); RaisePropertyChanged(() => IsCopy); } }
        public bool IsGeneratedByReversed { get => _isGeneratedByReversed; set => Set(() => IsGeneratedByReversed, ref _isGeneratedByReversed, value); }
        public bool IsReversedEdit { get => _isReversedEdit; set => Set(() => IsReversedEdit, ref _isReversedEdit, value); }
        public bool IsVisible { get => _isVisible; set => Set(() => IsVisible, ref _isVisible, value); }
        /// <summary>
        /// Filled from the global settings in GetGlobalSettingsAsync; it keeps its old value when
        /// no settings come back.
        /// </summary>
        public int PaymentTerms { get => _paymentTerms; set => Set(() => PaymentTerms, ref _paymentTerms, value); }

        private SalesInvoiceHeaderWrapperViewModel _invoice;
        private bool _isCopy;
        private bool _isGeneratedByReversed;
        private bool _isReversedEdit;
        private bool _isVisible;
        private int _paymentTerms;

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access; its enabled state comes from CanSave and is
                // re-queried whenever RaiseCommandChanges runs.
                return _saveCommand ?? (_saveCommand = new RelayCommand(() => SaveInvoice(), () => CanSave()));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(() => Cancel()));
            }
        }

        private RelayCommand _saveCommand;

        private RelayCommand _cancelCommand;

        /// <summary>
        /// closeAction closes the hosting view after a save or a passed cancel; onRefreshComplete
        /// runs at the end of every Refresh.
        /// </summary>
        public CopyEditInvoiceDetailViewModel(INavigationContext context, Action closeAction, Action onRefreshComplete) : base(context)
        {
            _closeAction = closeAction;
            _onRefreshComplete = onRefreshComplete;
        }

        /// <summary>
        /// Parameterless constructor for the designer; it fills Invoice with sample header and line
        /// values only when IsInDesignMode is true.
        /// </summary>
        public CopyEditInvoiceDetailViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Invoice = new SalesInvoiceHeaderWrapperViewModel();
                Invoice.CustomerLookup = new CompanyLookupControlViewModel(NavigationContext.DesignContext(), new CompanyLookupParameters { CompanyTypes = new List<EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum>(), FetchAPValid = true, FetchOnlyActivatedAccountingCompanies = true }, null, false);
                Invoice.CurrencyList = new List<Lookup>() { new Lookup() { Identifier = "USD" },
                                                            new Lookup() { Identifier = "EUR" }, new Lookup() { Identifier = "GBP" } };
                Invoice.CustomerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyName = "A DRAGON" }, NavigationContext);
                Invoice.CurrencyId = "USD";
                Invoice.PoNumber = "3013GLASPO30";
                Invoice.CustomerReferenceNumber = "3013GLASREF30";
                Invoice.InvoiceAddressPreamblePreamble = "301/Park, GLAS - P 301";
                Invoice.InvoiceDate = DateTime.Parse("01-11-2017");
                Invoice.InvoiceNumber = "3/4";
                Invoice.TotalAmount = 2736.26M;
                Invoice.InvoiceNoteNote = "Invoice for testing purpose";
                Invoice.PaymentTerm = 15;
                Invoice.DepartmentId = "ACCT";
                Invoice.TemplateId = "Bold";
                Invoice.TaxPointDate = DateTime.Parse("01-11-2017");
                Invoice.DefaultTaxCode = "GLAS00000003";
                Invoice.InvoiceLinesCollection = new InvoiceLinesEditableCollectionViewModel();
                Invoice.InvoiceLinesCollection.AddRange(new List<InvoiceDetailTemporaryMainWrapperViewModel>()
                {
                    new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, new InvoiceDetailTemporaryMain(), null, null,null, null, null, null,null,false, true, false,false,false, null,null)
                    {AccountId = "7480006", CurrencyId = "USD", ItemDescription = "Filipinos", Quantity = 1, Amount = 75, UnitOfMeasure = "each"}  ,
                    new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, new InvoiceDetailTemporaryMain(), null, null,null, null, null, null,null)
                    {AccountId = "7480003", CurrencyId = "USD", ItemDescription = "Bulgarian", Quantity = 1, Amount = 170, UnitOfMeasure = "each"}  ,
                    new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, new InvoiceDetailTemporaryMain(), null, null,null, null, null, null,null, true)
                    {AccountId = "7480001", CurrencyId = "USD", ItemDescription = "Russian/Estonian", Quantity = 1, Amount = 92, UnitOfMeasure = "each"}  ,
                    new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, new InvoiceDetailTemporaryMain(), null, null,null, null, null, null,null, true)
                    {AccountId = "7480005", CurrencyId = "USD", ItemDescription = "Indians", Quantity = 1, Amount = 170, UnitOfMeasure = "each"}  ,
                    new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, new InvoiceDetailTemporaryMain(), null, null,null, null, null, null,null)
                    {AccountId = "7480007", CurrencyId = "USD", ItemDescription = "Polish", Quantity = 1, Amount = 170, UnitOfMeasure = "each"}

                });
            }

        }

        /// <summary>
        /// Entry point for loading. A parameter that is not a Dictionary&lt;string, object&gt;
        /// skips all loading, but commands are still re-queried, the completion callback runs and
        /// base.Refresh is called.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            _isModuleLoaded = false;
            var inputParameter = parameter as Dictionary<string, object>;
            string reverseReason = null;
            string reasonId = null;
            string chartHeaderId;
            string supplierCompanyId;
            string supplierCompanyName;
            string supplierAccountingCompanyId;
            string invoiceId;


            if (inputParameter != null)
            {
                // Two parameter shapes exist: a reversal carries a company preview object plus
                // reason keys, while edit and copy pass the company values as separate keys. Each
                // key read in either branch must be present, or the dictionary indexer throws.
                if (inputParameter.ContainsKey("IsReversed"))
                {
                    IsGeneratedByReversed = (bool)inputParameter["IsReversed"];
                    reverseReason = (string)inputParameter["ReverseReason"];
                    reasonId = (string)inputParameter["ReasonId"];
                    var salesInvoiceCompanyPreview = (SalesInvoicingAccountingCompanyPreviewViewModel)inputParameter["SalesInvoiceCompanyPreview"];
                    chartHeaderId = salesInvoiceCompanyPreview.ChartHeaderId;
                    supplierCompanyId = salesInvoiceCompanyPreview.SupplierCompanyId;
                    supplierCompanyName = salesInvoiceCompanyPreview.AccountingCompanyName;
                    supplierAccountingCompanyId = salesInvoiceCompanyPreview.AccountingCompanyId;
                    _baseCurrency = salesInvoiceCompanyPreview.BaseCurrency;
                    _isDeleteMultiPartGroup = (bool)inputParameter["IsDeleteMultiPartGroup"];
                    invoiceId = (string)inputParameter["InvoiceId"];
                }
                else
                {
                    chartHeaderId = (string)inputParameter["ChartHeaderId"];
                    supplierCompanyId = (string)inputParameter["SupplierCompanyId"];
                    supplierCompanyName = (string)inputParameter["AccountingCompanyName"];
                    supplierAccountingCompanyId = (string)inputParameter["AccountingCompanyId"];
                    _baseCurrency = (string)inputParameter["BaseCurrency"];
                    invoiceId = (string)inputParameter["InvoiceId"];
                }

                // IsCopyInvoice is required in both shapes, so a reversal request must also carry
                // it, normally as false.
                IsCopy = (bool)inputParameter["IsCopyInvoice"];

                // Optional key; without it IsReversedEdit keeps whatever value it had before.
                if (inputParameter.ContainsKey("IsReversedCreditNoteEdit"))
                {
                    IsReversedEdit = Convert.ToBoolean(inputParameter["IsReversedCreditNoteEdit"]);
                }

                AccCompanyDetail baseParamater = null;

                if (inputParameter.ContainsKey("OrderSummaryDetails"))
                {
                    _orderSummaryDetailsForRefresh = (EntitySalesOrdersPreviewViewModel)inputParameter["OrderSummaryDetails"];
                }

                InvoiceHeaderTemporaryMain invoiceHeader = null;

                AddIsBusy();

                // One token serves both fetches and the later global settings load.
                var cancelToken = CreateCurrentCancelationToken();
                // A cancellation is swallowed, so the header or company may stay null; Invoice
                // then keeps its previous value and PrepareInvoiceHeader is skipped.
                try
                {
                    invoiceHeader = (await GetSalesInvoiceHeader(invoiceId, cancelToken));

                    baseParamater = (await GetAccountingCompanyById(supplierAccountingCompanyId, cancelToken));

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (baseParamater != null)
                {
                    // A null service-period flag counts as false; the value is also passed into
                    // the wrapper constructor below.
                    IsVisible = baseParamater.CoySalesInvServicePeriodDates.GetValueOrDefault();

                }
                if (invoiceHeader != null)
                {
                    // Builds Invoice only once the header exists, and uses IsVisible as just set
                    // from the company.
                    PrepareInvoiceHeader(chartHeaderId, invoiceHeader, supplierCompanyName, inputParameter, IsVisible);
                }

                await GetGlobalSettingsAsync(cancelToken);

                if (Invoice != null)
                {
                    Invoice.BaseCurrency = _baseCurrency;
                    Invoice.IsReversedEdit = IsReversedEdit;
                    // Runs after BaseCurrency and IsReversedEdit are set, so the details load can
                    // see both values.
                    await Invoice.LoadRequiredDetails(false);
                    if (IsGeneratedByReversed)
                    {
                        // The reason is applied after the details load so the loaded values do not
                        // overwrite the reversal settings.
                        Invoice.SetReverseCreditNoteProperties(reverseReason, reasonId);
                    }


                }
            }

            RaiseCommandChanges();
            _isModuleLoaded = true;
            // Called only after every loading step has assigned its values to Invoice.
            Invoice?.SetStartMarkDirty();

            _onRefreshComplete?.Invoke();
            base.Refresh(parameter);
        }



        /// <summary>
        /// Picks one of three modes, with reversal checked before copy and edit as the fallback.
        /// Copy mode builds the wrapper from a trimmed header produced by GetCopyHeader. Copy and
        /// reversal each set a different boolean constructor flag, and edit sets neither.
        /// </summary>
        private void PrepareInvoiceHeader(string chartHeaderId, InvoiceHeaderTemporaryMain invoiceResult, string supplierCompanyName, Dictionary<string, object> inputParameter, bool isVisible)
        {

            if (invoiceResult != null)
            {
                if (IsGeneratedByReversed)
                {
                    Invoice = new SalesInvoiceHeaderWrapperViewModel(NavigationContext, invoiceResult, false, RaiseCommandChanges, false, false, false, true, isVisible);
                    Invoice.ChartHeaderId = chartHeaderId;
                    Invoice.SupplierCompanyName = supplierCompanyName;
                }
                else if (IsCopy)
                {
                    // GetCopyHeader runs as an argument before the constructor, so _copyInvoiceId
                    // is already filled when CopyInvoiceId is assigned two lines down.
                    Invoice = new SalesInvoiceHeaderWrapperViewModel(NavigationContext, GetCopyHeader(invoiceResult), false, RaiseCommandChanges, false, false, true, false, isVisible);
                    Invoice.ChartHeaderId = chartHeaderId;
                    Invoice.CopyInvoiceId = _copyInvoiceId;
                    Invoice.SupplierCompanyName = supplierCompanyName;
                    // Copied here because GetCopyHeader does not carry the note over.
                    Invoice.InvoiceNoteNote = invoiceResult.InvoiceNoteNote;
                }
                else
                {
                    Invoice = new SalesInvoiceHeaderWrapperViewModel(NavigationContext, invoiceResult, false, RaiseCommandChanges, false, false, false, false, isVisible);
                    Invoice.ChartHeaderId = chartHeaderId;
                    Invoice.SupplierCompanyName = supplierCompanyName;
                    // Only edit mode keeps the sales order number; SaveSalesInvoice checks it to
                    // decide whether to refresh the sales order tab.
                    Invoice.SalesOrderNo = invoiceResult.SalesOrderNo;
                }

                // Applied in every mode, including copy, whose trimmed header does not include
                // these fields.
                Invoice.ProjectId = invoiceResult.ProjectId;
                Invoice.SOProjectName = invoiceResult.SOProjectName;

            }
            if (Invoice != null)
            {
                // Handlers are attached to each new wrapper; Cleanup detaches them from the last
                // one.
                Invoice.OnCurrencySelection += Invoice_OnCurrencySelection;
                Invoice.OnCustomerCompanySelection += Invoice_OnCustomerCompanySelection;
                // Seeds the editable selections from the loaded values so they start equal to the
                // stored ones.
                Invoice.SelectedInvoiceCurrency = Invoice.CurrencyId;
                Invoice.PoNumberEdited = Invoice.PoNumber;
            }
        }

        /// <summary>
        /// Returns a new header holding only the fields listed below, so the invoice id, number, PO
        /// and similar fields stay at their defaults. The source id is kept in _copyInvoiceId
        /// instead. A null header yields an empty header and leaves _copyInvoiceId unchanged.
        /// </summary>
        public InvoiceHeaderTemporaryMain GetCopyHeader(InvoiceHeaderTemporaryMain header)
        {
            InvoiceHeaderTemporaryMain tempHeader = new InvoiceHeaderTemporaryMain();

            if (header != null)
            {
                tempHeader.Attribute = header.Attribute;
                tempHeader.CurrencyId = header.CurrencyId;
                tempHeader.DefaultTaxCode = header.DefaultTaxCode;
                // Today's date at midnight with an unspecified kind. A copy made at 14:30 gets
                // midnight here but 14:30 as its tax point date below.
                tempHeader.InvoiceDate = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
                tempHeader.DepartmentId = header.DepartmentId;
                tempHeader.PaymentTerm = header.PaymentTerm;
                tempHeader.SupplierAccountingCompanyId = header.SupplierAccountingCompanyId;
                tempHeader.SupplierBankId = header.SupplierBankId;
                tempHeader.SupplierCompanyId = header.SupplierCompanyId;
                // Inside copy mode IsCopy is true, so the tax point takes the current date and
                // time; otherwise the source tax point date is kept.
                tempHeader.TaxPointDate = IsCopy ? new DateTime(DateTime.Now.Ticks, DateTimeKind.Unspecified) : header.TaxPointDate;
                tempHeader.TemplateId = header.TemplateId;
                tempHeader.TotalAmount = header.TotalAmount;
                _copyInvoiceId = header.InvoiceId;
                tempHeader.InhSrvPeriodFrom = header.InhSrvPeriodFrom;
                tempHeader.InhSrvPeriodTo = header.InhSrvPeriodTo;
                tempHeader.CustomerCompanyId = header.CustomerCompanyId;
                tempHeader.CustomerCompanyName = header.CustomerCompanyName;
            }

            return tempHeader;
        }

        /// <summary>
        /// MvvmLight takes the member name from the expression, so this raises CanUserAddNewRows on
        /// this view model after a customer selection.
        /// </summary>
        private void Invoice_OnCustomerCompanySelection(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => Invoice.CanUserAddNewRows);
        }

        /// <summary>
        /// Same notification as the customer handler, raised after a currency selection.
        /// </summary>
        private void Invoice_OnCurrencySelection(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => Invoice.CanUserAddNewRows);
        }

        /// <summary>
        /// Total is the sum of each line's header-currency amount; for example, lines of 75 and 170
        /// give 245.
        /// </summary>
        public void UpdateTotalHeaderAmount()
        {
            if (Invoice != null)
            {
                Invoice.TotalAmount = Invoice.InvoiceLinesCollection.Sum(x => x.HeaderCurrencyAmount);
            }
        }

        /// <summary>
        /// Clears dirty state at view-model, invoice and navigation-context level. This runs after
        /// a save so that the closing view holds no unsaved changes.
        /// </summary>
        private void ClearDirty()
        {
            if (IsDirty)
            {
                ClearIsDirty();
            }

            if (Invoice != null && Invoice.IsDirty)
            {
                Invoice.ClearIsDirty();
            }

            if (NavigationContext != null)
            {
                if (NavigationContext.IsDirty)
                {
                    NavigationContext.ClearIsDirty();
                }
            }

        }

        /// <summary>
        /// Thin wrapper over the accounts service; cancellation surfaces as
        /// OperationCanceledException, which Refresh catches.
        /// </summary>
        public async Task<InvoiceHeaderTemporaryMain> GetSalesInvoiceHeader(string invoiceId, CancellationToken token)
        {
            var headerDetail = await VMService.DataService.AccountsServiceCoreAPI.GetEntitySalesInvoiceHeader(invoiceId, token);

            return headerDetail;

        }

        public async Task<AccCompanyDetail> GetAccountingCompanyById(string accountingCompanyId, CancellationToken token)
        {
            var baseParamater = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(accountingCompanyId, token);

            return baseParamater;

        }

        /// <summary>
        /// Passed into each wrapper so that changes inside the invoice re-query Save and Cancel;
        /// the lazy getters mean both commands exist when this runs.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
        }

        public override bool Validate()
        {
            return base.Validate();
        }

        /// <summary>
        /// While the line grid is in edit mode, the view closes only if the lines validate. All
        /// stops at the first invalid line, which shows one error alert and keeps the view open.
        /// </summary>
        private void Cancel()
        {
            if (Invoice != null && Invoice.InvoiceLinesCollection != null && Invoice.InvoiceLinesCollection.IsInEditMode)
            {
                var valid = Invoice.InvoiceLinesCollection.All(x => x.Validate());
                if (!valid)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Mandatory details are missing.");
                }
                else
                {
                    _closeAction?.Invoke();                    
                }
            }
            else
            {
                _closeAction?.Invoke();
            }
        }

        /// <summary>
        /// Reversal mode can always save. Otherwise saving needs some dirty state: the view model,
        /// the header, any line, or rows queued for deletion. For example, a freshly loaded copy
        /// with one deleted line enables Save through the deletion list.
        /// </summary>
        private bool CanSave()
        {
            return IsGeneratedByReversed || IsDirty || (Invoice != null && Invoice.IsDirty) || 
                    (Invoice != null && Invoice.InvoiceLinesCollection != null && Invoice.InvoiceLinesCollection.Any() && 
                    Invoice.InvoiceLinesCollection.Any(x => x.IsDirty) || 
                    (Invoice != null && Invoice.InvoiceLinesCollection != null && Invoice.InvoiceLinesCollection.DeletedInvoiceDetailLineRowGuid != null && Invoice.InvoiceLinesCollection.DeletedInvoiceDetailLineRowGuid.Any()));
        }

        /// <summary>
        /// Validates the header and lines, recalculates amounts at current rates, validates the
        /// invoice again and then calls SaveSalesInvoice, possibly after a confirmation dialog. A
        /// null Invoice or an invalid header with lines present ends without any message.
        /// </summary>
        private async void SaveInvoice()
        {
            bool isInvoiceLineUnderLimit = true;

            bool isInvoiceHeaderValid = Invoice?.ValidateHeader() ?? false; 
            if (isInvoiceHeaderValid && Invoice != null && Invoice.InvoiceLinesCollection != null && Invoice.InvoiceLinesCollection.Any())
            {
                // For a direct invoice the client company fields are cleared so they are not
                // saved.
                if (!Invoice.Indirect)
                {
                    Invoice.ClientAccountingCompanyId = null;
                    Invoice.ClientCompanyId = null;
                }

                // Every line is checked and each one over the limit shows its own alert, so
                // several alerts can appear.
                foreach (var invoice in Invoice.InvoiceLinesCollection)
                {
                    // Twelve nines; a line amount of 1,000,000,000,000 exceeds it and blocks the
                    // save.
                    const decimal maxLimit = 999999999999;

                    if (invoice.Amount > maxLimit)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Maximum invoice line amount exceed.");
                        isInvoiceLineUnderLimit = false;
                    }
                }

                Invoice.ValidateAccountDetails();

                // The check result is read from the flag that ValidateAccountDetails sets on the
                // invoice.
                if (Invoice.ShowAccountValidation)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Deferred income account code cannot be used with other account codes. Please modify lines.");
                    isInvoiceLineUnderLimit = false;
                }

                if (isInvoiceLineUnderLimit)
                {
                    // Marks the header when any line lacks auxiliary data.
                    if (Invoice.InvoiceLinesCollection.Any(x => x.IsAuxMissing))
                    {
                        Invoice.IsAuxMissing = true;
                    }
                    else
                    {
                        Invoice.IsAuxMissing = false;
                    }

                    // Collects the currencies that need rates. USD and EUR are always included,
                    // followed by line currencies, the selected currency and the base currency,
                    // with duplicates removed. For example, GBP and USD lines with GBP selected
                    // and base EUR give USD, EUR, GBP.
                    List<String> currencyId = new List<string>();  
                    currencyId.Add("USD");
                    currencyId.Add("EUR");
                    currencyId.AddRange(Invoice.InvoiceLinesCollection.Select(x => x.CurrencyId).Distinct());

                    if (!String.IsNullOrEmpty(Invoice.SelectedInvoiceCurrency))
                    {
                        currencyId.Add(Invoice.SelectedInvoiceCurrency);
                    }

                    if (!String.IsNullOrEmpty(_baseCurrency))
                    {
                        currencyId.Add(_baseCurrency);
                    }

                    currencyId = currencyId.Distinct().ToList();

                    // Drops the current token and takes a fresh one for the rate lookup.
                    ReleaseCurrentCancelationToken();

                    var token = GetCurrentCancellationToken();
                    List<CurrencyHistoryDetail> _rateEntityList = new List<CurrencyHistoryDetail>();

                    AddIsBusy();

                    try
                    {
                        // Rates effective at the current moment, not at the invoice date.
                        var result = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currencyId, DateTime.Now, token);

                        if (result != null)
                        {
                            _rateEntityList = result.ToList();
                        }

                    }
                    catch (OperationCanceledException)
                    { }


                    // When the call is cancelled or returns nothing, lines keep their previous
                    // amounts.
                    if (_rateEntityList != null && _rateEntityList.Any())
                    {
                        foreach (InvoiceDetailTemporaryMainWrapperViewModel line in Invoice.InvoiceLinesCollection)
                        {
                            line.CalculateAmounts(_rateEntityList);
                        }
                    }

                    RemoveIsBusy();

                    // Recomputed after the rate update so the header total matches the converted
                    // lines.
                    Invoice.TotalAmount = Invoice.InvoiceLinesCollection.Sum(x => x.HeaderCurrencyAmount);

                    // Snapshot of the lines that SaveSalesInvoice turns into the request, so this
                    // must run before any save.
                    Invoice.InvoiceDetails = new SpecialisedObservableCollection<InvoiceDetailTemporaryMainWrapperViewModel>(Invoice.InvoiceLinesCollection.ToList());
                    // Validates every line, not stopping at the first failure, and then the
                    // invoice as a whole.
                    Invoice.InvoiceDetails.ToList().ForEach(x => x.Validate());
                    var isInvoiceValid = Invoice.Validate();
                    if (isInvoiceValid)
                    {
                        // A credit note may not exceed the parent's outstanding amount; the save
                        // stops and the view stays open.
                        if (IsGeneratedByReversed && Invoice.TotalAmount > Invoice.OutStandingAmount)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Credit note amount cannot be greater than outstanding amount");
                            return;
                        }

                        if (Invoice != null && IsGeneratedByReversed)
                        {
                            Invoice.UpdateParentInvoiceAttributeInReverse();
                        }
                       
                        // Answering No does nothing, leaving the view open with its edits.
                        var dialogParametersCreditNoteWillBeReverseAsFullCredit = new DialogParameters
                        {
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Content = "Credit note amount is same as original invoice amount so this credit note will be marked as full credit.\nAre you sure you want to continue?",
                            Closed = returnValue =>
                             {
                                 if (Equals(returnValue, true))
                                 {
                                     SaveSalesInvoice();
                                 }
                                 else if (Equals(returnValue, false))
                                 {

                                 }
                             }
                        };


                        // A reversal equal to the parent total is treated as a full credit and
                        // needs confirmation before saving.
                        if (IsGeneratedByReversed && Invoice.Entity.TotalAmount == Invoice.ReversalParentInvoiceTotalAmount)
                        {
                            VMService.DialogService.Confirm(dialogParametersCreditNoteWillBeReverseAsFullCredit);
                        }          
                        else
                        {
                            SaveSalesInvoice();
                        }
                    }
                }



            }
            else if (Invoice != null && Invoice.InvoiceLinesCollection != null && !Invoice.InvoiceLinesCollection.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please add at least one invoice line.");
            }


        }

        /// <summary>
        /// Builds the save request from Invoice.Entity and the InvoiceDetails snapshot that
        /// SaveInvoice prepared. It posts the request, reports the result and closes the view
        /// unless the call is cancelled.
        /// </summary>
        private async void SaveSalesInvoice()
        {
            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();
            PostingResult result = null;
            SalesInvoiceSaveRequest saveRequest = new SalesInvoiceSaveRequest();
            saveRequest.InvoiceTemporaryHeader = Invoice.Entity;
            saveRequest.InvoiceTemporaryDetail = Invoice.InvoiceDetails.Select(x => x.Entity).ToList();

            // Edit and copy send queued line deletions and report a multipart change only when the
            // invoice is multipart and its header, the collection or a multipart line has changed.
            if (!IsGeneratedByReversed)
            {
                if (Invoice.InvoiceLinesCollection != null && Invoice.InvoiceLinesCollection.DeletedInvoiceDetailLineRowGuid != null && Invoice.InvoiceLinesCollection.DeletedInvoiceDetailLineRowGuid.Any())
                {
                    saveRequest.InvoiceDetailLinesRowGuidToDelete = Invoice.InvoiceLinesCollection.DeletedInvoiceDetailLineRowGuid;
                }
                if ((Invoice.IsMultiPart) && (Invoice.IsMultiPartInvoiceChanged || (Invoice.InvoiceLinesCollection != null &&
               (Invoice.InvoiceLinesCollection.IsMultiPartChanged || Invoice.InvoiceLinesCollection.Any(x => x.IsMultiPart && x.IsMultiPartInvoiceChanged)))))
                {
                    saveRequest.IsMultiPartInvoiceEdited = true;
                }
            }
            else
            {
                // Reversal takes the multipart flag straight from the refresh parameters.
                saveRequest.IsMultiPartInvoiceEdited = _isDeleteMultiPartGroup;
            }

            AddIsBusy();

            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.SaveSalesInvoice(saveRequest, token);

            }
            catch (OperationCanceledException)
            {
                // On cancellation the busy state is cleared and the view stays open with its
                // edits.
                RemoveIsBusy();
                return;
            }


            if (result != null && result.ValidationErrors != null && result.ValidationErrors.Any())
            {
                // Validation errors are shown joined by newlines; the steps below still run, so
                // the list refreshes and the view closes in that case too.
                VMService.DialogService.Alert(string.Join("\n", result.ValidationErrors));
            }
            else if (result != null)
            {
                // The message depends on the mode; reversal and copy report the new invoice id
                // returned by the service.
                if (IsGeneratedByReversed)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, $@"Invoice reversed successfully with Credit Invoice Id '{result.InvoiceHeaderId}'.");
                }
                else if (IsCopy)
                {
                    VMService.DialogService.Alert($@"Invoice saved successfully with Invoice Id '{result.InvoiceHeaderId}'.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, $@"Invoice updated successfully.");
                }
            }

            // Send message to refresh invoice list without changing search parameter
            Messenger.Default.Send((SalesInvoiceHeaderWrapperViewModel)null, @"Refresh invoice list without changing search parameter");

            // Sends the sales order refresh only when the invoice has a sales order number and a
            // preview was passed in Refresh.
            if (!string.IsNullOrWhiteSpace(Invoice.SalesOrderNo) && _orderSummaryDetailsForRefresh != null)
            {
                Messenger.Default.Send(_orderSummaryDetailsForRefresh, @"RefreshSalesOrderInvoiceTab");
            }
            Messenger.Default.Send(true, @"RefreshList");
            // Dirty state is cleared before closing so the closing view has no pending changes.
            ClearDirty();
            RemoveIsBusy();
            _closeAction?.Invoke();
        }

        /// <summary>
        /// Loads global settings under the busy indicator; a cancellation leaves PaymentTerms
        /// unchanged.
        /// </summary>
        private async Task GetGlobalSettingsAsync(CancellationToken token)
        {
            GlobalSettings result = null;
            AddIsBusy();
            try
            {
                result = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                PaymentTerms = result.PaymentTerms;
            }
        }

        /// <summary>
        /// Releases the callbacks and commands, detaches the invoice handlers and cleans up the
        /// wrapper; the commands are recreated lazily if accessed again.
        /// </summary>
        public override void Cleanup()
        {
            _closeAction = null;
            _saveCommand = null;
            _cancelCommand = null;
            _onRefreshComplete = null;
            if (_invoice != null)
            {
                _invoice.OnCustomerCompanySelection -= Invoice_OnCustomerCompanySelection;
                _invoice.OnCurrencySelection -= Invoice_OnCurrencySelection;
                _invoice.Cleanup();
                _invoice = null;
            }
            base.Cleanup();
        }
    }
}
