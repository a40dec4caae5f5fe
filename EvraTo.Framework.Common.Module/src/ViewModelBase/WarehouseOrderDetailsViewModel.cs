/*
 * Wraps a purchasing WarehouseOrderDetails entity as a bindable view model, exposing its fields as
 * properties that read from and write through to the entity. Each setter does nothing when there
 * is no entity; otherwise it copies a differing value into the entity, calls
 * AddConditionalIsDirty, and raises change notification for that property even when the value was
 * equal. Getters return null or the type's default when the entity is missing. Read-only
 * properties compute an urgency KPI from the priority, storage days since supplier delivery, and
 * status checks. A lazily built command opens the order in the purchasing module once both its
 * order number and accounting company are set.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    /// <summary>
    /// Every editable property follows the same pattern, so a new field is added by copying one of
    /// them and changing the entity member and the property name in RaisePropertyChanged.
    /// </summary>
    public class WarehouseOrderDetailsViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Purchasing.WarehouseOrderDetails>
    {
        private string _freightOrderNo;

        /// <summary>
        /// The entity and navigation context go straight to the base wrapper; every member below
        /// checks Entity for null, so a wrapper with no entity reads as empty and ignores writes.
        /// </summary>
        public WarehouseOrderDetailsViewModel(EvraTo.DataServices.Shared.Contracts.Purchasing.WarehouseOrderDetails entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// The setter compares with object.Equals, so null to null, or the same text, counts as no
        /// change: the entity is not touched and AddConditionalIsDirty is skipped, but
        /// RaisePropertyChanged still runs.
        /// </summary>
        public string OrderId
        {
            get
            {
                return Entity?.OrderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return Entity?.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// Together with AccountingCompanyId, this value decides whether NavigateOrderCommand can
        /// run and is passed to the purchasing navigation.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return Entity?.OrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public string OrderTitle
        {
            get
            {
                return Entity?.OrderTitle;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        /// <summary>
        /// With no entity the getter returns default(DateTime), the minimum DateTime value, not
        /// null, so a missing entity and a real date cannot be told apart by null.
        /// </summary>
        public DateTime OrderDate
        {
            get
            {
                return Entity?.OrderDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        /// <summary>
        /// Reads as 0 when there is no entity; it is a stored value and is not linked to the
        /// computed StorageDays below.
        /// </summary>
        public int NumberOfDaysStored
        {
            get
            {
                return Entity?.NumberOfDaysStored ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfDaysStored, value))
                    {
                        Entity.NumberOfDaysStored = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfDaysStored);
                }
            }
        }
        /// <summary>
        /// A null result means either no entity or an unset flag on the entity; callers cannot tell
        /// the two apart.
        /// </summary>
        public bool? IsLongTermItem
        {
            get
            {
                return Entity?.IsLongTermItem;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLongTermItem, value))
                    {
                        Entity.IsLongTermItem = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLongTermItem);
                }
            }
        }
        public int? NumberOfPieces
        {
            get
            {
                return Entity?.NumberOfPieces;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfPieces, value))
                    {
                        Entity.NumberOfPieces = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfPieces);
                }
            }
        }
        /// <summary>
        /// object.Equals uses decimal equality, which ignores scale, so setting 1.00 over a stored
        /// 1.0 counts as no change and the entity keeps 1.0.
        /// </summary>
        public decimal? Weight
        {
            get
            {
                return Entity?.Weight;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Weight);
                }
            }
        }
        public decimal? TotalCubicMeters
        {
            get
            {
                return Entity?.TotalCubicMeters;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalCubicMeters, value))
                    {
                        Entity.TotalCubicMeters = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCubicMeters);
                }
            }
        }
        /// <summary>
        /// With no entity the getter returns the enum's default, the member whose underlying value
        /// is 0, which reads like a real order type.
        /// </summary>
        public PurchaseOrderType OrderType
        {
            get
            {
                return Entity?.OrderType ?? default(PurchaseOrderType);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderType);
                }
            }
        }
        /// <summary>
        /// OrderUrgencyKPI is computed on each read from this value; this setter raises change
        /// notification only for OrderPriority.
        /// </summary>
        public PurchaseOrderPriority OrderPriority
        {
            get
            {
                return Entity?.OrderPriority ?? default(PurchaseOrderPriority);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }
        public PurchaseOrderStage OrderStage
        {
            get
            {
                return Entity?.OrderStage ?? default(PurchaseOrderStage);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderStage, value))
                    {
                        Entity.OrderStage = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStage);
                }
            }
        }
        /// <summary>
        /// IsStatusDW and CanSelectOrder read Entity.OrderStatus directly rather than this
        /// property; their results follow it but they get no change notification from this setter.
        /// </summary>
        public PurchaseOrderStatus OrderStatus
        {
            get
            {
                return Entity?.OrderStatus ?? default(PurchaseOrderStatus);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public DateTime? WarehouseExpectedDate
        {
            get
            {
                return Entity?.WarehouseExpectedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WarehouseExpectedDate, value))
                    {
                        Entity.WarehouseExpectedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarehouseExpectedDate);
                }
            }
        }

        /// <summary>
        /// StorageDays counts from this date, so leaving it null makes StorageDays 0.
        /// </summary>
        public DateTime? SupplierDeliveredDate
        {
            get
            {
                return Entity?.SupplierDeliveredDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierDeliveredDate, value))
                    {
                        Entity.SupplierDeliveredDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierDeliveredDate);
                }
            }
        }

        public string SupplierName
        {
            get
            {
                return Entity?.SupplierName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }
        /// <summary>
        /// Returns 0 when there is no entity; the byte value is passed through unchanged in both
        /// directions.
        /// </summary>
        public byte Hazards
        {
            get
            {
                return Entity?.Hazards ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Hazards, value))
                    {
                        Entity.Hazards = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Hazards);
                }
            }
        }
        public int? OrderStock
        {
            get
            {
                return Entity?.OrderStock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderStock, value))
                    {
                        Entity.OrderStock = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStock);
                }
            }
        }

        /// <summary>
        /// FIRM and IMMEDIATE_WS map to PURCHASE_URGENT, IMMEDIATE to PURCHASE_IMMEDIATE and AOG to
        /// PURCHASE_AOG; any other priority, including the default returned when there is no
        /// entity, also falls to PURCHASE_URGENT.
        /// </summary>
        public KPI OrderUrgencyKPI
        {
            get
            {
                switch (this.OrderPriority)
                {
                    case PurchaseOrderPriority.FIRM:
                    case PurchaseOrderPriority.IMMEDIATE_WS:
                        {
                            return KPI.PURCHASE_URGENT;
                        }
                    case PurchaseOrderPriority.IMMEDIATE:
                        {
                            return KPI.PURCHASE_IMMEDIATE;
                        }
                    case PurchaseOrderPriority.AOG:
                        {
                            return KPI.PURCHASE_AOG;
                        }
                    default:
                        {
                            return KPI.PURCHASE_URGENT;
                        }
                }
            }
        }

        /// <summary>
        /// Both dates are cut to midnight before subtracting, so only calendar days count:
        /// delivered at 23:30 three days before today gives 3, and delivered earlier today gives 0.
        /// A delivery date after today gives a negative number; no delivery date gives 0.
        /// </summary>
        public int StorageDays
        {
            get
            {
                if (SupplierDeliveredDate != null && SupplierDeliveredDate.HasValue)
                    return DateTime.Today.Date.Subtract(SupplierDeliveredDate.Value.Date).Days;
                else return 0;
            }
        }

        /// <summary>
        /// False when there is no entity; only the DW status gives true.
        /// </summary>
        public bool IsStatusDW
        {
            get 
            {
                if (Entity != null && Entity.OrderStatus == PurchaseOrderStatus.DW)
                    return true;
                else return false;
            }
        }

        /// <summary>
        /// Created on first read and then kept, so every binding gets the same RelayCommand
        /// instance for the life of this view model.
        /// </summary>
        private RelayCommand _navigateOrderCommand;
        public RelayCommand NavigateOrderCommand
        {
            get
            {
                return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder, CanNavigateOrder));
            }
        }

        /// <summary>
        /// Navigation needs both a non-empty order number and a non-empty accounting company id;
        /// with no entity, or either value null or empty, the command reports it cannot run.
        /// </summary>
        private bool CanNavigateOrder()
        {
            if (Entity != null
                && !string.IsNullOrEmpty(Entity.OrderNumber)
                && (!string.IsNullOrEmpty(Entity.AccountingCompanyId)))
                return true;
            else
                return false;
        }

        /// <summary>
        /// The availability check is repeated here so the navigation call never runs with a missing
        /// entity or empty identifiers, whatever path reached this method.
        /// </summary>
        private void NavigateOrder()
        {
            if (CanNavigateOrder())
            {
                // The order number is passed first and the accounting company id second; the
                // purchasing navigation service uses this pair to open the order.
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(Entity.OrderNumber, Entity.AccountingCompanyId);
            }
        }

        /// <summary>
        /// True only for an order in status WF or AW; any other status, or no entity, makes the
        /// order not selectable.
        /// </summary>
        public bool CanSelectOrder
        {
            get
            {
                if (this.Entity != null && 
                    (this.Entity.OrderStatus == PurchaseOrderStatus.WF || 
                    this.Entity.OrderStatus == PurchaseOrderStatus.AW))
                    return true; 
                else return false;
            }
        }
    }
}
