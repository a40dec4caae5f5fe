/*
 * Builds the order lines tab of the invoice comparison dialog from order details the caller hands
 * in, and lets the user open the order. The constructor turns those details into view models
 * straight away, sorting the lines by line number, so building the tab makes no service call.
 * Refresh only runs the module lookup that sets HasPurchasingRights. NavigateOrder reads that
 * flag, so the order command does nothing until a refresh has found the Purchasing module. The
 * busy state and cancellation token used during the lookup come from the tab base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntityPO;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.InvoiceOrderDetails
{
    /// <summary>
    /// Tab that lists the ordered lines, sorted by line number, and offers navigation to the order.
    /// </summary>
    public class EntityInvoiceOrderLineTabViewModel : TabItemViewModel<Dictionary<string, object>>
    {
        #region Private Members

        /// <summary>
        /// Set only by GetDetails, or with sample data in design mode. NavigateOrder also reads the
        /// company and order number from it.
        /// </summary>
        private EntityInvoiceOrderDetailsViewModel _orderInvoiceDetails;
        /// <summary>
        /// Null until GetDetails runs with non-null details. It then holds one view model for each
        /// order line, in ascending LineNo order.
        /// </summary>
        private List<EntityInvoiceOrderLineDetailsViewModel> _orderLinesDetails;
        /// <summary>
        /// Starts false and is set only by GetModuleRights, so order navigation stays off until a
        /// refresh finds the Purchasing module.
        /// </summary>
        private bool _hasPurchasingRights;
        private RelayCommand _navigateOrderCommand;

        #endregion Private Members

        #region Public Properties

        public EntityInvoiceOrderDetailsViewModel OrderInvoiceDetails
        {
            get
            {
                return _orderInvoiceDetails;
            }
            set
            {
                Set(() => OrderInvoiceDetails, ref _orderInvoiceDetails, value);
            }
        }
        public List<EntityInvoiceOrderLineDetailsViewModel> OrderLinesDetails
        {
            get
            {
                return _orderLinesDetails;
            }
            set
            {
                Set(() => OrderLinesDetails, ref _orderLinesDetails, value);
            }
        }

        public bool HasPurchasingRights
        {
            get
            {
                return _hasPurchasingRights;
            }
            set
            {
                Set(() => HasPurchasingRights, ref _hasPurchasingRights, value);
            }
        }

        public RelayCommand NavigateOrderCommand
        {
            get
            {
                // Created on first read and reused after that. Cleanup clears the field, so a
                // later read would build a new command.
                return _navigateOrderCommand ??= new RelayCommand(NavigateOrder);
            }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Runs GetDetails synchronously, so the lines exist before the tab is first shown, while
        /// the rights are only loaded once Refresh is called.
        /// </summary>
        public EntityInvoiceOrderLineTabViewModel(INavigationContext context, EntityInvoiceOrderDetails orderInvoiceDetails) : base(context, "ORDER DETAILS", isPrintable: false)
        {
            if (IsInDesignMode)
            {
                var parameter = new Dictionary<string, object> { { "InvoiceId", "D90200000122" } };
                OrderInvoiceDetails = new EntityInvoiceOrderDetailsViewModel(
                    new()
                    {
                        AccountingCompanyId = "VPLN",
                        OrderNumber = "00154",
                        OrderTitle = "Test Entity Client",
                        SupplierName = "Test Entity Client",
                        OrderCurrency = "USD",
                        POAmount = 100,
                        OrderFreightAmount = 0,
                        InvoiceNumber = "Test_Sup",
                        InvoiceSupplier = "Test Entity Client",
                        InvoiceCurrency = "USD",
                        InvoiceTotalCost = 107
                    }, Common.Services.Default.NavigationContext.DesignContext());

                // Design-time sample line for the designer only.
                OrderLinesDetails = new()
                {
                    new()
                    {
                        LineNo = 1,
                        PartName = "iPhone 12 MINI",
                        MakersReference = "128GB",
                        QuantityOrdered = 1,
                        QuantityReceived = 0,
                        DamagedQuantity = 0,
                        UnitPrice = 150,
                        Discount = 5,
                        SubTotal = 100,
                        IsReceivedInEntity = false,
                        IncorrectItem = 0,
                        RemarkForDamagedQuantity = string.Empty,
                        Units = 5,
                        CertificateRequired = false
                    }
                };
            }
            else
            {
                // Lines come from the details the dialog already loaded, so building this tab
                // makes no service call.
                GetDetails(orderInvoiceDetails);
            }
        }

        #endregion Constructor

        #region Command Methods

        private void NavigateOrder()
        {
            // Needs purchasing rights together with a company and an order number. Otherwise the
            // command does nothing.
            if (HasPurchasingRights && OrderInvoiceDetails is not null && !string.IsNullOrEmpty(OrderInvoiceDetails.AccountingCompanyId) && !string.IsNullOrEmpty(OrderInvoiceDetails.OrderNumber))
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(OrderInvoiceDetails.OrderNumber, OrderInvoiceDetails.AccountingCompanyId);
            }
        }

        #endregion Command Methods

        #region ViewModel Method

        private async Task GetModuleRights(CancellationToken token)
        {
            // Reset before the lookup so a failed or cancelled call leaves navigation disabled
            // instead of keeping an earlier result.
            HasPurchasingRights = false;
            AddIsBusy();
            try
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Module> moduleList = await VMService.ModuleService.GetModules();

                // HasPurchasingRights stays false when the module list is null or the lookup is
                // cancelled.
                HasPurchasingRights = moduleList != null && moduleList.Exists(x => x.ModuleName == "Purchasing");
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Runs even when the lookup throws, so each AddIsBusy stays paired with one
                // RemoveIsBusy.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// With null details the tab stays empty, because OrderLinesDetails and OrderInvoiceDetails
        /// stay null.
        /// </summary>
        private void GetDetails(EntityInvoiceOrderDetails details)
        {
            List<EntityInvoiceOrderLineDetails> invoiceOrderLines = null;
            if (details is not null)
            {
                // This is the same list object that the details hold, not a copy, which is why the
                // sort below affects the caller.
                invoiceOrderLines = details.InvoiceOrderLines;
                if (invoiceOrderLines != null)
                {
                    // Sorts the caller's list in place, so the shared details object is reordered
                    // too. List.Sort is not stable, so lines with the same number may change
                    // order.
                    invoiceOrderLines.Sort((x, y) => x.LineNo.CompareTo(y.LineNo));
                }

                // An empty list, not null, when details exist but have no lines, so the grid shows
                // no rows.
                OrderLinesDetails = new();

                if (invoiceOrderLines != null)
                {
                    foreach (var item in invoiceOrderLines)
                    {
                        // Lines keep their sorted position. For example, lines numbered 3, 1 and 2
                        // in the details produce view models in the order 1, 2, 3.
                        OrderLinesDetails.Add(new EntityInvoiceOrderLineDetailsViewModel(item, NavigationContext));
                    }
                }

                // Wraps the same details object whose line list was just sorted, so the header and
                // the lines describe one order.
                OrderInvoiceDetails = new EntityInvoiceOrderDetailsViewModel(details, NavigationContext);
            }

        }

        #endregion ViewModel Method

        #region IRefreshable Members

        /// <summary>
        /// async void; only the module rights are fetched here. The invoice id is read but not
        /// used.
        /// </summary>
        public override async void Refresh(Dictionary<string, object> parameter)
        {
            if (parameter is not null)
            {
                // An empty dictionary skips the lookup and goes straight to base.Refresh, leaving
                // HasPurchasingRights at its current value.
                if (parameter is not null && parameter.Any())
                {
                    string invoiceId = null;

                    if (parameter.ContainsKey("InvoiceId"))
                    {
                        invoiceId = Convert.ToString(parameter["InvoiceId"]);
                    }

                    // The earlier token is released before a new one is created, so each refresh
                    // runs its lookup under its own token.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    // The refresh waits on a single task here, so base.Refresh runs only after the
                    // rights lookup has finished or been cancelled.
                    await Task.WhenAll(GetModuleRights(token));
                }
            }
            // Reached for null, empty and non-empty parameters alike. It runs straight away when
            // the lookup is skipped.
            base.Refresh(parameter);
        }

        #endregion IRefreshable Members

        #region Cleanup

        public override void Cleanup()
        {
            // The header view model is cleaned up before the reference is dropped.
            if (_orderInvoiceDetails is not null)
            {
                _orderInvoiceDetails.Cleanup();
                _orderInvoiceDetails = null;
            }

            // Null when GetDetails received null details or the tab was never built outside design
            // mode.
            if (_orderLinesDetails is not null)
            {
                _orderLinesDetails.Clear();
                _orderLinesDetails = null;
            }

            // Clearing the field drops this reference to the command, which holds a delegate to
            // NavigateOrder on this instance. A later read would create a new one.
            _navigateOrderCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
