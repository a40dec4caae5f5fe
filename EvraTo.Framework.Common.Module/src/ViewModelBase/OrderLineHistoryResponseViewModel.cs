/*
 * Exposes the fields of an order-line history response as bindable view-model properties that read
 * from and write through to the wrapped entity held by the base class. Every setter follows one
 * pattern: do nothing without an entity, copy the value and mark the wrapper dirty only when it
 * differs, then raise PropertyChanged. Getters return the type's default when no entity is
 * attached, so bindings never dereference null. One read-only property derives a KPI colour from
 * the current status and priority.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OrderLineHistoryResponseViewModel : BaseEntityWrapper<OrderLineHistoryResponse>
    {
        public OrderLineHistoryResponseViewModel()
        {
        }

        /// <summary>
        /// The entity and navigation context go to the base wrapper, which supplies the Entity that
        /// every property below reads and writes.
        /// </summary>
        public OrderLineHistoryResponseViewModel(OrderLineHistoryResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
      
        #region Properties

        public string OrderNo
        {
            get
            {
                // With no entity the binding sees null instead of an exception.
                return Entity == null ? null : Entity.OrderNo;
            }
            set
            {
                // Without an entity the assignment is dropped silently: no dirty flag and no
                // change notification.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares values, so re-assigning
                    // the same value leaves the dirty state untouched.
                    if (!object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        // Dirty marking happens only on a real change, so merely loading or
                        // rebinding the same value does not flag the record for saving.
                        AddConditionalIsDirty();
                    }
                    // Notification is raised on every assignment while an entity exists, whether
                    // or not the value changed.
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        public string CoyId
        {
            get
            {
                return Entity == null ? null : Entity.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public int ReceivedQty
        {
            get
            {
                // Reads as 0 when no entity is attached.
                return Entity == null ? default(int) : Entity.ReceivedQty;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for the comparison, but object.Equals still compares by
                    // value.
                    if (!object.Equals(Entity.ReceivedQty, value))
                    {
                        Entity.ReceivedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedQty);
                }
            }
        }

        public string ReceivedPort
        {
            get
            {
                return Entity == null ? null : Entity.ReceivedPort;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedPort, value))
                    {
                        Entity.ReceivedPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedPort);
                }
            }
        }

        public DateTime? ReceivedDate
        {
            get
            {
                // The nullable date reads as null both when the entity has no date and when there
                // is no entity.
                return Entity == null ? null : Entity.ReceivedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        public decimal CostPerUnit
        {
            get
            {
                // Reads as 0m when no entity is attached, so a cost display shows zero rather than
                // blank.
                return Entity == null ? default(decimal) : Entity.CostPerUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CostPerUnit, value))
                    {
                        Entity.CostPerUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostPerUnit);
                }
            }
        }

        public string SupplierName
        {
            get
            {
                return Entity == null ? null : Entity.SupplierName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        public PurchaseOrderStatus OrderStatus
        {
            get
            {
                // With no entity this yields the enum's default member, which then also drives
                // OrderStatusColor.
                return Entity == null ? default(PurchaseOrderStatus) : Entity.OrderStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }

        public PurchaseOrderPriority? OrderPriority
        {
            get
            {
                // Null here can mean either an unset priority or a missing entity; the two are not
                // distinguished.
                return Entity == null ? null : Entity.OrderPriority;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }

        /// <summary>
        /// Derived on each read from OrderStatus and OrderPriority; it has no setter or backing
        /// field.
        /// </summary>
        public KPI OrderStatusColor
        {
            get
            {
                switch(OrderStatus)
                {
                    case PurchaseOrderStatus.Ordered:
                    case PurchaseOrderStatus.Acknowledged:
                    case PurchaseOrderStatus.Received:
                        // A null priority becomes the enum's default value before comparing; for
                        // example, status Received with priority Urgent gives DarkRed, and status
                        // Ordered with any other priority gives Red.
                        return OrderPriority.GetValueOrDefault() == PurchaseOrderPriority.Urgent ? KPI.DarkRed : KPI.Red;
                    default:
                        // Every status not listed above shows White, whatever its priority.
                        return KPI.White;
                }
            }
        }

        #endregion
        
    }
}
