/*
 * Wraps a sales order line for shipping, where the user selects lines and enters the quantity and
 * date shipped now. The constructor copies the quantity already received into
 * PreviouslyShippedQuantity and then resets the entity's ReceivedQty to 0, so from then on
 * ReceivedQty holds only the amount shipped in this pass. Entry is enabled while the ordered
 * quantity differs from what was shipped before, and a partially delivered line loses its stored
 * delivery date so that a new one must be entered. Validation checks the shipped quantity only on
 * selected lines and limits it to the quantity still outstanding. The status name and description
 * come from a lookup list passed in by the caller.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.CommandWpf;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Company;
using System.ComponentModel.DataAnnotations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class ShippingOrderLineResponseViewModel : BaseEntityWrapper<SalesOrderLineDetails>
    {
        #region Properties

        /// <summary>
        /// Callback given to the constructor; it takes this line and a flag.
        /// </summary>
        private Action<ShippingOrderLineResponseViewModel, bool> _onSelect;

        /// <summary>
        /// Like the other entity-backed properties here, it writes through to the entity, marks it
        /// dirty only on a real change, raises notification on every assignment, and ignores
        /// assignments when no entity is wrapped.
        /// </summary>
        public int? SorQuantity
        {
            get { return Entity?.SorQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SorQuantity, value))
                    {
                        Entity.SorQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorQuantity);
                }
            }
        }

        public decimal? SorUnitPrice
        {
            get { return Entity?.SorUnitPrice; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SorUnitPrice, value))
                    {
                        Entity.SorUnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorUnitPrice);
                }
            }
        }

        /// <summary>
        /// Read by NetAmount as a percentage: 10 means 10%.
        /// </summary>
        public decimal? SorDiscount
        {
            get { return Entity?.SorDiscount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SorDiscount, value))
                    {
                        Entity.SorDiscount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorDiscount);
                }
            }
        }

        private string _productName;

        public int? SorLineNo
        {
            get { return Entity?.SorLineNo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SorLineNo, value))
                    {
                        Entity.SorLineNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorLineNo);
                }
            }
        }

        /// <summary>
        /// Required by DeliveryDateDateValidation.
        /// </summary>
        public DateTime? SorDeliveryDate
        {
            get { return Entity?.SorDeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SorDeliveryDate, value))
                    {
                        Entity.SorDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorDeliveryDate);
                }
            }
        }

        private string _productCategory;

        private string _referenceNumber;

        public int? RequestedQty
        {
            get { return Entity?.RequestedQty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedQty, value))
                    {
                        Entity.RequestedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedQty);
                }
            }
        }

        /// <summary>
        /// Acts as the upper limit in the shipped-quantity rule and as the multiplier in NetAmount.
        /// </summary>
        public int? OrderedQty
        {
            get { return Entity?.OrderedQty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderedQty, value))
                    {
                        Entity.OrderedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderedQty);
                }
            }
        }

        private string _unitId;

        private EntitySparePartDetailViewModel _entityPartDetails;

        private List<PurchasingAttributeLookupCodeDetail> _orderLineStatusList;

        private string _orderLineStatus;

        /// <summary>
        /// After construction this holds the quantity shipped now, starting at 0, not the total
        /// received.
        /// </summary>
        public int? ReceivedQty
        {
            get { return Entity?.ReceivedQty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedQty, value))
                    {
                        Entity.ReceivedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedQty);
                }
            }
        }

        public decimal? NetAmount
        {
            // Null price, discount or quantity counts as 0. For example, price 50, discount 10 and
            // quantity 4 give (50 - 5) * 4 = 180. The setters above raise only their own names,
            // not NetAmount.
            get { return ((SorUnitPrice ?? 0) - ((SorUnitPrice ?? 0) * (SorDiscount ?? 0) / 100)) * (OrderedQty ?? 0); }
        }

        private bool _isSelect;

        private int? _previouslyShippedQuantity;

        private bool _isShippedOrderEnable;

        private string _orderLineStatusDescription;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ShippingOrderLineResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public ShippingOrderLineResponseViewModel(SalesOrderLineDetails entity, INavigationContext context, List<PurchasingAttributeLookupCodeDetail> _orderLineStatus, Action<ShippingOrderLineResponseViewModel, bool> onSelect) : base(entity, context)
        {
            // Must be assigned before SetOrderLineStatus, which reads this list.
            OrderLineStatusList = _orderLineStatus;
            SetOrderLineStatus();
            _onSelect = onSelect;
            // Must be captured before the entity's ReceivedQty is reset below; a null value is
            // stored as 0.
            PreviouslyShippedQuantity = ReceivedQty ?? 0;
            CreateValidations();
            // Lines start unselected, so the quantity rule reports no error until the user selects
            // the line.
            IsSelect = false;
            // PreviouslyShippedQuantity is never null here, so a null OrderedQty also counts as
            // "different" and enables entry. For example, ordered 10 and shipped 10 disables
            // entry, while ordered 10 and shipped 4 enables it.
            if (base.Entity.OrderedQty != PreviouslyShippedQuantity)
            {
                IsShippedOrderEnable = true;
            }
            else
            {
                IsShippedOrderEnable = false;
            }
            // Writes to the entity directly, bypassing the property, so this neither marks the
            // entity dirty nor raises notification.
            base.Entity.ReceivedQty = 0;
            // Clearing the date on a partially delivered line makes the mandatory-date rule demand
            // a fresh shipped date.
            if (base.Entity.SorStatus == EnumsHelper.GetKeyValue(EntitySalesOrderLineStatus.PartiallyDelivered) && base.Entity.SorDeliveryDate.HasValue)
            {
                base.Entity.SorDeliveryDate = null;
            }
        }

        /// <summary>
        /// A plain property that raises no change notification.
        /// </summary>
        public string OrderLineStatusDescription { get => _orderLineStatusDescription; set => _orderLineStatusDescription = value; }

        public EvraTo.Framework.Common.Model.KPI SalesOrderLineStatus
        {
            get
            {
                // Invoiced and PartiallyDelivered lines show Red; any other status, including an
                // unset one, shows Green. This reads base.Entity without a null check.
                if (base.Entity.SorStatus == EnumsHelper.GetKeyValue(EntitySalesOrderLineStatus.Invoiced) || base.Entity.SorStatus == EnumsHelper.GetKeyValue(EntitySalesOrderLineStatus.PartiallyDelivered))
                    return EvraTo.Framework.Common.Model.KPI.Red;

                return EvraTo.Framework.Common.Model.KPI.Green;
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Sets the sales order line status.
        /// </summary>
        private void SetOrderLineStatus()
        {
            // A missing list, or no entry matching the status, leaves both name and description
            // null.
            if (OrderLineStatusList != null)
            {
                // Matches on PatId; if several entries share the id, the first one wins.
                PurchasingAttributeLookupCodeDetail status = OrderLineStatusList.FirstOrDefault(x => x.PatId == Entity.SorStatus);

                if (status != null)
                {
                    OrderLineStatus = status.PatName;
                    OrderLineStatusDescription = status.PatDescription;
                }
                else
                {
                    OrderLineStatus = null;
                    OrderLineStatusDescription = null;
                }
            }
            else
            {
                OrderLineStatus = null;
                OrderLineStatusDescription = null;
            }
        }

        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => ReceivedQty, () =>
            {
                // An unselected line always passes, whatever quantity it holds.
                if (!IsSelect)
                    return string.Empty;
                
                else if (ReceivedQty != null)
                {
                    // A null or zero quantity falls through to the "zero or blank" message.
                    if (ReceivedQty != 0)
                    {
                        // The limit is ordered minus previously shipped. For example, with ordered
                        // 10 and previously shipped 4, entering 7 is rejected and 6 is accepted.
                        return ((ReceivedQty ?? 0) > ((OrderedQty ?? 0) - (Entity != null ? (PreviouslyShippedQuantity ?? 0) : 0)) ? "Shipped quantity cannot be greater than order quantity." : string.Empty);
                    }
                }
                return "Shipped quantity cannot be zero or blank.";
            });

            // The date rule does not check IsSelect, so it also applies to unselected lines.
            AddPropertyValidation(() => SorDeliveryDate, DeliveryDateDateValidation);
        }

        /// <summary>
        /// Deliveries the date date validation.
        /// </summary>
        private string DeliveryDateDateValidation()
        {
            // An empty string means the date is valid.
            string deliveryDate = string.Empty;

            if (!SorDeliveryDate.HasValue)
            {
                deliveryDate = "Shipped date is mandatory.";
            }
            return deliveryDate;
        }

        /// <summary>
        /// Perform cleanup actions like unsubscribe events, messages etc.
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up and drops the part detail view model before base cleanup; the null check
            // makes a repeat call harmless.
            if (_entityPartDetails != null)
            {
                _entityPartDetails.Cleanup();
                _entityPartDetails = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// None of these three properties raise change notification; the quantity rule reads
        /// IsSelect whenever it runs.
        /// </summary>
        public bool IsSelect { get => _isSelect; set => _isSelect = value; }
        public int? PreviouslyShippedQuantity { get => _previouslyShippedQuantity; set => _previouslyShippedQuantity = value; }
        public bool IsShippedOrderEnable { get => _isShippedOrderEnable; set => _isShippedOrderEnable = value; }

        public List<PurchasingAttributeLookupCodeDetail> OrderLineStatusList
        {
            get { return _orderLineStatusList; }
            set
            {
                // Replacing the list does not recompute OrderLineStatus; that only happens in the
                // constructor.
                _orderLineStatusList = value;
                RaisePropertyChanged(() => OrderLineStatusList);
            }
        }

        public string OrderLineStatus
        {
            get { return _orderLineStatus; }
            set
            {
                // Raises notification on every assignment, including when the value is set to null
                // because no lookup entry matched.
                _orderLineStatus = value;
                RaisePropertyChanged(() => OrderLineStatus);
            }
        }
    }
}
