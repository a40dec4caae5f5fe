/*
 * Wraps a master invoice template request for editing. It loads lookup data in parallel, exposes
 * currency, bank and invoice routing lists, and folds six boolean flags into the single integer
 * HMIAttribute through an attribute manager. The flag setters only update HMIAttribute once
 * LoadRequiredDetails has built that manager from the loaded header attributes. Before that, they
 * change only their backing fields. A currency change flows through AfterCurrencyIdChanged into
 * BindBankList, which filters the cached supplier banks and selects the first match. Cleanup
 * empties the cached lists and drops the manager before handing over to the base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class SalesInvoiceWrapperViewModel : SaveAutoMasterInvoiceRequestViewModel
    {
        #region Fields
        /// <summary>
        /// Table name passed to GetTableAttributesByName to fetch the attribute definitions behind
        /// the header flags.
        /// </summary>
        private const string attributeHeader = "FNHOBMasterInvTemplate";

       /// <summary>
       /// Created in SetInitialAttribute from the loaded definitions and the current HMIAttribute.
       /// While it is null, ChangeAttributeValue does nothing.
       /// </summary>
       private AttributeManager<FNHOBMasterInvTemplateEnum> _attributeManager;
        private string _supplierCompanyName;
        private List<Lookup> _fullCurrencyList;
        private List<Lookup> _currencyList;
        private bool _isbankEnabled;
        /// <summary>
        /// Every bank detail of the supplier company, cached by LoadRequiredDetails. BankList holds
        /// the subset for the current currency.
        /// </summary>
        private List<AccountingCompanyBankDetail> _supplierBankList;
        private List<AccountingCompanyBankDetail> _bankList;
        private bool _createAPInvoice;
        private bool _forceOwnerAddress;
        private bool _goods;
        private bool _showLineItemDate;
        private bool _showZeroTotalLines;
        private bool _removeCoverInvoice;
        /// <summary>
        /// Kept false while LoadRequiredDetails runs, so BindBankList does not show its
        /// missing-bank alert during loading.
        /// </summary>
        private bool _isDetailsLoaded;
        private bool _isAdd;
        private bool _isEdit;
        private bool _isReverse;
        private bool _isCopy;
        private bool _isReversedEdit;
        #endregion

        #region Properties
        /// <summary>
        /// Also notifies SrcCoyId and InvoicingCompany, so a binding to the combined label
        /// refreshes when the name arrives.
        /// </summary>
        public string SupplierCompanyName { get => _supplierCompanyName; set { Set(() => SupplierCompanyName, ref _supplierCompanyName, value); RaisePropertyChanged(() => SrcCoyId);  RaisePropertyChanged(() => InvoicingCompany);} }
        /// <summary>
        /// Null parts become empty text. For example, SrcCoyId "C01" with no name yields "C01 - ".
        /// </summary>
        public string InvoicingCompany => $"{SrcCoyId??""} - {SupplierCompanyName??""}";
        public CalloutViewModel<string, CompanyEntityDetails> InvoicingCompanyDetail { get; private set; }
        public List<Lookup> FullCurrencyList { get => _fullCurrencyList; set => Set(() => FullCurrencyList, ref _fullCurrencyList, value); }
        public List<Lookup> CurrencyList { get => _currencyList; set => Set(() => CurrencyList, ref _currencyList, value); }
        public bool IsbankEnabled { get => _isbankEnabled; set => Set(() => IsbankEnabled, ref _isbankEnabled, value); }
        public List<AccountingCompanyBankDetail> BankList { get => _bankList; set => Set(() => BankList, ref _bankList, value); }
        public List<Lookup> InvoiceRouting { get => _invoiceRouting; set => Set(() => InvoiceRouting, ref _invoiceRouting, value); }
        /// <summary>
        /// Built from the enum on every read.
        /// </summary>
        public IEnumerable<KeyValuePair<InvoiceTemplateTypes, string>> InvoiceTemplateTypesList => EnumsHelper.GetEnumDataSource<InvoiceTemplateTypes>();

        private InvoiceTemplateTypes _selectedInvoiceTemplateValue;
        private List<Lookup> _invoiceRouting;
        private InvoiceAccCompanyApinhOriginMain _invoiceApOriginDetails;

        public InvoiceTemplateTypes SelectedInvoiceTemplateValue
        {
            get => _selectedInvoiceTemplateValue;
            set {
                // Set returns true only on an actual change. ITLId then receives the key of the
                // chosen template, and that is the value the template validation rule checks.
                if (Set(() => SelectedInvoiceTemplateValue, ref _selectedInvoiceTemplateValue, value))
                {
                    ITLId = EnumsHelper.GetKeyValue(value);
                }
            }
        }
        public bool CreateAPInvoice
        {
            get => _createAPInvoice;
            set {
                // Each flag setter follows this pattern. On a real change, the matching attribute
                // is added or removed and HMIAttribute is rewritten with the combined value.
                if (Set(() => CreateAPInvoice, ref _createAPInvoice, value))
                {                   
                    ChangeAttributeValue(_createAPInvoice, FNHOBMasterInvTemplateEnum.CreateAPInv);
                }
            }
        }
        public bool ForceOwnerAddress
        {
            get => _forceOwnerAddress;
            set
            {
                if (Set(() => ForceOwnerAddress, ref _forceOwnerAddress, value))
                {
                    ChangeAttributeValue(_forceOwnerAddress, FNHOBMasterInvTemplateEnum.ForceOwnerAdd);
                }
            }
        }
        public bool Goods
        {
            get => _goods;
            set
            {
                if (Set(() => Goods, ref _goods, value))
                {
                    ChangeAttributeValue(_goods, FNHOBMasterInvTemplateEnum.Goods);
                }
            }
        }
        public bool ShowLineItemDate
        {
            get => _showLineItemDate;
            set
            {
                if (Set(() => ShowLineItemDate, ref _showLineItemDate, value))
                {
                    ChangeAttributeValue(_showLineItemDate, FNHOBMasterInvTemplateEnum.ShowLIDate);
                }
            }
        }
        public bool ShowZeroTotalLines
        {
            get => _showZeroTotalLines;
            set
            {
                if (Set(() => ShowZeroTotalLines, ref _showZeroTotalLines, value))
                {
                    ChangeAttributeValue(_showZeroTotalLines, FNHOBMasterInvTemplateEnum.ShowZeroTotal);
                }
            }
        }
        public bool RemoveCoverInvoice
        {
            get => _removeCoverInvoice;
            set
            {
                if (Set(() => RemoveCoverInvoice, ref _removeCoverInvoice, value))
                {
                    // This flag is stored under the RemoveExchRate attribute.
                    ChangeAttributeValue(_removeCoverInvoice, FNHOBMasterInvTemplateEnum.RemoveExchRate);
                }
            }
        }
        /// <summary>
        /// IsReversedEdit is read by BindBankList and AfterCurrencyIdChanged. When it is true,
        /// IsbankEnabled is set to false whenever a currency is bound.
        /// </summary>
        public bool IsAdd { get => _isAdd; set => Set(() => IsAdd, ref _isAdd, value); }
        public bool IsEdit { get => _isEdit; set => Set(() => IsEdit, ref _isEdit, value); }
        public bool IsReverse { get => _isReverse; set => Set(() => IsReverse, ref _isReverse, value); }
        public bool IsCopy { get => _isCopy; set => Set(() => IsCopy, ref _isCopy, value); }
        public bool IsReversedEdit { get => _isReversedEdit; set => Set(()=> IsReversedEdit, ref _isReversedEdit, value); }

        public InvoiceAccCompanyApinhOriginMain InvoiceApOriginDetails
        {
            get => _invoiceApOriginDetails;
            set => Set(() => InvoiceApOriginDetails, ref _invoiceApOriginDetails, value);
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Wraps a master invoice template request of the auto master invoice screen.
        /// </summary>
        public SalesInvoiceWrapperViewModel(EvraTo.Framework.Common.Services.INavigationContext context, SaveAutoMasterInvoiceRequest entity)
            : base(entity, context)
        {
        }

        #endregion

        #region Functions

        /// <summary>
        /// Starts six independent requests with one shared token and awaits them together. An
        /// OperationCanceledException is swallowed, so whatever finished can still be applied.
        /// Results are then copied into the bindable properties, each with a fallback when its
        /// request produced nothing.
        /// </summary>
        public async Task LoadRequiredDetails(bool isCreateCreditNote = false)
        {
            _isDetailsLoaded = false;
            Task<List<Lookup>> invoiceRouting = null;
            Task<List<Lookup>> fullCurrencyList = null;
            Task<List<AccountingCompanyBankDetail>> bankList = null;
            Task<List<TableAttribute>> headerTableAttributes = null;
            Task<List<CmpCurrDetail>> supplierCurrencies = null;
            Task<InvoiceAccCompanyApinhOriginMain> invoiceApOriginDetails = null;

            try
            {
                var token = CreateCurrentCancelationToken();
                await Task.WhenAll(invoiceApOriginDetails = GetTemplateApinhOrigin(SrcCoyId, token),
                invoiceRouting = GetInvoiceRoutingList(token),
                fullCurrencyList = GetCurrencyLookup(token),
                bankList = GetSupplierBanks(SrcCmpId, token),
                supplierCurrencies = GetSupplierCurrencies(SrcCmpId, token),
                headerTableAttributes = GetHeaderTableAttributeList(token)).WithCatchCancellation();
            }
            catch (OperationCanceledException) { }
            finally {  }
            // Any task that did not run to completion is discarded here. Reading Result on a
            // canceled or faulted task would throw, so this keeps the code below away from it.
            if (invoiceRouting != null && invoiceRouting.Status != TaskStatus.RanToCompletion) invoiceRouting = null;
            if (fullCurrencyList != null && fullCurrencyList.Status != TaskStatus.RanToCompletion) fullCurrencyList = null;
            if (bankList != null && bankList.Status != TaskStatus.RanToCompletion) bankList = null;
            if (headerTableAttributes != null && headerTableAttributes.Status != TaskStatus.RanToCompletion) headerTableAttributes = null;
            if (supplierCurrencies != null && supplierCurrencies.Status != TaskStatus.RanToCompletion) supplierCurrencies = null;
            if (invoiceApOriginDetails != null && invoiceApOriginDetails.Status != TaskStatus.RanToCompletion) invoiceApOriginDetails = null;

            // Falls back to an empty list rather than null.
            if (invoiceRouting != null && invoiceRouting.Result != null && invoiceRouting.Result.Any())
            {
                InvoiceRouting = invoiceRouting.Result.OrderBy(x => x.Description).ToList();
            } else
            {
                InvoiceRouting = new List<Lookup>();
            }
            // Both the full currency list and the supplier currencies must be available. Otherwise
            // FullCurrencyList and CurrencyList keep their previous values.
            if (fullCurrencyList != null)
            {
                if (supplierCurrencies != null && supplierCurrencies.Result != null)
                {
                    // The currently selected currency is appended when the supplier does not list
                    // it, so it remains selectable. For example, if the supplier has USD and EUR
                    // and CurId is GBP, GBP is added.
                    if (!supplierCurrencies.Result.Any(x => x.CurId == CurId) && !string.IsNullOrWhiteSpace(CurId))
                        supplierCurrencies.Result.Add(new CmpCurrDetail { CurId = CurId });
                    var curList = supplierCurrencies.Result.OrderByDescending(x => x.CmcDefault).Select(x => x.CurId).ToList();
                    FullCurrencyList = fullCurrencyList.Result;
                    // Keeps only full-list entries whose Identifier appears among the supplier
                    // currencies. The result follows the order of the full list.
                    CurrencyList = FullCurrencyList.Where(x => curList.Contains(x.Identifier)).ToList();
                }
            }
            // If the bank request failed, the previous cache is kept.
            if (bankList != null)
            {
                _supplierBankList = bankList.Result;
            }
            // Receives the possibly null attribute task. The flags are only initialized when the
            // definitions loaded.
            SetInitialAttribute(isCreateCreditNote, headerTableAttributes);
            // An empty instance replaces a missing result, so bindings never see null.
            if (invoiceApOriginDetails != null && invoiceApOriginDetails.Result != null)
            {
                InvoiceApOriginDetails = invoiceApOriginDetails.Result;
            }
            else
            {
                InvoiceApOriginDetails = new InvoiceAccCompanyApinhOriginMain();
            }
            // From here on, BindBankList may alert about a currency without banks.
            _isDetailsLoaded = true;
        }

        /// <summary>
        /// Builds the attribute manager from the definitions and the stored HMIAttribute, then
        /// reads each flag from it. It writes the backing fields directly so the setters, and
        /// through them ChangeAttributeValue, do not fire during loading. Notifications are then
        /// raised by hand. Finally, HMIAttribute is written back from the manager's combined value.
        /// When the definitions are missing, the manager and flags keep whatever they held.
        /// </summary>
        private void SetInitialAttribute(bool isCreateCreditNote, Task<List<TableAttribute>> headerTableAttributes)
        {
            if (headerTableAttributes != null && headerTableAttributes.Result != null)
            {
                _attributeManager = new AttributeManager<FNHOBMasterInvTemplateEnum>(headerTableAttributes.Result, HMIAttribute);
                _createAPInvoice = _attributeManager.AttributeExists(FNHOBMasterInvTemplateEnum.CreateAPInv);
                _goods = _attributeManager.AttributeExists(FNHOBMasterInvTemplateEnum.Goods);
                _forceOwnerAddress = _attributeManager.AttributeExists(FNHOBMasterInvTemplateEnum.ForceOwnerAdd);
                _showLineItemDate = _attributeManager.AttributeExists(FNHOBMasterInvTemplateEnum.ShowLIDate);
                _showZeroTotalLines = _attributeManager.AttributeExists(FNHOBMasterInvTemplateEnum.ShowZeroTotal);
                _removeCoverInvoice = _attributeManager.AttributeExists(FNHOBMasterInvTemplateEnum.RemoveExchRate);

                RaisePropertyChanged(() => CreateAPInvoice);
                RaisePropertyChanged(() => Goods);
                RaisePropertyChanged(() => ForceOwnerAddress);
                RaisePropertyChanged(() => ShowLineItemDate);
                RaisePropertyChanged(() => ShowZeroTotalLines);
                RaisePropertyChanged(() => RemoveCoverInvoice);
                HMIAttribute = (int)_attributeManager.CurrentAttributeValue;
            }
        }
        /// <summary>
        /// Rewrites each description as identifier plus description, for example "USD - US Dollar".
        /// A null or empty result is returned unchanged.
        /// </summary>
        private async Task<List<Lookup>> GetCurrencyLookup(CancellationToken token)
        {
            var lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);

            if (lookups != null && lookups.Any())
                lookups = lookups.Select(l => new Lookup
                {
                    Identifier = l.Identifier,
                    Description = l.Identifier + " - " + l.Description
                }).ToList();
            return lookups;
        }
        /// <summary>
        /// Returns null without a service call for a blank supplier id. In that case
        /// LoadRequiredDetails leaves both currency lists unset.
        /// </summary>
        private async Task<List<CmpCurrDetail>> GetSupplierCurrencies(string supplierCompanyId, CancellationToken token)
        {
            List<CmpCurrDetail> supplierCurrencyList = null;

            if (!string.IsNullOrWhiteSpace(supplierCompanyId))
            {
                supplierCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(new List<string> { supplierCompanyId }, token);
            }
            return supplierCurrencyList;
        }
        /// <summary>
        /// Requests departments valid for the entity and returns them sorted by description. Null
        /// or empty results pass through.
        /// </summary>
        private async Task<List<Lookup>> GetInvoiceRoutingList(CancellationToken token)
        {
            var invoiceRouting = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter { IsValidForEntity = true }, false, token);

            if (invoiceRouting != null && invoiceRouting.Any())
                invoiceRouting = invoiceRouting.OrderBy(x => x.Description).ToList();
            return invoiceRouting;
        }
        /// <summary>
        /// Does nothing for a null currency. Otherwise it filters the cached supplier banks by
        /// currency and preselects the first match. For example, banks A (USD), B (EUR) and C (USD)
        /// with currency USD give BankList [A, C] and BADId set to A's BankId. When the cache is
        /// null or empty, BankList and BADId are left untouched.
        /// </summary>
        public void BindBankList(string currency)
        {            
            if (currency != null)
            {
                IsbankEnabled = !IsReversedEdit;
                if (_supplierBankList != null && _supplierBankList.Any())
                {
                    BankList = _supplierBankList.Where(x => x.CurrencyId == currency).ToList();

                    if (BankList.Count >= 1)
                    {
                        BADId = BankList.Select(x => x.BankId).FirstOrDefault();
                    }
                    // The alert is shown only after loading has finished, and only when the
                    // supplier has banks but none in this currency.
                    if (!BankList.Any()&& _isDetailsLoaded)
                    {
                        VMService.DialogService.Alert($" Bank does not exist for currency '{currency}'.");
                    }
                }
            }
        }
        /// <summary>
        /// Returns null for a blank supplier id, so LoadRequiredDetails treats the bank cache as
        /// not loaded.
        /// </summary>
        public async Task<List<AccountingCompanyBankDetail>> GetSupplierBanks(string supplierCompanyId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(supplierCompanyId))
            {
                var supplierBankList = await VMService.DataService.AccountsServiceCoreAPI.GetCompanyBankDetails(new GetCompanyBankDetailsRequest
                {
                    CompanyId = supplierCompanyId,
                    IsMaskDetails = false,
                }, token);
                return supplierBankList;
            }
            return null;
        }

        /// <summary>
        /// The result may be null. SetInitialAttribute then skips flag initialization.
        /// </summary>
        public async Task<List<TableAttribute>> GetHeaderTableAttributeList(CancellationToken token)
        {
            var result = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(attributeHeader, token);
            return result;
        }

        /// <summary>
        /// Each rule returns an error message when its field is blank and null when valid. The
        /// template rule is keyed by SelectedInvoiceTemplateValue but checks ITLId, which that
        /// property's setter fills.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(nameof(CurId), () =>
            {
                if (string.IsNullOrWhiteSpace(CurId))
                {
                    return "Currency is Missing.";
                }
                return null;
            });
            ValidationRules.Add(nameof(SelectedInvoiceTemplateValue), () =>
            {
                if (string.IsNullOrWhiteSpace(ITLId))
                {
                    return "Invoice template is missing.";
                }
                return null;
            });
            ValidationRules.Add(nameof(HMIDesc), () =>
            {
                if (string.IsNullOrWhiteSpace(HMIDesc))
                {
                    return "Description is missing.";
                }
                return null;
            });
            ValidationRules.Add(nameof(HMIMasterName), () =>
            {
                if (string.IsNullOrWhiteSpace(HMIMasterName))
                {
                    return "Master name is missing.";
                }
                return null;
            });
            ValidationRules.Add(nameof(FNLLineAttribute), () =>
            {
                if (string.IsNullOrWhiteSpace(FNLLineAttribute))
                {
                    return "Consume from is missing.";
                }
                return null;
            });
            ValidationRules.Add(nameof(DepId), () =>
            {
                if (string.IsNullOrWhiteSpace(DepId))
                {
                    return "Invoice Routing is missing.";
                }
                return null;
            });
        }
        /// <summary>
        /// Adds or removes one attribute and then rewrites HMIAttribute with the manager's combined
        /// value. Without a manager the call does nothing, so toggles made before loading are not
        /// reflected in HMIAttribute.
        /// </summary>
        private void ChangeAttributeValue(bool attributeAdded, FNHOBMasterInvTemplateEnum attribute )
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
                HMIAttribute = (int)_attributeManager.CurrentAttributeValue;
            }
        }
        /// <summary>
        /// Clearing BADId first ensures a bank chosen for the old currency never stays selected.
        /// BindBankList then selects the first bank in the new currency. A null currency disables
        /// bank selection and leaves BADId null.
        /// </summary>
        protected override void AfterCurrencyIdChanged()
        {
            BADId = null;
            if (CurId != null)
            {
                IsbankEnabled = !IsReversedEdit;
                BindBankList(CurId);
            }
            else
            { IsbankEnabled = false; }
        }

        /// <summary>
        /// Base validation runs first. IsValid is only consulted when the base validation passes.
        /// </summary>
        public override bool Validate()
        {
            return base.Validate() && IsValid;
        }
      
        #endregion

        #region Constructor

        /// <summary>
        /// Returns null without a service call for a blank company id. LoadRequiredDetails replaces
        /// a null result with an empty instance.
        /// </summary>
        private async Task<InvoiceAccCompanyApinhOriginMain> GetTemplateApinhOrigin(string coyId, CancellationToken token)
        {
            InvoiceAccCompanyApinhOriginMain templateApinhOrigin = null;
            if (!String.IsNullOrWhiteSpace(coyId))
            {
                templateApinhOrigin = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceAPOriginByCoy(coyId, token);
            }
            return templateApinhOrigin;
        }
        #endregion
        #region Cleanup

        /// <summary>
        /// Empties and releases the cached lists and the attribute manager by writing the fields
        /// directly, so no change notifications are raised. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_attributeManager != null)
            {
                _attributeManager = null;
            }
            if(_supplierBankList != null)
            {
                _supplierBankList.Clear();
                _supplierBankList = null;
            }

            if(_fullCurrencyList != null)
            {
                _fullCurrencyList.Clear();
                _fullCurrencyList = null;
            }
            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }
            if(_bankList != null)
            {
                _bankList.Clear();
                _bankList = null;
            }
            _invoiceRouting = null;
            _supplierCompanyName = null;
            if (_invoiceApOriginDetails != null)
            {
                _invoiceApOriginDetails = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
