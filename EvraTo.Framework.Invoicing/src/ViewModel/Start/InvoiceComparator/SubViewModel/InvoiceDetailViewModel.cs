/*
 * Shows one order-versus-invoice comparison. Refresh first asks the accounts service whether the
 * accounting company's rate applies, passes that flag into the comparator-details request, wraps
 * the result in OrderInvoiceDetails, and then runs CheckForWarnings to set the match and validity
 * flags the view binds to. Setting OrderInvoiceDetails re-evaluates the commands' can-execute
 * state, so the download, OCR and feedback commands follow the loaded record. The commands
 * navigate to the purchase order or supplier feedback, download the invoice document, or fetch OCR
 * validation results and open them in a dialog. Every service call here treats
 * OperationCanceledException as a normal outcome rather than an error.
 */
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Command;

    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.Model.DocumentAPI;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Invoicing.ViewModel.Data;

    /// <summary>
    /// Detail pane for the invoice comparator; the entity type given to the base class is what
    /// Refresh receives when a row is selected.
    /// </summary>
    public class InvoiceDetailViewModel : BaseDetailsViewModel<InvoiceComparatorDetailViewModel>
    {
        #region Private Variable
        /// <summary>
        /// Current comparison record; null when nothing is selected or after cleanup, and every
        /// command and check guards against that.
        /// </summary>
        private OrderInvoiceComparatorDetailViewModel _orderInvoiceDetails;
        /// <summary>
        /// The match flags below are set by CheckForWarnings. Supplier, currency and materials are
        /// only ever set to true there; clearing them to false happens in Reset.
        /// </summary>
        private bool _isSupplierMatched;
        private bool _isCurrencyMatched;
        private bool _isMaterialServiceAmountMatched;
        private bool _isFreightValid;
        private bool _isPackagingValid;
        /// <summary>
        /// True only when the order status is Closed, as decided in CheckForWarnings.
        /// </summary>
        private bool _isFoStatus;
         /// <summary>
         /// Last OCR validation response fetched by GetOcrDocumentValidationDetails.
         /// </summary>
         private OCRDocumentResponse _dataList;
        /// <summary>
        /// Nullable result of the rate lookup; Refresh reads it with GetValueOrDefault, so null is
        /// sent to the service as false.
        /// </summary>
        private bool? _isAccountingCompanyRateApplicable;
        /// <summary>
        /// The command fields are created lazily by their property getters and nulled in Cleanup,
        /// so a later getter call builds a new command.
        /// </summary>
        private RelayCommand _navigateOrderCommand;
        private RelayCommand _downloadInvoiceCommand;
        private RelayCommand _ocrValidationStatusCommand;
        private RelayCommand _navigateSupplierFeedbackCommand;
        #endregion

        #region Public Properties


        public OrderInvoiceComparatorDetailViewModel OrderInvoiceDetails
        {
            get { return _orderInvoiceDetails; }
            set
            {
                // Set returns true only when the reference actually changes, so can-execute is
                // re-raised only for a new record or for null.
                if (Set(() => OrderInvoiceDetails, ref _orderInvoiceDetails, value))
                {
                    RaiseCommandChanged();
                }
            }
        }

        public bool IsSupplierMatched
        {
            get { return _isSupplierMatched; }
            set { Set(() => IsSupplierMatched, ref _isSupplierMatched, value); }
        }

        public bool IsCurrencyMatched
        {
            get { return _isCurrencyMatched; }
            set { Set(() => IsCurrencyMatched, ref _isCurrencyMatched, value); }
        }

        public bool IsMaterialServiceAmountMatched
        {
            get { return _isMaterialServiceAmountMatched; }
            set { Set(() => IsMaterialServiceAmountMatched, ref _isMaterialServiceAmountMatched, value); }
        }

        public bool IsFreightValid
        {
            get { return _isFreightValid; }
            set { Set(() => IsFreightValid, ref _isFreightValid, value); }
        }

        public bool IsPackagingValid
        {
            get { return _isPackagingValid; }
            set { Set(() => IsPackagingValid, ref _isPackagingValid, value); }
        }
        public bool IsFoStatus
        {
            get { return _isFoStatus; }
            set { Set(() => IsFoStatus, ref _isFoStatus, value); }
        }
        /// <summary>
        /// Bound to the latest OCR response; GetOcrDocumentValidationDetails writes and reads it,
        /// while Cleanup clears the backing field directly without raising a change.
        /// </summary>
        public OCRDocumentResponse DataList
        {
            get { return _dataList; }
            set
            {
                Set(() => DataList, ref _dataList, value);
            }
        }

        #endregion

        #region constructor

        #region parametrize constructor
        /// <summary>
        /// isDetailVisible decides whether the pane starts visible; the data arrives later through
        /// Refresh.
        /// </summary>
        public InvoiceDetailViewModel(INavigationContext context, bool isDetailVisible) : base(context)
        {
            IsVisible = isDetailVisible;
        }
        #endregion
        #region design constructor
        /// <summary>
        /// Parameterless constructor for the designer; it fills sample data only in design mode and
        /// otherwise leaves the view model empty.
        /// </summary>
        public InvoiceDetailViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // Clears the flags and any current details before the sample record is built.
                Reset();
                this.IsVisible = true;
                int freight = 54052;
                int income = 500;
                int tax = 50;
                int totalIncome = 5802;
                int vat = 2;
                // Traced through CheckForWarnings, this sample gives: supplier "Test" = "Test", so
                // matched; "USD" = "USD", so currency matched; materials 500 = 500, so matched;
                // order freight 50 < invoice freight 54052, so IsFreightValid is false; packaging
                // is unset on both sides, so 0 vs 0 and IsPackagingValid is true; order status
                // Invoiced is not Closed, so IsFoStatus is false.
                var invoice = new OrderInvoiceComparatorDetail
                {
                    ComparatorInvoiceDetail =
                        new ComparatorInvoiceDetail
                        {
                            AllocatedUser = "Test",
                            BuyerName = "Test",
                            ComparatorWarningType = 0,
                            Currency = "USD",
                            DocumentIdentifier = "Test",
                            DueDate = DateTime.Parse("8/3/2016"),
                            FreightAmount = freight,
                            FreightInUSD = freight,
                            FreightLimit = 0,
                            InvoiceDate = DateTime.Parse("8/3/2016"),
                            InvoiceStatus = "null",
                            MaterialsServicesAmount = income,
                            OrderNumber = "500156",
                            Source = "Test",
                            StatusInComparator = InvoiceComparatorStatus.Warning,
                            SuperintendentName = "Test",
                            SupplierName = "Test",
                            Tax1 = tax,
                            Tax2 = tax,
                            Tax3 = tax,
                            TotalAmount = income,
                            TotalAmountInUSD = totalIncome,
                            VAT = vat,
                            PaymentTerms = 25
                        },
                    ComparatorOrderDetail = new ComparatorOrderDetail
                    {
                        AccountingCompanyIdentifier = "2636",
                        BalanceAmount = tax,
                        Currency = "USD",
                        FreightAmount = tax,
                        FreightInUSD = tax,
                        IsTax2Applicable = true,
                        IsTax3Applicable = true,
                        IsTax4Applicable = true,
                        MaterialsServicesAmount = income,
                        OrderAmount = income,
                        OrderNumber = "500156",
                        OrderStage = PurchaseOrderStage.OrderConfirmed,
                        OrderStatus = PurchaseOrderStatus.Invoiced,
                        OrderType = PurchaseOrderType.LubeOil,
                        SupplierDeliveryDate = Convert.ToDateTime("8/3/2016"),
                        SupplierName = "Test",
                        Tax2 = 50,
                        Tax2Name = "Tax2",
                        Tax3 = 50,
                        Tax3Name = "Tax3",
                        Tax4 = 50,
                        Tax4Name = "Tax4",
                        TotalAmountInUSD = tax,
                        Vessel = "Vessel Name",
                        PrimaryEmail = "purchasing.user@mail.example",
                        CountryId = "IND",
                        PortName = "Mumbai",
                        GoodsReceivedDate = DateTime.Parse("8/3/2016")
                    },
                    ComparatorWarningDetails = new List<ComparatorWarning>
                    {
                        new ComparatorWarning
                        {
                            // The warning text is resolved through GetKeyValue on the enum member,
                            // not written as a literal.
                            ComparatorWarningDescription = InvoiceComparatorWarning.
                                        CleaningOfEngineRoomSparePartsMissing.
                                        GetKeyValue<InvoiceComparatorWarning>(),
                            ComparatorWarningPriority = 0
                        }
                    },
                    ComparatorWarningPriority = WarningPriority.Low
                };
                // Goes through the property setter, so the commands' can-execute state is raised
                // for the sample record.
                this.OrderInvoiceDetails = new OrderInvoiceComparatorDetailViewModel(invoice);

                this.CheckForWarnings();
            }
        }
        #endregion
        #endregion

        #region Command

        /// <summary>
        /// Gets the Navigate order command.
        /// </summary>
        public RelayCommand NavigateOrderCommand
        {
            get
            {
                // Has no can-execute predicate, so RaiseCommandChanged does not need to refresh
                // it; NavigateOrder checks for null itself.
                return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder));
            }
        }
        /// <summary>
        /// Gets the download invoice command.
        /// </summary>
        public RelayCommand DownloadInvoiceCommand
        {
            get
            {
                // Enabled only while an invoice detail is loaded, which RaiseCommandChanged
                // re-evaluates whenever OrderInvoiceDetails changes.
                return _downloadInvoiceCommand ?? (_downloadInvoiceCommand = new RelayCommand(
                    DownloadInvoice, CanDownloadInvoice));
            }
        }

        public RelayCommand OcrValidationStatusCommand
        {
            get
            {
                // Enabled by a module security permission rather than by the loaded record, so it
                // is independent of the selection.
                return _ocrValidationStatusCommand ?? (_ocrValidationStatusCommand = new RelayCommand(
                    CheckOcrValidationStatus,CanCheckOcrValidationStatus));
            }
        }

        /// <summary>
        /// Gets the Navigate supplier feedback command.
        /// </summary>
        public RelayCommand NavigateSupplierFeedbackCommand
        {
            get
            {
                // Its can-execute test is CanViewFeedback; ViewSupplierFeedback makes its own
                // checks on the order detail before navigating.
                return _navigateSupplierFeedbackCommand ?? (_navigateSupplierFeedbackCommand = new RelayCommand(ViewSupplierFeedback, CanViewFeedback));
            }
        }
        private void ViewSupplierFeedback()
        {
            // Both identifiers must be non-blank, because they become the navigation parameters;
            // whitespace-only values are rejected, so nothing happens without them.
            if (this.OrderInvoiceDetails != null &&
               this.OrderInvoiceDetails.Entity != null &&
               this.OrderInvoiceDetails.Entity.ComparatorOrderDetail != null &&
               !string.IsNullOrWhiteSpace(this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.AccountingCompanyIdentifier) &&
               !string.IsNullOrWhiteSpace(this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.OrderNumber))
            {
                // The key strings "AccountingCompanyId" and "OrderNumber" are what the feedback
                // view receives, so renaming them changes what it can look up.
                var param = new Dictionary<string, object>();
                param.Add("AccountingCompanyId", this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.AccountingCompanyIdentifier);
                param.Add("OrderNumber", this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.OrderNumber);
                this.VMService.ModuleNavigationService.Common.NavigateSupplierVesselDeliveryFeedback(this.NavigationContext, param);
            }
        }
        /// <summary>
        /// Navigate Order
        /// </summary>
        private void NavigateOrder()
        {
            // Uses IsNullOrEmpty, so a whitespace-only identifier still navigates here, unlike the
            // feedback command.
            if (this.OrderInvoiceDetails != null && this.OrderInvoiceDetails.Entity != null &&
                this.OrderInvoiceDetails.Entity.ComparatorOrderDetail != null &&
                !string.IsNullOrEmpty(this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.AccountingCompanyIdentifier) &&
                !string.IsNullOrEmpty(this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.OrderNumber))
            {
                // Order number comes first and the accounting company identifier second in this
                // call.
                this.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(
                    this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.OrderNumber,
                    this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.AccountingCompanyIdentifier);
            }
        }

        /// <summary>
        /// Determines whether this instance can download the invoice.
        /// </summary>
        private bool CanDownloadInvoice()
        {
            // Checks only that the invoice detail exists; whether a document identifier is present
            // is tested later in DownloadInvoiceAsync, which warns the user if it is not.
            return this.OrderInvoiceDetails != null && this.OrderInvoiceDetails.Entity != null &&
                 this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail != null;
        }

        private bool CanViewFeedback()
        {
            return this.OrderInvoiceDetails != null && this.OrderInvoiceDetails.Entity != null &&
                 this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail != null;
        }

        /// <summary>
        /// Downloads the Document.
        /// </summary>
        private void DownloadInvoice()
        {
            // The task is stored but not awaited, so the command returns at once while the
            // download runs; busy state and errors are handled inside DownloadInvoiceAsync.
            var task = this.DownloadInvoiceAsync();
        }

        /// <summary>
        /// Downloads the DocumentAsync.
        /// </summary>
        private async Task DownloadInvoiceAsync()
        {
            // Raises the busy count before any checks; the finally block below lowers it on every
            // path, including the "Document not found" branch.
            this.AddIsBusy();
            try
            {
            // Either identifier is enough: the request carries both, and the download goes ahead
            // if at least one is non-blank.
            if (this.OrderInvoiceDetails != null && this.OrderInvoiceDetails.Entity != null &&
                this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail != null &&
               (!string.IsNullOrWhiteSpace(this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.DocumentEttId) ||
               !string.IsNullOrWhiteSpace(this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.DocumentIdentifier)))
            {
                // The previous token is released before a fresh one is created for this download.
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();

                // Stays empty when the download is cancelled, so the check below then skips
                // opening anything.
                string path = "";
                try
                {
                    // The service returns a local file path, which is then handed to
                    // Process.Start.
                    path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest
                    {
                        EttId = this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.DocumentEttId,
                        IndId = this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.DocumentIdentifier
                    }, null, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // Normal cancel.
                }

                // A blank path, whether from a cancellation or an empty result, means nothing is
                // opened and no message is shown.
                if (!string.IsNullOrWhiteSpace(path))
                {
                    Process.Start(path);
                }
            }
            else
            {
                // Shown when there is no invoice detail or both document identifiers are blank.
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warn, "Document not found.");
            }

            }
            finally
            {
                // Reached on both branches, so the busy count added at the start is always released.
                this.RemoveIsBusy();
            }
        }
        /// <summary>
        /// Compares the order side with the invoice side of the loaded record and sets the flags;
        /// it does nothing unless both sides are present.
        /// </summary>
        public void CheckForWarnings()
        {
            if (this.OrderInvoiceDetails != null && this.OrderInvoiceDetails.Entity != null &&
                this.OrderInvoiceDetails.Entity.ComparatorOrderDetail != null &&
                this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail != null)
            {
                // Plain string equality, so case and surrounding spaces must match; two null names
                // also count as matched.
                if (this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.SupplierName == this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.SupplierName)
                {
                    this.IsSupplierMatched = true;
                }

                // Currencies are compared after trimming, so "USD " matches "USD", but a null on
                // either side leaves the flag untouched.
                if (this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.Currency != null &&
              this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.Currency != null && this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.Currency.Trim() == this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.Currency.Trim())
                {
                    this.IsCurrencyMatched = true;
                }

                // Missing amounts count as zero, so an order and an invoice that both lack the
                // amount are treated as matched.
                if (this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.MaterialsServicesAmount.GetValueOrDefault() == this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.MaterialsServicesAmount.GetValueOrDefault())
                {
                    this.IsMaterialServiceAmountMatched = true;
                }

                // Freight is valid when the invoice charges no more than the order: order 50 vs
                // invoice 54052 is invalid, while 60 vs 50 or 50 vs 50 is valid.
                if (this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.FreightAmount.GetValueOrDefault() < this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.FreightAmount.GetValueOrDefault())
                {
                    this.IsFreightValid = false;
                }
                else
                {
                    this.IsFreightValid = true;
                }

                // Same rule as freight, applied to packaging amounts, with missing values taken as
                // zero.
                if (this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.PackagingAmount.GetValueOrDefault() < this.OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.PackagingAmount.GetValueOrDefault())
                {
                    this.IsPackagingValid = false;
                }
                else
                {
                    this.IsPackagingValid = true;
                }

                // Unlike the match flags above, this flag is set both ways on every run.
                if (this.OrderInvoiceDetails.Entity.ComparatorOrderDetail.OrderStatus == PurchaseOrderStatus.Closed)
                {
                    this.IsFoStatus = true;
                }
                else
                {
                    this.IsFoStatus = false;
                }
            }
        }
        /// <summary>
        /// Called from the OrderInvoiceDetails setter. Reading the command properties here creates
        /// any command not yet built before its can-execute state is raised.
        /// </summary>
        private void RaiseCommandChanged()
        {
            this.NavigateSupplierFeedbackCommand.RaiseCanExecuteChanged();
            this.DownloadInvoiceCommand.RaiseCanExecuteChanged();
            this.OcrValidationStatusCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The permission comes from the module service's security key for the "Invoicing" module.
        /// </summary>
        private bool CanCheckOcrValidationStatus()
        {
            return this.VMService.ModuleService.GetSecurityKey("Invoicing",
                "B2F2C69E-3777-43D6-9908-C8B1FFB8BF97").Permission;
        }

        private void CheckOcrValidationStatus()
        {
            // Needs a non-empty OCR document id; without one the command does nothing and shows no
            // message.
            if (OrderInvoiceDetails != null && OrderInvoiceDetails.Entity!=null &&
                OrderInvoiceDetails.Entity.ComparatorInvoiceDetail != null && !string.IsNullOrEmpty(OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.OcrDocumentId))
            {
                var task= GetOcrDocumentValidationDetails(OrderInvoiceDetails.Entity.ComparatorInvoiceDetail.OcrDocumentId);
            }
        }
        /// <summary>
        /// Fetches the validation result for the document, then either opens the detail dialog on
        /// success or shows the service's message as a warning.
        /// </summary>
        async Task GetOcrDocumentValidationDetails (string docId)
        {
            this.AddIsBusy();
            try
            {
                // Stores the response in DataList so the branches below and the bindings use the
                // same object.
                this.DataList = await this.VMService.DataService.SSVesselPurchasingAPI.
                    GetOCRDocumentValidation(docId, this.CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                // Normal cancel.
            }
            finally
            {
                // Busy is removed before the dialog opens or the alert is shown.
                this.RemoveIsBusy();
            }

            if (DataList != null && DataList.IsSuccess)
            {

                Dictionary<string, object> param = new Dictionary<string, object>();
                // The document details are passed as they are, including when they are null; the
                // key string is what the dialog receives.
                param.Add("Ocr Validation Detail", DataList.DocumentDetails != null ? DataList.DocumentDetails : null);
                this.VMService.ModuleNavigationService.Invoicing.NavigateOcrDocValidationInfoDialogView(NavigationContext, param);
            }
            else if(DataList!=null && !string.IsNullOrEmpty(DataList.Message))
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warn, DataList.Message);
            }
        }


        /// <summary>
        /// Sets _isAccountingCompanyRateApplicable for one accounting company and must finish
        /// before the comparator details are requested.
        /// </summary>
        private async Task IsAccountingCompanyRateApplicable(string coyId, CancellationToken token)
        {
            // Reset to false first, so a cancel, a null response or a missing entry leaves false
            // rather than the previous company's value.
            this._isAccountingCompanyRateApplicable = false;
            List<AccCompanyApplicableRateRes> isApplicableRateResonse = null;
            this.AddIsBusy();
            try
            {
                // The service takes a list of company ids; only the single requested id is sent.
                isApplicableRateResonse = await this.VMService.DataService.AccountsServiceCoreAPI.
                    IsAccountingCompanyRateApplicable(new List<string>() { coyId }, token);
            }
            catch (OperationCanceledException)
            {
                // Normal cancel.
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Picks the entry whose CoyId equals the requested id. For example, a reply of [{CoyId
            // "X", true}] gives true for "X" but leaves false for any other id.
            if (isApplicableRateResonse != null && isApplicableRateResonse.Any() && isApplicableRateResonse.Any(x => x.CoyId == coyId))
            {
                this._isAccountingCompanyRateApplicable = isApplicableRateResonse.FirstOrDefault(x => x.CoyId == coyId).IsAccCompanyRateApplicable;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clears the supplier, currency, materials and freight flags and releases the current
        /// details.
        /// </summary>
        protected override void Reset()
        {
            this.IsSupplierMatched = false;
            this.IsCurrencyMatched = false;
            this.IsMaterialServiceAmountMatched = false;
            this.IsFreightValid = false;

            this.CleanupInvoiceDetails();
        }

        /// <summary>
        /// A null entity clears the details; otherwise the rate lookup runs first because its flag
        /// is an argument of the details request.
        /// </summary>
        protected override async Task Refresh(InvoiceComparatorDetailViewModel entity, CancellationToken token)
        {
            if (entity != null)
            {
                await IsAccountingCompanyRateApplicable(entity.AccountingCompanyId, token);
                OrderInvoiceComparatorDetail details = null;
                try
                {
                    // On cancellation details stays null, and that null is still passed to the
                    // wrapper below.
                    details = await VMService.DataService.AccountsServiceCoreAPI.GetComparatorDetails(entity.AccountingCompanyId, entity.OrderNumber, entity.InvoiceId, _isAccountingCompanyRateApplicable.GetValueOrDefault(), token);
                }
                catch (OperationCanceledException)
                {
                    // Normal cancel
                }

                // Assigning through the property re-raises can-execute for the commands before the
                // warnings are recalculated.
                OrderInvoiceDetails = new OrderInvoiceComparatorDetailViewModel(details);
            }
            else
            {
                OrderInvoiceDetails = null;
            }

            // Runs on both branches; with no details it leaves the flags unchanged.
            this.CheckForWarnings();
        }

        public override void Cleanup()
        {
            // Runs before the command fields are nulled, so the setter's RaiseCommandChanged still
            // uses the existing commands instead of building new ones.
            this.CleanupInvoiceDetails();

            if (_navigateOrderCommand != null)
            {
                _navigateOrderCommand = null;
            }

            if (_downloadInvoiceCommand != null)
            {
                _downloadInvoiceCommand = null;
            }

            if (_ocrValidationStatusCommand != null)
            {
                _ocrValidationStatusCommand = null;
            }
            if (_dataList != null)
            {
                _dataList = null;
            }
            // Assigned without a null check, which has the same effect as the guarded assignments
            // above.
            _navigateSupplierFeedbackCommand = null;

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
        /// <summary>
        /// Calls Cleanup on the current details before dropping them, and assigns through the
        /// property so bindings and can-execute see the change.
        /// </summary>
        private void CleanupInvoiceDetails()
        {
            if (this.OrderInvoiceDetails != null)
            {
                this.OrderInvoiceDetails.Cleanup();
                this.OrderInvoiceDetails = null;
            }
        }
        #endregion
    }
}
