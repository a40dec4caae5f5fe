/*
 * Wraps one temporary sales-invoice header for the add, copy, edit and reverse screens, and holds
 * the lookups, lists, flags and commands those screens bind to. The constructor fixes the mode
 * flags, builds the customer and client company lookups and the company-detail callouts, and
 * subscribes to recharge/recovery and HOB line messages scoped to this screen's navigation
 * context. After construction the screen calls LoadRequiredDetails to fill the header's data.
 * Setters such as SelectedInvoiceCurrency, PoNumberEdited, HideReference and IsCopyAuxDialogClosed
 * start follow-up work only when the value actually changes or the user confirms. The
 * recharge/recovery command gathers the current lines' source ids, and the messenger handlers
 * later copy the chosen lines back and refresh the aux details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;


namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
        #region Fields

        private const string invHeader = "INVHEADER";
        private const string _invDetail = "INVDETAIL";
        private AttributeManager<TemporaryInvoiceHeaderAttribute> _attributeManager;
        private bool _isDetailsLoaded;
        private int _reversalParentInvoiceAttribute;
        public string CopyInvoiceId;
        public List<TableAttribute> AttributeDefinitionsForInvoiceDetail;
        private List<TableAttribute> _attributeDefinitionsForInvoiceHeader;
        public string BaseCurrency;
        private SalesInvoiceHeaderWrapperViewModel _convertedMasterInvoice;
        /// <summary>
        /// Customer selection that is written back into CustomerLookup.SelectedItem when the user
        /// answers No to the multi-part group warning in SelectedInvoiceCurrency.
        /// </summary>
        private BaseScrollItem<CompanySearchResponse> _oldCustomer;
        private List<CompanyService> _selectedCustomerLookupCompanyDetails;
        private string _defaultTaxAccount;
        private bool _isSupplierInterCompany;
        private bool _isCustomerCompanyTypeVessel;
        private bool _isClientCompanyTypeVessel;
        private List<EntSalesInvRoutingDetails> _defInvRoutingForEntity;
        private List<DefferedMappedAccount> _deferredIncomeAccount;
        /// <summary>
        /// String keys of the same three company types given to CustomerLookup and ClientLookup,
        /// made with GetKeyValue in the constructor.
        /// </summary>
        private List<string> _customerTypesForSearch;
        public decimal? ReversalParentInvoiceTotalAmount;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Design-time constructor over an empty header.
        /// </summary>
        public SalesInvoiceHeaderWrapperViewModel()
        {
        }

        /// <summary>
        /// Wraps an invoice header for the add, copy, edit and reverse screens. Dirty marking starts
        /// only when the screen calls SetStartMarkDirty after loading; LoadRequiredDetails loads
        /// what the header needs.
        /// </summary>
        public SalesInvoiceHeaderWrapperViewModel(EvraTo.Framework.Common.Services.INavigationContext context, InvoiceHeaderTemporaryMain entity, bool isMasterRequired = false, Action onChanged = null,
            bool isFromRechargeRecoveryDialog = false, bool isAdd = false, bool isCopy = false, bool isReverse = false, bool showServiceDateValidations = false)
            : base(entity, context, false)
        {
            _isMasterRequired = isMasterRequired;
            OnChanged = onChanged;
            IsFromRechargeRecoveryDialog = isFromRechargeRecoveryDialog;
            IsAdd = isAdd;
            IsCopy = isCopy;
            IsReverse = isReverse;
            // Edit mode is derived rather than passed in: it is true only when none of add, copy
            // or reverse is set. For example isAdd=false, isCopy=false, isReverse=false gives
            // IsEdit=true, and isCopy=true gives IsEdit=false.
            IsEdit = !isAdd && !isCopy && !isReverse;
            ShowServiceDateValidations = showServiceDateValidations;
            // Currency and PO number are taken from the entity as it was when the wrapper was
            // built, so later edits can be compared with them. A null entity leaves both null, and
            // _headerCurrency is readonly, so only a constructor sets it.
            _headerCurrency = entity?.CurrencyId;
            _oldPONumber = entity?.PoNumber;
            // Starts empty here so row guids of deleted lines can be appended. The design-time
            // constructor leaves this list and every lookup below null.
            _deletedInvoiceDetailLineRowGuid = new List<string>();

            // Both lookups search only Principal, ShippingAgent and Others companies.
            var customerTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Principal, CompanyTypeEnum.ShippingAgent, CompanyTypeEnum.Others };
            _customerTypesForSearch = customerTypes.Select(x => x.GetKeyValue()).ToList();
            // The customer search also asks for AP validity, credit and inter-company accounts. A
            // change of selection runs CustomerLookup_SelectedItemChanged.
            CustomerLookup = new CompanyLookupControlViewModel(NavigationContext,
                new CompanyLookupParameters { CompanyTypes = customerTypes, FetchAPValid = true, FetchOnlyActivatedAccountingCompanies = true, ShowCredit = true, FetchInterCompany = true },
                CustomerLookup_SelectedItemChanged);
            // The client search shares the company types but only asks for activated accounting
            // companies. A change of selection runs ClientLookup_SelectedItemChanged.
            ClientLookup = new CompanyLookupControlViewModel(NavigationContext,
                new CompanyLookupParameters { CompanyTypes = customerTypes, FetchOnlyActivatedAccountingCompanies = true },
                ClientLookup_SelectedItemChanged);
            // Both callouts fetch company entity details by company id. Only the customer callout
            // is gated by CanMakeCalloutCall; the invoicing-company callout has no gate.
            CustomerDetail = new CalloutViewModel<string, CompanyEntityDetails>(NavigationContext, (companyId, token) => VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token), CanMakeCalloutCall);
            InvoicingCompanyDetail = new CalloutViewModel<string, CompanyEntityDetails>(NavigationContext, (companyId, token) => VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token));

            // Registering with NavigationContext?.ID as the MVVM Light token means only messages
            // sent with this screen's context id reach these handlers, so two open invoice screens
            // don't receive each other's lines.
            Messenger.Default.Register<IEnumerable<EntityRechargeRecoveryLinesResultViewModel>>(this, NavigationContext?.ID, AddFromRechargeRecovery);
            Messenger.Default.Register<IEnumerable<HOBBillingInputDetailsResponseViewModel>>(this, NavigationContext?.ID, AddFromHOB);
            // This token is a fixed string, not the context id, so one "IsHOB" message sets IsHOB
            // on every wrapper registered for it.
            Messenger.Default.Register<bool>(this, "IsHOB", CheckIsHOB);

            // Validation rules are added last, after the lookups and callouts they may refer to
            // already exist.
            AddValidationRules();
        }

        /// <summary>
        /// Loads the lookups, attributes, lines and company details the header needs; for a new
        /// credit note the credit attribute is set.
        /// </summary>
        public Task LoadRequiredDetails(bool isCreateCreditNote)
        {
            // Only delegates to LoadEntiyOnEntityIdChange and returns its task, so the caller can
            // await the whole load before enabling the screen.
            return LoadEntiyOnEntityIdChange(isCreateCreditNote);
        }

        #endregion Constructor

        #region Properties

        #region Child Collection

        public CalloutViewModel<string, CompanyEntityDetails> CustomerDetail { get; private set; }

        public string TaxCodeToDisplay
        {
            get
            {
                // Shows "code - description" for the tax code whose TaxCodeId equals
                // DefaultTaxCode. If DefaultTaxCode or TaxCodeList is null, or no entry matches,
                // it returns an empty string, so the binding never sees null.
                return DefaultTaxCode != null && TaxCodeList != null && TaxCodeList.Any(x => x.TaxCodeId == DefaultTaxCode) ?
                    $"{TaxCodeList.FirstOrDefault(x => x.TaxCodeId == DefaultTaxCode).TaxCode} - {TaxCodeList.FirstOrDefault(x => x.TaxCodeId == DefaultTaxCode).TaxDescription}" : "";
            }
        }

        private InvoiceLinesEditableCollectionViewModel _invoiceLinesCollection;

        public InvoiceLinesEditableCollectionViewModel InvoiceLinesCollection
        {
            get { return _invoiceLinesCollection; }
            set
            {
                // MVVM Light's Set returns true only when the new reference differs, so
                // RaiseValueChanges runs only when a different collection is assigned, not when
                // the same one is set again.
                if (Set(() => InvoiceLinesCollection, ref _invoiceLinesCollection, value))
                {
                    RaiseValueChanges();
                }
            }
        }

        #endregion Child Collection

        private CompanyLookupControlViewModel _customerLookup;

        public CompanyLookupControlViewModel CustomerLookup
        {
            get { return _customerLookup; }
            set { Set(() => CustomerLookup, ref _customerLookup, value); }
        }

        private CompanyLookupControlViewModel _clientLookup;

        public CompanyLookupControlViewModel ClientLookup
        {
            get { return _clientLookup; }
            set { Set(() => ClientLookup, ref _clientLookup, value); }
        }


        private List<Lookup> _fullCurrencyList;

        public List<Lookup> FullCurrencyList
        {
            get { return _fullCurrencyList; }
            set { Set(() => FullCurrencyList, ref _fullCurrencyList, value); }
        }

        private List<Lookup> _currencyList;

        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        private List<Lookup> _invoiceRouting;

        public List<Lookup> InvoiceRouting
        {
            get { return _invoiceRouting; }
            set
            {
                Set(() => InvoiceRouting, ref _invoiceRouting, value);
            }
        }

        private List<TaxCodeAndRateViewModel> _taxCodeList;

        public List<TaxCodeAndRateViewModel> TaxCodeList
        {
            get { return _taxCodeList; }
            set { Set(() => TaxCodeList, ref _taxCodeList, value); }
        }




        private bool _isEdit;

        public bool IsEdit
        {
            get { return _isEdit; }
            set { Set(() => IsEdit, ref _isEdit, value); }
        }

        private bool _isAdd;

        public bool IsAdd
        {
            get { return _isAdd; }
            set { Set(() => IsAdd, ref _isAdd, value); }
        }

        private bool _isReverse;

        public bool IsReverse
        {
            get { return _isReverse; }
            set { Set(() => IsReverse, ref _isReverse, value); }
        }

        private bool _isCopy;

        public bool IsCopy
        {
            get { return _isCopy; }
            set { Set(() => IsCopy, ref _isCopy, value); }
        }

        private string _poNumberEdited;

        public string PoNumberEdited
        {
            get { return _poNumberEdited; }
            set
            {
                // OnPoNumberChange runs only on a real change of the edited PO number, so setting
                // the same text again triggers no PO lookup or reset.
                if (Set(ref _poNumberEdited, value, nameof(PoNumberEdited)))
                {
                    OnPoNumberChange(value);
                }
            }
        }



        private decimal _outStandingAmount;

        public decimal OutStandingAmount
        {
            get => _outStandingAmount;
            set => Set(() => OutStandingAmount, ref _outStandingAmount, value);
        }

        private string _selectedInvoiceCurrency;

        public string SelectedInvoiceCurrency
        {
            get => _selectedInvoiceCurrency;
            // The setter never writes _selectedInvoiceCurrency itself. The value goes to
            // SetSelectedCurrencyValue only when no vessel PO is present and, for a multi-part
            // invoice, only after the user confirms.
            set
            {
                // While a vessel PO number is available, any currency change is refused with a
                // warning and the value is dropped.
                if (IsPOAvailable)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot modify 'Currency' & 'Create A/P Invoice' when 'Vessel PO No.' is available.");
                }
                else
                {
                    if (IsMultiPart)
                    {
                        // For an invoice in a multi-part group, a Yes/No dialog warns that the
                        // change breaks the group and deletes the group's non-issued invoices.
                        var req = new DialogParameters
                        {
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                            Closed = (userSelection) =>
                            {
                                // Only an explicit Yes (true) applies the currency. A null result,
                                // as when the dialog closes without a choice, is treated the same
                                // as No.
                                if (userSelection.HasValue && userSelection.Value)
                                {
                                    SetSelectedCurrencyValue(value);
                                    // After a confirmed change both the header and the lines
                                    // collection (when present) are flagged as having broken the
                                    // group.
                                    IsMultiPartInvoiceChanged = true;
                                    if (InvoiceLinesCollection != null)
                                    {
                                        InvoiceLinesCollection.IsMultiPartChanged = true;
                                    }
                                }
                                else
                                {
                                    CustomerLookup.SelectedItem = _oldCustomer;
                                }
                            },
                        };

                        VMService.DialogService.Confirm(req);
                    }
                    else
                    {
                        SetSelectedCurrencyValue(value);
                    }
                }
            }
        }

        /// <summary>
        /// True only when the user has this SalesInvoicing security key permission, the entity
        /// recoveries global setting is on, and the invoice is not a credit, partial credit,
        /// reversal or master-required invoice.
        /// </summary>
        public bool AllowRechargeRecovery =>
            VMService.ModuleService.GetSecurityKey("SalesInvoicing", "C58CE25C-DFC0-4F00-B197-C160F93794E6")
                .Permission &&
            (VMService.ModuleService.GlobalSettings.AccEntityRecoveries ||
             VMService.ModuleService.GlobalSettings.AccEntityRecoveries)
            && !IsCreditInvoice && !_isMasterRequired && !IsPartialCreditInvoice && !IsReverse;

        /// <summary>
        /// Uses exactly the same conditions as AllowRechargeRecovery, so HOB and recharge/recovery
        /// are always allowed or denied together.
        /// </summary>
        public bool AllowHOB =>
            VMService.ModuleService.GetSecurityKey("SalesInvoicing", "C58CE25C-DFC0-4F00-B197-C160F93794E6")
                .Permission &&
            (VMService.ModuleService.GlobalSettings.AccEntityRecoveries ||
             VMService.ModuleService.GlobalSettings.AccEntityRecoveries)
            && !IsCreditInvoice && !_isMasterRequired && !IsPartialCreditInvoice && !IsReverse;

        #region Copy Invoice Dialog - Aux Details Recovery / Recharge

        /// <summary>
        /// Set once from the constructor argument and never raised as a property change.
        /// </summary>
        public bool IsFromRechargeRecoveryDialog;

        private bool _isReversedEdit;
        public bool IsReversedEdit
        {
            get { return _isReversedEdit; }
            set { Set(() => IsReversedEdit, ref _isReversedEdit, value); }
        }
        private bool _isHOB;
        public bool IsHOB
        {
            get { return _isHOB; }
            set { Set(() => IsHOB, ref _isHOB, value); }
        }

        public EntityRechargeRecoverySummaryResultViewModel RechargeRecoveryInvoiceSummary;
        public List<EntityRechargeRecoveryLinesResultViewModel> RechargeRecoveryInvoiceDetails;
        public HOBBillingInputSummaryResponseViewModel HOBInvoiceSummary;
        public List<HOBBillingInputDetailsResponseViewModel> HOBInvoiceDetails;
        #endregion

        private bool _showAccountValidation;

        public bool ShowAccountValidation
        {
            get { return _showAccountValidation; }
            set { Set(() => ShowAccountValidation, ref _showAccountValidation, value); }
        }

        private bool _showServiceDateValidations;

        public bool ShowServiceDateValidations
        {
            get { return _showServiceDateValidations; }
            set { Set(() => ShowServiceDateValidations, ref _showServiceDateValidations, value); }
        }

        private bool _isServiceDateMandatoryRequired;

        public bool IsServiceDateMandatoryRequired
        {
            get { return _isServiceDateMandatoryRequired; }
            set
            {
                Set(() => IsServiceDateMandatoryRequired, ref _isServiceDateMandatoryRequired, value);
            }
        }

        private bool _isCopyAuxDialogClosed;

        /// <summary>
        /// Besides storing the flag, this setter can show an alert about the selected customer's
        /// accounting company.
        /// </summary>
        public bool IsCopyAuxDialogClosed
        {
            get { return _isCopyAuxDialogClosed; }
            set
            {
                // Work runs only on a real change of value.
                if (Set(() => IsCopyAuxDialogClosed, ref _isCopyAuxDialogClosed, value))
                {
                    if (CustomerLookup != null && CustomerLookup.SelectedItem != null &&
                        CustomerLookup.SelectedItem.Entity != null
                        && !string.IsNullOrWhiteSpace(CustomerLookup.SelectedItem.Entity.AccountingCompanyId))
                    {
                        // Only the change to true (dialog closed) calls ShowLeftManagementAlert,
                        // and only when the selected customer has a non-blank accounting company
                        // id; the change to false does nothing more.
                        if (_isCopyAuxDialogClosed)
                        {
                            ShowLeftManagementAlert(null, CustomerLookup.SelectedItem.Entity.AccountingCompanyId);
                        }

                    }
                }
            }
        }

        private bool _isRechargeRecoveryDialogOpen;

        public bool IsRechargeRecoveryDialogOpen
        {
            get { return _isRechargeRecoveryDialogOpen; }
            set { Set(() => IsRechargeRecoveryDialogOpen, ref _isRechargeRecoveryDialogOpen, value); }
        }

        private bool _isSalesOrderInvoice;

        public bool IsSalesOrderInvoice
        {
            get { return _isSalesOrderInvoice; }
            set { Set(() => IsSalesOrderInvoice, ref _isSalesOrderInvoice, value); }
        }

        private bool _hideReference;

        public bool HideReference
        {
            get { return _hideReference; }
            set
            {
                // A real change is copied into the header attribute HideReference, keeping the
                // attribute and the property in step.
                if (Set(() => HideReference, ref _hideReference, value))
                {
                    ChangeAttributeValue(_hideReference, TemporaryInvoiceHeaderAttribute.HideReference);
                }
            }
        }

        private EntityProjectLookupControlViewModel _projectLookupControl;

        public EntityProjectLookupControlViewModel ProjectLookupControl
        {
            get { return _projectLookupControl; }
            set { Set(() => ProjectLookupControl, ref _projectLookupControl, value); }
        }

        #endregion Properties

        #region Commands

        private RelayCommand _lineDuplicationCommand;
        /// <summary>
        /// Each command is created on first access and cached, so bindings always get the same
        /// instance and its CanExecute predicate.
        /// </summary>
        public RelayCommand LineDuplicationCommand => _lineDuplicationCommand ?? (_lineDuplicationCommand = new RelayCommand(DuplicateLines, CanDuplicateLine));

        private RelayCommand _basicLineItemsCommand;
        public RelayCommand BasicLineItemsCommand => _basicLineItemsCommand ?? (_basicLineItemsCommand = new RelayCommand(BasicLineItems, CanBasicLineItems));

        private RelayCommand _indirectCheckedUncheckedCommand;
        public RelayCommand IndirectCheckedUncheckedCommand => _indirectCheckedUncheckedCommand ?? (_indirectCheckedUncheckedCommand = new RelayCommand(IndirectCheckedUnchecked));

        private RelayCommand _createFromMasterCommand;

        public RelayCommand CreateFromMasterCommand
        {
            get
            {
                return _createFromMasterCommand ?? (_createFromMasterCommand = new RelayCommand(CreateFromMaster));
            }
        }

        private RelayCommand _recoveriesAndRechargeCommand;

        public RelayCommand RecoveriesAndRechargeCommand
        {
            get
            {
                return _recoveriesAndRechargeCommand ??
                       (_recoveriesAndRechargeCommand = new RelayCommand(RecoveriesAndRecharge, CanRecoveriesAndRecharge));
            }
        }

        /// <summary>
        /// The dialog cannot open with no lines collection or while a line is being edited, so
        /// lines are never collected in the middle of an edit.
        /// </summary>
        private bool CanRecoveriesAndRecharge()
        {
            return InvoiceLinesCollection != null && !InvoiceLinesCollection.IsInEditMode;
        }

        private void RecoveriesAndRecharge()
        {
            // Builds the list of source records the current lines already came from; each Lookup
            // pairs a source id with the line's AccountId.
            var selectedLines = new List<Lookup>();
            if (InvoiceLinesCollection != null && InvoiceLinesCollection.Any())
            {
                foreach (var line in InvoiceLinesCollection)
                {
                    // A line can add up to three entries, one for each non-null id (recharge
                    // detail, GL transaction, GL recovery detail). A line with all three adds
                    // three entries, and a line with none adds nothing.
                    if (line.InvoiceDetailRechargeId != null)
                    {
                        selectedLines.Add(
                            new Lookup { Identifier = line.InvoiceDetailRechargeId, Description = line.AccountId });
                    }

                    if (line.GeneralLedgerTransactionId != null)
                    {
                        selectedLines.Add(new Lookup
                        {
                            Identifier = line.GeneralLedgerTransactionId,
                            Description = line.AccountId
                        });
                    }

                    if (line.GLTransactionRecoveryDetailId != null)
                    {
                        selectedLines.Add(new Lookup
                        {
                            Identifier = line.GLTransactionRecoveryDetailId,
                            Description = line.AccountId
                        });
                    }
                }
            }

            // Opens the dialog with the supplier and customer companies, the base currency and the
            // collected source ids. Chosen lines come back through the AddFromRechargeRecovery
            // message handler.
            VMService.ModuleNavigationService.SalesInvoicing.RecoveriesAndRechargeDialogView(NavigationContext, SupplierAccountingCompanyId, CustomerCompanyId,
                CustomerAccountingCompanyId, BaseCurrency, selectedLines);
        }

        /// <summary>
        /// Message handler for lines chosen in the recharge/recovery dialog. Being async void, it
        /// is started by the messenger and not awaited by anyone.
        /// </summary>
        private async void AddFromRechargeRecovery(IEnumerable<EntityRechargeRecoveryLinesResultViewModel> rechargeLines)
        {
            // The previous token is released before a new one is made, and the new token is passed
            // to the copy. Aux details refresh only after the copy finishes.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await CopyRechareRecoveryLinesToInvoiceDetailLines(rechargeLines, token);
            await GetUpdatedAuxDetails();
        }

        /// <summary>
        /// Same sequence as AddFromRechargeRecovery, but for HOB billing lines, which are copied by
        /// CopyHOBToInvoiceDetailLines.
        /// </summary>
        private async void AddFromHOB(IEnumerable<HOBBillingInputDetailsResponseViewModel> rechargeLines)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await CopyHOBToInvoiceDetailLines(rechargeLines, token);
            await GetUpdatedAuxDetails();
        }

        /// <summary>
        /// Handler for the "IsHOB" message; it only stores the received flag in IsHOB.
        /// </summary>
        private void CheckIsHOB(bool isHOB)
        {
            IsHOB = isHOB;
        }
       
        #endregion Commands

        #region Actions
        public Action OnChanged;

        private Action<bool> _onEditPoChange;

        public Action<string> SetHeaderCurrency;

        #endregion Actions

        #region Other Fields

        private string _coyId;

        private string _chartHeaderId;

        private string _supplierCompanyName;

        private SpecialisedObservableCollection<InvoiceDetailTemporaryMainWrapperViewModel> _invoiceDetails;

        private List<AccountingCompanyBankDetail> _supplierBankList;
        private List<AccountingCompanyBankDetail> _bankList;
        private bool _isbankEnabled;

        private bool _createAPInvoice;

        private bool _forceOwnerAddress;

        private bool _goods;

        private bool _showLineItemDate;

        private bool _showZeroTotalLines;

        private bool _removeCoverInvoice;

        private bool _indirect;

        private bool _isCreditInvoice;

        private bool _isPartialCreditInvoice;

        private bool _isAuxMissing;
        public bool _isAttributeVisible;

        private bool _isMasterRequired;

        private List<string> _deletedInvoiceDetailLineRowGuid;

        #endregion Other Fields
        private CreateScheduleRequestViewModel _scheduleRequest;

        private bool _isMasterChanged;
        private string _oldPONumber;

        private List<Lookup> _invoiceRoutingList;

        private PurchOrderDetails _purchaseOrder;

        private string _previousPoNumber;
        private bool _isRechargeRecovery;

        private readonly string _headerCurrency;

        private InvoiceTemplateTypes _selectedInvoiceTemplateValue;

        private bool _isMultiPart;

        private bool _isCreateAPEnabled;

        private string _clientCompanyName;

    }
}
