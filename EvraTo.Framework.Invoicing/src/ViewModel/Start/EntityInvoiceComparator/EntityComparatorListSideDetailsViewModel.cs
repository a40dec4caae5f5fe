/*
 * Shows the details of one order-to-invoice comparison and flags where the order and invoice
 * disagree. The Refresh override fetches comparison details for the given entity from the accounts
 * service and wraps them in a data view model. CheckForWarnings then compares order-side and
 * invoice-side fields to set the supplier, currency, amount and freight flags that the view binds
 * to. Setting OrderInvoiceDetails re-queries the download command, which is enabled only while
 * details exist. The download command fetches the invoice document and opens it, and the navigate
 * command opens the procurement item view for the order. Reset and Cleanup release the details
 * view model.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Invoicing.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator
{
    public class EntityComparatorListSideDetailsViewModel : BaseDetailsViewModel<EntityInvoiceComparatorDetailsViewModel>
    {
        public EntityOrderInvoiceComparatorDetailDataViewModel OrderInvoiceDetails
        {
            get { return _orderInvoiceDetails; }
            set
            {
                // Set returns true only when the value actually changes, and only then is the
                // download command told to re-query CanDownloadInvoice. The null-conditional is
                // needed because the command is created lazily on first access.
                if (Set(() => OrderInvoiceDetails, ref _orderInvoiceDetails, value))
                {
                    _downloadInvoiceCommand?.RaiseCanExecuteChanged();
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

        /// <summary>
        /// True when the order freight is at least the invoice freight, as computed in
        /// CheckForWarnings.
        /// </summary>
        public bool IsFreightValid
        {
            get { return _isFreightValid; }
            set { Set(() => IsFreightValid, ref _isFreightValid, value); }
        }

        #region RelayCommand

        public RelayCommand NavigateOrderCommand
        {
            get
            {
                // Created on first access; Cleanup nulls the field, so a later access builds a
                // fresh command.
                return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder));
            }
        }

        public RelayCommand DownloadInvoiceCommand
        {
            get
            {
                return _downloadInvoiceCommand ?? (_downloadInvoiceCommand = new RelayCommand(DownloadInvoice, CanDownloadInvoice));
            }
        }

        #endregion

        /// <summary>
        /// isDetailVisible only sets the initial IsVisible state.
        /// </summary>
        public EntityComparatorListSideDetailsViewModel(INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            IsVisible = isDetailVisible;
        }

        #region Design Time Constructor

        /// <summary>
        /// Parameterless constructor for the designer, backed by the design navigation context.
        /// </summary>
        public EntityComparatorListSideDetailsViewModel()
            : base(NavigationContext.DesignContext())
        {
        }

        #endregion

        #region Retrieval Methods

        protected override async Task Refresh(EntityInvoiceComparatorDetailsViewModel entity, CancellationToken token)
        {
            // A null entity clears the details and loads nothing.
            if (entity is not null)
            {
                EntityOrderInvoiceComparatorDetail details = null;
                try
                {
                    // The request is keyed by the entity's accounting company id, order number and
                    // EicId.
                    details = await VMService.DataService.AccountsServiceCoreAPI.GetEntityComparatorDetails(new GetEntityComparatorDetailsRequest() { AccountingCompanyId = entity.AccountingCompanyId, OrderNumber = entity.OrderNumber, InvoiceComparatorId = entity.EicId }, token);
                }
                catch (OperationCanceledException)
                {
                }

                // If the call was cancelled, details is still null here, yet a data view model is
                // built around it anyway.
                OrderInvoiceDetails = new EntityOrderInvoiceComparatorDetailDataViewModel(details, NavigationContext);
            }
            else
            {
                OrderInvoiceDetails = null;
            }

            // Runs in both branches; with OrderInvoiceDetails null it changes no flag.
            CheckForWarnings();
        }

        protected override void Reset()
        {
            // CheckForWarnings only ever sets these three flags to true, so they return to false
            // only through this reset.
            IsSupplierMatched = false;
            IsCurrencyMatched = false;
            IsMaterialServiceAmountMatched = false;
            CleanupInvoiceDetails();
        }

        #endregion

        #region RelayCommand methods

        private void NavigateOrder()
        {
            // open entity procurement on current tab
            if (OrderInvoiceDetails is not null && OrderInvoiceDetails.Entity is not null && OrderInvoiceDetails.Entity.ComparatorOrderDetail is not null)
            {
                // Both the company id and the order number must be non-empty. The navigation call
                // takes the order number first and the company id second.
                if (!string.IsNullOrEmpty(OrderInvoiceDetails.Entity.ComparatorOrderDetail.AccountingCompanyId) && !string.IsNullOrEmpty(OrderInvoiceDetails.Entity.ComparatorOrderDetail.OrderNumber))
                {
                    VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(OrderInvoiceDetails.Entity.ComparatorOrderDetail.OrderNumber, OrderInvoiceDetails.Entity.ComparatorOrderDetail.AccountingCompanyId);
                }
            }
        }

        private bool CanDownloadInvoice()
        {
            // Drives the enabled state of DownloadInvoiceCommand; it is re-evaluated whenever
            // OrderInvoiceDetails changes.
            return OrderInvoiceDetails is not null;
        }

        private void DownloadInvoice()
        {
#pragma warning disable VSSpell001 // Spell Check
#pragma warning disable VSTHD002
            // The returned task is discarded, so the command handler returns at once and the
            // download continues asynchronously.
            Task _ = ViewInvoiceDocument();
#pragma warning restore VSTHD002
#pragma warning restore VSSpell001 // Spell Check
        }

        #endregion

        #region GetInvoice

        private async Task ViewInvoiceDocument()
        {
            // A document identifier and a current Entity are both required; otherwise the method
            // does nothing.
            if (OrderInvoiceDetails is not null && !string.IsNullOrWhiteSpace(OrderInvoiceDetails.DocumentIdentifier) && Entity is not null)
            {
                string documentPath = null;

                // Paired with RemoveIsBusy in the finally block, so the busy state clears even on
                // cancellation or an exception.
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                try
                {
                    if (!string.IsNullOrWhiteSpace(OrderInvoiceDetails.DocumentIdentifier))
                    {
                        documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest() { EttId = OrderInvoiceDetails.DocumentIdentifier, EtxId = "GLAS00000153" }, null, CreateCurrentCancelationToken());
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty path, as after a cancelled download, ends silently. A returned path
                // whose file is missing raises an error alert instead of a Process.Start call.
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Document not found.");
                    }
                }
            }
        }

        #endregion

        #region Validation Method

        /// <summary>
        /// A flag is set to true only when its comparison succeeds, while freight validity is set
        /// in both directions. For example, order freight 50 and invoice freight 40 give
        /// IsFreightValid true, while invoice freight 60 gives false.
        /// </summary>
        public void CheckForWarnings()
        {
            if (OrderInvoiceDetails is not null && OrderInvoiceDetails.Entity is not null && OrderInvoiceDetails.Entity.ComparatorOrderDetail is not null)
            {
                // Uses C# string equality, which is case-sensitive, so "Acme" and "ACME" do not
                // match; two null names do count as a match.
                if (OrderInvoiceDetails.Entity.ComparatorOrderDetail.SupplierName == OrderInvoiceDetails.SupplierName)
                {
                    IsSupplierMatched = true;
                }

                // Both currencies must be non-null; they are trimmed before comparing, so "EUR "
                // matches "EUR".
                if (OrderInvoiceDetails.Entity.ComparatorOrderDetail.OrderCurrency is not null && OrderInvoiceDetails.InvoiceCurrency is not null && OrderInvoiceDetails.Entity.ComparatorOrderDetail.OrderCurrency.Trim() == OrderInvoiceDetails.InvoiceCurrency.Trim())
                {
                    IsCurrencyMatched = true;
                }

                // Null amounts count as 0, so a null amount on one side matches 0 on the other,
                // and two nulls match.
                if (OrderInvoiceDetails.Entity.ComparatorOrderDetail.MaterialsServicesAmount.GetValueOrDefault() == OrderInvoiceDetails.MaterialsServicesAmount.GetValueOrDefault())
                {
                    IsMaterialServiceAmountMatched = true;
                }

                if (OrderInvoiceDetails.Entity.ComparatorOrderDetail.FreightAmount.GetValueOrDefault() < OrderInvoiceDetails.FreightAmount.GetValueOrDefault())
                {
                    IsFreightValid = false;
                }
                else
                {
                    IsFreightValid = true;
                }
            }
        }

        #endregion

        #region helper methods

        private void CleanupInvoiceDetails()
        {
            // Cleans up the child view model before clearing it through the property, so change
            // notification and the command re-query still fire.
            if (OrderInvoiceDetails is not null)
            {
                OrderInvoiceDetails.Cleanup();
                OrderInvoiceDetails = null;
            }
        }

        #endregion

        #region cleanup

        public override void Cleanup()
        {
            // Details are released first, then the cached commands are dropped, and base cleanup
            // runs last.
            CleanupInvoiceDetails();

            _navigateOrderCommand = null;
            _downloadInvoiceCommand = null;

            base.Cleanup();
        }

        #endregion

        #region fields

        private EntityOrderInvoiceComparatorDetailDataViewModel _orderInvoiceDetails;
        private bool _isSupplierMatched;
        private bool _isCurrencyMatched;
        private bool _isMaterialServiceAmountMatched;
        private bool _isFreightValid;
        private RelayCommand _navigateOrderCommand;
        private RelayCommand _downloadInvoiceCommand;

        #endregion
    }
}
