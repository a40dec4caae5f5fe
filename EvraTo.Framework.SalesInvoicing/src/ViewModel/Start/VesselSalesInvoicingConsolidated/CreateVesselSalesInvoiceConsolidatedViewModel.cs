/*
 * Drives the screen that creates, edits, copies or reverses a consolidated vessel sales invoice.
 * Refresh reads a navigation dictionary into fields and loads lookups through GetServiceData. It
 * then either fetches an existing invoice (GetData) or builds an empty header wrapper, and sets
 * the title. Save checks the input, recalculates line amounts, and for a reversal compares the
 * credit against the outstanding amount. SaveSalesInvoice then maps the wrapper entity into a
 * request, posts it, uploads pending documents and closes. Wrapper changes reach
 * RaiseCommandChanges, which re-evaluates the commands, and most service calls share one current
 * cancellation token.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated
{
    public class CreateVesselSalesInvoiceConsolidatedViewModel : BaseNavigationViewModel
    {
        #region Declaration

        private string _supplierCompanyName;
        /// <summary>
        /// Chart header id taken from the "SupplierChartID" key; passed to the header wrapper and
        /// to the basic line items dialog.
        /// </summary>
        private string _chartHeaderId;
        /// <summary>
        /// Accounting company id from "SupplierCoyID"; it keys the company, hierarchy, country and
        /// document-extension lookups and the document uploads.
        /// </summary>
        private string _supplierCoyId;
        private string _baseCurrency;
        private object _parameter;
        /// <summary>
        /// Taken from "InvoiceHeaderId" via ToString, so any value type is accepted; used to fetch
        /// the invoice and to scope the document collection.
        /// </summary>
        private string _invoiceHeaderId;
        private string _localCurrency;
        private bool _isCopy;
        /// <summary>
        /// Filled by GetAllowedExtension; SaveHeaderDocuments matches each file's extension against
        /// DetExtension to pick the detail sent with the upload.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private string _reverseReason;
        private string _reasonId;
        private bool _isCreditNote;
        private string _invoiceType;
        /// <summary>
        /// Set only by GetCurrencies in plain create mode; becomes CurrencyId of a newly built
        /// empty header.
        /// </summary>
        private string _defaultCurrency;
        private bool _isInEditMode;
        private List<Lookup> _fullCurrencyList;
        private List<Lookup> _currencyList;
        private VesselSalesInvoiceHeaderConsolidatedWrapperViewModel _vesselSalesInvoiceDetail;
        /// <summary>
        /// Company id resolved from the accounting company by GetBaseParameter, which writes this
        /// field directly, so SupplierCompanyId raises no change notification. It feeds the
        /// supplier currency lookup and SourceCompanyId.
        /// </summary>
        private string _supplierCompanyId;
        /// <summary>
        /// Pending or loaded documents. In edit mode they come from the server; otherwise they come
        /// from the add-document dialog. After a successful upload they are cleaned up and the
        /// field is set to null.
        /// </summary>
        private SalesInvDocumentCollectionConsolidatedViewModel _newDocList;
        private bool _showAddDocuments;
        private List<CountryDetails> _countries;
        private int _documentCount;
        private List<AccCompanyHierarchyResponse> _parentChildCoyList;
        private bool _showBasicLineItems;
        private bool _isReverseInvoice;
        /// <summary>
        /// Read with Convert.ToBoolean, so a bool or a "True"/"False" string works, and a null
        /// value gives false.
        /// </summary>
        private bool _isReversedEdit;
        #endregion

        #region Properties

        /// <summary>
        /// Holds "Credit Note" or "Sales Invoice", chosen alongside Title in Refresh and
        /// SetTitleForCopy.
        /// </summary>
        public string InvoiceType
        {
            get => _invoiceType;
            set => Set(() => InvoiceType, ref _invoiceType, value);
        }

        public bool IsInEditMode
        {
            get => _isInEditMode;
            set => Set(() => IsInEditMode, ref _isInEditMode, value);
        }

        /// <summary>
        /// All currencies, each Description rewritten as "identifier - description"; for example
        /// "EUR" with "Euro" gives "EUR - Euro".
        /// </summary>
        public List<Lookup> FullCurrencyList
        {
            get => _fullCurrencyList;
            set => Set(() => FullCurrencyList, ref _fullCurrencyList, value);
        }

        /// <summary>
        /// The subset of FullCurrencyList that the supplier company uses; it keeps FullCurrencyList
        /// order, not the supplier's default-first order.
        /// </summary>
        public List<Lookup> CurrencyList
        {
            get => _currencyList;
            set => Set(() => CurrencyList, ref _currencyList, value);
        }

        public VesselSalesInvoiceHeaderConsolidatedWrapperViewModel VesselSalesInvoiceDetail
        {
            get => _vesselSalesInvoiceDetail;
            set => Set(() => VesselSalesInvoiceDetail, ref _vesselSalesInvoiceDetail, value);
        }

        public string SupplierCompanyId
        {
            get => _supplierCompanyId;
            set => Set(() => SupplierCompanyId, ref _supplierCompanyId, value);
        }

        /// <summary>
        /// False for a reverse credit note; true for a new invoice or a copy.
        /// </summary>
        public bool ShowAddDocuments
        {
            get => _showAddDocuments;
            set => Set(() => ShowAddDocuments, ref _showAddDocuments, value);
        }

        public CalloutViewModel<string, CompanyEntityDetails> CustomerDetail { get; private set; }

        public List<CountryDetails> Countries
        {
            get => _countries;
            set => Set(() => Countries, ref _countries, value);
        }

        /// <summary>
        /// Count of documents in _newDocList, updated after loading in edit mode and after the
        /// add-document dialog returns.
        /// </summary>
        public int DocumentCount
        {
            get => _documentCount;
            set => Set(() => DocumentCount, ref _documentCount, value);
        }

        /// <summary>
        /// Company hierarchy for the supplier accounting company; each entry's DisplayText is set
        /// to "CoyId - VesselName" once loaded.
        /// </summary>
        public List<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get => _parentChildCoyList;
            set
            {
                Set(() => ParentChildCoyList, ref _parentChildCoyList, value);
            }
        }

        /// <summary>
        /// Set true on every refresh with a parameter, then set false for a reverse credit note.
        /// </summary>
        public bool ShowBasicLineItems
        {
            get => _showBasicLineItems;
            set => Set(() => ShowBasicLineItems, ref _showBasicLineItems, value);
        }

        public bool IsReverseInvoice
        {
            get => _isReverseInvoice;
            set => Set(() => IsReverseInvoice, ref _isReverseInvoice, value);
        }

        /// <summary>
        /// Refresh writes the backing field directly, so no notification is raised there; GetData
        /// copies the value onto the wrapper.
        /// </summary>
        public bool IsReversedEdit
        {
            get => _isReversedEdit;
            set => Set(() => IsReversedEdit, ref _isReversedEdit, value);
        }
        #endregion

        #region Commands
        private RelayCommand _saveCommand;
        private RelayCommand _basicLineItemsCommand;
        private RelayCommand _addDocumentsCommand;
        private RelayCommand _showDocumentListCommand;

        /// <summary>
        /// Created lazily on first read. The async lambda runs Save without awaiting completion, so
        /// the command returns before the save finishes.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(
                        async () => await Save(),
                        CanSave));
            }
        }

        /// <summary>
        /// Enabled only while the header lets users add rows and its line collection is not in its
        /// own edit mode.
        /// </summary>
        public RelayCommand BasicLineItemsCommand
        {
            get
            {
                return _basicLineItemsCommand
                    ?? (_basicLineItemsCommand = new RelayCommand(
                        BasicLineItems,
                        CanBasicLineItems));
            }
        }

        /// <summary>
        /// Stays enabled before any header wrapper exists, because CanAddDocument returns true when
        /// the wrapper is null.
        /// </summary>
        public RelayCommand AddDocumentsCommand
        {
            get
            {
                return _addDocumentsCommand
                    ?? (_addDocumentsCommand = new RelayCommand(
                        AddDocument,
                        CanAddDocument));
            }
        }
        /// <summary>
        /// Has no CanExecute predicate, so it stays enabled; ViewDocument itself ignores an empty
        /// list.
        /// </summary>
        public RelayCommand ShowDocumentListCommand
        {
            get
            {
                return _showDocumentListCommand
                    ?? (_showDocumentListCommand = new RelayCommand(
                        ViewDocument));
            }
        }
        #endregion

        /// <summary>
        /// async void: the navigation framework cannot await it. A null parameter skips all loading
        /// and only re-applies the title and dirty logic using fields kept from the previous
        /// refresh.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Disposes the old wrapper's resources, but the reference stays until a new
                // wrapper replaces it.
                CleanupVesselSalesInvoiceDetailBeforeRefresh();
                _parameter = parameter;
                ShowBasicLineItems = true;
                // The parameter must be a Dictionary<string, object>; otherwise param is null and
                // the first ContainsKey call throws. Absent keys leave the field values from an
                // earlier refresh in place.
                var param = parameter as Dictionary<string, object>;
                if (param.ContainsKey("IsCopyInvoice"))
                {
                    // A direct unboxing cast, so the value must be a boxed bool; any other type
                    // throws InvalidCastException.
                    _isCopy = (bool)param["IsCopyInvoice"];
                }
                if (param.ContainsKey("BaseCurrency"))
                {
                    _baseCurrency = param["BaseCurrency"] as string;
                }
                if (param.ContainsKey("SupplierChartID"))
                {
                    _chartHeaderId = (string)param["SupplierChartID"];
                }
                if (param.ContainsKey("SupplierCoyID"))
                {
                    _supplierCoyId = (string)param["SupplierCoyID"];
                }
                if (param.ContainsKey("SupplierVesselName"))
                {
                    _supplierCompanyName = (string)param["SupplierVesselName"];
                }
                if (param.ContainsKey("IsCreditNote"))
                {
                    _isCreditNote = (bool)param["IsCreditNote"];
                }
                if (param.ContainsKey("IsEdit"))
                {
                    IsInEditMode = (bool)param["IsEdit"];
                }
                if (param.ContainsKey("InvoiceHeaderId"))
                {
                    _invoiceHeaderId = param["InvoiceHeaderId"].ToString();
                }
                if (param.ContainsKey("LocalCurrency"))
                {
                    _localCurrency = param["LocalCurrency"] as string;
                }
                if (param.ContainsKey("IsReverseInvoice"))
                {
                    IsReverseInvoice = (bool)param["IsReverseInvoice"];
                }
                if (param.ContainsKey("ReverseReason"))
                {
                    _reverseReason = (string)param["ReverseReason"];
                }
                if (param.ContainsKey("ReasonId"))
                {
                    _reasonId = (string)param["ReasonId"];
                }
                if (param.ContainsKey("IsReversedCreditNoteEdit"))
                {
                    _isReversedEdit = Convert.ToBoolean(param["IsReversedCreditNoteEdit"]);
                }

                // Must finish first. The supplier company id, currency lists, countries and
                // hierarchy it loads are all read when the header wrapper is built below.
                await GetServiceData();
                // Edit mode takes precedence over copy and reverse; a request flagged both edit
                // and copy goes through GetData as an edit.
                if (_isInEditMode)
                {
                    await GetData();
                }
                else if (_isCopy || _isReverseInvoice)
                {
                    // Not awaited (async void), so Refresh continues to the title logic while the
                    // source invoice is still loading.
                    GetDataForCopyReverseInvoices();
                }
                else
                {
                    // A blank header for a new invoice. ParentCoyItem is the hierarchy entry whose
                    // CoyId equals the supplier accounting company, or null if none matches.
                    VesselSalesInvoiceDetail = new VesselSalesInvoiceHeaderConsolidatedWrapperViewModel(new VesselSalesInvoiceHeaderConsolidatedWrapperParameters
                    {
                        Context = NavigationContext,
                        Entity = new ConsolidatedVessInvoiceHeaderResponse(),
                        OnValueChanges = RaiseCommandChanges,
                        BaseCurrency = _baseCurrency,
                        ChartHeaderId = _chartHeaderId,
                        SupplierCoyId = _supplierCoyId,
                        SupplierCompanyName = _supplierCompanyName,
                        IsInEditMode = _isInEditMode,
                        IsCreditNote = _isCreditNote,
                        SourceCompanyId = _supplierCompanyId,
                        LocalCurrency = _localCurrency,
                        IsCopyMode = _isCopy,
                        IsReverseInvoice = _isReverseInvoice,
                        CurrencyId = _defaultCurrency,
                        ParentCoyItem = ParentChildCoyList.FirstOrDefault(x => x.CoyId == _supplierCoyId),
                    });
                    // The wrapper's own lookups load before the add-documents option is shown.
                    await VesselSalesInvoiceDetail.GetAllServiceData();
                    ShowAddDocuments = true;
                }

                // Clears only the local variable; _parameter still holds the dictionary.
                param = null;
            }

            // A credit note wins over edit mode here: IsCreditNote and IsEdit both true gives
            // "Create credit note invoice" and a default-country lookup.
            if (_isCreditNote)
            {
                Title = "Create credit note invoice";
                InvoiceType = "Credit Note";
                await SetDefaultCountry();
            }
            else if (_isInEditMode)
            {
                // In edit mode the credit-note flag comes from the loaded wrapper, not from the
                // navigation parameter.
                if (VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.IsCreditNote)
                {
                    Title = "Edit Credit Invoice";
                    InvoiceType = "Credit Note";
                }
                else
                {
                    Title = "Edit Sales Invoice";
                    InvoiceType = "Sales Invoice";
                }
            }
            else if (_isCopy)
            {
                // Because GetDataForCopyReverseInvoices is not awaited, this reads whichever
                // wrapper is assigned at this moment, which may not yet be the copied invoice.
                SetTitleForCopy();
                ShowAddDocuments = true;
            }
            else if (_isReverseInvoice)
            {
                Title = "Create Credit Note";
                InvoiceType = "Credit Note";
                ShowAddDocuments = false;
                ShowBasicLineItems = false;
            }
            else
            {
                Title = "Create Sales Invoice";
                InvoiceType = "Sales Invoice";
                await SetDefaultCountry();
            }

            // Only a fresh create subscribes and sets the dirty baseline here, and it is skipped
            // when the supplier currency list loaded but is empty. Edit, copy and reverse
            // subscribe in GetData and set the baseline in OnRefreshComplete.
            if (VesselSalesInvoiceDetail != null && !_isInEditMode && !_isCopy && !_isReverseInvoice && (CurrencyList == null || (CurrencyList != null && CurrencyList.Any())))
            {
                VesselSalesInvoiceDetail.PropertyChanged += OnPropertyChanged;
                SetMarkingdirty();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs the independent loads in parallel, then the loads that depend on them. Only
        /// cancellation is swallowed; other exceptions leave this method and reach Refresh.
        /// </summary>
        private async Task GetServiceData()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();

            try
            {
                // GetBaseParameter supplies _supplierCompanyId and GetCurrencyLookup supplies
                // FullCurrencyList, and GetCurrencies needs both, which is why it waits for
                // WhenAll.
                await Task.WhenAll(GetBaseParameter(token), GetCurrencyLookup(token), SetCountriesAsync(token), GetDocumentData(token));
                await GetCurrencies(token);
                await GetParentChildCoyListAsync();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on both success and failure, so the busy indicator this method added is
                // always removed.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the saved invoice and wraps it for editing, copying or reversing. If the fetch is
        /// cancelled, the entity stays null and no new wrapper is built.
        /// </summary>
        private async Task GetData()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            ConsolidatedVessInvoiceHeaderResponse cloudVesselInvoices = null;
            AddIsBusy();

            try
            {
                cloudVesselInvoices = await VMService.DataService.SSFinanceAPI.GetConsolidatedVesselSalesInvoiceById(_invoiceHeaderId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (cloudVesselInvoices != null)
            {
                var attribute = string.Empty;
                // A copy keeps the lines but drops the customer reference, voucher and issue date,
                // and restarts on today's date.
                if (_isCopy)
                {
                    cloudVesselInvoices.InvoiceCustomerRefNumber = string.Empty;
                    // SpecifyKind Unspecified gives a date-only value with no local or UTC marker.
                    cloudVesselInvoices.InvoiceDate = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
                    attribute = cloudVesselInvoices.InvoiceNumber;
                    cloudVesselInvoices.Voucher = string.Empty;
                    cloudVesselInvoices.IssueDate = null;
                }

                // Unlike the blank-header path, this passes OnRefreshComplete so that the country,
                // the copy date handling and the dirty baseline are applied once the wrapper has
                // its entity.
                VesselSalesInvoiceDetail = new VesselSalesInvoiceHeaderConsolidatedWrapperViewModel(new VesselSalesInvoiceHeaderConsolidatedWrapperParameters
                {
                    Context = NavigationContext,
                    Entity = cloudVesselInvoices,
                    OnValueChanges = RaiseCommandChanges,
                    BaseCurrency = _baseCurrency,
                    ChartHeaderId = _chartHeaderId,
                    SupplierCoyId = _supplierCoyId,
                    SupplierCompanyName = _supplierCompanyName,
                    IsInEditMode = _isInEditMode,
                    IsCreditNote = _isCreditNote,
                    SourceCompanyId = _supplierCompanyId,
                    LocalCurrency = _localCurrency,
                    IsCopyMode = _isCopy,
                    IsReverseInvoice = _isReverseInvoice,
                    OnRefreshComplete = OnRefreshComplete,
                    ParentCoyItem = ParentChildCoyList == null || (ParentChildCoyList != null && !ParentChildCoyList.Any()) ? null : ParentChildCoyList.FirstOrDefault(x => x.CoyId == _supplierCoyId),
                    IsReversedEdit = _isReversedEdit,
                });
                // These assignments follow GetAllServiceData so that the stored invoice currency
                // overrides whatever currency the wrapper picked while loading.
                await VesselSalesInvoiceDetail.GetAllServiceData();
                VesselSalesInvoiceDetail.IsReversedEdit = IsReversedEdit;
                VesselSalesInvoiceDetail.CurrencyId = cloudVesselInvoices.CurrencyId;
                if (_isReverseInvoice)
                {
                    // Applies the reason text and reason id passed in the navigation dictionary to
                    // the new credit note.
                    VesselSalesInvoiceDetail.SetReverseCreditNoteProperties(_reverseReason, _reasonId);
                }
                VesselSalesInvoiceDetail.PropertyChanged += OnPropertyChanged;
            }
        }

        /// <summary>
        /// async void wrapper, so the caller cannot await it and does not see exceptions from
        /// GetData.
        /// </summary>
        private async void GetDataForCopyReverseInvoices()
        {
            SetTitleForCopy();
            await GetData();
        }

        /// <summary>
        /// The credit-note label depends on the currently assigned wrapper; with no wrapper it
        /// falls back to "Copy Sales Invoice".
        /// </summary>
        public void SetTitleForCopy()
        {
            if (VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.IsCreditNote)
            {
                Title = "Copy Credit Invoice";
                InvoiceType = "Credit Note";
            }
            else
            {
                Title = "Copy Sales Invoice";
                InvoiceType = "Sales Invoice";
            }
        }

        /// <summary>
        /// Resolves the company id behind the supplier accounting company. If the call is cancelled
        /// or returns no company, _supplierCompanyId keeps its previous value.
        /// </summary>
        private async Task GetBaseParameter(CancellationToken token)
        {
            AccCompanyDetail baseParamater = null;
            try
            {
                baseParamater = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(_supplierCoyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally { }
            if (baseParamater != null && baseParamater.Company != null)
            {
                _supplierCompanyId = baseParamater.Company.CmpId;
            }
        }

        /// <summary>
        /// A cancelled call leaves the empty list, so FullCurrencyList becomes empty. A null result
        /// leaves FullCurrencyList unchanged.
        /// </summary>
        private async Task GetCurrencyLookup(CancellationToken token)
        {
            var lookups = new List<Lookup>();
            try
            {
                lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException)
            { }
            finally { }

            if (lookups != null)
            {
                FullCurrencyList = lookups.Select(l => new Lookup
                {
                    Identifier = l.Identifier,
                    Description = l.Identifier + " - " + l.Description
                }).ToList();
            }
        }

        /// <summary>
        /// Countries is never left null: a cancelled, null or empty result gives an empty list.
        /// </summary>
        private async Task SetCountriesAsync(CancellationToken token)
        {
            List<CountryDetails> countries = null;

            AddIsBusy();
            try
            {
                countries = await VMService.DataService.SSSharedAPI.GetCountries(null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            Countries = countries != null && countries.Any() ? countries.ToList() : new List<CountryDetails>();
        }

        /// <summary>
        /// Only edit mode loads stored documents. In other modes _newDocList and DocumentCount stay
        /// as the add-document dialog last left them.
        /// </summary>
        private async Task GetDocumentData(CancellationToken token)
        {
            if (IsInEditMode)
            {
                _newDocList = new SalesInvDocumentCollectionConsolidatedViewModel(NavigationContext, _supplierCoyId, _invoiceHeaderId);
                await _newDocList.GetData(token);
                DocumentCount = _newDocList.Count;
            }
        }

        /// <summary>
        /// Looks up the responsible office country for the supplier accounting company. It applies
        /// that country only when the id matches a loaded country and a wrapper exists, then runs
        /// the wrapper's country-change handling.
        /// </summary>
        private async Task SetDefaultCountry()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var countryId = string.Empty;

            AddIsBusy();
            try
            {
                // With a blank company id no call is made, countryId stays empty and the selected
                // country is left alone.
                if (!string.IsNullOrWhiteSpace(_supplierCoyId))
                {
                    var responsibleOfficeCountryId = await VMService.DataService.AccountsServiceCoreAPI.GetResponsibleOfficeCountryByCoy(_supplierCoyId, token);
                    countryId = responsibleOfficeCountryId;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if ((!string.IsNullOrWhiteSpace(countryId)) && Countries != null && Countries.Any(x => x.CntId == countryId) && VesselSalesInvoiceDetail != null)
            {
                VesselSalesInvoiceDetail.SelectedCountry = Countries.Where(x => x.CntId == countryId).FirstOrDefault();
                await VesselSalesInvoiceDetail.OnSelectedCountryChanged();
            }
        }

        /// <summary>
        /// Get All Currencies By Supplier CompanyId
        /// </summary>
        private async Task GetCurrencies(CancellationToken token)
        {
            if (_supplierCompanyId != null)
            {
                List<CmpCurrDetail> supplierCurrencyList = null;
                try
                {
                    supplierCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(new List<string> { _supplierCompanyId }, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (supplierCurrencyList != null && supplierCurrencyList.Any())
                {
                    // Only records that are flagged default (CmcDefault == true) are candidates,
                    // and the lowest CurId among them wins.
                    var curList = supplierCurrencyList.OrderByDescending(x => x.CmcDefault).Select(x => x.CurId).ToList();
                    var defaultCurr = supplierCurrencyList.Where(x => x.CmcDefault == true).OrderBy(x => x.CurId).FirstOrDefault();
                    // Filters FullCurrencyList, so its order is kept. For example, supplier USD
                    // (default) and EUR give both lookups, and the default is "USD".
                    CurrencyList = FullCurrencyList.Where(x => curList.Contains(x.Identifier)).ToList();
                    if (!IsInEditMode && !_isCopy && !IsReverseInvoice && !_isReversedEdit)
                    {
                        if (defaultCurr != null)
                        {
                            _defaultCurrency = defaultCurr.CurId;
                        }
                        else
                        {
                            // With no default flag, a single currency is used; with two or more,
                            // _defaultCurrency keeps its previous value.
                            if (CurrencyList.Count == 1)
                            {
                                _defaultCurrency = CurrencyList.FirstOrDefault().Identifier;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A reverse credit note can be saved without edits; other modes need the navigation
        /// context marked dirty.
        /// </summary>
        private bool CanSave()
        {
            return (NavigationContext != null && NavigationContext.IsDirty) || _isReverseInvoice;
        }

        /// <summary>
        /// Save Method
        /// </summary>
        private async Task Save()
        {
            if (VesselSalesInvoiceDetail.Validate())
            {
                var currencyHistories = await VesselSalesInvoiceDetail.SalesInvoiceDetail.GetCurrencyRate();
                if (currencyHistories != null && currencyHistories.Any())
                {
                    foreach (var line in VesselSalesInvoiceDetail.SalesInvoiceDetail)
                    {
                        line.CalculateAmounts(currencyHistories.ToList());
                    }
                }

                // A credit note's total is negative, so it is negated for comparison. For example,
                // a total of -150 against 100 outstanding gives 150 > 100: the alert is shown and
                // nothing is saved.
                if (_isReverseInvoice && (VesselSalesInvoiceDetail.SalesInvoiceDetail.TotalHeaderAmount * (-1) > VesselSalesInvoiceDetail.SalesInvoiceDetail.OutStandingAmount))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Critical, "Credit note amount cannot be greater than outstanding amount");
                }
                else
                {
                    if (VesselSalesInvoiceDetail != null && _isReverseInvoice)
                    {
                        // This runs before the full-credit confirmation, so the wrapper is already
                        // updated even if the user then answers No.
                        VesselSalesInvoiceDetail.UpdateParentInvoiceAttributeInReverse();
                    }

                    DialogParameters dialogParametersCreditNoteWillBeReverseAsFullCredit = new DialogParameters()
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "Credit note amount is same as original invoice amount so this credit note will be marked as full credit.\nAre you sure you want to continue?",
                        Closed = delegate (bool? returnValue)
                        {
                            if (Equals(returnValue, true))
                            {
                                SaveSalesInvoice();
                            }
                            else
                            {
                                return;
                            }
                        }
                    };

                    // An exact match, such as -100 against 100 outstanding, asks for confirmation
                    // first; only "Yes" saves. Any other allowed amount saves directly.
                    if (_isReverseInvoice && VesselSalesInvoiceDetail.SalesInvoiceDetail.TotalHeaderAmount * (-1) == VesselSalesInvoiceDetail.SalesInvoiceDetail.OutStandingAmount)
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
        /// <summary>
        /// Builds the save request from the wrapper entity, posts it, then uploads documents and
        /// closes on success. async void, so Save and the confirm callback do not wait for it.
        /// </summary>
        private async void SaveSalesInvoice()
        {
            VesselSalesInvoiceDetail.Entity.ConsolidatedVessInvoiceDetailTemporaries = VesselSalesInvoiceDetail.SalesInvoiceDetail.ToList().Select(x => x.Entity).ToList();
            // Sums the line amounts in header currency and rounds to 2 places with Math.Round's
            // default to-even rule; for example 10.125 becomes 10.12.
            VesselSalesInvoiceDetail.Entity.Total = VesselSalesInvoiceDetail.Entity.ConsolidatedVessInvoiceDetailTemporaries.Sum(x => x.LineItemHcur) != null ? Math.Round((decimal)VesselSalesInvoiceDetail.Entity.ConsolidatedVessInvoiceDetailTemporaries.Sum(x => x.LineItemHcur), 2) : 0;
            var deleteIds = new List<string>();
            // Collects deleted line ids from both the line collection and the wrapper; blank ids
            // are dropped and duplicates removed below.
            if (VesselSalesInvoiceDetail.SalesInvoiceDetail != null && VesselSalesInvoiceDetail.SalesInvoiceDetail.DeletedInvoiceDetailLineIndId != null && VesselSalesInvoiceDetail.SalesInvoiceDetail.Any())
            {
                deleteIds.AddRange(VesselSalesInvoiceDetail.SalesInvoiceDetail.DeletedInvoiceDetailLineIndId.Where(x => !string.IsNullOrWhiteSpace(x)).ToList());
            }
            if (VesselSalesInvoiceDetail.DeletedIndIds != null && VesselSalesInvoiceDetail.DeletedIndIds.Any())
            {
                deleteIds.AddRange(VesselSalesInvoiceDetail.DeletedIndIds.Where(x => !string.IsNullOrWhiteSpace(x)).ToList());
            }

            if (deleteIds != null && deleteIds.Any())
            {
                VesselSalesInvoiceDetail.Entity.InvoiceDetailLinesIndIdToDelete = deleteIds.Distinct().Select(x => x).ToList();
            }
            // Ensures the request always carries a list. When nothing was deleted this time, any
            // list already on the entity is sent as is.
            if (VesselSalesInvoiceDetail.Entity.InvoiceDetailLinesIndIdToDelete == null)
            {
                VesselSalesInvoiceDetail.Entity.InvoiceDetailLinesIndIdToDelete = new List<string>() { };
            }
            // A copy or reversal must not carry ids of the source invoice, so the header id and
            // every line's ids are cleared.
            if (_isCopy || _isReverseInvoice)
            {
                VesselSalesInvoiceDetail.Entity.InvId = null;
                if (VesselSalesInvoiceDetail.Entity != null)
                {
                    if (VesselSalesInvoiceDetail.Entity.ConsolidatedVessInvoiceDetailTemporaries.Any())
                    {
                        VesselSalesInvoiceDetail.Entity.ConsolidatedVessInvoiceDetailTemporaries.ForEach(x =>
                        {
                            x.IndId = null;
                            x.InvId = null;
                        });
                    }
                }
            }
            // Field-by-field copy from the entity; a field added to the request type has to be
            // mapped here as well.
            var request = new ConsolidatedVessInvoiceHeaderRequest()
            {
                InvoiceDetailLinesIndIdToDelete = VesselSalesInvoiceDetail.Entity.InvoiceDetailLinesIndIdToDelete,
                Attribute = VesselSalesInvoiceDetail.Entity.Attribute,
                BankDetailId = VesselSalesInvoiceDetail.Entity.BankDetailId,
                CountryId = VesselSalesInvoiceDetail.Entity.CountryId,
                CurrencyId = VesselSalesInvoiceDetail.Entity.CurrencyId,
                DefaultTaxCode = VesselSalesInvoiceDetail.Entity.DefaultTaxCode,
                DepartmentId = VesselSalesInvoiceDetail.Entity.DepartmentId,
                DestinationCompanyId = VesselSalesInvoiceDetail.Entity.DestinationCompanyId,
                DestinationCoyId = VesselSalesInvoiceDetail.Entity.DestinationCoyId,
                IndId = VesselSalesInvoiceDetail.Entity.IndId,
                InvId = VesselSalesInvoiceDetail.Entity.InvId,
                InvoiceAddressPreamble = VesselSalesInvoiceDetail.Entity.InvoiceAddressPreamble,
                InvoiceCustomerRefNumber = VesselSalesInvoiceDetail.Entity.InvoiceCustomerRefNumber,
                InvoiceDate = VesselSalesInvoiceDetail.Entity.InvoiceDate,
                NoteDescription = VesselSalesInvoiceDetail.Entity.NoteDescription,
                PaymentTerm = VesselSalesInvoiceDetail.Entity.PaymentTerm,
                SourceCompanyId = VesselSalesInvoiceDetail.Entity.SourceCompanyId,
                SourceCoyId = VesselSalesInvoiceDetail.Entity.SourceCoyId,
                TaxPointDate = VesselSalesInvoiceDetail.Entity.TaxPointDate,
                Total = VesselSalesInvoiceDetail.Entity.Total,
                ReversedInvoiceId = VesselSalesInvoiceDetail.Entity.ReversedInvoiceId,
                ReversedInvoiceAttribute = VesselSalesInvoiceDetail.Entity.ReversedInvoiceAttribute,
                InvoiceCreditNoteReason = VesselSalesInvoiceDetail.Entity.InvoiceCreditNoteReason,
                InvoiceCreditNoteReasonCategoryId = VesselSalesInvoiceDetail.Entity.InvoiceCreditNoteReasonCategoryId,
            };
            request.ConsolidatedVessInvoiceDetailTemporaries = new List<ConsolidatedVessInvoiceDetailRequest>();
            // Each line entity is copied into its own request object in the same field-by-field
            // way.
            foreach (var item in VesselSalesInvoiceDetail.Entity.ConsolidatedVessInvoiceDetailTemporaries)
            {
                var consolidatedRequest = new ConsolidatedVessInvoiceDetailRequest()
                {
                    AccountId = item.AccountId,
                    Attribute = item.Attribute,
                    CurrencyId = item.CurrencyId,
                    DiscountAmount = item.DiscountAmount,
                    DiscountPercentage = item.DiscountPercentage,
                    IndId = item.IndId,
                    InvId = item.InvId,
                    Invline = item.Invline,
                    LineItemBase = item.LineItemBase,
                    LineItemDate = item.LineItemDate,
                    LineItemDesc = item.LineItemDesc,
                    LineItemEur = item.LineItemEur,
                    LineItemHcur = item.LineItemHcur,
                    LineItemLocal = item.LineItemLocal,
                    LineItemQty = item.LineItemQty,
                    LineItemRate = item.LineItemRate,
                    LineItemRef = item.LineItemRef,
                    LineItemTotal = item.LineItemTotal,
                    LineItemUom = item.LineItemUom,
                    LineItemUsd = item.LineItemUsd,
                    MultipliedBy = item.MultipliedBy,
                    TaxAmount = item.TaxAmount,
                    TaxCode = item.TaxCode,
                    IndCoyId = item.IndCoyId
                };
                if (request != null && request.ConsolidatedVessInvoiceDetailTemporaries != null)
                {
                    request.ConsolidatedVessInvoiceDetailTemporaries.Add(consolidatedRequest);
                }
            }

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            ConsolidatedPostingResult result = null;

            AddIsBusy();
            try
            {
                // A cancelled save leaves result null, which leads to the failure alert below.
                result = await VMService.DataService.SSFinanceAPI.SaveConsolidatedVesselSalesInvoice(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && !string.IsNullOrEmpty(result.InvoiceHeaderId))
            {
                AddIsBusy();
                // Document uploads need the invoice id returned by the save, so they can only run
                // after it.
                await SaveHeaderDocuments(_supplierCoyId, result.InvoiceHeaderId);
                RemoveIsBusy();

                VMService.DialogService.Alert($"Vessel sales invoice successfully saved for invoice id {result.InvoiceHeaderId}.");
                if (NavigationContext != null)
                {
                    // Clearing the dirty flag first lets the close skip the "changes will be lost"
                    // prompt. The null message, sent on this class name's token, notifies
                    // listeners registered for that token.
                    NavigationContext.ClearIsDirty();
                    Messenger.Default.Send((CreateVesselSalesInvoiceConsolidatedViewModel)null, typeof(CreateVesselSalesInvoiceConsolidatedViewModel).Name);
                    CloseAfterSave();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Critical, "Failed to save sales invoice.");
            }
        }

        /// <summary>
        /// Uploads pending documents to the saved invoice, outside edit mode only. More than 10
        /// documents, for example 11, shows an alert and uploads none, leaving the list in place.
        /// </summary>
        private async Task SaveHeaderDocuments(string coyId, string invoiceId)
        {
            if (_newDocList != null && _newDocList.Any() && !IsInEditMode)
            {
                if (_newDocList.Count <= 10)
                {
                    var documentsSavedSuccessfully = 0;
                    var fileNames = new List<string>();

                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    ApiCloudDocumentUploadResponse cloudDocument = null;
                    CloudEntityExtensionDetail extDetail = null;
                    foreach (var headerDocument in _newDocList)
                    {
                        try
                        {
                            // FileInfo.Extension includes the dot, and both sides are lowercased,
                            // so ".PDF" matches a DetExtension of ".pdf".
                            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower()))
                            {
                                extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower());
                            }
                            cloudDocument = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew() { CoyId = coyId }, invoiceId, headerDocument.FileName, headerDocument.DocumentDescription, false, extDetail, GetCurrentCancellationToken());
                        }
                        catch (OperationCanceledException)
                        {
                        }

                        // Counts only successful uploads; their descriptions are what
                        // SetLogsForDocument records.
                        if (cloudDocument != null && cloudDocument.OperationSuccess)
                        {
                            documentsSavedSuccessfully++;
                            fileNames.Add(headerDocument.DocumentDescription);
                        }
                    }

                    if (fileNames != null && fileNames.Any())
                    {
                        await SetLogsForDocument(fileNames, invoiceId);
                    }
                    // Reports partial failure; for example, 3 of 4 uploaded gives "Could not save
                    // 1 out of 4 document(s)."
                    if (_newDocList != null && documentsSavedSuccessfully != _newDocList.Count)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Critical, $"Could not save {_newDocList.Count - documentsSavedSuccessfully} out of {_newDocList.Count} document(s).");
                    }
                    // The pending list is cleaned up and dropped after an upload attempt, whether
                    // or not every file succeeded.
                    if (_newDocList != null)
                    {
                        _newDocList.Cleanup();
                        _newDocList = null;
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, $"Cannot upload more than {10} files.");
                }
            }
        }
        /// <summary>
        /// Records the uploaded document descriptions against the invoice. Every exception is
        /// swallowed, so a logging failure never interrupts the save flow.
        /// </summary>
        private async Task SetLogsForDocument(List<string> fileName, string invoiceId)
        {
            try
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var result = await VMService.DataService.AccountsServiceCoreAPI.SetDocumentLogsForSalesInvoice(new DocumentLoggerRequest { FileName = fileName, InvoiceId = invoiceId }, token);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Requires a wrapper, permission to add rows, and a line collection that is not itself in
        /// edit mode.
        /// </summary>
        private bool CanBasicLineItems()
        {
            return VesselSalesInvoiceDetail != null && VesselSalesInvoiceDetail.CanUserAddNewRows && VesselSalesInvoiceDetail.SalesInvoiceDetail != null && !VesselSalesInvoiceDetail.SalesInvoiceDetail.IsInEditMode;
        }

        /// <summary>
        /// Opens the basic line items dialog, passing the supplier and customer ids plus the base
        /// and header currencies under the keys the dialog reads.
        /// </summary>
        private void BasicLineItems()
        {
            if (VesselSalesInvoiceDetail != null)
            {
                VMService.ModuleNavigationService
                            .SalesInvoicing
                            .VesselBasicLineItemsConsolidatedDialogView(NavigationContext, new Dictionary<string, object>
                            {
                                {"AccountingCompanyId", _supplierCoyId},
                                {"ChartHeaderId", _chartHeaderId},
                                {"CustomerCompanyId", VesselSalesInvoiceDetail.DestinationCompanyId},
                                {"CustomerAccountingCompanyId", VesselSalesInvoiceDetail.DestinationCoyId},
                                {"BaseCurrency", _baseCurrency},
                                {"HeaderCurrency", VesselSalesInvoiceDetail.CurrencyId }
                            });
            }
        }
        private bool CanAddDocument()
        {
            if (VesselSalesInvoiceDetail != null)
            {
                return VesselSalesInvoiceDetail.CanUserAddNewRows && VesselSalesInvoiceDetail.SalesInvoiceDetail != null && !VesselSalesInvoiceDetail.SalesInvoiceDetail.IsInEditMode;
            }
            return true;
        }
        /// <summary>
        /// Creates the document collection on first use. It starts loading the allowed extensions
        /// without awaiting, so they may arrive after the dialog opens; SaveHeaderDocuments needs
        /// them at upload time.
        /// </summary>
        private void AddDocument()
        {
            if (_newDocList == null)
            {
                _newDocList = new SalesInvDocumentCollectionConsolidatedViewModel(NavigationContext, _supplierCoyId, _invoiceHeaderId);
            }
            _ = GetAllowedExtension(CreateCurrentCancelationToken());
            VMService.ModuleNavigationService
                .SalesInvoicing
                .VesselSalesInvoicingAddDocumentConsolidatedDialogView(NavigationContext, _newDocList, UpdateDocumentList, false);
        }

        /// <summary>
        /// Stores the allowed extension list for uploads. A cancelled call keeps the previous list.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000126", null, token);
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
        /// Replaces the collection with a new one holding the dialog's entries; the previous
        /// collection is not cleaned up here. Refreshes the count and the command states.
        /// </summary>
        private void UpdateDocumentList(object docList)
        {
            _newDocList = new SalesInvDocumentCollectionConsolidatedViewModel(NavigationContext, _supplierCoyId, _invoiceHeaderId);
            _newDocList.AddRange(new SpecialisedObservableCollection<SalesInvoicingCloudDocumentConsolidatedWrapper>(NavigationContext, docList as SpecialisedObservableCollection<SalesInvoicingCloudDocumentConsolidatedWrapper>));
            DocumentCount = _newDocList.Count;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Opens the same dialog for existing documents only, with no callback, so nothing it does
        /// updates _newDocList.
        /// </summary>
        private void ViewDocument()
        {
            if (_newDocList != null && _newDocList.Count > 0)
            {
                VMService.ModuleNavigationService.SalesInvoicing
                .VesselSalesInvoicingAddDocumentConsolidatedDialogView(NavigationContext, _newDocList, null, true);
            }
        }

        /// <summary>
        /// Any wrapper property change re-evaluates the command states, for example enabling Save
        /// once the context turns dirty.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Requires a non-null wrapper. Sets the dirty-tracking start point on the header and on
        /// every line; ToList takes a snapshot before iterating.
        /// </summary>
        public void SetMarkingdirty()
        {
            VesselSalesInvoiceDetail.SetStartMarkDirty();
            if (VesselSalesInvoiceDetail.SalesInvoiceDetail != null && VesselSalesInvoiceDetail.SalesInvoiceDetail.Any())
            {
                VesselSalesInvoiceDetail.SalesInvoiceDetail.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }

        /// <summary>
        /// Callback given to the wrapper built by GetData. It restores the stored country, lets a
        /// copy recompute values that depend on the new invoice date, and then sets the dirty
        /// baseline so that this loading counts as unchanged.
        /// </summary>
        private async void OnRefreshComplete() //We will know when the entity is assigned so we will set properties here
        {
            if (VesselSalesInvoiceDetail != null)
            {
                if (Countries != null && Countries.Any(x => x.CntId == VesselSalesInvoiceDetail.CountryId))
                {
                    VesselSalesInvoiceDetail.SelectedCountry = Countries.Where(x => x.CntId == VesselSalesInvoiceDetail.CountryId).FirstOrDefault();
                    await VesselSalesInvoiceDetail.OnSelectedCountryChanged();
                }
                if (_isCopy)
                {
                    VesselSalesInvoiceDetail.AfterInvoiceDateIsSet();
                }
            }
            SetMarkingdirty();
        }

        /// <summary>
        /// Starts with an empty list so the property is not null while the call runs; the service
        /// result then replaces it.
        /// </summary>
        private async Task GetParentChildCoyListAsync()
        {
            ParentChildCoyList = new List<AccCompanyHierarchyResponse>();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                ParentChildCoyList = await VMService.DataService.SSFinanceAPI.GetAccCompanyHierarchyDetail(_supplierCoyId, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (ParentChildCoyList != null && ParentChildCoyList.Any())
            {
                // For example, CoyId "A1" with vessel "Nova" displays as "A1 - Nova".
                ParentChildCoyList.ForEach(item => item.DisplayText = item.CoyId + " - " + item.VesselName);
            }
        }

        /// <summary>
        /// Only commands already created are raised, because each command is built lazily on first
        /// read.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            if (_basicLineItemsCommand != null)
            {
                _basicLineItemsCommand.RaiseCanExecuteChanged();
            }
            if (_addDocumentsCommand != null)
            {
                _addDocumentsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// When dirty, asks first. On "Yes" it clears the flag and calls Close again, which then
        /// takes the base path. "No" or dismissing the dialog leaves the screen open.
        /// </summary>
        public override void Close()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", delegate (bool? confirmed)
                {
                    if (confirmed.HasValue)
                    {
                        bool isConfirmed = confirmed.Value;
                        if (isConfirmed)
                        {
                            if (NavigationContext != null)
                            {
                                NavigationContext.ClearIsDirty();
                                Close();
                            }
                        }
                    }
                });
            }
            else
            {
                base.Close();
            }
        }

        /// <summary>
        /// Keeps the reference so the wrapper property raises no change here; Refresh assigns the
        /// replacement.
        /// </summary>
        private void CleanupVesselSalesInvoiceDetailBeforeRefresh()
        {
            if (_vesselSalesInvoiceDetail != null)
            {
                _vesselSalesInvoiceDetail.Cleanup();
            }
        }

        /// <summary>
        /// Releases the wrapper, currency lists and document list by writing the backing fields
        /// directly, so no change notifications are raised.
        /// </summary>
        private void CleanupVesselSalesInvoice()
        {
            if (_vesselSalesInvoiceDetail != null)
            {
                _vesselSalesInvoiceDetail.Cleanup();
                _vesselSalesInvoiceDetail = null;
            }
            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }
            if (_fullCurrencyList != null)
            {
                _fullCurrencyList.Clear();
                _fullCurrencyList = null;
            }
            if (_newDocList != null)
            {
                _newDocList.Cleanup();
                _newDocList.Clear();
                _newDocList = null;
            }
        }

        /// <summary>
        /// Releases this view model's own resources and command instances before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupVesselSalesInvoice();
            _basicLineItemsCommand = null;
            _saveCommand = null;
            _addDocumentsCommand = null;
            if (CustomerDetail != null)
            {
                CustomerDetail.Cleanup();
                CustomerDetail = null;
            }
            if (_countries != null)
            {
                _countries.Clear();
                _countries = null;
            }
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            if (_parentChildCoyList != null)
            {
                _parentChildCoyList.Clear();
                _parentChildCoyList = null;
            }
            base.Cleanup();
        }
    }
}
