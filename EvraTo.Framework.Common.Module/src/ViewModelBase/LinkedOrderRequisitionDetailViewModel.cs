/*
 * Wraps one linked order or requisition entity so a linked-items list can bind to it, show its
 * state and act on it. Almost every property passes through to the wrapped entity. Its setter does
 * nothing while there is no entity, marks the wrapper dirty only when the stored value really
 * changes, and raises change notification even when the value is unchanged. Three cached commands
 * handle the row actions: two open the order's detail view, and the third unmaps the requisition.
 * Unmapping either sends a message for a local requisition, or asks for confirmation and then
 * deletes the vessel module association on the server. Cleanup lets go of the shared list, the
 * popup callback and the cached navigation commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using LinkedOrderRequisitionDetail = EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LinkedOrderRequisitionDetailViewModel : BaseEntityWrapper<LinkedOrderRequisitionDetail>    
    {
        /// <summary>
        /// Passes true for isStartMarkingDirty, so a wrapper built this way starts with dirty
        /// marking on.
        /// </summary>
        public LinkedOrderRequisitionDetailViewModel(LinkedOrderRequisitionDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Hands the entity, the navigation context and the dirty-marking choice to the base
        /// wrapper, together with two fixed flags (false and true).
        /// </summary>
        public LinkedOrderRequisitionDetailViewModel(LinkedOrderRequisitionDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplied by whoever opens the wrapper inside a popup. ViewOrder calls it before
        /// navigating so the popup closes first, and Cleanup sets it back to null.
        /// </summary>
        public Action CloseSpecificsPopupAction;

        private string _vesselId;
        private bool _showLinkTypeTag;
        /// <summary>
        /// Sets the pattern that every entity-backed property below follows. A write is ignored
        /// while Entity is null. object.Equals compares the boxed nullable values, so null against
        /// null counts as unchanged, and only a real change reaches AddConditionalIsDirty. The
        /// notification is raised in either case. Priority also feeds OrderStatusColor.
        /// </summary>
        public PurchaseOrderPriority? PurchaseOrderPriority
        {
            get { return Entity?.PurchaseOrderPriority; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PurchaseOrderPriority, value))
                    {
                        Entity.PurchaseOrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseOrderPriority);
                }
            }
        }

        public string VmaId
        {
            get { return Entity?.VmaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VmaId);
                }
            }
        }

        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string OrderNumber
        {
            get { return Entity?.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        /// <summary>
        /// Read-only and built fresh on each read by GetOrderNumberAndCoyId. Despite the name, the
        /// company id comes first. UnMap sends this text as the key for a local requisition.
        /// </summary>
        public string OrderNumberAndCoyId
        {
            get
            {
                return GetOrderNumberAndCoyId();
            }
        }
        public string OrderId
        {
            get { return Entity?.OrderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        public string OrderTitle
        {
            get { return Entity?.OrderTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }

        public PurchaseOrderType OrderType
        {
            // OrderType is not nullable, so with no entity the getter returns the enum's zero
            // value rather than null.
            get { return Entity != null ? Entity.OrderType : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderType);
                }
            }
        }

        public DateTime? RequestedDate
        {
            get { return Entity?.RequestedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }
        public DateTime? OrderDate
        {
            get { return Entity?.OrderDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return Entity?.DepartmentShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public string Department
        {
            get { return Entity?.Department; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }

        public string ExpectedPort
        {
            get { return Entity?.ExpectedPort; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpectedPort, value))
                    {
                        Entity.ExpectedPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedPort);
                }
            }
        }

        public DateTime? ExpectedDeliveryDate
        {
            get { return Entity?.ExpectedDeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }

        public PurchaseOrderStatus? Status
        {
            get { return Entity?.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string PtrId
        {
            get { return Entity?.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string PgrId
        {
            get { return Entity?.PgrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string AccountId
        {
            get { return Entity?.AccountId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        public string SourceId
        {
            get { return Entity?.SourceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }


        private string _purchaseOrderTypeDescription;

        public string PurchaseOrderTypeDescription
        {
            // The description is rebuilt from OrderType on every read. The field only holds the
            // last value read. With no entity it describes the zero value of the enum.
            get { return _purchaseOrderTypeDescription = OrderType.GetDescription(); }
        }

        /// <summary>
        /// Picks the row's indicator colour. With no Status the result is None. With a Status and
        /// AOG priority the result is Red. Any other Status, including one with no priority, gives
        /// Blue.
        /// </summary>
        public KPI OrderStatusColor
        {
            get
            {
                if (Status.HasValue)
                {
                    if (PurchaseOrderPriority.HasValue && PurchaseOrderPriority == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.AOG)
                        return KPI.Red;

                    return KPI.Blue;
                }
                return KPI.None;
            }
        }

        bool _isDeleted;
        /// <summary>
        /// True only when DuplicateLinks is set and at least one entry is a task. Both a null list
        /// and an empty list give false.
        /// </summary>
        public bool IsLinkedToTask
        {
            get
            {
                return DuplicateLinks != null && DuplicateLinks.Any(x => x.IsTask);
            }
        }

        bool _isAddButton;
        bool _isLink;
        private List<MOCLinksDetail> _duplicateLinks;
        private RelayCommand _navigateOrderDetailsCommand;
        /// <summary>
        /// Each command is built on first access and cached in its field. Cleanup clears the two
        /// navigation caches, so a later access builds fresh commands.
        /// </summary>
        public RelayCommand NavigateOrderDetailsCommand
        {
            get
            { return _navigateOrderDetailsCommand ?? (_navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetail)); }
        }

        private RelayCommand _viewOrderCommand;
        public RelayCommand ViewOrderCommand
        {
            get
            {
                return _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(ViewOrder));
            }

        }

        private RelayCommand _unMapCommand;
        public RelayCommand UnMapCommand
        {
            get
            {
                // CanUnMap is passed as the can-execute check, so the permission lookup runs
                // whenever the command's availability is evaluated.
                return _unMapCommand ?? (_unMapCommand = new RelayCommand(UnMap, CanUnMap));
            }
        }



        /// <summary>
        /// Navigates only when both CoyId and VesselId are non-blank, and otherwise does nothing.
        /// Unlike ViewOrder, it leaves any popup open.
        /// </summary>
        private void NavigateOrderDetail()
        {
            if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(VesselId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, ID, PtrId, PgrId);
            }
        }

        /// <summary>
        /// Closes the popup through the callback, if one is set, and then navigates with the same
        /// six values as NavigateOrderDetail. No blank-value check is made here.
        /// </summary>
        private void ViewOrder()
        {
            if (CloseSpecificsPopupAction != null)
            {
                CloseSpecificsPopupAction();
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, ID, PtrId, PgrId);
        }

        private bool CanUnMap()
        {
            // Asks the module service for a security key under the Inspection area and uses only
            // its Permission flag. Unmapping is allowed only when that flag is true.
            bool moment = VMService.ModuleService.GetSecurityKey("Inspection", "64C3191C-97C4-4D6C-BF8F-7C07A7FBF849").Permission;
            return moment;
        }

        /// <summary>
        /// A blank VmaId means there is no server-side association to delete. In that case the
        /// composed "CoyId - OrderNumber" text is sent under the UnmapLocalRequisition token with
        /// no confirmation. Otherwise the user is asked first, and the answer goes to
        /// UnMapRequisition.
        /// </summary>
        private void UnMap()
        {
            if (string.IsNullOrWhiteSpace(VmaId))
            {
                Messenger.Default.Send(OrderNumberAndCoyId, "UnmapLocalRequisition");
            }
            else
            {
                VMService.DialogService.Confirm("Are you sure you want to unmap the Requisition?",
                  UnMapRequisition);
            }
        }

        /// <summary>
        /// Only an explicit true goes ahead. False, and null from a dismissed dialog, both leave
        /// the link in place. The returned task is kept in a local variable and is not awaited.
        /// </summary>
        private void UnMapRequisition(bool? confirmed)
        {
            if (confirmed == true)
            {
                #pragma warning disable ECSBM001 // Fire-and-forget call to an async method
                var retval = UnMapRequisitionAsync();
                #pragma warning restore ECSBM001 // Fire-and-forget call to an async method
            }
        }

        async System.Threading.Tasks.Task UnMapRequisitionAsync()
        {
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            // The current token is released before a new one is taken, so this request runs under
            // a token of its own.
            ReleaseCurrentCancelationToken();

            CancellationToken token = GetCurrentCancellationToken();
            // The busy count goes up here and comes down in the finally block, so the busy state
            // clears after success, cancellation or an exception.
            AddIsBusy();

            try
            {
                // The association is identified by the vessel, the association id and the key
                // value of the Task association type. An empty VesselId is sent as it stands.
                var deleteVesModuleAssociationLinkRequest = new DeleteVesModuleAssociationLinkRequest
                {
                    VesId = VesselId,
                    VmaId = VmaId,
                    VlkId = VesselModuleAssociationType.Task.GetKeyValue(),
                };

                // A cancellation through the token is caught below and leaves response null. Any
                // other exception is not caught in this method, and it leaves after the finally
                // block has run.
                response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(deleteVesModuleAssociationLinkRequest, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response means the request was cancelled or returned nothing, and a result of
            // false means the link was not deleted; both are reported as a failure.
            if (response != null && response.Result)
            {               
                VMService.DialogService.AlertOnUI(MessageType.Information, "Requisition Unmapped successfully");
                // Only after a confirmed delete, true is broadcast under the RefreshLinkedListing
                // token so that listeners can reload the linked list.
                Messenger.Default.Send(true, "RefreshLinkedListing");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Unmapping Requisition failed");
            }
        }
        /// <summary>
        /// The order number is added only after a company id. For example, CoyId "A1" with
        /// OrderNumber "123" gives "A1 - 123". "A1" with a blank order number gives "A1". A blank
        /// CoyId gives an empty string even when there is an order number.
        /// </summary>
        private string GetOrderNumberAndCoyId()
        {
            string orderNumberCoyId = string.Empty;

            if (!string.IsNullOrWhiteSpace(CoyId))
            {
                orderNumberCoyId += CoyId;
            }

            if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(OrderNumber))
            {
                orderNumberCoyId += " - " + OrderNumber;
            }

            return orderNumberCoyId;
        }

        
        

        /// <summary>
        /// Clear empties the list instance itself, so any other holder of that same list sees it
        /// empty. Then the reference is dropped. The base Cleanup runs last, after this class has
        /// released its own references.
        /// </summary>
        public override void Cleanup()
        {
            if (DuplicateLinks != null)
            {
                DuplicateLinks.Clear();
                DuplicateLinks = null;
            }
            if (CloseSpecificsPopupAction != null)
            {
                CloseSpecificsPopupAction = null;
            }

            if (CloseSpecificsPopupAction != null)
            {
                CloseSpecificsPopupAction = null;
            }
            _navigateOrderDetailsCommand = null;
            _viewOrderCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Kept in this wrapper, not in the entity, so setting it never marks the wrapper dirty.
        /// Both navigation methods and the unmap request read it.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Replacing the list raises a notification for this property only. IsLinkedToTask reads
        /// whichever list is set.
        /// </summary>
        public List<MOCLinksDetail> DuplicateLinks
        {
            get { return _duplicateLinks; }
            set
            {
                _duplicateLinks = value;
                RaisePropertyChanged(() => DuplicateLinks);
            }
        }

        /// <summary>
        /// A local flag that is not stored on the entity. It raises a notification on every set and
        /// never marks the wrapper dirty.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                _isDeleted = value;
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        /// <summary>
        /// Whether the row shows the tag naming the kind of link.
        /// </summary>
        public bool ShowLinkTypeTag
        {
            get { return _showLinkTypeTag; }
            // Uses the MVVM Light Set helper, which raises the notification only when the value
            // actually changes. The entity-backed setters above raise it on every write.
            set { Set(() => ShowLinkTypeTag, ref _showLinkTypeTag, value); }
        }

        /// <summary>
        /// No entity is passed here. While Entity stays null, the null checks keep every
        /// pass-through getter returning null or its default, and make every setter a no-op.
        /// </summary>
        public LinkedOrderRequisitionDetailViewModel()
        {
        }
    }
}
