/*
 * Loads and shows the header and lines of one accounts-receivable invoice on a "DETAILS" tab, and
 * offers commands to download its documents and to open the ledger, order and customer screens.
 * Refresh drives the load: it replaces the current cancellation token, fetches module rights and
 * the full invoice header in parallel, then the customer record, then derives the discount, wraps
 * the lines and looks up company names for lines booked to other companies. The background calls
 * share one busy counter, each pairing AddIsBusy with RemoveIsBusy in a finally block. They also
 * share the current cancellation token, which the two document downloads replace when they start.
 * Cleanup drops the collection, the header and the lazily built commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselConsolidatedInvoiceDetail
{
    /// <summary>
    /// Tab view model keyed by an InvoiceHeader; the header given to Refresh only supplies the
    /// company id and voucher number, and the header loaded from the service then replaces
    /// InvoiceHeader.
    /// </summary>
    public class VesselConsARInvoiceDetailTabViewModel : TabItemViewModel<InvoiceHeader>
    {
        #region Variables

        /// <summary>
        /// Written only by Refresh and rounded to two decimals; zero when the invoice has no usable
        /// discount.
        /// </summary>
        private decimal _discountPercent;
        /// <summary>
        /// Set by GetModuleRights when the module list contains "Ledger".
        /// </summary>
        private bool _hasLedgerAccess;
        /// <summary>
        /// True only when DiscountAmount is above zero and Amount is non-zero.
        /// </summary>
        private bool _isApplicableForDiscount;
        /// <summary>
        /// Set to "AUTO" by Refresh once a header is loaded; NavigateToLedger uses it as the
        /// voucher id and as part of the ledger tab key.
        /// </summary>
        private string _gltVoucher;
        private InvoiceHeader _invoiceHeader;
        /// <summary>
        /// Rebuilt from the header's details on each Refresh that finds details; cleaned up and
        /// released in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<VesselConsInvoiceDetailWrapper> _invoiceDetails;
        private bool _hasProcumentMaintenanceRights;
        /// <summary>
        /// Refresh can only keep this true or turn it false, because it ANDs it with a security
        /// permission.
        /// </summary>
        private bool _showVChat;
        private string _projectCode;
        private string _projectDescription;
        private CompanyEntityDetails _customerDetail;
        private bool _isPayrunVisible;
        /// <summary>
        /// Command fields are built on first access of their properties; Cleanup nulls them, so a
        /// later access builds new ones.
        /// </summary>
        private RelayCommand _downloadDocumentCommand;
        private RelayCommand<InvoiceHeader> _navigateToOrderCommand;
        private RelayCommand<object> _customerDetailCommand;
        private RelayCommand _navigateTransactionCommand;
        private RelayCommand<string> _downloadRemAdviceDocCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Derived with no backing field, so setting InvoiceHeader does not announce it; Refresh
        /// and the design constructor raise the change themselves. Gives 0.00 when there is no
        /// header or Amount is null.
        /// </summary>
        public decimal InvoiceAmount
        {
            get
            {
                return (InvoiceHeader == null || !InvoiceHeader.Amount.HasValue) ? 0.00m : InvoiceHeader.Amount.Value;
            }
        }

        /// <summary>
        /// Same rule as InvoiceAmount, using FunctionalAmount.
        /// </summary>
        public decimal InvoiceAmountFunctional
        {
            get
            {
                return (InvoiceHeader == null || !InvoiceHeader.FunctionalAmount.HasValue) ? 0.00m : InvoiceHeader.FunctionalAmount.Value;
            }
        }

        /// <summary>
        /// Read-only, so Refresh writes the field and raises the change by hand.
        /// </summary>
        public decimal DiscountPercent
        {
            get
            {
                return _discountPercent;
            }
        }

        public bool HasLedgerAccess
        {
            get
            {
                return _hasLedgerAccess;
            }
        }

        public bool IsApplicableForDiscount
        {
            get
            {
                return _isApplicableForDiscount;
            }
        }

        public string GltVoucher
        {
            get
            {
                return _gltVoucher;
            }
        }

        /// <summary>
        /// Replaced by GetData with the header returned by the service; it can become null if that
        /// call returns nothing.
        /// </summary>
        public InvoiceHeader InvoiceHeader
        {
            get { return _invoiceHeader; }
            set
            {
                Set(() => InvoiceHeader, ref _invoiceHeader, value);
            }
        }

       

        public SpecialisedObservableCollection<VesselConsInvoiceDetailWrapper> InvoiceDetails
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
        /// Set by GetModuleRights when the module list contains "ProcurementMaintenance".
        /// </summary>
        public bool HasProcumentMaintenanceRights
        {
            get { return _hasProcumentMaintenanceRights; }
            set { Set(() => HasProcumentMaintenanceRights, ref _hasProcumentMaintenanceRights, value); }
        }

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
        /// <summary>
        /// Filled from the first extra-info item of the header and left unchanged when the header
        /// has none.
        /// </summary>
        public string ProjectCode
        {
            get
            {
                return _projectCode;
            }
            set
            {
                Set(() => ProjectCode, ref _projectCode, value);
            }
        }

        public string ProjectDescription
        {
            get
            {
                return _projectDescription;
            }
            set
            {
                Set(() => ProjectDescription, ref _projectDescription, value);
            }
        }

        /// <summary>
        /// Loaded by GetCustomerData from the header's DebtorCode.
        /// </summary>
        public CompanyEntityDetails CustomerDetail
        {
            get { return _customerDetail; }
            set
            {
                Set(() => CustomerDetail, ref _customerDetail, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [is payrun visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is payrun visible]; otherwise, <c>false</c>.
        /// </value>
        public bool IsPayrunVisible
        {
            // Set by GetData: true only for Paid or Posted invoices.
            get
            {
                return _isPayrunVisible;
            }
            set
            {
                Set(() => IsPayrunVisible, ref _isPayrunVisible, value);
            }
        }

        #region DocCenter Variables

        /// <summary>
        /// Gets the download document command.
        /// </summary>
        public RelayCommand DownloadDocumentCommand
        {
            // Can run only while the header has a non-empty InvoiceDocumentId; RaiseCommandChanges
            // at the end of Refresh re-checks this.
            get
            {
                return _downloadDocumentCommand
                    ?? (_downloadDocumentCommand = new RelayCommand(DownloadDocument, CanDownloadDocument));
            }
        }

        #endregion
        /// <summary>
        /// The header to open comes from the command parameter, not from InvoiceHeader.
        /// </summary>
        public RelayCommand<InvoiceHeader> NavigateToOrderCommand
        {
            get
            {
                return _navigateToOrderCommand
                    ?? (_navigateToOrderCommand = new RelayCommand<InvoiceHeader>(NavigateOrder));
            }
        }

        /// <summary>
        /// Takes an object, but ViewCustomerDetail acts only on a non-blank string.
        /// </summary>
        public RelayCommand<object> CustomerDetailCommand
        {
            get
            {
                return _customerDetailCommand ?? (_customerDetailCommand = new RelayCommand<object>(ViewCustomerDetail));
            }
        }

        public RelayCommand NavigateTransactionCommand
        {
            get
            {
                return _navigateTransactionCommand
                    ?? (_navigateTransactionCommand = new RelayCommand(NavigateToLedger));
            }
        }

        /// <summary>
        /// The command parameter is the remittance document id passed to
        /// GetRemittanceAdviceDocument.
        /// </summary>
        public RelayCommand<string> DownloadRemAdviceDocCommand
        {
            get
            {
                return _downloadRemAdviceDocCommand ?? (_downloadRemAdviceDocCommand = new RelayCommand<string>(GetRemittanceAdviceDocument));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Designer constructor: it uses a design navigation context and fills sample data only
        /// when IsInDesignMode is true.
        /// </summary>
        public VesselConsARInvoiceDetailTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", false)
        {
            if (IsInDesignMode)
            {
                InvoiceHeader = new InvoiceHeader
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
                    SupplierEMail = "supplier@mail.example",
                    SupplierFax = "555-0100100-000000",
                    SupplierTelephone = "555-0100101-000",
                    VoucherNumber = "7686868686",
                    VoucherOrigin = "Test",
                    Status = "Pending",
                    VoucherType = "RTYU",
                    Details = new System.Collections.Generic.List<InvDetail>{new InvDetail
                                                                         {AccountId = "686868686",
                                                                         Amount= 8987.7879m,
                                                                         AmountBase = 687.87697m,
                                                                         AuxiliaryCount = 4,
                                                                         Currency = "AED",
                                                                         Reference = "reference test",
                                                                         Text = "Test approval"},

                                                                        new InvDetail
                                                                         {AccountId = "532578909",
                                                                         Amount= -8987.7879m,
                                                                         AmountBase = -687.87697m,
                                                                         AuxiliaryCount = 2,
                                                                         Currency = "AED",
                                                                          Reference = "reference test",
                                                                         Text = "Test approval"}}
                };

                // Sample lines are labelled with the SalesInvoice journal description, while
                // Refresh uses the header's JournalTypeDescription.
                InvoiceDetails = new SpecialisedObservableCollection<VesselConsInvoiceDetailWrapper>(
                    InvoiceHeader.Details.Select(
                        invdet =>
                            new VesselConsInvoiceDetailWrapper(invdet, this.NavigationContext,
                                EnumsHelper.GetDescription(JournalType.SalesInvoice))));

                // The amounts are computed from the header, so their change is raised after it is
                // set.
                RaisePropertyChanged(() => InvoiceAmount);
                RaisePropertyChanged(() => InvoiceAmountFunctional);
            }
        }

        /// <summary>
        /// Runtime constructor; nothing is loaded until Refresh is called.
        /// </summary>
        public VesselConsARInvoiceDetailTabViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(context, "DETAILS", false)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Declared async void as an override, so callers cannot await it. With a null parameter it
        /// loads nothing but still updates chat visibility and command state.
        /// </summary>
        public override async void Refresh(InvoiceHeader parameter)
        {
            // Turns the DiscountAmount/Amount ratio into a percentage.
            const int toPercentageFactor = 100;
            if (parameter != null)
            {
                // The previous token is released and a new one created before any call that uses
                // it; GetCoyDetailsByCoyIds later reads this same token.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                // Both tasks catch cancellation themselves, so WhenAll still completes after a
                // cancel and leaves whatever state was reached.
                await Task.WhenAll(new[] { this.GetModuleRights(token), this.GetData(parameter, token) });
                // Runs after GetData because it needs the reloaded header's DebtorCode; it returns
                // early when that header is null.
                await GetCustomerData(InvoiceHeader, token);
                RaisePropertyChanged(() => CustomerDetail);

                #region ExtraDetails

                // InvoiceHeader is null here when the service returned no header.
                if (InvoiceHeader != null)
                {
                    //Set the discount percent value for filter
                    if (InvoiceHeader != null && InvoiceHeader.Amount != null && InvoiceHeader.DiscountAmount != null 
                        && InvoiceHeader.DiscountAmount.GetValueOrDefault() > 0 && InvoiceHeader.DiscountAmount != null && InvoiceHeader.Amount.GetValueOrDefault() != 0)
                    {
                        // The result is the discount's share of Amount. Example: Amount 200 and
                        // DiscountAmount 50 give 50/200*100 = 25.00. The check above needs
                        // DiscountAmount > 0 and a non-zero Amount.
                        _discountPercent = Math.Round(Convert.ToDecimal((InvoiceHeader.DiscountAmount / InvoiceHeader.Amount) * toPercentageFactor),2);
                        // Raised by hand because DiscountPercent has no setter.
                        RaisePropertyChanged(() => DiscountPercent);
                        _isApplicableForDiscount = true;
                        RaisePropertyChanged(() => IsApplicableForDiscount);
                    }
                    else
                    {
                        // Covers no discount, a non-positive discount or a zero Amount, so the
                        // division above is never reached with a zero divisor.
                        _discountPercent = decimal.Zero;
                        RaisePropertyChanged(() => DiscountPercent);
                        _isApplicableForDiscount = false;
                        RaisePropertyChanged(() => IsApplicableForDiscount);
                    }

                    // Fixed voucher text used by NavigateToLedger for this invoice.
                    _gltVoucher = "AUTO";
                    RaisePropertyChanged(() => GltVoucher);

                    // Re-announced because the header was replaced by GetData.
                    RaisePropertyChanged(() => InvoiceAmount);
                    RaisePropertyChanged(() => InvoiceAmountFunctional);

                    // Without details, InvoiceDetails keeps its previous collection.
                    if (InvoiceHeader.Details != null)
                    {
                        foreach (var item in InvoiceHeader.Details)
                        {
                            //Mark all the unmarked lines as parent coy id.
                            if (item.IndLineCoyId == null)
                            {
                                // Lines with no company id take the header's, so the later
                                // comparisons count them as header-company lines.
                                item.IndLineCoyId = InvoiceHeader.AccountingCompanyID;
                            }
                        }

                        // A new collection is built on each refresh, with each line labelled by
                        // the header's JournalTypeDescription.
                        InvoiceDetails = new SpecialisedObservableCollection<VesselConsInvoiceDetailWrapper>
                        (InvoiceHeader.Details.Select(invdet =>
                         new VesselConsInvoiceDetailWrapper(invdet, this.NavigationContext, InvoiceHeader.JournalTypeDescription)));
                    }

                    // Only the first extra-info item feeds the project fields.
                    if (InvoiceHeader.ExtraInfoDetails.Any())
                    {
                        var invoiceExtraInfoDetails = InvoiceHeader.ExtraInfoDetails.Select(x => x).FirstOrDefault();
                        ProjectCode = invoiceExtraInfoDetails.ProjectId;
                        ProjectDescription = invoiceExtraInfoDetails.ProjectDescription;
                    }

                    // Example: header company "A" with lines on A, B and B leads to one lookup for
                    // ["B"].
                    if (InvoiceDetails != null && InvoiceDetails.Any(x => x.Entity.IndLineCoyId != null && x.Entity.IndLineCoyId != InvoiceHeader.AccountingCompanyID))
                    {
                        // Blank ids and the header's own company are excluded, and Distinct asks
                        // for each company only once.
                        var coyIds = InvoiceHeader.Details.Where(y => !string.IsNullOrWhiteSpace(y.IndLineCoyId) && 
                            y.IndLineCoyId != InvoiceHeader.AccountingCompanyID).Select(x => x.IndLineCoyId).Distinct().ToList();
                        // Awaited so the looked-up names are in place before the header-company
                        // names are set below.
                        await GetCoyDetailsByCoyIds(coyIds);
                    }

                    // GetCoyDetailsByCoyIds sets null names on header-company lines, since those
                    // ids were not requested, so this loop must run after it.
                    if (InvoiceDetails != null && InvoiceDetails.Any())
                    {
                        foreach (var item in InvoiceDetails)
                        {
                            if (item.Entity.IndLineCoyId == InvoiceHeader.AccountingCompanyID)
                            {
                                item.VesselAccountingCompanyName = InvoiceHeader.AccountingCompanyName;
                            }
                        }
                    }
                }
                #endregion
            }

            //invoice outside VQS
            ShowVChat = ShowVChat && this.VMService.ModuleService.GetSecurityKey(null, "33FCEC99-1DC4-4C0A-94C4-FCC59123C116").Permission;

            // Chat is set up only when permitted and a header is present.
            if (ShowVChat && InvoiceHeader != null)
            {
                InitializeChatDetails();
            }

            // Lets the download button re-check CanDownloadDocument against the new header.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Asks the account service for names of the given company ids, using the token created by
        /// the latest Refresh. If the call is cancelled or returns nothing, the line names stay as
        /// they were.
        /// </summary>
        private async Task GetCoyDetailsByCoyIds(System.Collections.Generic.List<string> coyIds)
        {
            System.Collections.Generic.List<CoyDetailsResponse> coyDetails = null;
            CoyDetailsRequest request = new CoyDetailsRequest() { coyIds = coyIds };
            this.AddIsBusy();
            try
            {
                coyDetails = await this.VMService.DataService.AccountServiceOMNI.GetCoyDetailsByCoyIds(request, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (coyDetails != null && coyDetails.Any())
            {
                foreach (var item in InvoiceDetails)
                {
                    // Every line is assigned, so a line whose company id is not in the response
                    // gets a null name.
                    item.VesselAccountingCompanyName = coyDetails.Where(x => x.CoyId == item.Entity.IndLineCoyId).Select(x => x.CoyName).FirstOrDefault();
                }
            }
        }
        /// <summary>
        /// Navigates to LEDGER
        /// </summary>
        private void NavigateToLedger()
        {
            // Does nothing until a header is loaded.
            if (InvoiceHeader != null)
            {
                System.Collections.Generic.Dictionary<string, object> parameter = new System.Collections.Generic.Dictionary<string, object>();
                parameter.Add("accountingCompanyId", InvoiceHeader.AccountingCompanyID);
                parameter.Add("voucherId", _gltVoucher);
                parameter.Add("PayRunNumber", InvoiceHeader.PayRunNumber);
                // Only Paid and Posted invoices send a voucher type: Payment for Paid and Invoice
                // for Posted. Any other status omits the key.
                if (InvoiceHeader.StatusCode == InvoiceStatus.Paid)
                {
                    parameter.Add("voucherType", EnumsHelper.GetKeyValue(JournalType.Payment));
                }
                else if (InvoiceHeader.StatusCode == InvoiceStatus.Posted)
                {
                    parameter.Add("voucherType", EnumsHelper.GetKeyValue(JournalType.Invoice));
                }
                // The tab key is the voucher text followed by the company id; for example "AUTO"
                // and company "X1" give "AUTOX1".
                this.VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(parameter, _gltVoucher + InvoiceHeader.AccountingCompanyID);
            }
        }

        /// <summary>
        /// Reloads the full header with its lines by company id and voucher number. If the call is
        /// cancelled, InvoiceHeader keeps its earlier value.
        /// </summary>
        private async Task GetData(InvoiceHeader invoiceHeader, System.Threading.CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                InvoiceHeader = await this.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceHeaderWithDetails(invoiceHeader.AccountingCompanyID, invoiceHeader.VoucherNumber, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Evaluated even after a cancel, against whatever header is current.
            IsPayrunVisible = (InvoiceHeader != null && (InvoiceHeader.StatusCode == InvoiceStatus.Paid || InvoiceHeader.StatusCode == InvoiceStatus.Posted)) ? true : false;

            // Parameter's InvoiceHeaderId is filled only when it is empty, while InvId is
            // overwritten on every successful load.
            if (this.Parameter.InvoiceHeaderId == null && InvoiceHeader != null)
            {
                this.Parameter.InvoiceHeaderId = InvoiceHeader.InvoiceHeaderId;
            }
            if (InvoiceHeader != null)
            {
                this.Parameter.InvId = InvoiceHeader.InvId;
            }
        }

        /// <summary>
        /// Only the download command has a can-execute check, and it is skipped if the command has
        /// not been built yet.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_downloadDocumentCommand != null)
            {
                _downloadDocumentCommand.RaiseCanExecuteChanged();
            }
        }

        #region Private DocCenter Methods

        private bool CanDownloadDocument()
        {
            return InvoiceHeader != null && !string.IsNullOrEmpty(InvoiceHeader.InvoiceDocumentId);
        }

        /// <summary>
        /// Downloads the document.
        /// </summary>
        private void DownloadDocument()
        {
            // The task is started and not awaited; GetInvoiceDocument catches cancellation itself.
            var t = GetInvoiceDocument(InvoiceHeader);
        }

        /// <summary>
        /// Replaces the current cancellation token, the same one Refresh and GetCoyDetailsByCoyIds
        /// use, then asks the document service for a local file path.
        /// </summary>
        private async Task GetInvoiceDocument(InvoiceHeader invoice)
        {
            if (invoice != null)
            {
                var path = string.Empty;

                this.ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken cancelToken = this.CreateCurrentCancelationToken();
                this.AddIsBusy();
                try
                {
                    //Invoice downloads need to pass the header coy id and NOT the vessel coy id 
                    path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest
                    {
                        EttId = invoice.EttId,
                        CoyId = invoice.AccountingCompanyID,
                        InhVoucher = invoice.VoucherNumber
                    }, null, cancelToken);

                    // A blank path means nothing was downloaded, and nothing is opened.
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        #endregion

        /// <summary>
        /// Navigates only when the given header has both a purchase order number and a company id.
        /// </summary>
        private void NavigateOrder(InvoiceHeader selectedPurchaseOrderDetails)
        {
            if (selectedPurchaseOrderDetails != null && !string.IsNullOrEmpty(selectedPurchaseOrderDetails.PurchaseOrderNumber) && !string.IsNullOrEmpty(selectedPurchaseOrderDetails.AccountingCompanyID))
            {
                this.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedPurchaseOrderDetails.PurchaseOrderNumber, selectedPurchaseOrderDetails.AccountingCompanyID);
            }
        }

        private void ViewCustomerDetail(object parameter)
        {
            // A non-string parameter becomes null through the as-cast and is ignored.
            string detailsRef = parameter as string;
            if (!string.IsNullOrWhiteSpace(detailsRef))
            {
                this.VMService.ModuleNavigationService.ProcurementMaintenance.ProcurementMaintenanceNavigationNavItem(detailsRef);
            }
        }

        #region Private Methods

        /// <summary>
        /// A null module list leaves both rights false. Module names must match exactly.
        /// </summary>
        private async Task GetModuleRights(System.Threading.CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Module> moduleList = await this.VMService.ModuleService.GetModules();
                HasProcumentMaintenanceRights = moduleList != null && moduleList.Any(x => x.ModuleName == "ProcurementMaintenance");
                _hasLedgerAccess = moduleList != null && moduleList.Any(x => x.ModuleName == "Ledger");
                RaisePropertyChanged(() => HasLedgerAccess);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the remittance advice document.
        /// </summary>
        /// <param name="remittanceDocId">The remittance document unique id.</param>
        private async void GetRemittanceAdviceDocument(string remittanceDocId)
        {
            // A blank id does nothing. Otherwise it downloads with a fixed EtxId, replaces the
            // shared cancellation token, and opens the returned path after the busy state is
            // cleared.
            if (!string.IsNullOrWhiteSpace(remittanceDocId))
            {
                string path = null;
                AddIsBusy();
                // Cancels the token if it is already set.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                try
                {
                    path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest { EttId = remittanceDocId, EtxId = "GLAS00000020" }, null, cancelToken);
                }
                catch (OperationCanceledException)
                { }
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
        /// <summary>
        ///  Initializes the chat details.
        /// </summary>
        private void InitializeChatDetails()
        {
            //Invoice from outside VQS
            InitializeChatDetails(MessageCategoryEnum.AccountReceivable, InvoiceHeader.InvoiceHeaderId, this.NavigationContext);

            // ChatDetails is set up by the base InitializeChatDetails call, so the record features
            // are requested only when that produced an instance.
            if (ChatDetails != null)
            {
                // The external and entity ids both carry the company id and voucher number from
                // Parameter.
                var externalId = new string[] { Parameter.AccountingCompanyID, Parameter.VoucherNumber };
                var entityId = new string[] { Parameter.AccountingCompanyID, Parameter.VoucherNumber };
                ChatDetails.GetRecordLevelFeatures(InvoiceHeader.VesselId, InvoiceHeader.VesselName, externalId, entityId, InvoiceHeader.InvoiceHeaderId, false);
            }
        }

        /// <summary>
        /// Get the company entity details of the customer
        /// </summary>
        /// <param name="invoiceHeader"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetCustomerData(InvoiceHeader invoiceHeader, System.Threading.CancellationToken token)
        {
            // With no header, CustomerDetail keeps its previous value and no service call is made.
            if (invoiceHeader == null)
            {
                return;
            }

            this.AddIsBusy();
            try
            {
                // The customer is looked up by the header's DebtorCode.
                CustomerDetail = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(invoiceHeader.DebtorCode, token);
            }
            catch (OperationCanceledException)
                { }
            finally
            {
                this.RemoveIsBusy();
            }
        }
        #endregion

        #endregion

        #region Cleanup

        /// <summary>
        /// Items are cleaned before the collection itself. The fields are cleared directly, so no
        /// property changes are raised.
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
                _invoiceHeader = null;
            }

            // Nulling the command fields makes the property getters build fresh commands if used
            // again.
            _navigateToOrderCommand = null;
            _downloadDocumentCommand = null;
            _navigateTransactionCommand = null;
            _customerDetailCommand = null;
            _downloadRemAdviceDocCommand = null;
        }
        #endregion
    }
}
