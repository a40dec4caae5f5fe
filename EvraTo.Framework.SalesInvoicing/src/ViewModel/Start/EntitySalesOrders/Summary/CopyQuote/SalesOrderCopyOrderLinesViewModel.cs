/*
 * Implements the second wizard step, where the user chooses which lines of the source order go
 * into the new quotation. The wizard assigns and refreshes OrderLineCollection. GoNext then
 * rebuilds SharedData.Entity.AddSalesOrderLineDetails from the selected lines only, so the list
 * that the copy request sends always matches the latest selection.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary.CopyQuote
{
    using System;
    using EvraTo.Framework.Common.Model.SalesOrder;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.OrderLines;
    using System.Collections.Generic;
    using System.Linq;

    public class SalesOrderCopyOrderLinesViewModel : WizardStepViewModel<CopySalesOrderRequestViewModel>
    {
        #region Private members

        /// <summary>
        /// Line collection assigned by the host wizard; this step cleans it up.
        /// </summary>
        private EntSalesOrderLineEditableCollectionViewModel _orderLineCollection;

        #endregion 

        #region Public properties

        public EntSalesOrderLineEditableCollectionViewModel OrderLineCollection 
        {
            get
            {
                return this._orderLineCollection;
            }

            set
            {
                Set(()=>this.OrderLineCollection, ref this._orderLineCollection, value);
            }
        }

        #endregion

        #region Constructors and Destructors

        public SalesOrderCopyOrderLinesViewModel(INavigationContext context, Action raiseCommandChangesAction, CopySalesOrderRequestViewModel copyOrderRequest, int stepNumber)
            : base(context, "Order Lines", raiseCommandChangesAction, copyOrderRequest, stepNumber) 
        {
            // Makes sure the line list exists from the start when the shared entity is present, so
            // later readers never find it null.
            if (SharedData != null && SharedData.Entity != null)
            {
                if (SharedData.Entity.AddSalesOrderLineDetails == null)
                {
                    SharedData.Entity.AddSalesOrderLineDetails = new List<AddSalesOrderLineDetail>();
                }
            }            
        }

        #endregion

        #region Public methods

        /// <summary>
        ///     Support the steps when going next
        /// </summary>
        public override void GoNext()
        {
            // The list is cleared on each forward move, so going back and forward again does not
            // add the same lines twice.
            if (SharedData.Entity.AddSalesOrderLineDetails != null)
            {
                SharedData.Entity.AddSalesOrderLineDetails.Clear();
            }
            else
            {
                SharedData.Entity.AddSalesOrderLineDetails = new List<AddSalesOrderLineDetail>();
            }
            // Lines are added only when the collection has items and a non-empty selection;
            // otherwise the list stays empty.
            if (this.OrderLineCollection != null && this.OrderLineCollection.Any() && this.OrderLineCollection.SelectedItems != null && this.OrderLineCollection.SelectedItems.Any())
            {
                foreach (var item in this.OrderLineCollection.SelectedItems)
                {
                    // Maps each selected line's Sor-prefixed values (discount, line number,
                    // quantity, unit price, id, text) and its account and Epi/Epp ids into a
                    // request detail.
                    SharedData.Entity.AddSalesOrderLineDetails.Add(new AddSalesOrderLineDetail()
                    {
                        AccId = item.AccId,
                        DiscountPercent = item.SorDiscount,
                        EpiId = item.EpiId,
                        EppId = item.EppId,
                        OrderLineNumber = item.SorLineNo,
                        Quantity = item.SorQuantity,
                        UnitPrice = item.SorUnitPrice,
                        SorId = item.SorId,
                        SorText = item.SorText
                    });
                }
            }
            base.GoNext();
        }

        /// <summary>
        ///     Validate data before navigating to next
        /// </summary>
        /// <returns>Validity state</returns>
        public override bool Validate()
        {
            // Checks every line in the collection, selected or not. Because && short-circuits,
            // lines after the first invalid one are not validated; the result is true only if all
            // lines and the base pass.
            var valid = true;

            foreach (var x in this.OrderLineCollection)
            {
                valid = valid && x.Validate();
            }

            return valid && base.Validate();
        }

        public override void Cleanup()
        {
            // Cleans up the collection and drops it, so a later refresh of the wizard creates a
            // fresh one.
            if (_orderLineCollection != null)
            {
                _orderLineCollection.Cleanup();
                _orderLineCollection = null;
            }                

            base.Cleanup();
        }

        #endregion
    }
}
