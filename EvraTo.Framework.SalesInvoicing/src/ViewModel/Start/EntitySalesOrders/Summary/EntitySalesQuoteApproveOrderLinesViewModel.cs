/*
 * Shows the order lines of the quote being approved as the second wizard step. Construction
 * creates an editable order-line collection, gives it the accounting company and order number from
 * the shared wizard data, and refreshes it. At the same time it looks up the accounting company;
 * when that lookup returns, it copies the company currency into the collection. Cleanup drops the
 * collection before the base cleanup runs.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.OrderLines;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    /// <summary>
    /// Step 2: Order Lines
    /// </summary>
    public class EntitySalesQuoteApproveOrderLinesViewModel :
        WizardStepViewModel<SalesQuoteApproveWizardWrapper>
    {
        private EntSalesOrderLineEditableCollectionViewModel _orderLineCollection;
        public EntSalesOrderLineEditableCollectionViewModel OrderLineCollection
        {
            get { return _orderLineCollection; }
            set
            {
                Set(() => OrderLineCollection, ref _orderLineCollection, value);
            }
        }

        public EntitySalesQuoteApproveOrderLinesViewModel(INavigationContext navigationContext, SalesQuoteApproveWizardWrapper sharedData, Action raiseCommandChanges)
            : base(navigationContext, "Order Lines", raiseCommandChanges, sharedData, 2)
        {
            InitialiseDetails();
        }

        /// <summary>
        /// SharedData must be non-null when the constructor runs, because its company id and order
        /// number are read here without a check.
        /// </summary>
        private void InitialiseDetails()
        {
            if (OrderLineCollection == null)
            {
                OrderLineCollection = new EntSalesOrderLineEditableCollectionViewModel(NavigationContext);
            }
            // SetData comes before Refresh so the collection already holds this company and order
            // number when it refreshes.
            OrderLineCollection.SetData(SharedData.AccountingCompanyId, SharedData.OrderNumber);
            //Set coyCurrencyId in editable collection VM
            var getCoyCurrency = GetCoyCurrency();
            // The currency task is not awaited, so Refresh starts while the company lookup may
            // still be pending; the currency reaches the collection whenever the lookup finishes.
            if (OrderLineCollection != null)
            {
                OrderLineCollection.Refresh();
            }
        }

        /// <summary>
        /// Skips the lookup when there is no shared data or the company id is blank. A cancelled
        /// request is swallowed and leaves the company null, so the currency stays unset; the busy
        /// counter is added and removed around the call either way.
        /// </summary>
        private async Task GetCoyCurrency()
        {
            if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.AccountingCompanyId))
            {
                AccCompanyDetail Acccompany = null;
                AddIsBusy();
                try
                {
                    Acccompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(SharedData.AccountingCompanyId, CreateCurrentCancelationToken());
                }
                catch (System.OperationCanceledException)
                { }
                finally { RemoveIsBusy(); }

                if (Acccompany != null && OrderLineCollection != null)
                {
                    OrderLineCollection.CoyCurrId = Acccompany.CoyCurr;
                }
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (_orderLineCollection != null)
            {
                _orderLineCollection = null;
            }
            base.Cleanup();
        }

    }
}
