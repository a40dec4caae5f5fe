/*
 * Loads and shows the header of one receivable invoice in a details tab. Refresh first reads which
 * modules the user has, then GetData fetches the header and the header table's attribute
 * definitions together, builds the invoice lines and sets the visibility flags. After that,
 * Refresh works out the discount rate, raises the computed properties, and tells the constructor's
 * callback whether the loaded header has an id. The commands open the invoice document, a
 * remittance advice document, the ledger, a purchase order or a supplier, using the header that
 * the last load stored. Cleanup tears down child view models and drops the cached commands, which
 * their getters would build again if read.
 */
using Unity;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityARInvoiceDetails
{
    public partial class EntityARInvoiceDetailTabViewModel : TabItemViewModel<EntityInvoiceHeader>
    {
        #region Member Variables

        /// <summary>
        /// Discount rate in percent, rounded to two places; zero when the loaded header has no
        /// positive discount.
        /// </summary>
        private decimal _discountPercent;
        private bool _isApplicableForDiscount;
        /// <summary>
        /// Voucher passed to ledger navigation; null until Refresh loads a header, then "AUTO".
        /// </summary>
        private string _gltVoucher;
        private EntityInvoiceHeader _invoiceHeader;

        /// <summary>
        /// All attribute definitions fetched for the invoice header table;
        /// GetInvoiceHeaderAttribute filters them against the loaded header's status bits.
        /// </summary>
        private List<TableAttribute> _salesInvoiceHeaderAllAttribute = null;
        private EntityInvoiceDetailsLinesCollectionViewModel _invoiceDetails;
        private bool _isPayrunVisible;
        private bool _hasProcumentMaintenanceRights;
        private bool _isVisiblePurchaseOrder;
        private SpecialisedObservableCollection<TableAttributeViewModel> _salesInvoiceHeaderAttributeList;
        /// <summary>
        /// Called after each load that yields a header, with whether that header's id is non-blank.
        /// </summary>
        private Action<bool> _onRefreshCompleted;
        private bool _isServiceVisible;
        #endregion
        #region Properties

        /// <summary>
        /// Zero when no header is loaded or it has no amount. It has no setter and does not follow
        /// InvoiceHeader's change, so Refresh raises it by hand after a load.
        /// </summary>
        public decimal InvoiceAmount
        {
            get
            {
                var value = InvoiceHeader == null || !InvoiceHeader.Amount.HasValue ? 0.00m : InvoiceHeader.Amount.Value;
                return value;
            }
        }

        /// <summary>
        /// Same fallback as InvoiceAmount, applied to the functional amount.
        /// </summary>
        public decimal InvoiceAmountFunctional
        {
            get
            {
                var value = InvoiceHeader == null || !InvoiceHeader.FunctionalAmount.HasValue ? 0.00m : InvoiceHeader.FunctionalAmount.Value;
                return value;
            }
        }

        /// <summary>
        /// Read-only; set in Refresh on every header load and raised by hand.
        /// </summary>
        public decimal DiscountPercent
        {
            get
            {
                return _discountPercent;
            }
        }

        /// <summary>
        /// True only while the loaded header has a positive discount; set together with
        /// DiscountPercent.
        /// </summary>
        public bool IsApplicableForDiscount
        {
            get
            {
                return _isApplicableForDiscount;
            }
        }

        /// <summary>
        /// Read-only; raised by hand in Refresh after it is set.
        /// </summary>
        public string GltVoucher
        {
            get
            {
                return _gltVoucher;

            }
        }

        /// <summary>
        /// Assigned by GetInvoiceHeader when the fetch returns. Assigning it does not notify
        /// InvoiceAmount or the discount values, which Refresh raises afterwards.
        /// </summary>
        public EntityInvoiceHeader InvoiceHeader
        {
            get { return _invoiceHeader; }
            set
            {
                Set(() => InvoiceHeader, ref _invoiceHeader, value);
            }
        }

        /// <summary>
        /// Rebuilt on each load from the header's company, voucher number and journal type.
        /// </summary>
        public EntityInvoiceDetailsLinesCollectionViewModel InvoiceDetails
        {
            get
            {
                return _invoiceDetails;
            }
            set
            {
                Set(ref _invoiceDetails, value, "InvoiceDetails");
            }
        }

        /// <summary>
        /// True when the invoice is pending payment or payment is complete.
        /// </summary>
        public bool IsPayrunVisible
        {
            get
            {
                return _isPayrunVisible;
            }
            set
            {
                Set(() => IsPayrunVisible, ref _isPayrunVisible, value);
            }
        }

        /// <summary>
        /// Set by GetModuleRights from the user's module list.
        /// </summary>
        public bool HasProcumentMaintenanceRights
        {
            get
            {
                return _hasProcumentMaintenanceRights;
            }
            set
            {
                Set(() => HasProcumentMaintenanceRights, ref _hasProcumentMaintenanceRights, value);
            }
        }

        /// <summary>
        /// True when the header has a non-blank purchase order number.
        /// </summary>
        public bool IsVisiblePurchaseOrder
        {
            get
            {
                return _isVisiblePurchaseOrder;
            }
            set
            {
                Set(() => IsVisiblePurchaseOrder, ref _isVisiblePurchaseOrder, value);
            }
        }

        /// <summary>
        /// Replaced on each load with the attributes whose bits are set in the header's status
        /// attribute.
        /// </summary>
        public SpecialisedObservableCollection<TableAttributeViewModel> SalesInvoiceHeaderAttributeList
        {
            get
            {
                return _salesInvoiceHeaderAttributeList;
            }
            set
            {
                Set(() => SalesInvoiceHeaderAttributeList, ref _salesInvoiceHeaderAttributeList, value);
            }
        }

        public bool IsServiceVisible
        {
            get { return _isServiceVisible; }
            set { Set(() => IsServiceVisible, ref _isServiceVisible, value); }
        }
   
        #endregion
        #region Commands

        private RelayCommand _downloadDocumentCommand;
        /// <summary>
        /// Enabled only when a loaded header has a document id; RaiseCommandChanges re-checks this
        /// at the end of Refresh.
        /// </summary>
        public RelayCommand DownloadDocumentCommand
        {
            get { return _downloadDocumentCommand ?? (_downloadDocumentCommand = new RelayCommand(() => DownloadDocument(), () => CanDownloadDocument())); }
        }

        private RelayCommand<EntityInvoiceHeader> _navigateToOrderCommand;
        /// <summary>
        /// Takes the invoice as the command parameter instead of reading InvoiceHeader.
        /// </summary>
        public RelayCommand<EntityInvoiceHeader> NavigateToOrderCommand
        {
            get { return _navigateToOrderCommand ?? (_navigateToOrderCommand = new RelayCommand<EntityInvoiceHeader>((invoice) => NavigateOrder(invoice))); }
        }

        private RelayCommand<object> _supplierDetailCommand;
        /// <summary>
        /// Expects the supplier id as a string; any other parameter type is ignored.
        /// </summary>
        public RelayCommand<object> SupplierDetailCommand
        {
            get { return _supplierDetailCommand ?? (_supplierDetailCommand = new RelayCommand<object>((parameter) => ViewSupplierDetail(parameter))); }
        }
        #endregion

        private RelayCommand _navigateTransactionCommand;
        /// <summary>
        /// Gets the _navigateTransactionCommand.
        /// </summary>
        public RelayCommand NavigateTransactionCommand
        {
            // Does nothing until a header is loaded.
            get { return _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand(() => NavigateToLedger())); }
        }

        #region Constructor

        /// <summary>
        /// Design-time constructor: uses a design navigation context and fills a sample header so
        /// the view has data to show.
        /// </summary>
        public EntityARInvoiceDetailTabViewModel()
            : base(Services.Default.NavigationContext.DesignContext(), "DETAILS", false)
        {
            if (IsInDesignMode)
            {
                InvoiceHeader = new EntityInvoiceHeader
                {
                    AccountingCompanyID = "TQAH",
                    AccountingCompanyName = "Tqah company",
                    Amount = -89.767m,
                    FunctionalAmount = -767.787m,
                    FunctionalCurrency = "USD",
                    CreatedByUserName = "Alex Sample",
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
                    SupplierEMail = "supplier@example.com",
                    SupplierFax = "765-8768769-987978",
                    SupplierTelephone = "765-8768760-978",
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
                                Text = "Test approval"
                            },
                            new EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceDetails
                            {
                                AccountId = "532578909",
                                Amount = -8987.7879m,
                                AmountBase = -687.87697m,
                                AuxiliaryCount = 2,
                                Currency = "AED",
                                Reference = "reference test",
                                Text = "Test approval"
                            }
                        }
                };

                // The computed amount properties are not raised by InvoiceHeader's setter, so they
                // are raised here.
                RaisePropertyChanged(() => InvoiceAmount);
                RaisePropertyChanged(() => InvoiceAmountFunctional);
            }
        }

        /// <summary>
        /// Runtime constructor; the callback is stored and called after each load.
        /// </summary>
        public EntityARInvoiceDetailTabViewModel(INavigationContext context, Action<bool> onRefreshCompleted)
            : base(context, "DETAILS", false)
        {
            _onRefreshCompleted = onRefreshCompleted;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Opens the account ledger for the loaded invoice's company, voucher and pay run. A
        /// voucher type is added only for completed or pending payments; any other status sends no
        /// voucherType key. The second argument joins voucher and company id, so "AUTO" and "TQAH"
        /// give "AUTOTQAH".
        /// </summary>
        private void NavigateToLedger()
        {
            if (InvoiceHeader != null)
            {
                var param = new Dictionary<string, Object>();
                param.Add("accountingCompanyId", InvoiceHeader.AccountingCompanyID);
                param.Add("voucherId", _gltVoucher);
                param.Add("PayRunNumber", InvoiceHeader.PayRunNumber);

                if (InvoiceHeader.StatusCode == InvoiceStatus.PaymentCompleted)
                {
                    param.Add("voucherType", EnumsHelper.GetKeyValue(JournalType.PaymentRemittance));
                }
                else if (InvoiceHeader.StatusCode == InvoiceStatus.PaymentPending)
                {
                    param.Add("voucherType", EnumsHelper.GetKeyValue(JournalType.CashPayment));
                }

                VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(param, _gltVoucher + InvoiceHeader.AccountingCompanyID);
            }
        }

        /// <summary>
        /// Loads in a fixed order: module rights, then header data, then the derived discount and
        /// change notifications. In design mode or for a null parameter nothing is loaded, but the
        /// download command is still re-checked. Because the method is async void, callers cannot
        /// await it; the callback signals that loading has finished.
        /// </summary>
        public override async void Refresh(EntityInvoiceHeader parameter)
        {
            // Factor that turns the discount ratio into a percent.
            decimal percentage = 100;

            if (!IsInDesignMode)
            {
                if (parameter != null)
                {
                    await GetModuleRights();
                    await GetData(parameter);

                    // Stays null if no fetch has stored a header yet, for example when the first
                    // load is cancelled.
                    if (InvoiceHeader != null)
                    {
                        // A zero or missing discount resets DiscountPercent and
                        // IsApplicableForDiscount.
                        if (InvoiceHeader.Amount != null && InvoiceHeader.DiscountAmount != null && InvoiceHeader.DiscountAmount > decimal.Zero)
                        {
                            // The result is the discount rate. Example: amount 200, discount 20
                            // gives 20/200*100 = 10.00. A zero amount with a positive discount
                            // throws on division.
                            this._discountPercent = Math.Round(Convert.ToDecimal((InvoiceHeader.DiscountAmount / InvoiceHeader.Amount) * percentage), 2);
                            this.RaisePropertyChanged(() => this.DiscountPercent);

                            _isApplicableForDiscount = true;
                            this.RaisePropertyChanged(() => this.IsApplicableForDiscount);
                        }
                        else
                        {
                            this._discountPercent = decimal.Zero;
                            this.RaisePropertyChanged(() => this.DiscountPercent);

                            _isApplicableForDiscount = false;
                            this.RaisePropertyChanged(() => this.IsApplicableForDiscount);
                        }
                        // Set to this fixed value whenever a header is loaded.
                        _gltVoucher = "AUTO";
                        this.RaisePropertyChanged(() => this.GltVoucher);
                        this.RaisePropertyChanged(() => this.InvoiceAmount);
                        this.RaisePropertyChanged(() => this.InvoiceAmountFunctional);

                        // In EntityARInvoiceDetailViewModel this callback shows or hides the memo
                        // tab.
                        if (_onRefreshCompleted != null)
                        {
                            _onRefreshCompleted.Invoke(!string.IsNullOrWhiteSpace(InvoiceHeader.InvoiceHeaderId));
                        }
                    }
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Fetches the header and the attribute definitions in parallel under one token, then
        /// builds the dependent state from the header. The busy count covers only the parallel
        /// fetch; the line refresh below runs after RemoveIsBusy.
        /// </summary>
        private async Task GetData(EntityInvoiceHeader invoiceHeader)
        {
            // Swaps in a new token for this load; both parallel fetches share it.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();

            // Both fetches swallow cancellation, so WhenAll completes normally when cancelled, and
            // InvoiceHeader keeps whatever it held before.
            await Task.WhenAll(new Task[] { GetInvoiceHeader(invoiceHeader, token), GetSalesInvoiceHeaderAttributeList(token) });

            RemoveIsBusy();

            if (InvoiceHeader != null)
            {
                // Depends on the attribute list from the parallel fetch; it is skipped when that
                // list never loaded.
                GetInvoiceHeaderAttribute(InvoiceHeader.StatusAttribute);

                InvoiceDetails = new EntityInvoiceDetailsLinesCollectionViewModel(NavigationContext, InvoiceHeader.AccountingCompanyID,
                                                           InvoiceHeader.VoucherNumber, InvoiceHeader.JournalType);

                // Lines load after the header because they are keyed by its company, voucher and
                // journal type.
                await InvoiceDetails.RefreshAsync();

                IsPayrunVisible = (InvoiceHeader.StatusCode == InvoiceStatus.PaymentPending || InvoiceHeader.StatusCode == InvoiceStatus.PaymentCompleted) ? true : false;
                IsVisiblePurchaseOrder = string.IsNullOrWhiteSpace(InvoiceHeader.PurchaseOrderNumber) ? false : true;
            }

            // Writes the loaded id back to Parameter only when it had none, so an id already
            // supplied is kept.
            if (Parameter != null && InvoiceHeader != null && Parameter.InvoiceHeaderId == null)
            {
                Parameter.InvoiceHeaderId = InvoiceHeader.InvoiceHeaderId;
            }

            // Supplier and origin fields are copied back on every load, overwriting any values
            // Parameter held.
            if (Parameter != null && InvoiceHeader != null)
            {
                Parameter.SupplierId = InvoiceHeader.SupplierId;
                Parameter.SupplierEMail = InvoiceHeader.SupplierEMail;
                Parameter.SupplierName = InvoiceHeader.SupplierName;
                Parameter.InvoiceOrigin = InvoiceHeader.InvoiceOrigin;
            }
        }

        /// <summary>
        /// Asks the accounts service for the full header by company and voucher number; only those
        /// two fields of the passed header are read. On cancellation InvoiceHeader is left
        /// unchanged.
        /// </summary>
        private async Task GetInvoiceHeader(EntityInvoiceHeader invoiceHeader, CancellationToken token)
        {
            try
            {
                IAccountsServiceCoreAPI accountsData = VMService.DataService.AccountsServiceCoreAPI;
                EntitySalesInvoiceHeaderDetailRequest requestModel = new EntitySalesInvoiceHeaderDetailRequest()
                {
                    AccountingCompanyId = invoiceHeader.AccountingCompanyID,
                    VoucherNumber = invoiceHeader.VoucherNumber
                };
               
                InvoiceHeader = await accountsData.GetEntitySalesInvoiceHeaderDetail(requestModel, token);

            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Commands are created lazily, so there is nothing to re-check until the view has read
        /// DownloadDocumentCommand.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_downloadDocumentCommand != null)
            {
                _downloadDocumentCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion
        #region Command Methods

        private bool CanDownloadDocument()
        {
            return InvoiceHeader != null && !string.IsNullOrEmpty(InvoiceHeader.InvoiceDocumentId);
        }

        /// <summary>
        /// Starts the download without awaiting it; the command returns at once while the busy
        /// indicator covers the work.
        /// </summary>
        private void DownloadDocument()
        {
            var task = GetInvoiceDocument(InvoiceHeader);
        }

        /// <summary>
        /// Downloads the invoice document by its ETT id, company and voucher, then opens the
        /// returned path with the shell's associated program. A blank path or cancellation opens
        /// nothing, and the busy count is released in every case.
        /// </summary>
        private async Task GetInvoiceDocument(EntityInvoiceHeader invoice)
        {
            if (invoice != null)
            {
                AddIsBusy();
                string path = string.Empty;

                try
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    {
                        EttId = invoice.EttId,
                        CoyId = invoice.AccountingCompanyID,
                        InhVoucher = invoice.VoucherNumber
                    }, null, cancelToken);

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    } 
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Navigates only when both the order number and the company id are non-empty.
        /// </summary>
        private void NavigateOrder(EntityInvoiceHeader invoice)
        {
            if (invoice != null && !string.IsNullOrEmpty(invoice.PurchaseOrderNumber) && !string.IsNullOrEmpty(invoice.AccountingCompanyID))
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(invoice.PurchaseOrderNumber, invoice.AccountingCompanyID);
            }
        }

        /// <summary>
        /// A non-string or blank parameter is ignored.
        /// </summary>
        private void ViewSupplierDetail(object parameter)
        {
            string SupplierId = parameter as string;

            if (!string.IsNullOrWhiteSpace(SupplierId))
            {
                VMService.ModuleNavigationService.ProcurementMaintenance.ProcurementMaintenanceNavigationNavItem(SupplierId);
            }
        }

        /// <summary>
        /// A null module list, or one with no module named ProcurementMaintenance, gives false.
        /// </summary>
        private async Task GetModuleRights()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Module> moduleList = await this.VMService.ModuleService.GetModules();
                HasProcumentMaintenanceRights = moduleList != null && moduleList.Any(x => x.ModuleName == "ProcurementMaintenance");
            }

            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private RelayCommand<string> _downloadRemAdviceDocCommand;
        /// <summary>
        /// Takes the remittance advice document id as the command parameter.
        /// </summary>
        public RelayCommand<string> DownloadRemAdviceDocCommand
        {
            get { return _downloadRemAdviceDocCommand ?? (_downloadRemAdviceDocCommand = new RelayCommand<string>((id) => GetRemittanceAdviceDocument(id))); }
        }

        /// <summary>
        /// Downloads a remittance advice document by the given id with a fixed second id and opens
        /// it. Unlike GetInvoiceDocument, the file is opened after the busy count is released. A
        /// blank id does nothing.
        /// </summary>
        private async void GetRemittanceAdviceDocument(string remittanceDocId)
        {
            if (!string.IsNullOrWhiteSpace(remittanceDocId))
            {
                string path = null;
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                try
                {
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                    {
                        EttId = remittanceDocId,
                        EtxId = "GLAS00000020"
                    }, null, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (!string.IsNullOrWhiteSpace(path))
                {
                    System.Diagnostics.Process.Start(path);
                }
            }
          
        }
        #endregion
        #region Attribute

        /// <summary>
        /// Loads the INVHEADER table's attribute definitions into the cached field; on cancellation
        /// the field keeps its previous value.
        /// </summary>
        private async Task GetSalesInvoiceHeaderAttributeList(CancellationToken cancelToken)
        {
            try
            {
                _salesInvoiceHeaderAllAttribute = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("INVHEADER", cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Lists the loaded header attributes whose bit is set in the header's status attribute.
        /// </summary>
        private void GetInvoiceHeaderAttribute(int statusAttribute)
        {
            // Leaves the previous attribute list in place when the definitions never loaded.
            if (_salesInvoiceHeaderAllAttribute == null)
            {
                return;
            }

            // Example: status 5 (binary 101) with attributes of bit 1, 2 and 4 keeps 1 and 4,
            // while 2 fails because 5 & 2 is 0. A multi-bit value needs all of its bits set, so 3
            // fails because 5 & 3 is 1. Bit value 0 is left out because it would match every
            // status.
            SalesInvoiceHeaderAttributeList = new SpecialisedObservableCollection<TableAttributeViewModel>(NavigationContext,
                _salesInvoiceHeaderAllAttribute.Where(x => x.BitValue != 0 && (statusAttribute & x.BitValue) == x.BitValue)
                                               .Select(x => new TableAttributeViewModel(x, NavigationContext, false)));
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Cleans child view models before dropping them, clears the cached attributes, and drops
        /// the callback so no later refresh reports to the parent. The command fields are nulled,
        /// so reading a command property afterwards builds a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_invoiceDetails != null)
            {
                _invoiceDetails.CleanupItems();
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }

            if (_invoiceHeader != null)
            {
                // Cleared through the field, so no change notification is raised.
                _invoiceHeader = null;
            }

            if (_salesInvoiceHeaderAttributeList != null)
            {
                _salesInvoiceHeaderAttributeList.Cleanup();
                _salesInvoiceHeaderAttributeList = null;
            }

            if (_salesInvoiceHeaderAllAttribute != null)
            {
                _salesInvoiceHeaderAllAttribute.Clear();
                _salesInvoiceHeaderAllAttribute = null;
            }

            if (_onRefreshCompleted != null)
            {
                _onRefreshCompleted = null;
            }

            _navigateTransactionCommand = null;
            _supplierDetailCommand = null;
            _downloadDocumentCommand = null;
            _navigateToOrderCommand = null;
            _downloadRemAdviceDocCommand = null;
        }
        #endregion Cleanup
    }
}
