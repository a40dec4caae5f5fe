/*
 * Wraps one port-planning order detail so a port planning board can show, edit and act on it. Each
 * pass-through property writes into the wrapped entity, marks the item dirty and raises a change
 * notice. Read-only display properties build a type label, a KPI colour and an "company - order
 * number" text from those same values. The add, view, memo and module commands each go to the
 * planned-maintenance vessel screens when IsVesselView is true; otherwise they go to the
 * purchasing module, but only if HasPurchasingAccess is set. The IPortTask methods move
 * OrderStatus through the voyage states, and they share the _isCompleted flag with IsCompleted.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortOrderDetailViewModel : BaseEntityWrapper<Contracts.Custom.PortPlanning.PortOrderDetail>, IPortTask, IAddItem
    {
        /// <summary>
        /// Backing fields for CanViewOrder and CanNavigateMemo. They start false and change only
        /// when their setters are called.
        /// </summary>
        private bool _canViewOrder;
        private bool _canNavigateMemo;
        /// <summary>
        /// Every pass-through property follows the same rules. A read returns null when there is no
        /// entity. A write with no entity is dropped with no notice. A write of an equal value
        /// leaves the dirty state alone but still raises PropertyChanged. Object.Equals treats two
        /// nulls as equal, so clearing an already-null value does not mark the item dirty.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string OrderId
        {
            get => Entity?.OrderId;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string PortId
        {
            get => Entity?.PortId;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        public string OrderNumber
        {
            get => Entity?.OrderNumber;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public string ComponentId
        {
            get => Entity?.ComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string SystemAreaId
        {
            get => Entity?.SystemAreaId;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        /// <summary>
        /// Object.Equals boxes the nullable enum, so null compared with null counts as equal, and a
        /// set value compared with null counts as different and marks the item dirty.
        /// </summary>
        public PurchaseOrderType? OrderType
        {
            get => Entity?.OrderType;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderType);
                }
            }
        }
        public PurchaseOrderPriority? OrderPriority
        {
            get => Entity?.OrderPriority;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }
        public PurchaseOrderStatus? OrderStatus
        {
            get => Entity?.OrderStatus;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }
        /// <summary>
        /// The equality check compares the full DateTime, including the time. Setting the same
        /// calendar day with a different time therefore still counts as a change and marks the item
        /// dirty.
        /// </summary>
        public DateTime? ExpectDeliveryDate
        {
            get => Entity?.ExpectDeliveryDate;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.ExpectDeliveryDate, value))
                    {
                        Entity.ExpectDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectDeliveryDate);
                }
            }
        }
        public string OrderName
        {
            get => Entity?.OrderName;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderName);
                }
            }
        }
        public string ResponsibilityId
        {
            get => Entity?.ResponsibilityId;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.ResponsibilityId, value))
                    {
                        Entity.ResponsibilityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityId);
                }
            }
        }
        public string Responsibility
        {
            get => Entity?.Responsibility;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }
        public string UserId
        {
            get => Entity?.UserId;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        public string UserName
        {
            get => Entity?.UserName;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }
        private bool _isSelected;
        private bool _hasPurchasingAcccess;
        private bool _isCompleted;
        private bool _isAddButton;

        /// <summary>
        /// Only the calendar dates are compared, in local time. A date due yesterday at 23:59 is
        /// overdue today, and a date due today is not. A null date is never overdue.
        /// </summary>
        public bool IsOverDue => ExpectDeliveryDate.HasValue && ExpectDeliveryDate.Value.Date < DateTime.Now.Date;

        /// <summary>
        /// Public delegate invoked when IsSelected actually changes. Assigning a new action
        /// replaces the previous one rather than adding to it.
        /// </summary>
        public System.Action OnSelectionChanged;

        private RelayCommand _viewOrderCommand;
        /// <summary>
        /// The command is built on first access and then reused, so every binding sees the same
        /// instance.
        /// </summary>
        public RelayCommand ViewOrderCommand => _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(ViewOrder, CanViewOrder));

        private RelayCommand _navigateMemoCommand;
        public RelayCommand NavigateMemoCommand => _navigateMemoCommand ?? (_navigateMemoCommand = new RelayCommand(NavigateMemo, CanNavigateMemo));

        private RelayCommand _addCommand;
        /// <summary>
        /// No can-execute check is passed, so this command is always enabled; any access check
        /// happens inside AddItem.
        /// </summary>
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddItem));

        /// <summary>
        /// The vessel view opens the vessel orders screen without checking access. Every other view
        /// needs purchasing access first, and without it the user only gets an alert.
        /// </summary>
        public void AddItem()
        {
            if (IsVesselView)
            {
                OpenVesselOrdersModule();
            }
            else
            {
                if (!_hasPurchasingAcccess)
                {
                    // Returning here stops any navigation, so a user without access sees only the
                    // message.
                    VMService.DialogService.Alert("You do not have access to purchasing module.");
                    return;
                }

                OpenPurchasingOrdersModule();
            }
        }

        private void OpenVesselOrdersModule()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateOrdersForVesselView();
        }

        private void OpenPurchasingOrdersModule()
        {
            // All settings are applied through the calls below rather than through the
            // initializer.
            var purchasingStartParameter = new Common.ModuleNavigation.Purchasing.PurchasingStartParameter()
            {
            };

            // The purchasing module opens with this order's vessel preselected in its lookup and
            // PurchaseOrderStatus.Cancelled passed to SetStatus.
            purchasingStartParameter.SetVesselId(VesselId);
            purchasingStartParameter.SelectedVesselInLookup = true;
            purchasingStartParameter.SetStatus(PurchaseOrderStatus.Cancelled);
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateStart(purchasingStartParameter);
        }

        /// <summary>
        /// Each of the four listed types returns its enum description. A null OrderType, or any
        /// other value, returns an empty string, so the label shows blank.
        /// </summary>
        private string GetOrderTypeName()
        {
            if (OrderType == PurchaseOrderType.Requisition)
            {
                return PurchaseOrderType.Requisition.GetDescription();
            }
            else if (OrderType == PurchaseOrderType.PurchaseOrder)
            {
                return PurchaseOrderType.PurchaseOrder.GetDescription();
            }
            else if (OrderType == PurchaseOrderType.Freight)
            {
                return PurchaseOrderType.Freight.GetDescription();
            }
            else if (OrderType == PurchaseOrderType.Stock)
            {
                return PurchaseOrderType.Stock.GetDescription();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// With no status, the KPI is hidden. With a status and the ManagementOverride priority, it
        /// is Fail. Any other status is Normal. For example, a status with a null priority gives
        /// Normal.
        /// </summary>
        private KPI GetOrderStatusColur()
        {
            if (OrderStatus.HasValue)
            {
                if (OrderPriority != null && OrderPriority == PurchaseOrderPriority.ManagementOverride)
                {
                    return KPI.Fail;
                }

                return KPI.Normal;
            }
            return KPI.HideKPI;
        }

        /// <summary>
        /// Blank or whitespace-only parts are dropped, and the separator appears only when both
        /// parts are present. For example, CoyId "A1" with OrderNumber "123" gives "A1 - 123".
        /// "123" on its own gives "123", and two blank values give "".
        /// </summary>
        private string GetOrderNumberAndCoyId()
        {
            string displayText = string.Empty;
            if (!string.IsNullOrWhiteSpace(CoyId))
            {
                displayText += this.CoyId;
            }

            if (!string.IsNullOrWhiteSpace(this.CoyId) && !string.IsNullOrWhiteSpace(this.OrderNumber))
            {
                displayText += " - ";
            }

            if (!string.IsNullOrWhiteSpace(this.OrderNumber))
            {
                displayText += this.OrderNumber;
            }

            return displayText;
        }

        /// <summary>
        /// Follows the same routing as AddItem, but opens the single order instead of the orders
        /// list.
        /// </summary>
        public void ViewOrder()
        {
            if (IsVesselView)
            {
                NavigateVesselOrders();
            }
            else
            {
                if (!_hasPurchasingAcccess)
                {
                    VMService.DialogService.Alert("You do not have access to purchasing module.");
                    return;
                }

                NavigatePurchasingOrder();
            }
        }

        /// <summary>
        /// Does exactly what AddItem does, so changes to one usually need to be made in the other
        /// as well.
        /// </summary>
        public void NavigateModule()
        {
            if (IsVesselView)
            {
                OpenVesselOrdersModule();
            }
            else
            {
                if (!_hasPurchasingAcccess)
                {
                    VMService.DialogService.Alert("You do not have access to purchasing module.");
                    return;
                }
                OpenPurchasingOrdersModule();
            }
        }


        /// <summary>
        /// Freight is decided by OrderStatus through IsFreightOrder. Freight orders use the freight
        /// screen, which takes the navigation context. Other orders open the vessel order details,
        /// which take the base ID along with the component and system-area IDs.
        /// </summary>
        private void NavigateVesselOrders()
        {
            if (IsFreightOrder())
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateFreightOrder(NavigationContext, CoyId, OrderNumber, VesselId);
                return;
            }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, ID, ComponentId, SystemAreaId);
        }

        /// <summary>
        /// Both OrderNumber and CoyId must be non-blank. Otherwise nothing happens, with no message
        /// to the user.
        /// </summary>
        private void NavigatePurchasingOrder()
        {
            if (!string.IsNullOrWhiteSpace(OrderNumber) && !string.IsNullOrWhiteSpace(CoyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(OrderNumber, CoyId);
            }
        }

        /// <summary>
        /// Without the null check, an item with no owner attached would throw when its selection
        /// changed.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Same routing and access check as ViewOrder, but it targets the memo view of the order.
        /// </summary>
        public void NavigateMemo()
        {
            if (IsVesselView)
            {
                NavigateVesselsMemo();
            }
            else
            {
                if (!_hasPurchasingAcccess)
                {
                    VMService.DialogService.Alert("You do not have access to purchasing module.");
                    return;
                }

                NavigatePurchasingMemo();
            }
        }

        private void NavigateVesselsMemo()
        {
            if (IsFreightOrder())
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateFreightMemo(NavigationContext, CoyId, OrderNumber, VesselId);
                return;
            }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderMemo(VesselId, OrderNumber, CoyId, ID, ComponentId, SystemAreaId);
        }

        /// <summary>
        /// A lifted nullable comparison, so a null OrderStatus returns false.
        /// </summary>
        private bool IsFreightOrder() => OrderStatus == PurchaseOrderStatus.Freight;

        private void NavigatePurchasingMemo()
        {
            if (!string.IsNullOrWhiteSpace(OrderNumber) && !string.IsNullOrWhiteSpace(CoyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItemsMemoTab(OrderNumber, CoyId);
            }
        }

        #region IPortTask

        /// <summary>
        /// An order is still open for the port while it is neither completed nor cancelled in the
        /// voyage.
        /// </summary>
        private bool IsOpenForPort()
        {
            // Three things close an order: the _isCompleted flag, or a status of CompletetalteFen
            // or CancelledInVoyage. The flag can also be set through IsCompleted from outside,
            // which blocks Complete, Cancel and PostPoneToNextPort even when the status is still
            // open.
            return Entity != null && !_isCompleted
                && OrderStatus != PurchaseOrderStatus.CompletetalteFen
                && OrderStatus != PurchaseOrderStatus.CancelledInVoyage;
        }

        public bool CanComplete()
        {
            // Completing is allowed for any open order, including one that was postponed earlier.
            return IsOpenForPort();
        }

        /// <summary>
        /// Marks the order completed in the voyage.
        /// </summary>
        public void Complete()
        {
            if (CanComplete())
            {
                // The status is set through the property, so it marks the item dirty and raises a
                // notice. The flag is then set on the field, so the order stays closed even if the
                // status is changed again later.
                OrderStatus = PurchaseOrderStatus.CompletetalteFen;
                _isCompleted = true;
            }
        }

        public bool CanPostPoneToNextPort()
        {
            // An order that is already pending is excluded, so calling postpone a second time does
            // nothing.
            return IsOpenForPort() && OrderStatus != PurchaseOrderStatus.PendingInVoyage;
        }

        /// <summary>
        /// Leaves the order pending in the voyage, for the next port.
        /// </summary>
        public void PostPoneToNextPort()
        {
            if (CanPostPoneToNextPort())
            {
                // A postponed order stays open for the port, so it can still be completed or
                // cancelled later.
                OrderStatus = PurchaseOrderStatus.PendingInVoyage;
            }
        }

        public bool CanCancel()
        {
            // Cancelling has the same precondition as completing, so an order that has been
            // completed cannot be cancelled.
            return IsOpenForPort();
        }

        /// <summary>
        /// Marks the order cancelled in the voyage.
        /// </summary>
        public void Cancel()
        {
            if (CanCancel())
            {
                // After this, IsOpenForPort returns false, so every later port action on the order
                // is blocked.
                OrderStatus = PurchaseOrderStatus.CancelledInVoyage;
            }
        }

        #endregion

        public bool CanViewOrder
        {
            get { return _canViewOrder; }
            // This setter raises a notice even when the value has not changed, unlike the
            // properties that use Set.
            set
            {
                _canViewOrder = value;
                RaisePropertyChanged(() => CanViewOrder);
            }
        }

        public bool CanNavigateMemo
        {
            get { return _canNavigateMemo; }
            set
            {
                _canNavigateMemo = value;
                RaisePropertyChanged(() => CanNavigateMemo);
            }
        }
        /// <summary>
        /// The other base arguments are fixed here. Callers choose only whether dirty marking
        /// starts right away.
        /// </summary>
        public PortOrderDetailViewModel(Contracts.Custom.PortPlanning.PortOrderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Convenience overload that passes true for isStartMarkingDirty.
        /// </summary>
        public PortOrderDetailViewModel(Contracts.Custom.PortPlanning.PortOrderDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Whether this item is the card that adds an order rather than an order.
        /// </summary>
        public bool IsAddButton
        {
            get { return _isAddButton; }
            // Set raises PropertyChanged only when the value actually changes.
            set { Set(() => IsAddButton, ref _isAddButton, value); }
        }

        /// <summary>
        /// Whether the user may open the purchasing module; set by the list that creates the item.
        /// </summary>
        public bool HasPurchasingAccess
        {
            get { return _hasPurchasingAcccess; }
            set { Set(() => HasPurchasingAccess, ref _hasPurchasingAcccess, value); }
        }

        /// <summary>
        /// Whether the order is the one selected; a change tells the owner.
        /// </summary>
        public override bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set returns true only on a real change, so setting the same value again does not
                // notify the owner.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    RaiseOnSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Whether the order has been marked complete for the port call.
        /// </summary>
        public bool IsCompleted
        {
            get { return _isCompleted; }
            // Changes made here also change the result of IsOpenForPort, so the three IPortTask
            // checks follow this flag.
            set { Set(() => IsCompleted, ref _isCompleted, value); }
        }

        /// <summary>
        /// Worked out again on every read from OrderType, so it always reflects the current entity
        /// value.
        /// </summary>
        public string OrderTypeName => GetOrderTypeName();

        /// <summary>
        /// Worked out on every read from OrderStatus and OrderPriority.
        /// </summary>
        public KPI OrderStatusColor => GetOrderStatusColur();

        /// <summary>
        /// Worked out on every read from CoyId and OrderNumber.
        /// </summary>
        public string OrderNumberAndCoyId => GetOrderNumberAndCoyId();

        /// <summary>
        /// These three methods only show information messages through AlertOnUI; they change
        /// neither the order nor its status.
        /// </summary>
        public void ShowCantMoveOrderCardAlert()
        {
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Kindly update the order from the Purchasing module.");
        }

        public void ShowCantMoveOrderCardToRecommendedAlert()
        {
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "An order card cannot be moved back to Recommended.");
        }

        public void ShowOrderIsAlreadyReceivedInVesselAlert()
        {
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "The order is already received on the vessel.");
        }
    }
}
