/*
 * Wraps a LinkedOrdersByProjectResponse entity so its fields can be bound and edited, and shows
 * one linked order with a status colour and a navigation command. Each property reads through to
 * the entity and returns null, or 0 for TotalRecords, when there is no entity. Each setter runs
 * the same steps in order: a changing hook that may replace the value, an equality check, a write
 * to the entity with dirty marking and a changed hook, then a property-changed notification.
 * OrderStatusColor is computed from OrderStatus and OrderPriority each time it is read. The
 * navigation command hands the order's identifiers to the planned-maintenance navigation service.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Maintainer.Project;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ProjectMaintainer
{
    public partial class LinkedOrdersByProjectResponseViewModel : BaseEntityWrapper<LinkedOrdersByProjectResponse>
    {
        #region Private Fields

        /// <summary>
        /// Stays null until NavigateViewOrdersCommand is first read; from then on it holds the one
        /// command instance that the property returns.
        /// </summary>
        private RelayCommand _navigateViewOrdersCommand;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Setter pattern shared by every property: if Entity is null, the value is dropped and no
        /// notification is raised. The changing hook receives the value by ref and may rewrite it
        /// before the comparison. For example, setting "A" when the entity already holds "A" skips
        /// the write, the dirty mark and the changed hook, but still raises PropertyChanged.
        /// </summary>
        public string VesId { get => Entity?.VesId; set { if (Entity != null) { this.OnVesIdChanging(ref value); if (!Equals(Entity.VesId, value)) { Entity.VesId = value; AddConditionalIsDirty(); this.OnVesIdChanged(); } RaisePropertyChanged(() => this.VesId); } } }

        public string VesName { get => Entity?.VesName; set { if (Entity != null) { this.OnVesNameChanging(ref value); if (!Equals(Entity.VesName, value)) { Entity.VesName = value; AddConditionalIsDirty(); this.OnVesNameChanged(); } RaisePropertyChanged(() => this.VesName); } } }

        /// <summary>
        /// Passed to no other member here; NavigateViewOrders sends OrderNo rather than this value.
        /// </summary>
        public string OrderId { get => Entity?.OrderId; set { if (Entity != null) { this.OnOrderIdChanging(ref value); if (!Equals(Entity.OrderId, value)) { Entity.OrderId = value; AddConditionalIsDirty(); this.OnOrderIdChanged(); } RaisePropertyChanged(() => this.OrderId); } } }

        /// <summary>
        /// NavigateViewOrders reads this together with VesId; both must be non-blank before
        /// navigation happens.
        /// </summary>
        public string CoyId { get => Entity?.CoyId; set { if (Entity != null) { this.OnCoyIdChanging(ref value); if (!Equals(Entity.CoyId, value)) { Entity.CoyId = value; AddConditionalIsDirty(); this.OnCoyIdChanged(); } RaisePropertyChanged(() => this.CoyId); } } }

        public string OrderNo { get => Entity?.OrderNo; set { if (Entity != null) { this.OnOrderNoChanging(ref value); if (!Equals(Entity.OrderNo, value)) { Entity.OrderNo = value; AddConditionalIsDirty(); this.OnOrderNoChanged(); } RaisePropertyChanged(() => this.OrderNo); } } }

        public string OrderType { get => Entity?.OrderType; set { if (Entity != null) { this.OnOrderTypeChanging(ref value); if (!Equals(Entity.OrderType, value)) { Entity.OrderType = value; AddConditionalIsDirty(); this.OnOrderTypeChanged(); } RaisePropertyChanged(() => this.OrderType); } } }

        /// <summary>
        /// OrderStatusColor compares this string with the key value of
        /// PurchaseOrderPriority.Urgent. This setter raises change only for OrderPriority.
        /// </summary>
        public string OrderPriority { get => Entity?.OrderPriority; set { if (Entity != null) { this.OnOrderPriorityChanging(ref value); if (!Equals(Entity.OrderPriority, value)) { Entity.OrderPriority = value; AddConditionalIsDirty(); this.OnOrderPriorityChanged(); } RaisePropertyChanged(() => this.OrderPriority); } } }

        /// <summary>
        /// A null value here makes OrderStatusColor return Unknown, whatever OrderPriority holds.
        /// </summary>
        public string OrderStatus { get => Entity?.OrderStatus; set { if (Entity != null) { this.OnOrderStatusChanging(ref value); if (!Equals(Entity.OrderStatus, value)) { Entity.OrderStatus = value; AddConditionalIsDirty(); this.OnOrderStatusChanged(); } RaisePropertyChanged(() => this.OrderStatus); } } }

        public string StatusDescription { get => Entity?.StatusDescription; set { if (Entity != null) { this.OnStatusDescriptionChanging(ref value); if (!Equals(Entity.StatusDescription, value)) { Entity.StatusDescription = value; AddConditionalIsDirty(); this.OnStatusDescriptionChanged(); } RaisePropertyChanged(() => this.StatusDescription); } } }

        public string OrderName { get => Entity?.OrderName; set { if (Entity != null) { this.OnOrderNameChanging(ref value); if (!Equals(Entity.OrderName, value)) { Entity.OrderName = value; AddConditionalIsDirty(); this.OnOrderNameChanged(); } RaisePropertyChanged(() => this.OrderName); } } }

        public string ExpectLocation { get => Entity?.ExpectLocation; set { if (Entity != null) { this.OnExpectLocationChanging(ref value); if (!Equals(Entity.ExpectLocation, value)) { Entity.ExpectLocation = value; AddConditionalIsDirty(); this.OnExpectLocationChanged(); } RaisePropertyChanged(() => this.ExpectLocation); } } }

        public string ExpectedDeliveryPort { get => Entity?.ExpectedDeliveryPort; set { if (Entity != null) { this.OnExpectedDeliveryPortChanging(ref value); if (!Equals(Entity.ExpectedDeliveryPort, value)) { Entity.ExpectedDeliveryPort = value; AddConditionalIsDirty(); this.OnExpectedDeliveryPortChanged(); } RaisePropertyChanged(() => this.ExpectedDeliveryPort); } } }

        /// <summary>
        /// Equals on two nullable DateTime values returns true when both are null, so setting null
        /// over null only raises the notification.
        /// </summary>
        public DateTime? ExpectDeliveryDate { get => Entity?.ExpectDeliveryDate; set { if (Entity != null) { this.OnExpectDeliveryDateChanging(ref value); if (!Equals(Entity.ExpectDeliveryDate, value)) { Entity.ExpectDeliveryDate = value; AddConditionalIsDirty(); this.OnExpectDeliveryDateChanged(); } RaisePropertyChanged(() => this.ExpectDeliveryDate); } } }

        public string AccountId { get => Entity?.AccountId; set { if (Entity != null) { this.OnAccountIdChanging(ref value); if (!Equals(Entity.AccountId, value)) { Entity.AccountId = value; AddConditionalIsDirty(); this.OnAccountIdChanged(); } RaisePropertyChanged(() => this.AccountId); } } }

        public string AccountCode { get => Entity?.AccountCode; set { if (Entity != null) { this.OnAccountCodeChanging(ref value); if (!Equals(Entity.AccountCode, value)) { Entity.AccountCode = value; AddConditionalIsDirty(); this.OnAccountCodeChanged(); } RaisePropertyChanged(() => this.AccountCode); } } }

        public DateTime? OrderDate { get => Entity?.OrderDate; set { if (Entity != null) { this.OnOrderDateChanging(ref value); if (!Equals(Entity.OrderDate, value)) { Entity.OrderDate = value; AddConditionalIsDirty(); this.OnOrderDateChanged(); } RaisePropertyChanged(() => this.OrderDate); } } }

        public string DeptId { get => Entity?.DeptId; set { if (Entity != null) { this.OnDeptIdChanging(ref value); if (!Equals(Entity.DeptId, value)) { Entity.DeptId = value; AddConditionalIsDirty(); this.OnDeptIdChanged(); } RaisePropertyChanged(() => this.DeptId); } } }

        public string DeptName { get => Entity?.DeptName; set { if (Entity != null) { this.OnDeptNameChanging(ref value); if (!Equals(Entity.DeptName, value)) { Entity.DeptName = value; AddConditionalIsDirty(); this.OnDeptNameChanged(); } RaisePropertyChanged(() => this.DeptName); } } }

        /// <summary>
        /// Passed unchecked to the navigation call and may be null or blank there.
        /// </summary>
        public string SystemAreaId { get => Entity?.SystemAreaId; set { if (Entity != null) { this.OnSystemAreaIdChanging(ref value); if (!Equals(Entity.SystemAreaId, value)) { Entity.SystemAreaId = value; AddConditionalIsDirty(); this.OnSystemAreaIdChanged(); } RaisePropertyChanged(() => this.SystemAreaId); } } }

        /// <summary>
        /// Passed unchecked to the navigation call, as with SystemAreaId.
        /// </summary>
        public string ComponentId { get => Entity?.ComponentId; set { if (Entity != null) { this.OnComponentIdChanging(ref value); if (!Equals(Entity.ComponentId, value)) { Entity.ComponentId = value; AddConditionalIsDirty(); this.OnComponentIdChanged(); } RaisePropertyChanged(() => this.ComponentId); } } }

        public string PortReceived { get => Entity?.PortReceived; set { if (Entity != null) { this.OnPortReceivedChanging(ref value); if (!Equals(Entity.PortReceived, value)) { Entity.PortReceived = value; AddConditionalIsDirty(); this.OnPortReceivedChanged(); } RaisePropertyChanged(() => this.PortReceived); } } }

        public string ReceivedAtPortName { get => Entity?.ReceivedAtPortName; set { if (Entity != null) { this.OnReceivedAtPortNameChanging(ref value); if (!Equals(Entity.ReceivedAtPortName, value)) { Entity.ReceivedAtPortName = value; AddConditionalIsDirty(); this.OnReceivedAtPortNameChanged(); } RaisePropertyChanged(() => this.ReceivedAtPortName); } } }

        public DateTime? RequestedDate { get => Entity?.RequestedDate; set { if (Entity != null) { this.OnRequestedDateChanging(ref value); if (!Equals(Entity.RequestedDate, value)) { Entity.RequestedDate = value; AddConditionalIsDirty(); this.OnRequestedDateChanged(); } RaisePropertyChanged(() => this.RequestedDate); } } }

        public string ParentComponentId { get => Entity?.ParentComponentId; set { if (Entity != null) { this.OnParentComponentIdChanging(ref value); if (!Equals(Entity.ParentComponentId, value)) { Entity.ParentComponentId = value; AddConditionalIsDirty(); this.OnParentComponentIdChanged(); } RaisePropertyChanged(() => this.ParentComponentId); } } }

        /// <summary>
        /// The getter falls back to 0 when Entity is null, so a 0 here cannot tell an empty wrapper
        /// from an entity that holds zero records.
        /// </summary>
        public int TotalRecords { get => Entity?.TotalRecords ?? 0; set { if (Entity != null) { this.OnTotalRecordsChanging(ref value); if (!Equals(Entity.TotalRecords, value)) { Entity.TotalRecords = value; AddConditionalIsDirty(); this.OnTotalRecordsChanged(); } RaisePropertyChanged(() => this.TotalRecords); } } }
        #endregion

        #region BindableProperties

        /// <summary>
        /// Maps the order to a KPI for display. Worked cases: OrderStatus null gives Unknown; a
        /// non-null status with a priority equal to the Urgent key gives VeryAcceptable; a non-null
        /// status with a null or any other priority gives Acceptable.
        /// </summary>
        public KPI OrderStatusColor
        {
            get
            {
                if (OrderStatus != null)
                {
                    // The string == comparison is ordinal and case-sensitive, so a priority that
                    // differs from the Urgent key only in letter case falls through to Acceptable.
                    if (OrderPriority != null && OrderPriority == EnumsHelper.GetKeyValue<PurchaseOrderPriority>(PurchaseOrderPriority.Urgent))
                        return KPI.VeryAcceptable;
                    else
                        return KPI.Acceptable;
                }
                else
                    return KPI.Unknown;
            }
        }

        #endregion BindableProperties

        #region Commands

        /// <summary>
        /// Creates the command on first access and caches it in the field. It is built without a
        /// can-execute predicate, so MvvmLight treats it as always executable; the real guard is
        /// inside NavigateViewOrders.
        /// </summary>
        public RelayCommand NavigateViewOrdersCommand => _navigateViewOrdersCommand ?? (_navigateViewOrdersCommand = new RelayCommand(NavigateViewOrders));
        #endregion

        #region Constructors

        /// <summary>
        /// Starts from a fresh, empty LinkedOrdersByProjectResponse, so Entity is non-null and
        /// every setter writes through right away. The three flags and isStartMarkingDirty go
        /// straight to the base class.
        /// </summary>
        public LinkedOrdersByProjectResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedOrdersByProjectResponse(), context, true, isStartMarkingDirty, true)
        {
            // on created
            this.OnCreated();

            // on initialised
            this.OnInitialised();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Does nothing when CoyId or VesId is null, empty or only whitespace; for example, a VesId
        /// of "  " stops the navigation. OrderNo, ID, ComponentId and SystemAreaId are passed as
        /// they are, nulls included.
        /// </summary>
        private void NavigateViewOrders()
        {
            if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(VesId))
            {
                // ID comes from the base wrapper and is not checked here.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesId, OrderNo, CoyId, ID, ComponentId, SystemAreaId);
            }
        }
        #endregion
        /// <summary>
        /// Extension hooks for the property setters. Under C# partial method rules, a hook with no
        /// implementing declaration is never called and costs nothing. Changing hooks run before
        /// the equality check, and changed hooks run only after the entity has been updated.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVesNameChanging(ref string value);
        partial void OnVesNameChanged();
        partial void OnOrderIdChanging(ref string value);
        partial void OnOrderIdChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnOrderNoChanging(ref string value);
        partial void OnOrderNoChanged();
        partial void OnOrderTypeChanging(ref string value);
        partial void OnOrderTypeChanged();
        partial void OnOrderPriorityChanging(ref string value);
        partial void OnOrderPriorityChanged();
        partial void OnOrderStatusChanging(ref string value);
        partial void OnOrderStatusChanged();
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        partial void OnOrderNameChanging(ref string value);
        partial void OnOrderNameChanged();
        partial void OnExpectLocationChanging(ref string value);
        partial void OnExpectLocationChanged();
        partial void OnExpectedDeliveryPortChanging(ref string value);
        partial void OnExpectedDeliveryPortChanged();
        /// <summary>
        /// The value can be set to null here, because the date properties are nullable.
        /// </summary>
        partial void OnExpectDeliveryDateChanging(ref DateTime? value);
        partial void OnExpectDeliveryDateChanged();
        partial void OnAccountIdChanging(ref string value);
        partial void OnAccountIdChanged();
        partial void OnAccountCodeChanging(ref string value);
        partial void OnAccountCodeChanged();
        partial void OnOrderDateChanging(ref DateTime? value);
        partial void OnOrderDateChanged();
        partial void OnDeptIdChanging(ref string value);
        partial void OnDeptIdChanged();
        partial void OnDeptNameChanging(ref string value);
        partial void OnDeptNameChanged();
        partial void OnSystemAreaIdChanging(ref string value);
        partial void OnSystemAreaIdChanged();
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnPortReceivedChanging(ref string value);
        partial void OnPortReceivedChanged();
        partial void OnReceivedAtPortNameChanging(ref string value);
        partial void OnReceivedAtPortNameChanged();
        partial void OnRequestedDateChanging(ref DateTime? value);
        partial void OnRequestedDateChanged();
        partial void OnParentComponentIdChanging(ref string value);
        partial void OnParentComponentIdChanged();
        /// <summary>
        /// An implementation can change the incoming count before it is compared with
        /// Entity.TotalRecords.
        /// </summary>
        partial void OnTotalRecordsChanging(ref int value);
        partial void OnTotalRecordsChanged();
    }
}
