/*
 * Wraps one order-to-requisition link row for display in a list. Entity fields are exposed as
 * bindable properties that mark the wrapper dirty only when a value really changes, and display
 * values are derived from them: status colour, company-and-number label, order type text and
 * priority text. Three lazily built commands open the order detail, open the order lines dialog,
 * or unlink the row. Unlinking asks for confirmation and then takes one of two paths. It either
 * deletes the association on the server and reports success through OnRequisitionUnmapped, or it
 * only flags the row deleted and raises OnDeletedChanged for the owner to act on. Every
 * constructor ends with OnInitialised, which fills the priority text once.
 */
#region NameSpace
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resource;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.VesselSharedService;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;
#endregion NameSpace

namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    public partial class LinkedOrderRequisitionDetailViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail>
    {
        /// <summary>
        /// Backing fields for the link display properties at the end of the class; they hold
        /// whatever the owner sets and are not derived from the entity.
        /// </summary>
        private bool _showUnlinkButton;
        private bool _showLinkTypeTag;
        private string _tagText;
        private string _actionTitle;
        private bool _showActionTitle;

        #region Events

        /// <summary>
        /// Public delegate field rather than an event, so assigning it replaces any earlier
        /// handler. It is invoked only on the local unlink path, after IsDeleted has been set true,
        /// and Cleanup sets it to null.
        /// </summary>
        public Action OnDeletedChanged;
        /// <summary>
        /// Invoked only from DeleteRequisitionModuleAssociationAsync after the server reports the
        /// link deleted, so owners do not hear about failed or cancelled deletes.
        /// </summary>
        public Action<bool> OnRequisitionUnmapped;
        #endregion Events

        #region Properties

        /// <summary>
        /// Kept on the wrapper, not on the entity, so setting it never marks the row dirty. Detail
        /// navigation needs it non-blank together with CoyId, and the delete request sends it as
        /// VesId.
        /// </summary>
        private string _vesselId;
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        /// <summary>
        /// The backing field only keeps the last computed text; nothing else reads it.
        /// </summary>
        private string _purchaseOrderTypeDescription;
        public string PurchaseOrderTypeDescription
        {
            // Recomputed on every read from the current OrderType, so it always follows the entity
            // even though no change notification is raised for it.
            get
            {
                return _purchaseOrderTypeDescription = EnumsHelper.GetDescription(OrderType);
            }
        }
        /// <summary>
        /// Status is checked before priority. A null Status gives Inactive whatever the priority.
        /// With a Status set, a Critical priority gives Critical and any other priority, including
        /// null, gives Active. For example, Status set with priority null compares null to
        /// Critical, which is false, so the result is Active.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI OrderStatusColor
        {
            get
            {
                return Status == null ? EvraTo.Framework.Common.Model.KPI.Inactive : (PurchaseOrderPriority == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.Critical) ? EvraTo.Framework.Common.Model.KPI.Critical : EvraTo.Framework.Common.Model.KPI.Active;
            }
        }
        /// <summary>
        /// Local flag outside the entity, so changing it does not go through AddConditionalIsDirty.
        /// Unmap sets it true on the path that does not call the server, just before
        /// OnDeletedChanged fires.
        /// </summary>
        private bool _isDeleted;
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                Set(() => IsDeleted, ref _isDeleted, value);
            }
        }

        /// <summary>
        /// Built on each read by GetOrderNumberAndCoyId; setting CoyId or OrderNumber raises
        /// notification only for those properties, not for this label.
        /// </summary>
        public string OrderNumberAndCoyId
        {
            get
            {
                return GetOrderNumberAndCoyId();
            }
        }
        private bool _isAddButton;

        /// <summary>
        /// Gets or sets whether the row stands for the list's add button rather than a requisition.
        /// </summary>
        public bool IsAddButton
        {
            get
            {
                return _isAddButton;
            }
            set
            {
                Set(() => IsAddButton, ref _isAddButton, value);
            }
        }
        /// <summary>
        /// Plain bindable value not stored on the entity, so changing it never marks the row dirty.
        /// </summary>
        private string _additionalDetail;
        public string AdditionalDetail
        {
            get
            {
                return _additionalDetail;
            }
            set
            {
                Set(() => AdditionalDetail, ref _additionalDetail, value);
            }
        }
        /// <summary>
        /// Identifier paired with AdditionalDetail, held on the wrapper only.
        /// </summary>
        private Guid _additionalDetailRowIdentifier;
        public Guid AdditionalDetailRowIdentifier
        {
            get
            {
                return _additionalDetailRowIdentifier;
            }
            set
            {
                Set(() => AdditionalDetailRowIdentifier, ref _additionalDetailRowIdentifier, value);
            }
        }

        /// <summary>
        /// Sent as VlkId when the association is deleted on the server, so it must be set before a
        /// final unlink is confirmed.
        /// </summary>
        private string _associationTypeId;

        public string AssociationTypeId
        {
            get
            {
                return _associationTypeId;
            }
            set
            {
                Set(() => AssociationTypeId, ref _associationTypeId, value);
            }
        }

        /// <summary>
        /// Chooses the unlink path. When it is true and VmaId is non-blank, the link is deleted
        /// through the vessel service. Otherwise the row is only flagged and the owner is told.
        /// </summary>
        private bool _isFinalDelete;
        public bool IsFinalDelete
        {
            get
            {
                return _isFinalDelete;
            }
            set
            {
                Set(() => IsFinalDelete, ref _isFinalDelete, value);
            }
        }

        /// <summary>
        /// Filled once by OnInitialised from the entity's priority. A later PurchaseOrderPriority
        /// set does not refresh it; only a direct set of this property does.
        /// </summary>
        private string _priority;
        public string Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                Set(() => Priority, ref _priority, value);
            }
        }

        /// <summary>
        /// The order's name as the order search gives it; it is the order title.
        /// </summary>
        public string OrderName
        {
            get
            {
                return OrderTitle;
            }
            // Writes through the OrderTitle setter, so the entity, the dirty flag and the
            // OrderTitle notification all follow, but no notification is raised under this
            // property's own name.
            set
            {
                OrderTitle = value;
            }
        }

        /// <summary>
        /// The order's number as the order search gives it; it is the order number.
        /// </summary>
        public string Number
        {
            get
            {
                return OrderNumber;
            }
            // Writes through the OrderNumber setter, with the same dirty marking and notification
            // as setting OrderNumber directly.
            set
            {
                OrderNumber = value;
            }
        }

        /// <summary>
        /// The order's status as the order search gives it; it is the status the colour is taken from.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus OrderStatusId
        {
            get
            {
                // A null Status comes back as the enum's default value, so callers cannot tell an
                // unset status from that default here.
                return Status.GetValueOrDefault();
            }
            set
            {
                // Always stores a non-null status, which makes OrderStatusColor leave Inactive
                // unless Status is later set to null through the Status property.
                Status = value;
            }
        }

        /// <summary>
        /// Display text set by whoever fills the row; it is independent of Status and StatusCode.
        /// </summary>
        private string _orderStatusShortCode;
        /// <summary>
        /// The status text shown in the row's status tag.
        /// </summary>
        public string OrderStatusShortCode
        {
            get
            {
                return _orderStatusShortCode;
            }
            set
            {
                Set(() => OrderStatusShortCode, ref _orderStatusShortCode, value);
            }
        }

        /// <summary>
        /// Display text set by whoever fills the row, held on the wrapper only.
        /// </summary>
        private string _orderStatusDescription;
        /// <summary>
        /// The status description shown with the row.
        /// </summary>
        public string OrderStatusDescription
        {
            get
            {
                return _orderStatusDescription;
            }
            set
            {
                Set(() => OrderStatusDescription, ref _orderStatusDescription, value);
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Starts dirty tracking at once by passing isStartMarkingDirty as true.
        /// </summary>
        public LinkedOrderRequisitionDetailViewModel(EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Treats the entity as an existing, already saved row (isNew false) and validates on each
        /// property change.
        /// </summary>
        public LinkedOrderRequisitionDetailViewModel(EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given link row with every option of the base wrapper, for derived rows.
        /// </summary>
        public LinkedOrderRequisitionDetailViewModel(EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail entity, INavigationContext context, bool isNew, bool isStartMarkingDirty, bool validateOnPropertyChanged)
            : base(entity, context, isNew, isStartMarkingDirty, validateOnPropertyChanged)
        {
            // Runs after the base constructor so the wrapped entity is in place when the priority
            // text is read.
            OnInitialised();
        }

        /// <summary>
        /// A new, unsaved link row that the caller fills through an object initializer.
        /// </summary>
        public LinkedOrderRequisitionDetailViewModel() : this(null, true)
        {
        }

        /// <summary>
        /// Builds a fresh empty entity marked new. OnCreated runs before OnInitialised, so whatever
        /// it puts on the new entity is in place before Priority is derived. The parameterless
        /// constructor reaches this with a null context.
        /// </summary>
        public LinkedOrderRequisitionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
             : base(new EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Yields null when the priority is null, which also covers a null Entity because the
            // PurchaseOrderPriority getter then returns null.
            Priority = PurchaseOrderPriority.HasValue ? EnumsHelper.GetDescription(PurchaseOrderPriority.Value) : null;
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Does nothing, with no message, unless both CoyId and VesselId are non-blank.
        /// OrderNumber, ID, PtrId and PgrId are passed as they are, even when blank.
        /// </summary>
        private void NavigateOrderDetail()
        {
            // ID comes from the base wrapper; the other identifiers are read from the entity
            // through the properties below.
            if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(VesselId))
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, ID, PtrId, PgrId);
        }

        /// <summary>
        /// Unlike detail navigation this has no guard, so the dialog opens even with blank
        /// identifiers; the parameter carries the row's current values, including a possibly null
        /// Status.
        /// </summary>
        private void NavigateToOrderLinesDialog()
        {
            var param = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                AccountingCompanyId = CoyId,
                OrderNumber = this.OrderNumber,
                OrderType = this.OrderType,
                OrderStatus = Status

            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateOrderLinesDialog(NavigationContext, param);
        }

        /// <summary>
        /// CoyId leads and the order number is added only when CoyId is also present. For example,
        /// CoyId "C1" with OrderNumber "123" gives "C1 - 123". CoyId "C1" with a blank number gives
        /// "C1". A blank CoyId gives an empty string even when the number is "123".
        /// </summary>
        private string GetOrderNumberAndCoyId()
        {
            string result = string.Empty;
            if (!string.IsNullOrWhiteSpace(CoyId))
            {
                result += CoyId;
            }
            if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(OrderNumber))
            {
                result += " - " + OrderNumber;
            }
            return result;
        }

        /// <summary>
        /// Nothing happens until the user answers the confirmation. A null or false answer leaves
        /// the row untouched.
        /// </summary>
        private void Unmap()
        {
            VMService.DialogService.Confirm("Do you want to unlink selected link?", (ea) =>
            {
                // ea is a nullable bool, so both HasValue and Value are checked before acting on a
                // yes.
                if (ea.HasValue && ea.Value)
                {
                    // IsFinalDelete alone is not enough. With a blank VmaId there is no server
                    // record to delete, and the row falls back to the local path below.
                    if (IsFinalDelete && !string.IsNullOrWhiteSpace(VmaId))
                    {
                        // The task is started but not awaited, so the dialog callback returns at
                        // once while the delete runs. Its outcome is reported through alerts and
                        // OnRequisitionUnmapped.
                        var task = DeleteRequisitionModuleAssociationAsync();
                    }
                    else
                    {
                        // IsDeleted must be set before the callback fires so the owner sees the
                        // flag already true when it handles the change.
                        IsDeleted = true;
                        OnDeletedChanged?.Invoke();
                    }
                }
            });

        }
        /// <summary>
        /// Sends the delete for this association and reports the result. The busy counter is raised
        /// before the call and lowered in finally, so it stays balanced even when the call is
        /// cancelled or throws.
        /// </summary>
        private async Task DeleteRequisitionModuleAssociationAsync()
        {
            // Stays null unless the service call completes, which is how cancellation ends up on
            // the failure path.
            UpdateResponse<bool> response = null;
            // The token ties the call to the wrapper's current cancellation scope, so cancelling
            // that scope lands in the catch below.
            var token = CreateCurrentCancelationToken();
            // Maps wrapper values to the request: VesselId as VesId, the association's VmaId, and
            // AssociationTypeId as VlkId.
            var request = new DeleteVesModuleAssociationLinkRequest()
            {
                VesId = VesselId,
                VmaId = VmaId,
                VlkId = AssociationTypeId
            };
            AddIsBusy();
            try
            {
                response = await base.VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(request, token);

            }
            catch (OperationCanceledException)
            {
                //ignore the cancelled error
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled call leaves response null, so it takes the failure branch together with
            // a call that returned nothing and one whose result says the link was not deleted.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Requisition unlinked successfully.");
                // The owner is told only after the link is reported deleted, and always with true.
                OnRequisitionUnmapped?.Invoke(true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Failed to unlink Requisition.");

            }
        }
        #endregion Methods

        #region Entity Properties
        #region VmaId
        /// <summary>
        /// Every entity-backed property below follows this pattern. The getter returns the type's
        /// default when there is no entity, and the setter does nothing at all without one, not
        /// even raising notification. The Changing hook may rewrite the value by ref before
        /// comparison. Only a real change, by object.Equals, stores the value, marks the row dirty
        /// and calls the Changed hook. Notification is raised on every set while an entity exists,
        /// even when the value is unchanged.
        /// </summary>
        public string VmaId
        {
            get
            {
                return Entity == null ? default(string) : Entity.VmaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVmaIdChanging(ref value);

                    if (!object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                        OnVmaIdChanged();
                    }

                    RaisePropertyChanged(() => VmaId);
                }
            }
        }
        #endregion VmaId
        #region CoyId
        /// <summary>
        /// Also used by the company-and-number label and the detail navigation guard; both treat a
        /// blank value as absent.
        /// </summary>
        public string CoyId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    OnCoyIdChanging(ref value);

                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                        OnCoyIdChanged();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        #endregion CoyId
        #region OrderNumber
        /// <summary>
        /// Feeds the label, both navigations and the Number alias; setting it notifies only under
        /// this name.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.OrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnOrderNumberChanging(ref value);

                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                        OnOrderNumberChanged();
                    }

                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        #endregion OrderNumber
        #region OrderId
        /// <summary>
        /// Stored with the same dirty tracking as the other entity values.
        /// </summary>
        public string OrderId
        {
            get
            {
                return Entity == null ? default(string) : Entity.OrderId;
            }
            set
            {
                if (Entity != null)
                {
                    OnOrderIdChanging(ref value);

                    if (!object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                        OnOrderIdChanged();
                    }

                    RaisePropertyChanged(() => OrderId);
                }
            }
        }
        #endregion OrderId
        #region OrderTitle
        /// <summary>
        /// Also reached through the OrderName alias.
        /// </summary>
        public string OrderTitle
        {
            get
            {
                return Entity == null ? default(string) : Entity.OrderTitle;
            }
            set
            {
                if (Entity != null)
                {
                    OnOrderTitleChanging(ref value);

                    if (!object.Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                        OnOrderTitleChanged();
                    }

                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        #endregion OrderTitle
        #region OrderType
        /// <summary>
        /// Also drives PurchaseOrderTypeDescription, which is recomputed on read, and is passed to
        /// the order lines dialog.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType OrderType
        {
            get { return Entity != null ? Entity.OrderType : default(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType); }
            set
            {
                if (Entity != null)
                {
                    OnOrderTypeChanging(ref value);

                    if (!object.Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                        OnOrderTypeChanged();
                    }

                    RaisePropertyChanged(() => OrderType);
                }
            }
        }
        #endregion OrderType
        #region RequestedDate
        /// <summary>
        /// Nullable dates compare through object.Equals, so null to null counts as unchanged and
        /// does not mark the row dirty.
        /// </summary>
        public DateTime? RequestedDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.RequestedDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnRequestedDateChanging(ref value);

                    if (!object.Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                        OnRequestedDateChanged();
                    }

                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }
        #endregion RequestedDate
        #region OrderDate
        /// <summary>
        /// Same nullable comparison as RequestedDate: setting an equal date or null over null
        /// leaves the row clean.
        /// </summary>
        public DateTime? OrderDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.OrderDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnOrderDateChanging(ref value);

                    if (!object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                        OnOrderDateChanged();
                    }

                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        #endregion OrderDate
        #region DepartmentShortCode
        /// <summary>
        /// Plain entity text with the shared setter pattern.
        /// </summary>
        public string DepartmentShortCode
        {
            get
            {
                return Entity == null ? default(string) : Entity.DepartmentShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentShortCodeChanging(ref value);

                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                        OnDepartmentShortCodeChanged();
                    }

                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }
        #endregion DepartmentShortCode
        #region Department
        /// <summary>
        /// Plain entity text with the shared setter pattern.
        /// </summary>
        public string Department
        {
            get
            {
                return Entity == null ? default(string) : Entity.Department;
            }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentChanging(ref value);

                    if (!object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                        OnDepartmentChanged();
                    }

                    RaisePropertyChanged(() => Department);
                }
            }
        }
        #endregion Department
        #region ExpectedPort
        /// <summary>
        /// Plain entity text with the shared setter pattern.
        /// </summary>
        public string ExpectedPort
        {
            get
            {
                return Entity == null ? default(string) : Entity.ExpectedPort;
            }
            set
            {
                if (Entity != null)
                {
                    OnExpectedPortChanging(ref value);

                    if (!object.Equals(Entity.ExpectedPort, value))
                    {
                        Entity.ExpectedPort = value;
                        AddConditionalIsDirty();
                        OnExpectedPortChanged();
                    }

                    RaisePropertyChanged(() => ExpectedPort);
                }
            }
        }
        #endregion ExpectedPort
        #region ExpectedDeliveryDate
        /// <summary>
        /// Nullable date; only a real change marks the row dirty.
        /// </summary>
        public DateTime? ExpectedDeliveryDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.ExpectedDeliveryDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnExpectedDeliveryDateChanging(ref value);

                    if (!object.Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                        OnExpectedDeliveryDateChanged();
                    }

                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }
        #endregion ExpectedDeliveryDate
        #region Status
        /// <summary>
        /// Drives OrderStatusColor and the OrderStatusId alias, but setting it raises notification
        /// only for Status itself.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? Status
        {
            get
            {
                return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus?) : Entity.Status;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusChanging(ref value);

                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }
        #endregion Status
        #region PurchaseOrderPriority
        /// <summary>
        /// Priority text is derived from this only at construction; OrderStatusColor reads it on
        /// every get.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? PurchaseOrderPriority
        {
            get
            {
                return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority?) : Entity.PurchaseOrderPriority;
            }
            set
            {
                if (Entity != null)
                {
                    OnPurchaseOrderPriorityChanging(ref value);

                    if (!object.Equals(Entity.PurchaseOrderPriority, value))
                    {
                        Entity.PurchaseOrderPriority = value;
                        AddConditionalIsDirty();
                        OnPurchaseOrderPriorityChanged();
                    }

                    RaisePropertyChanged(() => PurchaseOrderPriority);
                }
            }
        }
        #endregion PurchaseOrderPriority
        #region PtrId
        /// <summary>
        /// Passed to detail navigation without a check.
        /// </summary>
        public string PtrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);

                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        #endregion PtrId
        #region PgrId
        /// <summary>
        /// Passed to detail navigation without a check.
        /// </summary>
        public string PgrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);

                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }

                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        #endregion PgrId
        #region StatusCode
        /// <summary>
        /// Entity status code, held separately from OrderStatusShortCode on the wrapper.
        /// </summary>
        public string StatusCode
        {
            get
            {
                return Entity == null ? default(string) : Entity.StatusCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusCodeChanging(ref value);

                    if (!object.Equals(Entity.StatusCode, value))
                    {
                        Entity.StatusCode = value;
                        AddConditionalIsDirty();
                        OnStatusCodeChanged();
                    }

                    RaisePropertyChanged(() => StatusCode);
                }
            }
        }
        #endregion StatusCode
        #region OrderCost
        /// <summary>
        /// object.Equals on boxed decimals compares numeric value. For example, replacing 1.0m with
        /// 1.00m counts as unchanged and does not mark the row dirty.
        /// </summary>
        public decimal OrderCost
        {
            get
            {
                return Entity == null ? default(decimal) : Entity.OrderCost;
            }
            set
            {
                if (Entity != null)
                {
                    OnOrderCostChanging(ref value);

                    if (!object.Equals(Entity.OrderCost, value))
                    {
                        Entity.OrderCost = value;
                        AddConditionalIsDirty();
                        OnOrderCostChanged();
                    }

                    RaisePropertyChanged(() => OrderCost);
                }
            }
        }
        #endregion OrderCost
        #region OrderLinesCount
        /// <summary>
        /// Boxed int comparison, so setting the same count again only raises notification.
        /// </summary>
        public int OrderLinesCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.OrderLinesCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnOrderLinesCountChanging(ref value);

                    if (!object.Equals(Entity.OrderLinesCount, value))
                    {
                        Entity.OrderLinesCount = value;
                        AddConditionalIsDirty();
                        OnOrderLinesCountChanged();
                    }

                    RaisePropertyChanged(() => OrderLinesCount);
                }
            }
        }
        #endregion OrderLinesCount
        #region Currency
        /// <summary>
        /// Plain entity text with the shared setter pattern.
        /// </summary>
        public string Currency
        {
            get
            {
                return Entity == null ? default(string) : Entity.Currency;
            }
            set
            {
                if (Entity != null)
                {
                    OnCurrencyChanging(ref value);

                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                        OnCurrencyChanged();
                    }

                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        #endregion Currency
        #region VmaSourcePkId
        /// <summary>
        /// Plain entity identifier with the shared setter pattern.
        /// </summary>
        public string VmaSourcePkId
        {
            get
            {
                return Entity == null ? default(string) : Entity.VmaSourcePkId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVmaSourcePkIdChanging(ref value);

                    if (!object.Equals(Entity.VmaSourcePkId, value))
                    {
                        Entity.VmaSourcePkId = value;
                        AddConditionalIsDirty();
                        OnVmaSourcePkIdChanged();
                    }

                    RaisePropertyChanged(() => VmaSourcePkId);
                }
            }
        }
        #endregion VmaSourcePkId
        #region VmaRelatedPkId
        /// <summary>
        /// Plain entity identifier with the shared setter pattern.
        /// </summary>
        public string VmaRelatedPkId
        {
            get
            {
                return Entity == null ? default(string) : Entity.VmaRelatedPkId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVmaRelatedPkIdChanging(ref value);

                    if (!object.Equals(Entity.VmaRelatedPkId, value))
                    {
                        Entity.VmaRelatedPkId = value;
                        AddConditionalIsDirty();
                        OnVmaRelatedPkIdChanged();
                    }

                    RaisePropertyChanged(() => VmaRelatedPkId);
                }
            }
        }
        #endregion VmaRelatedPkId

        #endregion Entity Properties

        #region Commands
        /// <summary>
        /// Built on first read and reused afterwards; Cleanup clears the field, so a read after
        /// cleanup builds a new command.
        /// </summary>
        private RelayCommand _navigateOrderDetailsCommand;
        /// <summary>
        /// Gets the NavigateOrderDetailsCommand.
        /// </summary>
        public RelayCommand NavigateOrderDetailsCommand
        {
            get
            {
                return _navigateOrderDetailsCommand
                       ?? (_navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetail));
            }
        }
        /// <summary>
        /// Built on first read and reused afterwards, the same as the detail command.
        /// </summary>
        private RelayCommand _navigateToOrderLinesDialogCommand;
        public RelayCommand NavigateToOrderLinesDialogCommand
        {
            get
            {
                return _navigateToOrderLinesDialogCommand
                        ?? (_navigateToOrderLinesDialogCommand = new RelayCommand(NavigateToOrderLinesDialog));
            }
        }
        /// <summary>
        /// Built on first read; runs Unmap, which waits for the user's confirmation before changing
        /// anything.
        /// </summary>
        private RelayCommand _unmapCommand;
        public RelayCommand UnmapCommand
        {
            get
            {
                return _unmapCommand
                        ?? (_unmapCommand = new RelayCommand(Unmap));
            }
        }
        #endregion Commands

        #region ICleanup Members
        /// <summary>
        /// Unwires commands and delegates.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the cached commands drops their references to this wrapper's methods.
            if (_navigateOrderDetailsCommand != null)
            {
                _navigateOrderDetailsCommand = null;
            }
            if (_navigateToOrderLinesDialogCommand != null)
            {
                _navigateToOrderLinesDialogCommand = null;
            }

            // Drops the owner's handler so the owner is no longer reachable through this row.
            if (OnDeletedChanged != null)
            {
                OnDeletedChanged = null;
            }

            // Please ensure that there is no circular references and the preceding statements does not throw exceptions.
            base.Cleanup();
        }
        #endregion ICleanup Members
        /// <summary>
        /// Hooks called by the entity setters. Each Changing hook receives the incoming value by
        /// ref and may replace it before the equality check. Each Changed hook runs only after the
        /// entity value actually changed and the row was marked dirty.
        /// </summary>
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnOrderNumberChanging(ref string value);
        partial void OnOrderNumberChanged();
        partial void OnOrderIdChanging(ref string value);
        partial void OnOrderIdChanged();
        partial void OnOrderTitleChanging(ref string value);
        partial void OnOrderTitleChanged();
        partial void OnOrderTypeChanging(ref EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType value);
        partial void OnOrderTypeChanged();
        partial void OnRequestedDateChanging(ref DateTime? value);
        partial void OnRequestedDateChanged();
        partial void OnOrderDateChanging(ref DateTime? value);
        partial void OnOrderDateChanged();
        partial void OnDepartmentShortCodeChanging(ref string value);
        partial void OnDepartmentShortCodeChanged();
        partial void OnDepartmentChanging(ref string value);
        partial void OnDepartmentChanged();
        partial void OnExpectedPortChanging(ref string value);
        partial void OnExpectedPortChanged();
        partial void OnExpectedDeliveryDateChanging(ref DateTime? value);
        partial void OnExpectedDeliveryDateChanged();
        partial void OnStatusChanging(ref EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? value);
        partial void OnStatusChanged();
        partial void OnPurchaseOrderPriorityChanging(ref EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? value);
        partial void OnPurchaseOrderPriorityChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnStatusCodeChanging(ref string value);
        partial void OnStatusCodeChanged();
        partial void OnOrderCostChanging(ref decimal value);
        partial void OnOrderCostChanged();
        partial void OnOrderLinesCountChanging(ref int value);
        partial void OnOrderLinesCountChanged();
        partial void OnCurrencyChanging(ref string value);
        partial void OnCurrencyChanged();
        partial void OnVmaSourcePkIdChanging(ref string value);
        partial void OnVmaSourcePkIdChanged();
        partial void OnVmaRelatedPkIdChanging(ref string value);
        partial void OnVmaRelatedPkIdChanged();

        #region Link display

        /// <summary>
        /// Display switches and texts set by the owner of the list; none of them affect unlinking,
        /// which is decided by IsFinalDelete and VmaId.
        /// </summary>
        public bool ShowUnlinkButton
        {
            get { return _showUnlinkButton; }
            set { Set(() => ShowUnlinkButton, ref _showUnlinkButton, value); }
        }

        public bool ShowLinkTypeTag
        {
            get { return _showLinkTypeTag; }
            set { Set(() => ShowLinkTypeTag, ref _showLinkTypeTag, value); }
        }

        public string TagText
        {
            get { return _tagText; }
            set { Set(() => TagText, ref _tagText, value); }
        }

        /// <summary>
        /// Title text shown with the action; ShowActionTitle controls its visibility separately.
        /// </summary>
        public string ActionTitle
        {
            get { return _actionTitle; }
            set { Set(() => ActionTitle, ref _actionTitle, value); }
        }

        public bool ShowActionTitle
        {
            get { return _showActionTitle; }
            set { Set(() => ShowActionTitle, ref _showActionTitle, value); }
        }

        #endregion
    }
}
