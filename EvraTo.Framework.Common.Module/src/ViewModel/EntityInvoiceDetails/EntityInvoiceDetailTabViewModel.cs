/*
 * Shows the details of one entity invoice in a tab: it loads the invoice header, then either
 * purchase-order invoice lines or ledger detail lines, and exposes derived figures, flags and
 * navigation commands. Refresh drives the loading: it checks the chat permission, reads module
 * rights, then runs GetData, and only then computes the discount figures and notifies the owner
 * through the refresh callback. GetData picks the loading path from the header: AstId matching the
 * purchase-invoice key fills PoInvoiceLineDetail, and any other invoice fills InvoiceDetails. For
 * spare-part invoices it also fetches company names for the lines. Each service call is bracketed
 * by AddIsBusy and RemoveIsBusy and runs on the base class's current cancellation token. Cleanup
 * releases the collections, the callback and the cached commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    /// <summary>
    /// Tab view model typed on EntityInvoiceHeader, so Refresh takes the header whose company and
    /// voucher number select the invoice to load.
    /// </summary>
    public class EntityInvoiceDetailTabViewModel : TabItemViewModel<EntityInvoiceHeader>
    {
        #region Attributes

        /// <summary>
        /// Set only by Refresh, as the discount amount's share of the invoice amount in percent,
        /// rounded to two places.
        /// </summary>
        private decimal _discountPercent;
        /// <summary>
        /// Set by GetModuleRights from the module list; the property is read-only, so the change is
        /// raised by hand there.
        /// </summary>
        private bool _hasLedgerAccess;
        private bool _isApplicableForDiscount;
        /// <summary>
        /// Set to "AUTO" by each Refresh that loads a header; NavigateToLedger passes it as the
        /// voucher id and uses it in the ledger key.
        /// </summary>
        private string _gltVoucher;
        /// <summary>
        /// Last company result from GetCompany; it stays set between calls, so a cancelled lookup
        /// leaves the previous company here.
        /// </summary>
        private CompanyEntityDetails _companyResult = null;
        /// <summary>
        /// The _po service type
        /// </summary>
        private EntityPurchaseOrderType? _poServiceType;

        /// <summary>
        /// The _invoice header
        /// </summary>
        private EntityInvoiceHeader _invoiceHeader;

        /// <summary>
        /// The _po invoice line detail
        /// </summary>
        private SpecialisedObservableCollection<EntityPOInvoiceOrderLineDetailViewModel> _poInvoiceLineDetail;

        /// <summary>
        /// The _invoice details
        /// </summary>
        private EntityInvoiceDetailsLinesCollectionViewModel _invoiceDetails;

        /// <summary>
        /// The _pay run visible
        /// </summary>
        private bool _isPayrunVisible;

        /// <summary>
        /// The _has procurement access
        /// </summary>
        private bool _hasProcumentMaintenanceRights;

        /// <summary>
        /// The _can navigate purchase order
        /// </summary>
        private bool _canNavigatePurchaseOrder;

        /// <summary>
        /// The _is purchase invoice
        /// </summary>
        private bool _isPurchaseInvoice;

        /// <summary>
        /// The _on refresh completed
        /// </summary>
        private Action<bool> _onRefreshCompleted;

        /// <summary>
        /// Company name shown for a recharge line, filled from the company lookup in GetCompany.
        /// </summary>
        private string _rechargeCompanyName;
        /// <summary>
        /// Description of the company type whose recharge metadata matches the selected line's
        /// RechargeType.
        /// </summary>
        private string _selectedCompanyType;
        /// <summary>
        /// Gate for the chat features: Refresh can keep it true or turn it false, but does not turn
        /// it on.
        /// </summary>
        private bool _showVChat;
        /// <summary>
        /// Candidate company types for RechargeRecovery, tried in this order; the first one whose
        /// recharge metadata code matches wins.
        /// </summary>
        private List<CompanyTypeEnum> _companyTypeList = new List<CompanyTypeEnum> { CompanyTypeEnum.AccountCompany, CompanyTypeEnum.Owners, CompanyTypeEnum.ThirdParty };

        /// <summary>
        /// True only for accrued-item invoices, set in GetData.
        /// </summary>
        private bool _isAdditionalDocumentVisible;
        /// <summary>
        /// Set to true in GetData for spare-part invoices that have detail lines; the shown code
        /// does not reset it to false.
        /// </summary>
        private bool _isMultiInvoiceNonPo;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// Gets the invoice amount.
        /// </summary>
        /// <value>
        /// The invoice amount.
        /// </value>
        public decimal InvoiceAmount
        {
            get
            {
                // Computed from the header with no backing field, so code that replaces the header
                // must raise this property itself. Example: a null header or a null Amount gives
                // 0.00.
                return InvoiceHeader == null || !InvoiceHeader.Amount.HasValue ? 
                    0.00m : InvoiceHeader.Amount.Value;
            }
        }

        public decimal InvoiceAmountFunctional
        {
            get
            {
                // Same pattern as InvoiceAmount but for the functional-currency amount; notified
                // explicitly after each header load.
                return InvoiceHeader == null || !InvoiceHeader.FunctionalAmount.HasValue
                    ? 0.00m
                    : InvoiceHeader.FunctionalAmount.Value;
            }
        }

        /// <summary>
        /// Read-only; Refresh writes the field and raises the change itself.
        /// </summary>
        public decimal DiscountPercent
        {
            get
            {
                return _discountPercent;
            }
        }

        /// <summary>
        /// True when the module list holds a module named "Ledger".
        /// </summary>
        public bool HasLedgerAccess
        {
            get
            {
                return _hasLedgerAccess;
            }
        }

        /// <summary>
        /// True only while the loaded header has a positive discount amount and a non-null amount.
        /// </summary>
        public bool IsApplicableForDiscount
        {
            get
            {
                return _isApplicableForDiscount;
            }
        }

        /// <summary>
        /// Read-only; null until a Refresh has loaded a header.
        /// </summary>
        public string GltVoucher
        {
            get
            {
                return _gltVoucher;
            }
        }

        /// <summary>
        /// Gets or sets the po service type.
        /// </summary>
        /// <value>
        /// The po service type.
        /// </value>
        public EntityPurchaseOrderType? PoServiceType
        {
            get { return _poServiceType; }
            // The expression-based Set raises PropertyChanged only when the value changes.
            set { Set(() => PoServiceType, ref _poServiceType, value); }
        }

        /// <summary>
        /// Gets or sets the invoice header.
        /// </summary>
        /// <value>
        /// The invoice header.
        /// </value>
        public EntityInvoiceHeader InvoiceHeader
        {
            get { return _invoiceHeader; }
            set { Set(() => InvoiceHeader, ref _invoiceHeader, value); }
        }

        /// <summary>
        /// Gets or sets the po invoice line detail.
        /// </summary>
        /// <value>
        /// The po invoice line detail.
        /// </value>
        public SpecialisedObservableCollection<EntityPOInvoiceOrderLineDetailViewModel> PoInvoiceLineDetail
        {
            get { return _poInvoiceLineDetail; }
            set { Set(() => PoInvoiceLineDetail, ref _poInvoiceLineDetail, value); }
        }

        /// <summary>
        /// Gets or sets the invoice details.
        /// </summary>
        /// <value>
        /// The invoice details.
        /// </value>
        public EntityInvoiceDetailsLinesCollectionViewModel InvoiceDetails
        {
            get
            {
                return _invoiceDetails;
            }
            set
            {
                // Uses the name-based Set overload; it behaves like the other setters and raises
                // the change only when the reference differs.
                Set(ref _invoiceDetails, value, nameof(InvoiceDetails));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pay run visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is pay run visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsPayrunVisible
        {
            get { return _isPayrunVisible; }
            set { Set(() => IsPayrunVisible, ref _isPayrunVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether  [has procurement access].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [has procurement access]; otherwise, <c>false</c>.
        /// </value>
        public bool HasProcumentMaintenanceRights
        {
            get { return _hasProcumentMaintenanceRights; }
            set { Set(() => HasProcumentMaintenanceRights, ref _hasProcumentMaintenanceRights, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can navigate purchase order.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can navigate purchase order; otherwise, <c>false</c>.
        /// </value>
        public bool CanNavigatePurchaseOrder
        {
            get { return _canNavigatePurchaseOrder; }
            set { Set(() => CanNavigatePurchaseOrder, ref _canNavigatePurchaseOrder, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is purchase invoice.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is purchase invoice; otherwise, <c>false</c>.
        /// </value>
        public bool IsPurchaseInvoice
        {
            get { return _isPurchaseInvoice; }
            set { Set(() => IsPurchaseInvoice, ref _isPurchaseInvoice, value); }
        }

        /// <summary>
        /// Gets or sets the name of the recharge company.
        /// </summary>
        /// <value>
        /// The name of the recharge company.
        /// </value>
        public string RechargeCompanyName
        {
            get { return _rechargeCompanyName; }
            set { Set(() => RechargeCompanyName, ref _rechargeCompanyName, value); }
        }

        /// <summary>
        /// Gets or sets the type of the selected company.
        /// </summary>
        /// <value>
        /// The type of the selected company.
        /// </value>
        public string SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set { Set(() => SelectedCompanyType, ref _selectedCompanyType, value); }
        }

        /// <summary>
        /// Refresh recomputes this flag before loading; when it ends true, InitializeChatDetails
        /// runs after the header is loaded.
        /// </summary>
        public bool ShowVChat
        {
            get
            {
                return _showVChat;
            }
            set
            {
                Set(() => ShowVChat, ref _showVChat, value);
            }
        }

        public bool IsAdditionalDocumentVisible
        {
            get
            {
                return _isAdditionalDocumentVisible;
            }
            set
            {
                Set(() => IsAdditionalDocumentVisible, ref _isAdditionalDocumentVisible, value);
            }
        }

        /// <summary>
        /// Marks a spare-part invoice with detail lines; bound for display only within this class.
        /// </summary>
        public bool IsMultiInvoiceNonPo
        {
            get { return _isMultiInvoiceNonPo; }
            set { Set(() => IsMultiInvoiceNonPo, ref _isMultiInvoiceNonPo, value); }
        }
        #endregion Properties

        #region Commands

        private RelayCommand _downloadDocumentCommand;

        public RelayCommand DownloadDocumentCommand
        {
            get
            {
                // Commands are created lazily on first read and cached. Cleanup nulls the field,
                // so a later read builds a new command. CanDownloadDocument enables it only when
                // the header carries a document id.
                return _downloadDocumentCommand ?? (_downloadDocumentCommand = new RelayCommand(DownloadDocument, CanDownloadDocument));
            }
        }

        private RelayCommand<EntityInvoiceHeader> _navigateToOrderCommand;

        public RelayCommand<EntityInvoiceHeader> NavigateToOrderCommand
        {
            get
            {
                // Takes the invoice from the command parameter rather than InvoiceHeader, so the
                // binding decides which header is used.
                return _navigateToOrderCommand ?? (_navigateToOrderCommand = new RelayCommand<EntityInvoiceHeader>(NavigateOrder));
            }
        }

        private RelayCommand<object> _supplierDetailCommand;

        public RelayCommand<object> SupplierDetailCommand
        {
            get
            {
                // The parameter is typed object; ViewSupplierDetail acts only when it is a
                // non-blank string.
                return _supplierDetailCommand ?? (_supplierDetailCommand = new RelayCommand<object>(ViewSupplierDetail));
            }
        }

        private RelayCommand _navigateTransactionCommand;

        public RelayCommand NavigateTransactionCommand
        {
            get
            {
                // Has no CanExecute predicate; NavigateToLedger itself does nothing while the
                // header is null.
                return _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand(NavigateToLedger));
            }
        }

        private RelayCommand<string> _downloadRemAdviceDocCommand;

        public RelayCommand<string> DownloadRemAdviceDocCommand
        {
            get
            {
                // The bound parameter is the remittance document id handed to
                // GetRemittanceAdviceDocument.
                return _downloadRemAdviceDocCommand ?? (_downloadRemAdviceDocCommand = new RelayCommand<string>(GetRemittanceAdviceDocument));
            }
        }

        private RelayCommand<EntityPOInvoiceOrderLineDetailViewModel> _openRechargeRecoveryCommand;

        public RelayCommand<EntityPOInvoiceOrderLineDetailViewModel> OpenRechargeRecoveryCommand
        {
            get
            {
                // Bound per purchase-order line; the line item is passed as the parameter.
                return _openRechargeRecoveryCommand ?? (_openRechargeRecoveryCommand = new RelayCommand<EntityPOInvoiceOrderLineDetailViewModel>(RechargeRecovery));
            }
        }

        private RelayCommand _additionalDocumentDialogCommand;

        public RelayCommand AdditionalDocumentDialogCommand
        {
            get
            {
                // Enabled only once a header with an InvoiceHeaderId is loaded;
                // RaiseCommandChanges re-queries it after each Refresh.
                return _additionalDocumentDialogCommand ?? (_additionalDocumentDialogCommand =
                    new RelayCommand(OpenAdditionalDocumentDialog, CanOpenAdditionalDocumentDialog));
            }
        }

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Parameterless constructor on a design context; it fills sample data only in design mode
        /// and sets no refresh callback.
        /// </summary>
        public EntityInvoiceDetailTabViewModel()
            : base(NavigationContext.DesignContext(), "DETAILS", false)
        {
            // Sample header with two balancing detail lines so designers see populated bindings.
            if (IsInDesignMode)
            {
                InvoiceHeader = new EntityInvoiceHeader
                {
                    AccountingCompanyID = "TQAH",
                    AccountingCompanyName = "Tqah company",
                    Amount = -89.767m,
                    FunctionalAmount = -767.787m,
                    FunctionalCurrency = "USD",
                    CreatedByUserName = "Sample User",
                    Currency = "GBP",
                    DateInvoice = new DateTime(2016, 06, 17),
                    DateInvoiceDue = new DateTime(2016, 06, 27),
                    DatePaidActual = new DateTime(2016, 06, 25),
                    DatePaidLedger = new DateTime(2016, 06, 24),
                    DatePostedActual = new DateTime(2016, 06, 28),
                    DatePostedLedger = new DateTime(2016, 06, 29),
                    DateRecordedActual = new DateTime(2016, 06, 30),
                    DateRecordedLedger = new DateTime(2016, 07, 04),
                    InvoiceNumber = "7887979",
                    PurchaseOrderNumber = "PO876866",
                    SupplierAddress = "Addr4 1",
                    SupplierName = "Supplier 12",
                    SupplierPostCode = "78686",
                    SupplierState = "AH",
                    SupplierTown = "London",
                    SupplierEMail = "supplier@mail.example",
                    SupplierFax = "000-0000000-000000",
                    SupplierTelephone = "000-0000000-000",
                    VoucherNumber = "7686868686",
                    VoucherOrigin = "Test",
                    Status = "Pending",
                    VoucherType = "RTYU",
                    Details = new List<EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceDetails>
                    {
                        new EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceDetails
                        {
                            AccountId = "686868686",
                            Amount = 8987.7879m,
                            AmountBase = 687.87697m,
                            AuxiliaryCount = 4,
                            Currency = "AED",
                            Reference = "reference test",
                            Text = "Test approval",
                        },
                        new EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceDetails
                        {
                            AccountId = "532578909",
                            Amount = -8987.7879m,
                            AmountBase = -687.87697m,
                            AuxiliaryCount = 2,
                            Currency = "AED",
                            Reference = "reference test",
                            Text = "Test approval",
                        }
                    }
                };

                // InvoiceAmount and InvoiceAmountFunctional derive from InvoiceHeader and have no
                // notification of their own, so they are raised after the header is set.
                RaisePropertyChanged(() => InvoiceAmount);
                RaisePropertyChanged(() => InvoiceAmountFunctional);
            }
        }

         /// <summary>
         /// Runtime constructor; the callback receives true after a Refresh whose loaded header has
         /// a non-blank InvoiceHeaderId.
         /// </summary>
         public EntityInvoiceDetailTabViewModel(INavigationContext context, Action<bool> onRefreshCompleted)
            : base(context, "DETAILS", false)
        {
            _onRefreshCompleted = onRefreshCompleted;
         }

        #endregion Constructors

        #region Private Methods

         /// <summary>
         /// Handles the recharge and recovery command for a line: recharge lines with a recharge
         /// type resolve a company type and load the recharge company, and other recovery lines
         /// open the recovery lines view. Null lines or lines without an entity are ignored.
         /// </summary>
         private async void RechargeRecovery(EntityPOInvoiceOrderLineDetailViewModel selectedItem)
         {
             if (selectedItem != null)
             {
                 if (selectedItem.Entity != null)
                 {
                     // Recharge is checked first, so a line flagged as both recharge and recovery
                     // takes this branch when RechargeType is non-blank.
                     if (selectedItem.Entity.IsRecharge && !string.IsNullOrWhiteSpace(selectedItem.Entity.RechargeType))
                     {
                         // Maps the line's RechargeType code back to a company type through each
                         // type's RechargeRecoveryType metadata; if none matches,
                         // SelectedCompanyType keeps its previous value.
                         foreach (CompanyTypeEnum companyType in _companyTypeList)
                         {
                             RechargeRecoveryType code = EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(companyType);

                             // Types without metadata return null and are skipped. string.Equals
                             // here is an ordinal, case-sensitive comparison.
                             if (code != null && string.Equals(code.TypeCode, selectedItem.Entity.RechargeType))
                             {
                                 SelectedCompanyType = EnumsHelper.GetDescription(companyType);
                                 break;
                             }
                         }

                         // Runs whether or not a company type matched, and fills
                         // RechargeCompanyName from the company id on the line.
                         await GetCompany(selectedItem.Entity.RechargeCodeId);
                     }
                     else if (selectedItem.Entity.IsRecovery)
                     {
                         // Recovery lines are opened by their invoice detail id in the shared
                         // navigation context.
                         VMService.ModuleNavigationService.Common.NavigateEntityRecoveryLinesView(NavigationContext, selectedItem.Entity.InvoiceDetailId);
                     }
                 }

             }
         }

         /// <summary>
         /// Looks up one company and copies its name into RechargeCompanyName; only cancellation is
         /// swallowed, other failures propagate to the caller.
         /// </summary>
         private async Task GetCompany(string companyId)
         {
             // Swaps in a new current cancellation token before the call; later
             // GetCurrentCancellationToken reads in this class return this new token.
             ReleaseCurrentCancelationToken();
             CancellationToken token = CreateCurrentCancelationToken();
             AddIsBusy();
             try
             {
                 // If this call is cancelled, _companyResult keeps its previous value, and the
                 // check below applies that older company name again.
                 _companyResult = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token);
             }
             catch (OperationCanceledException) { }
             finally { RemoveIsBusy(); }

             // A null result leaves RechargeCompanyName unchanged.
             if (_companyResult != null)
             {
                 RechargeCompanyName = _companyResult.CmpName;
             }
         }

         /// <summary>
         /// Navigates to ledger.
         /// </summary>
         private void NavigateToLedger()
        {
            // Builds the parameter set for the ledger view from the loaded header and the
            // GltVoucher value set by Refresh.
            if (InvoiceHeader != null)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("accountingCompanyId", InvoiceHeader.AccountingCompanyID);
                // Holds "AUTO" after a Refresh that loaded a header, and null before any such
                // Refresh.
                parameters.Add("voucherId", _gltVoucher);
                parameters.Add("PayRunNumber", InvoiceHeader.PayRunNumber);
                
                // The voucher type entry is added only for Paid (experimental journal key) and
                // PartiallyPaid (automatic journal key); other statuses send no voucherType entry.
                if (InvoiceHeader.StatusCode == InvoiceStatus.Paid)
                {
                    parameters.Add("voucherType", EnumsHelper.GetKeyValue(JournalType.Experimental));
                }
                else if (InvoiceHeader.StatusCode == InvoiceStatus.PartiallyPaid)
                {
                    parameters.Add("voucherType", EnumsHelper.GetKeyValue(JournalType.Automatic));
                }

                // The second argument joins voucher and company id; for example "AUTO" with
                // company "C1" gives "AUTOC1".
                VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(parameters, _gltVoucher + InvoiceHeader.AccountingCompanyID);
            }
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>

        public override async void Refresh(EntityInvoiceHeader parameter)
        {
            // Scale for converting the discount ratio into a percent.
            const int percent = 100;

            // An AND with the current value: a true value survives only when the security key
            // grants permission, and a false value stays false.
            ShowVChat = ShowVChat && VMService.ModuleService.GetSecurityKey(null, "33FCEC99-1DC4-4C0A-94C4-FCC59123C116").Permission;

            // In design mode nothing is loaded, but command states are still re-queried below.
            if (!IsInDesignMode)
            {
                if (parameter != null)
                {
                    // Module rights load first; GetData then replaces the cancellation token that
                    // this step created.
                    await GetModuleRights();
                    // Discount and flag updates below read the header that GetData stores, so they
                    // must run after it completes.
                    await GetData(parameter);

                    if (InvoiceHeader != null)
                    {
                        // The percent is computed only for a positive discount. Otherwise
                        // _discountPercent and _isApplicableForDiscount are reset, so a later
                        // refresh with no discount shows none.
                        if (InvoiceHeader.Amount != null && (InvoiceHeader.DiscountAmount != null && InvoiceHeader.DiscountAmount > 0))
                        {
                            // Worked example: Amount 200.00 and DiscountAmount 10.00 give (10 /
                            // 200) * 100 = 5.00. The nullable arithmetic yields decimal?,
                            // so Convert.ToDecimal unwraps it before rounding to two places. If
                            // Amount is 0 while DiscountAmount is positive, the division throws
                            // DivideByZeroException.
                            _discountPercent = Math.Round(Convert.ToDecimal((InvoiceHeader.DiscountAmount / InvoiceHeader.Amount) * percent), 2);

                            RaisePropertyChanged(() => DiscountPercent);

                            _isApplicableForDiscount = true;
                            RaisePropertyChanged(() => IsApplicableForDiscount);
                        }
                        else
                        {
                            _discountPercent = decimal.Zero;
                            RaisePropertyChanged(() => DiscountPercent);

                            _isApplicableForDiscount = false;
                            RaisePropertyChanged(() => IsApplicableForDiscount);
                        }

                        // Set unconditionally for every loaded header, then raised because
                        // GltVoucher has no setter.
                        _gltVoucher = "AUTO";
                        RaisePropertyChanged(() => GltVoucher);

                        RaisePropertyChanged(() => InvoiceAmount);
                        RaisePropertyChanged(() => InvoiceAmountFunctional);

                        // The callback reports whether the loaded header has an id; it is skipped
                        // when GetData leaves InvoiceHeader null.
                        if (_onRefreshCompleted != null)
                        {
                            _onRefreshCompleted(!string.IsNullOrWhiteSpace(InvoiceHeader.InvoiceHeaderId));
                        }
                    }

                    // Chat setup needs InvoiceHeaderId, so it runs after the header load.
                    if (ShowVChat)
                    {
                        InitializeChatDetails();
                    }
                }
            }

            // Runs on every path, including design mode and a null parameter, so command
            // CanExecute states follow the current header.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="invoiceHeader">The invoice header.</param>
        private async Task GetData(EntityInvoiceHeader invoiceHeader)
        {
            // The busy count is added before the token swap and removed in finally, so it stays
            // balanced if the header call throws.
            AddIsBusy();

            // This token is also passed to the PO line load below, so both calls share one
            // cancellation.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // The header is fetched by company and voucher number taken from the argument; a
                // cancelled call leaves InvoiceHeader as it was.
                InvoiceHeader = await VMService.DataService.AccountsServiceCoreAPI
                    .GetEntityInvoiceHeader(new GetEntityInvoiceHeaderRequest
                {
                    AccountingCompanyId = invoiceHeader.AccountingCompanyID,
                    VoucherNumber = invoiceHeader.VoucherNumber
                }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // All flags below are recomputed only when a header is present; with a null header
            // they keep earlier values.
            if (InvoiceHeader != null)
            {
                // Compares AstId with the purchase-invoice key value; this flag selects the
                // line-loading path below.
                IsPurchaseInvoice = InvoiceHeader.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.PurchaseInvoice);

                // OrderTypeId is a key value. GetEnumItemFromKeyValue turns it into an enum member
                // name for Enum.Parse, and a null name makes Enum.Parse throw
                // ArgumentNullException.
                if (!string.IsNullOrWhiteSpace(InvoiceHeader.OrderTypeId))
                {
                    try
                    {
                        // That ArgumentNullException is swallowed, so an unknown key leaves
                        // PoServiceType at its previous value.
                        PoServiceType = (EntityPurchaseOrderType)Enum.Parse(typeof(EntityPurchaseOrderType),
                            EnumsHelper.GetEnumItemFromKeyValue(typeof(EntityPurchaseOrderType), InvoiceHeader.OrderTypeId));
                    }
                    catch (ArgumentNullException) { }
                }

                // Purchase invoices load PO order lines and leave InvoiceDetails untouched; other
                // invoices build a new ledger detail collection.
                if (IsPurchaseInvoice)
                {
                   await GetEntityPOInvoiceDetailLines(InvoiceHeader.AccountingCompanyID, InvoiceHeader.VoucherNumber,token);
                }
                else
                {
                    // A new collection is created on each load; its RefreshAsync is awaited so the
                    // spare-part step below sees its lines.
                    InvoiceDetails = new EntityInvoiceDetailsLinesCollectionViewModel(NavigationContext, InvoiceHeader.AccountingCompanyID, InvoiceHeader.VoucherNumber);
                    await InvoiceDetails.RefreshAsync();
                }

                // Pay run details apply only to invoices that are fully or partially paid.
                IsPayrunVisible = InvoiceHeader.StatusCode == InvoiceStatus.PartiallyPaid || InvoiceHeader.StatusCode == InvoiceStatus.Paid;

                // True only when a PO number is present and VoucherType equals the
                // purchase-invoice description. This test reads the description, while
                // IsPurchaseInvoice reads the key value.
                CanNavigatePurchaseOrder = !(string.IsNullOrWhiteSpace(InvoiceHeader.PurchaseOrderNumber) ||
                    !(InvoiceHeader.VoucherType == EnumsHelper.GetDescription(AccountsSourceType.PurchaseInvoice)));

                // Controls whether the additional documents action is shown; the command's
                // CanExecute depends separately on InvoiceHeaderId.
                IsAdditionalDocumentVisible = InvoiceHeader.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.AccruedItem);

                // Only spare-part invoices with at least one detail line get per-line company
                // names. For a purchase invoice, InvoiceDetails holds whatever an earlier load
                // left.
                if (InvoiceHeader != null && InvoiceHeader.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.Sparepart)
                    && InvoiceDetails != null && InvoiceDetails.Any())
                {
                    // Inside this block the expression is true, so the flag is set to true.
                    IsMultiInvoiceNonPo = InvoiceHeader != null && InvoiceHeader.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.Sparepart);

                    // Collects distinct line company ids plus the header company. Example: lines
                    // with "A", "B", "A" and null give ["A","B"], then ["A","B","A"] after the
                    // header "A" is added, and Distinct in the request below reduces it to
                    // ["A","B"].
                    List<string> coyIds = InvoiceDetails.Where(x => x.IndLineCoyId != null).Select(x => x.IndLineCoyId).Distinct().ToList();
                    coyIds.Add(InvoiceHeader.AccountingCompanyID);

                    List<CoyDetailsResponse> coyDetails = null;

                    // Distinct again because the header company may already be among the line ids.
                    CoyDetailsRequest request = new CoyDetailsRequest() { coyIds = coyIds.Distinct().ToList() };

                    AddIsBusy();
                    try
                    {
                        // Uses the current token, which is the one GetData created unless another
                        // call has since replaced it.
                        coyDetails = await VMService.DataService.AccountServiceOMNI.GetCoyDetailsByCoyIds(request, GetCurrentCancellationToken());

                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    // With no company details, line names stay unset and lines with no company are
                    // not defaulted.
                    if (coyDetails != null && coyDetails.Any())
                    {
                        foreach (EntityInvoiceDetailLinesWrapperViewModel item in InvoiceDetails)
                        {
                            if (item.IndLineCoyId != null)
                            {
                                item.IndLineCoyIdName = coyDetails.Where(x => x.CoyId == item.IndLineCoyId)
                                    .Select(x => x.CoyName).FirstOrDefault();
                            }
                            else
                            {
                                // Lines with no company of their own are assigned the header
                                // company before the name lookup. FirstOrDefault yields null when
                                // no company detail matches.
                                item.IndLineCoyId = InvoiceHeader.AccountingCompanyID;
                                item.IndLineCoyIdName = coyDetails.Where(x => x.CoyId == item.IndLineCoyId)
                                    .Select(x => x.CoyName).FirstOrDefault();
                            }
                        }
                    }
                }
            }

            // Copies the loaded header id into the base class's Parameter, but only when Parameter
            // has none yet, so an id already there is kept.
            if (InvoiceHeader != null && Parameter.InvoiceHeaderId == null)
            {
                Parameter.InvoiceHeaderId = InvoiceHeader.InvoiceHeaderId;
            }
        }

        /// <summary>
        /// Fills PoInvoiceLineDetail with one view model per returned line. The collection is
        /// replaced on every call and is empty rather than null when nothing loads.
        /// </summary>
        private async Task GetEntityPOInvoiceDetailLines(string coyId, string voucherNumber, CancellationToken token)
         {
             List<EntityPOInvoiceOrderLineDetail> response = null;

             // Blank company or voucher skips the call, which ends in an empty collection.
             if (!string.IsNullOrWhiteSpace(coyId) && !string.IsNullOrWhiteSpace(voucherNumber))
             {
                 AddIsBusy();
                 try
                 {
                     response = await VMService.DataService.PurchasingDataserviceAPI
                     .GetEntityPOInvoiceDetailLines(new GetEntityPOInvoiceDetailLinesRequest()
                     {
                         CoyId = coyId,
                         VoucherNumber = voucherNumber
                     }, token);
                 }
                 catch (OperationCanceledException) { }
                 finally { RemoveIsBusy(); }
                 
             }

             // A cancelled call also leaves response null and takes the empty branch.
             if (response != null && response.Any())
             {
                 PoInvoiceLineDetail = new SpecialisedObservableCollection<EntityPOInvoiceOrderLineDetailViewModel>(
                    NavigationContext, response.Select(x => new EntityPOInvoiceOrderLineDetailViewModel(NavigationContext, x, true)));
             }
             else
             {
                 // An empty collection keeps bindings valid and drops lines from any earlier
                 // invoice.
                 PoInvoiceLineDetail = new SpecialisedObservableCollection<EntityPOInvoiceOrderLineDetailViewModel>(NavigationContext);
             }
         }

        /// <summary>
        /// Only the two commands with CanExecute predicates need re-querying; commands not yet
        /// created are skipped.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_downloadDocumentCommand != null)
            {
                _downloadDocumentCommand.RaiseCanExecuteChanged();
            }

            if (_additionalDocumentDialogCommand != null)
            {
                _additionalDocumentDialogCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Requires a header with a non-empty InvoiceDocumentId; the download request itself uses
        /// EttId, company and voucher.
        /// </summary>
        private bool CanDownloadDocument()
        {
            return InvoiceHeader != null && !string.IsNullOrEmpty(InvoiceHeader.InvoiceDocumentId);
        }

        /// <summary>
        /// Starts the download without awaiting it, so the command returns at once while the busy
        /// indicator tracks the work.
        /// </summary>
        private void DownloadDocument()
        {
            Task task = GetInvoiceDocument(InvoiceHeader);
        }

        /// <summary>
        /// Downloads the invoice document to a path returned by the service and opens it. Only
        /// cancellation is swallowed here.
        /// </summary>
        private async Task GetInvoiceDocument(EntityInvoiceHeader invoice)
        {
            if (invoice != null)
            {
                AddIsBusy();
                var path = string.Empty;

                try
                {
                    // Runs on the current token without creating a new one, so it shares
                    // cancellation with whatever load last set that token.
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest
                    {
                        EttId = invoice.EttId,
                        CoyId = invoice.AccountingCompanyID,
                        InhVoucher = invoice.VoucherNumber
                    }, null, GetCurrentCancellationToken());

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        // Hands the downloaded file path to the operating system to open; a blank
                        // path opens nothing.
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
        }


        /// <summary>
        /// Navigates the order.
        /// </summary>
        /// <param name="invoice">The invoice.</param>
        private void NavigateOrder(EntityInvoiceHeader invoice)
        {
            // Needs both PO number and company id; otherwise the command does nothing.
            if (invoice != null
                && !string.IsNullOrEmpty(invoice.PurchaseOrderNumber)
                && !string.IsNullOrEmpty(invoice.AccountingCompanyID))
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(invoice.PurchaseOrderNumber,
                    invoice.AccountingCompanyID);
            }
        }

        /// <summary>
        /// Views the supplier detail.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ViewSupplierDetail(object parameter)
        {
            // A non-string parameter becomes null and is ignored.
            string supplierId = parameter as string;

            if (!string.IsNullOrWhiteSpace(supplierId))
            {
                VMService.ModuleNavigationService.ProcurementMaintenance.ProcurementMaintenanceNavigationNavItem(supplierId);
            }
        }

        /// <summary>
        /// Reads the user's modules and sets the procurement and ledger flags from their names; a
        /// null list gives false for both.
        /// </summary>
        private async Task GetModuleRights()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                // A new current token is created before this call, but GetModules takes no token.
                var moduleList = await VMService.ModuleService.GetModules();
                
                // Matches exact module names, so a differently cased name does not grant access.
                HasProcumentMaintenanceRights = moduleList != null && moduleList.Any(x => x.ModuleName == "ProcurementMaintenance");
                _hasLedgerAccess = moduleList != null && moduleList.Any(x => x.ModuleName == "Ledger");

                RaisePropertyChanged(() => HasLedgerAccess);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Gets the remittance advice document.
        /// </summary>
        /// <param name="remittanceDocId">The remittance document identifier.</param>

        private async void GetRemittanceAdviceDocument(string remittanceDocId)
        {
            // Blank ids are ignored; no busy indicator or token change happens then.
            if (!string.IsNullOrWhiteSpace(remittanceDocId))
            {
                var path = string.Empty;

                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // Reads the current token, which equals the cancelToken created just above
                    // unless another call has replaced it during the wait.
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest
                    {
                        EttId = remittanceDocId,
                        EtxId = "GLAS00000020"
                    }, null, GetCurrentCancellationToken());

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // The busy count is removed after the file has been handed to Process.Start,
                    // or when the download or the open fails.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Initializes the chat details.
        /// </summary>
        private void InitializeChatDetails()
        {
            // Sets up chat for this invoice header and then its record-level features; nothing
            // happens while the header is null.
            if(InvoiceHeader != null)
            {
                InitializeChatDetails(MessageCategoryEnum.AccountsEntityInvoice, InvoiceHeader.InvoiceHeaderId, NavigationContext);

                // The base overload fills ChatDetails; record features are requested only when it
                // produced one and a Parameter exists.
                if (ChatDetails != null && Parameter != null)
                {
                    // Both arrays hold the company id and voucher number from Parameter, not from
                    // the loaded header.
                    string[] coyVouchers = new[] { Parameter.AccountingCompanyID, Parameter.VoucherNumber };
                    string[] coyVoucher = new[] { Parameter.AccountingCompanyID, Parameter.VoucherNumber };

                    ChatDetails.GetRecordLevelFeatures(InvoiceHeader.AccountingCompanyID, InvoiceHeader.AccountingCompanyName, coyVouchers,
                        coyVoucher, InvoiceHeader.InvoiceHeaderId, true);
                }
            }
            
        }

        /// <summary>
        /// Same test as the guard in OpenAdditionalDocumentDialog, so the command is enabled
        /// exactly when the dialog can open.
        /// </summary>
        private bool CanOpenAdditionalDocumentDialog()
        {
            return InvoiceHeader != null && !string.IsNullOrWhiteSpace(InvoiceHeader.InvoiceHeaderId);
        }

        /// <summary>
        /// The guard repeats the CanExecute check because the command can be executed directly.
        /// </summary>
        private void OpenAdditionalDocumentDialog()
        {
            if(InvoiceHeader != null && !string.IsNullOrWhiteSpace(InvoiceHeader.InvoiceHeaderId))
            {
                VMService.ModuleNavigationService.Common.NavigateEntityAdditionalDocumentsDialogView(NavigationContext, InvoiceHeader.InvoiceHeaderId);
            }
        }

        /// <summary>
        /// Runs when the viewmodel is unloaded.
        /// </summary>
        public override void Cleanup()
        {
            // Details are cleaned item by item and then as a collection before the reference is
            // dropped. Fields are cleared directly, so no property change is raised.
            if (_invoiceDetails != null)
            {
                _invoiceDetails.CleanupItems();
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }

            if (_poInvoiceLineDetail != null)
            {
                _poInvoiceLineDetail.Cleanup();
                _poInvoiceLineDetail = null;
            }

            if (_invoiceHeader != null)
            {
                _invoiceHeader = null;
            }

            if (_onRefreshCompleted != null)
            {
                _onRefreshCompleted = null;
            }

            // After this, the company type list is null, as are the header and the collections.
            if(_companyTypeList != null)
            {
                _companyTypeList.Clear();
                _companyTypeList = null;
            }

            // Dropping the cached commands means any later read of a command property creates a
            // new instance.
            _openRechargeRecoveryCommand = null;
            _navigateTransactionCommand = null;
            _supplierDetailCommand = null;
            _downloadDocumentCommand = null;
            _navigateToOrderCommand = null;
            _downloadRemAdviceDocCommand = null;
            _additionalDocumentDialogCommand = null;
        }

        #endregion Private Methods
    }
}
