/*
 * Wraps an insurance-to-requisition link record so a list row can show the linked purchase order
 * and open it. Each entity property reads from and writes to the wrapped Entity. It marks the
 * wrapper dirty only when a value actually changes, and it notifies bindings on every set.
 * ViewOrderCommand is enabled only while an order id is present, and when run it picks a route
 * from the base class's vessel-view flag. In office view it first checks HasPurchasingAccess,
 * which defaults to false, so users get the no-access alert until the owner sets it. Memo
 * navigation makes the same route choice but ends on memo screens.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region USING STATEMENTS

    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using ModuleNavigation;
    using ModuleNavigation.Purchasing;
    using System;
    using System.Windows;
    using EvraTo.Contracts.Custom;
    using EvraTo.Contracts.Custom.Insurance;
    using ViewModel;
    using EvraTo.Contracts.Custom.Purchasing;
    using EvraTo.Framework.Common.Model;
    using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;
    using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
    using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;

    #endregion USING STATEMENTS

    /// <summary>
    ///     InsuranceRequisitionLinkResponseViewModel Entity class
    /// </summary>
    public partial class InsuranceRequisitionLinkResponseViewModel : BaseEntityWrapper<InsuranceRequisitionLinkResponse>
    {
        /// <summary>
        /// Plain bound flag; MvvmLight's Set raises PropertyChanged only when the new value differs
        /// from the stored one.
        /// </summary>
        public bool IsAddButton
        {
            get { return _isAddButton; }
            set { Set(() => IsAddButton, ref _isAddButton, value); }
        }

        /// <summary>
        /// Gates office-view navigation in ViewOrder and NavigateMemo: while this is false, those
        /// show an access alert instead of navigating.
        /// </summary>
        public bool HasPurchasingAccess
        {
            get { return _hasPurchasingAcccess; }
            set { Set(() => HasPurchasingAccess, ref _hasPurchasingAcccess, value); }
        }

        /// <summary>
        /// No entity is passed in here, so while Entity stays null the getters below return null
        /// and their setters drop values without raising notifications.
        /// </summary>
        public InsuranceRequisitionLinkResponseViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing entity; the fourth base argument, which the claim wrapper forwards as
        /// its isStartMarkingDirty flag, is fixed at true here.
        /// </summary>
        public InsuranceRequisitionLinkResponseViewModel(InsuranceRequisitionLinkResponse entity, Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        //entity properties start
        /// <summary>
        /// The on selection changed
        /// </summary>
        public Action OnSelectionChanged;

        /// <summary>
        /// Every entity property follows this pattern: it reads through to Entity, or returns null
        /// when there is none. On set it writes the value and marks the record dirty only if
        /// object.Equals finds a difference.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // Comparing first means that re-setting the same value, such as rebinding the
                    // same vessel id, does not flag the record as edited.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was equal, so bindings
                    // refresh, but nothing is raised at all when Entity is null.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// OrderId only decides whether ViewOrderCommand can run; the navigation itself uses
        /// OrderNumber and CoyId.
        /// </summary>
        public string OrderId
        {
            get { return Entity != null ? Entity.OrderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        /// <summary>
        /// CoyId pairs with OrderNumber to identify the order on every navigation route and in the
        /// text built by GetOrderNumberAndCoyId.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : null; }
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

        public string InsuranceId
        {
            get { return Entity != null ? Entity.InsuranceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InsuranceId, value))
                    {
                        Entity.InsuranceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InsuranceId);
                }
            }
        }

        public string OrderNumber
        {
            get { return Entity != null ? Entity.OrderNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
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
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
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
            get { return Entity != null ? Entity.SystemAreaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        /// <summary>
        /// OrderType only feeds GetOrderTypeName; freight routing is decided by OrderStatus, not by
        /// this value.
        /// </summary>
        public PurchaseOrderType? OrderType
        {
            get { return Entity != null ? Entity.OrderType : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two null nullable enums as equal, so clearing an
                    // already empty type does not mark the record dirty.
                    if (!object.Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderType);
                }
            }
        }

        /// <summary>
        /// Priority affects the status colour: Urgent turns an order that has a status red.
        /// </summary>
        public PurchaseOrderPriority? OrderPriority
        {
            get { return Entity != null ? Entity.OrderPriority : null; }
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
        /// A null status gives the orange colour, and the Freight status sends vessel-view
        /// navigation to the freight screens.
        /// </summary>
        public PurchaseOrderStatus? OrderStatus
        {
            get { return Entity != null ? Entity.OrderStatus : null; }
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

        /// <summary>
        /// DateTime equality compares ticks only, so re-setting the same moment with a different
        /// DateTimeKind does not mark the record dirty.
        /// </summary>
        public DateTime? RequestedDate
        {
            get { return Entity != null ? Entity.RequestedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }

        public DateTime? OrderedDate
        {
            get { return Entity != null ? Entity.OrderedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderedDate, value))
                    {
                        Entity.OrderedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderedDate);
                }
            }
        }

        public string OrderName
        {
            get { return Entity != null ? Entity.OrderName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderName);
                }
            }
        }
        //entity properties end
        #region PRIVATE MEMBERS

        //private member fields start
        private Boolean _isSelected;

        /// <summary>
        /// Read directly by ViewOrder and NavigateMemo; it stays false until HasPurchasingAccess is
        /// set.
        /// </summary>
        private Boolean _hasPurchasingAcccess;

        private Boolean _isCompleted;

        private Boolean _isAddButton;
        //private member fields end

        #endregion PRIVATE MEMBERS
        #region BUTTON ENABLED DISABLED DECISION

        private RelayCommand _viewOrderCommand;
        /// <summary>
        /// Created once on first access with CanViewOrder as its CanExecute, so the bound button is
        /// disabled while OrderId is empty or whitespace.
        /// </summary>
        public RelayCommand ViewOrderCommand =>
            _viewOrderCommand ?? (_viewOrderCommand=new RelayCommand(ViewOrder, CanViewOrder));
        #endregion BUTTON ENABLED DISABLED DECISION
        #region Private Methods

        /// <summary>
        /// Opens the purchasing module for this vessel with the Ordered status preselected, rather
        /// than opening a single order.
        /// </summary>
        private void OpenPurchasingOrdersModule()
        {
            var parameter = new PurchasingStartParameter();
            parameter.SetVesselId(VesselId);
            parameter.SelectedVesselInLookup = true;
            parameter.SetStatus(PurchaseOrderStatus.Ordered);
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateStart(parameter);
        }

		/// <summary>
		/// Gets the name of the order type.
		/// </summary>
		private string GetOrderTypeName()
        {
            // Only four order types map to a description; any other type, or a null OrderType,
            // gives an empty string.
            if (OrderType == PurchaseOrderType.PrivateItem)
            {
                return PurchaseOrderType.PrivateItem.GetDescription();
            }
            else if (OrderType == PurchaseOrderType.SpareItem)
            {
                return PurchaseOrderType.SpareItem.GetDescription();
            }
            else if (OrderType == PurchaseOrderType.Freight)
            {
                return PurchaseOrderType.Freight.GetDescription();
            }
            else if (OrderType == PurchaseOrderType.StoreItem)
            {
                return PurchaseOrderType.StoreItem.GetDescription();
            }
            else return string.Empty;
        }

		/// <summary>
		/// Gets the order status colur.
		/// </summary>
		private KPI GetOrderStatusColur()
        {
            // No status gives Orange. With a status, Urgent priority gives Red and any other or
            // null priority gives Green. For example, status Ordered with priority Urgent is Red,
            // while the same status with no priority is Green.
            if (OrderStatus.HasValue)
            {
                if(OrderPriority==PurchaseOrderPriority.Urgent)
                {
                    return KPI.Red;
                }
                else
                    return KPI.Green;
            }
            else
                return KPI.Orange;
        }

        /// <summary>
        /// Joins the parts with " - " only when both are present. For example, CoyId "C1" and
        /// OrderNumber "1234" give "C1 - 1234", only "1234" gives "1234", and neither gives an
        /// empty string. Whitespace-only values count as missing.
        /// </summary>
        private string GetOrderNumberAndCoyId()
        {
            string result = string.Empty;
            if(!String.IsNullOrWhiteSpace(CoyId))
            {
                result += CoyId;
            }
            if (!String.IsNullOrWhiteSpace(CoyId) && !String.IsNullOrWhiteSpace(OrderNumber))
            {
                result += @" - ";
            }
            if (!String.IsNullOrWhiteSpace(OrderNumber))
            {
                result += OrderNumber;
            }
            return result;
        }
        /// <summary>
        /// Only a linked order can be opened.
        /// </summary>
        private bool CanViewOrder()
        {
            // Checks only OrderId, so the command can be enabled for a row whose OrderNumber or
            // CoyId is blank; office-view navigation then does nothing.
            return !string.IsNullOrWhiteSpace(OrderId);
        }

        private void ViewOrder()
        {
            // IsVesselView comes from the base wrapper and selects the planned-maintenance screens
            // instead of the purchasing module.
            if(IsVesselView)
            {
                // when view in vessel view
                NavigateVesselOrders();
            }
            else
            {
                // when view in office view
                if (!_hasPurchasingAcccess)
                {
                    // The access check applies only in office view; vessel view navigates without
                    // it.
                    VMService.DialogService.Alert(@"You do not have access to purchasing module.");
                    return;
                }
                NavigatePurchasingOrder();
            }
        }

        private void NavigateVesselOrders()
        {
            // Freight orders, detected from OrderStatus, go to the freight screen with the
            // navigation context. Other orders go to vessel order details, which also take the
            // record ID, component and system area.
            if (IsFreightOrder())
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateFreightOrder(NavigationContext, CoyId, OrderNumber, VesselId);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, ID, ComponentId, SystemAreaId);
            }
        }

        private void NavigatePurchasingOrder()
        {
            // Both identifiers are required; if either is blank, the method returns without
            // navigating and without telling the user.
            if(!string.IsNullOrWhiteSpace(OrderNumber) && !string.IsNullOrWhiteSpace(CoyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(OrderNumber, CoyId);
            }
        }

        private void RaiseOnSelectionChanged()
        {
            // The handler is optional; if none is attached, nothing happens.
            if(OnSelectionChanged!=null)
            {
                OnSelectionChanged();
            }
        }
        #endregion

        private void NavigateMemo()
        {
            // Makes the same route choice and access check as ViewOrder, but ends on memo screens
            // instead of order details.
            if (IsVesselView)
            {
                // when view in vessel view
                NavigateVesselsMemo();
            }
            else
            {
                // when view in office view
                if (!_hasPurchasingAcccess)
                {
                    VMService.DialogService.Alert(@"You do not have access to purchasing module.");
                    return;
                }
                NavigatePurchasingMemo();
            }
        }

        private void NavigateVesselsMemo()
        {
            if (IsFreightOrder())
            {
                // Splits on freight the same way as NavigateVesselOrders, using the memo variant
                // of each target.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateFreightMemo(NavigationContext, CoyId, OrderNumber, VesselId);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderMemo(VesselId, OrderNumber, CoyId, ID, ComponentId, SystemAreaId);
            }
        }

        private bool IsFreightOrder()
        {
            // Compares the status, so an order whose OrderType is Freight but whose status is
            // something else takes the non-freight route.
            return (OrderStatus == PurchaseOrderStatus.Freight);
        }

        private void NavigatePurchasingMemo()
        {
            // As in NavigatePurchasingOrder, OrderNumber and CoyId must both be non-blank; the
            // order then opens on its memo tab.
            if (!string.IsNullOrWhiteSpace(OrderNumber) && !string.IsNullOrWhiteSpace(CoyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItemsMemoTab(OrderNumber, CoyId);
            }
        }
    }
}
