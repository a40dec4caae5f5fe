/*
 * Wizard step where the user chooses which sales order lines are shipped, in what quantity and on
 * what date. It then writes the result into the shared confirm-shipment data. The editable line
 * collection holds the lines. Setting DeliveryDate here pushes the date down to that collection,
 * and IsShippedAll selects or clears every enabled line at once. Validate needs at least one
 * selected line, each selected line must pass its own validation, and the date rule from
 * AddStepValidations must pass. GoNext rebuilds SharedData.OrderLines from every line in the
 * collection and derives line and order statuses before the base step advances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.ConfirmShipment
{
    public class EntityShippingDetailsWizardStepViewModel : WizardStepViewModel<EntityConfirmShipmentResponseViewModel>
    {
        ShippingOrderLineEditableCollection _shippingOrderLineEditableCollection;
        DateTime? _deliveryDate;
        bool _isShippedAll;

        #region ctor
        public ShippingOrderLineEditableCollection ShippingOrderLineEditableCollection
        {
            get
            {
                return _shippingOrderLineEditableCollection;
            }
            set
            {
                Set(() => ShippingOrderLineEditableCollection, ref _shippingOrderLineEditableCollection, value);
            }
        }

        public DateTime? DeliveryDate
        {
            get
            {
                return _deliveryDate;
            }
            set
            {
                // The follow-up work below runs only when Set reports that the value changed.
                if (Set(() => DeliveryDate, ref _deliveryDate, value))
                {
                    if (ShippingOrderLineEditableCollection != null)
                    {
                        // Passing the date down makes the collection fill in the delivery date of
                        // selected lines that have none yet; lines that already have a date keep
                        // it.
                        ShippingOrderLineEditableCollection.DeliveryDate = DeliveryDate;
                    }

                    this.AddIsDirty();
                    RaiseCommandChanged();
                }
            }
        }

        public bool IsShippedAll
        {
            get
            {
                return _isShippedAll;
            }
            set
            {
                // The cascade runs only on a real change. RaiseCommandChanged writes the backing
                // field directly, so recomputing this flag never reselects lines.
                if (Set(() => IsShippedAll, ref _isShippedAll, value))
                {
                    if (ShippingOrderLineEditableCollection != null
                        && ShippingOrderLineEditableCollection.Any())
                    {
                        bool isShipped = IsShippedAll;
                        // Only lines with IsShippedOrderEnable are touched; disabled lines keep
                        // their selection and quantity.
                        foreach (var orderLine in ShippingOrderLineEditableCollection.Where(x => x.IsShippedOrderEnable))
                        {
                            orderLine.IsSelect = isShipped;
                            // Selecting sets the quantity to what is still outstanding, counting
                            // missing values as zero. For example, ordered 10 and previously
                            // shipped 4 gives 6. Clearing the selection sets the quantity to 0.
                            orderLine.ReceivedQty = isShipped ? (orderLine.OrderedQty.GetValueOrDefault() - orderLine.PreviouslyShippedQuantity.GetValueOrDefault()) : 0;
                        }
                    }
                }
            }
        }

        public EntityShippingDetailsWizardStepViewModel(INavigationContext context,
                                                          EntityConfirmShipmentResponseViewModel sharedData,
                                                          int stepNumber) : base(context, "Shipping Details", null, sharedData, stepNumber)
        {

        }
        #endregion

        public override void AddStepValidations()
        {
            base.AddStepValidations();
            // Registers the rule that a shipped date must be chosen; DeliveryDateDateValidation
            // returns the message when it is missing.
            AddPropertyValidation(() => DeliveryDate, DeliveryDateDateValidation);
        }

        public override void GoNext()
        {
            if (SharedData != null)
            {
                // The list is replaced rather than appended to, so going back and then forward
                // again does not duplicate lines.
                SharedData.OrderLines = new List<SalesOrderLineDetails>();
                if (ShippingOrderLineEditableCollection != null
                    && ShippingOrderLineEditableCollection.Any())
                {
                    foreach (var selectedOrderLine in ShippingOrderLineEditableCollection)
                    {
                        var orderLine = SharedData.OrderLines;
                        // A line is Shipped when previously shipped plus received equals ordered,
                        // for example 4 + 6 = 10. If either operand of the sum is null, the sum no
                        // longer equals a non-null ordered quantity, so the line is
                        // PartiallyShipped.
                        var purchaseRequestLine = new SalesOrderLineDetails()
                        {
                            SorId = selectedOrderLine.SorId,
                            CoyId = selectedOrderLine.CoyId,
                            SloOrderNo = selectedOrderLine.SloOrderNo,
                            EpiId = selectedOrderLine.EpiId,
                            EppId = selectedOrderLine.EppId,
                            SorQuantity = selectedOrderLine.SorQuantity,
                            SorUnitPrice = selectedOrderLine.SorUnitPrice,
                            SorDiscount = selectedOrderLine.SorDiscount,
                            SorLineNo = selectedOrderLine.SorLineNo,
                            SorText = selectedOrderLine.SorText,
                            SorStatus = selectedOrderLine.OrderedQty == (selectedOrderLine.PreviouslyShippedQuantity + selectedOrderLine.ReceivedQty) ?
                                            EnumsHelper.GetKeyValue(EntitySalesOrderLineStatus.Shipped) :
                                            EnumsHelper.GetKeyValue(EntitySalesOrderLineStatus.PartiallyShipped),
                            SorDeliveryDate = selectedOrderLine.SorDeliveryDate,
                            RequestedQty = selectedOrderLine.RequestedQty,
                            OrderedQty = selectedOrderLine.OrderedQty,
                            ReceivedQty = selectedOrderLine.ReceivedQty,
                            PrevReceivedQty = selectedOrderLine.PreviouslyShippedQuantity
                        };

                        orderLine.Add(purchaseRequestLine);
                    }

                    // The order becomes Completed only when every built line is Shipped; otherwise
                    // it is PartiallyShipped. With no lines in the collection, StatusId is left as
                    // it was.
                    SharedData.StatusId = SharedData.OrderLines.All(x => x.SorStatus == EnumsHelper.GetKeyValue(EntitySalesOrderLineStatus.Shipped))
                        ? EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Completed)
                        : EnumsHelper.GetKeyValue(EntitySalesOrderStatus.PartiallyShipped);
                }
            }

            base.GoNext();
        }

        public override bool Validate()
        {
            // Starting at false means an empty selection fails even when the base validations
            // pass.
            bool retValue = false;

            if (ShippingOrderLineEditableCollection != null
                && ShippingOrderLineEditableCollection.Any(x => x.IsSelect))
            {
                bool isValid = true;

                foreach (var orderLine in ShippingOrderLineEditableCollection.Where(x => x.IsSelect))
                {
                    // The non-short-circuit &= makes every selected line run its own Validate,
                    // even after an earlier line has failed.
                    isValid &= orderLine.Validate();
                }

                retValue = isValid;

                if (!retValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Please enter valid details for selected order line.");
                }
            }
            else if (ShippingOrderLineEditableCollection == null
                || !ShippingOrderLineEditableCollection.Any(x => x.IsSelect))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Select at least one order line.");
            }

            // A single & is used so the base validations still run when the line checks have
            // failed.
            var isShippingValid = retValue & base.Validate();

            return isShippingValid;
        }

        string DeliveryDateDateValidation()
        {
            // An empty result means the rule passed; a non-empty string is the error shown for
            // DeliveryDate.
            string retValue = string.Empty;

            if (!DeliveryDate.HasValue)
            {
                retValue = "Shipped date is mandatory.";
            }

            return retValue;
        }

        public override void ClearStepIsDirty()
        {
            if (ShippingOrderLineEditableCollection != null)
            {
                if (ShippingOrderLineEditableCollection.Any())
                {
                    // Each line's dirty flag is cleared first, then the collection's own flag,
                    // then the step's flag in the base class.
                    ShippingOrderLineEditableCollection.ToList().ForEach(x => x.ClearIsDirty());
                }

                ShippingOrderLineEditableCollection.ClearIsDirty();
            }

            base.ClearStepIsDirty();
        }

        /// <summary>
        /// Keeps the IsShippedAll checkbox in step with the lines: it is true only when every line
        /// is selected. The backing field is written directly so the setter's bulk selection does
        /// not fire. Nothing happens when the collection is null or empty.
        /// </summary>
        void RaiseCommandChanged()
        {
            if (ShippingOrderLineEditableCollection != null
                && ShippingOrderLineEditableCollection.Any())
            {
                _isShippedAll = ShippingOrderLineEditableCollection.All(x => x.IsSelect);
                RaiseCommandChanges();
            }
        }

        public override void Cleanup()
        {
            // The field is set to null after cleanup, so repeated Cleanup calls do nothing.
            if (_shippingOrderLineEditableCollection != null)
            {
                _shippingOrderLineEditableCollection.Cleanup();
                _shippingOrderLineEditableCollection = null;
            }
            base.Cleanup();
        }
    }
}
