using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    // Entity: DefectRequisition -> BaseEntityWrapper<T>

    public class DefectRequisitionViewModel : BaseEntityWrapper<DefectRequisition>
    {
        #region Action

        /// <summary>
        /// Invoked only after the user confirms in Unlink. The subscriber does the actual removal,
        /// so with no handler assigned, confirming does nothing. Because this is a plain Action
        /// field, assigning it replaces any earlier handler.
        /// </summary>
        public Action<DefectRequisitionViewModel> OnUnlinked;

        #endregion

        #region Private Variables    

        /// <summary>
        /// Stays null until LinkedDefectCommand first runs. GetLinkedDefects treats null as "not
        /// loaded yet".
        /// </summary>
        private SpecialisedObservableCollection<LinkedDefect> _linkedDefectList;
        private String _vesselId;
        private Boolean _isChecked = false;
        private Boolean _isAddButton = false;

        #endregion

        #region Commands

        private RelayCommand _linkedDefectCommand;
        private RelayCommand _navigateOrderDetailsCommand;
        private RelayCommand _unlinkCommand;

        #endregion

        #region Calculated Properties

        public KPI OrderStatusColor
        {
            // Red only when Status has a value and Priority is Emergency. Otherwise Amber when
            // there is no status and Green when there is one.
            get
            {
                if (this.Status != null)
                {
                    if (Priority == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.Emergency)
                    {
                        return KPI.Red;
                    }
                }

                // Example: Status null with Priority Emergency gives Amber, because the emergency
                // check above only runs once a status exists.
                return Status == null ? KPI.Amber : KPI.Green;
            }
        }
        public SpecialisedObservableCollection<LinkedDefect> LinkedDefectList { get { return _linkedDefectList; } set { Set(() => LinkedDefectList, ref _linkedDefectList, value); } }
        public String VesselId { get { return _vesselId; } set { Set(() => VesselId, ref _vesselId, value); } }
        public Boolean IsChecked
        {
            get { return _isChecked; }
            set
            {

                // Set returns true only on a real change, so assigning the same value again sends
                // no message.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    // Receivers must register for Boolean with the "RequisitionSelection" token.
                    // Every instance uses the same token, so the message carries the new state but
                    // not which requisition sent it.
                    Messenger.Default.Send<Boolean>(IsChecked, "RequisitionSelection");
                }
            }
        }
        public Boolean IsAddButton { get { return _isAddButton; } set { Set(() => IsAddButton, ref _isAddButton, value); } }
        #endregion

        #region Real Properties
        /// <summary>
        /// Each command is created on first access and reused after that.
        /// </summary>
        public RelayCommand LinkedDefectCommand { get { return _linkedDefectCommand ?? (_linkedDefectCommand = new RelayCommand(ShowLinkedDefect)); } }
        public RelayCommand NavigateOrderDetailsCommand { get { return _navigateOrderDetailsCommand ?? (_navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetails)); } }
        public RelayCommand UnlinkCommand { get { return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(Unlink)); } }

        #region Custom Code

        /// <summary>
        /// Editing is allowed only while the order is still at Requisition status. A null Status
        /// compares unequal, so such rows are never editable whatever the base allows.
        /// </summary>
        public override Boolean CanEdit()
        {
            return Status == PurchaseOrderStatus.Requisition && base.CanEdit();
        }

        #endregion
        /// <summary>
        /// Reopens the requisition editor in edit mode for this order, aimed at the header rather
        /// than an order line. PtrId and PgrId are passed as ComponentId and SystemAreaId.
        /// </summary>
        protected override void ExecuteEdit(DefectRequisition entity)
        {
            OrderLineParameters headerBindingParameters = new OrderLineParameters(NavigationContext);

            // Reads the backing field, which holds the same value VesselId returns.
            headerBindingParameters.VesselId = _vesselId;
            headerBindingParameters.ComponentId = PtrId;
            headerBindingParameters.SystemAreaId = PgrId;
            headerBindingParameters.OrderType = OrderType;
            headerBindingParameters.OrderNumber = OrderNumber;
            headerBindingParameters.IsEditMode = true;
            headerBindingParameters.NavigateToOrderLine = false;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(headerBindingParameters);

        }
        private void NavigateOrderDetails()
        {
            // Navigation is skipped without any message when VesselId, OrderNumber or CoyId is
            // null or whitespace. ID, PtrId and PgrId are passed unchecked.
            if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(OrderNumber) && !string.IsNullOrWhiteSpace(CoyId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, ID, PtrId, PgrId);
            }
        }

        private void ShowLinkedDefect()
        {
            // The task is not awaited, so the command returns at once and the busy indicator shows
            // that loading is in progress.
            Task linkedDefectTask = GetLinkedDefects();
        }
        private async Task GetLinkedDefects()
        {
            // Loads only once. Any non-null list, even an empty one, prevents a reload.
            if (LinkedDefectList == null)
            {
                // Cancel Existing
                ReleaseCurrentCancelationToken();

                // Create a new one for this ViewModel instance
                CancellationToken token = CreateCurrentCancelationToken();
                List<LinkedDefect> linkedRequisition = null;
                // Paired with RemoveIsBusy in the finally block, so the busy state is released
                // even when the request throws. Only cancellation is caught here.
                AddIsBusy();

                try
                {
                    // On cancellation linkedRequisition stays null and falls through to the
                    // empty-list branch below.
                    linkedRequisition = await VMService.DataService.VesselServiceCoreAPI.GetLinkedDefectForRequisition(new GetLinkedDefectForRequisitionRequest { OrderId = OrderId, DwoId = DwoId }, token);
                }
                catch (OperationCanceledException)
                {
                    // no need to do anything
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null result, an empty result and a cancelled request all produce an empty
                // collection. That empty collection also counts as loaded, so later clicks do not
                // retry.
                if (linkedRequisition != null && linkedRequisition.Any())
                {
                    // The collection is tied to this view model's NavigationContext, the same one
                    // used for navigation.
                    LinkedDefectList = new SpecialisedObservableCollection<LinkedDefect>(NavigationContext, linkedRequisition);
                }
                else
                {
                    LinkedDefectList = new SpecialisedObservableCollection<LinkedDefect>(NavigationContext);
                }
            }
        }

        private void Unlink()
        {
            // Only an explicit yes proceeds. A false or null result, as when the dialog is
            // dismissed, leaves the link in place.
            VMService.DialogService.Confirm("Are you sure to remove the selected requisition?", (eventArgs) =>
            {
                if (eventArgs.HasValue && eventArgs.Value)
                {
                    if (OnUnlinked != null)
                    {
                        OnUnlinked(this);
                    }
                }
            });
        }

        #region Custom Code

        #endregion

        #endregion

        #region Cleanup

        /// <summary>
        /// Drops the cached commands so their getters would build fresh ones, and tears down the
        /// loaded defect list.
        /// </summary>
        public override void Cleanup()
        {
            #region Cleanup Commands

            if (_linkedDefectCommand != null)
            {
                _linkedDefectCommand = null;
            }

            if (_navigateOrderDetailsCommand != null)
            {
                _navigateOrderDetailsCommand = null;
            }
            #endregion

            #region Cleanup Properties

            if (LinkedDefectList != null)
            {
                // The list is cleaned before the reference is dropped. Setting it to null raises a
                // change, so bindings let go of the old collection.
                LinkedDefectList.Cleanup();
                LinkedDefectList = null;
            }
            #endregion

            #region Custom Code

            #endregion


            // Cleanup should be the last thing called
            base.Cleanup();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Every entity-backed property follows this pattern. With no Entity, the getter returns
        /// the type's default and the setter does nothing.
        /// </summary>
        public String DrqId
        {
            get { return Entity == null ? default(String) : Entity.DrqId; }
            set
            {
                if (Entity != null)
                {
                    // The dirty flag is raised only when the stored value actually changes.
                    if (!Object.Equals(Entity.DrqId, value))
                    {
                        Entity.DrqId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value is unchanged, so bound
                    // controls refresh on every assignment.
                    RaisePropertyChanged(() => DrqId);
                }
            }
        }
        public String DwoId
        {
            get { return Entity == null ? default(String) : Entity.DwoId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DwoId);
                }
            }
        }
        public String OrderId
        {
            get { return Entity == null ? default(String) : Entity.OrderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderId);
                }
            }
        }
        public String PgrId
        {
            get { return Entity == null ? default(String) : Entity.PgrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        public String PtrId
        {
            get { return Entity == null ? default(String) : Entity.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public String CoyId
        {
            get { return Entity == null ? default(String) : Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public String OrderNumber
        {
            get { return Entity == null ? default(String) : Entity.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        /// <summary>
        /// Returns the enum's default when there is no Entity. Of its values, only Emergency
        /// affects OrderStatusColor.
        /// </summary>
        public PurchaseOrderPriority Priority
        {
            get { return Entity == null ? default(PurchaseOrderPriority) : Entity.Priority; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Priority);
                }
            }
        }
        /// <summary>
        /// Nullable, and null means no status yet. In that case OrderStatusColor shows Amber and
        /// CanEdit returns false.
        /// </summary>
        public PurchaseOrderStatus? Status
        {
            get { return Entity == null ? default(PurchaseOrderStatus?) : Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public String OrderName
        {
            get { return Entity == null ? default(String) : Entity.OrderName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderName);
                }
            }
        }
        public PurchaseOrderType OrderType
        {
            get { return Entity == null ? default(PurchaseOrderType) : Entity.OrderType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderType);
                }
            }
        }
        public String DepartmentShortCode
        {
            get { return Entity == null ? default(String) : Entity.DepartmentShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }
        public String DepartmentName
        {
            get { return Entity == null ? default(String) : Entity.DepartmentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        public String AccountCode
        {
            get { return Entity == null ? default(String) : Entity.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }
        public String AccountCodeDescription
        {
            get { return Entity == null ? default(String) : Entity.AccountCodeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountCodeDescription, value))
                    {
                        Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCodeDescription);
                }
            }
        }
        public DateTime? RequestedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.RequestedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestedDate, value))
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
            get { return Entity == null ? default(DateTime?) : Entity.OrderDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        public String ExpectedPort
        {
            get { return Entity == null ? default(String) : Entity.ExpectedPort; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpectedPort, value))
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
            get { return Entity == null ? default(DateTime?) : Entity.ExpectedDeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }
        public DateTime? ReceivedDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ReceivedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }
        /// <summary>
        /// This count lives on the entity and is separate from LinkedDefectList. Setting it neither
        /// loads nor changes that list.
        /// </summary>
        public Int32? LinkedDefect
        {
            get { return Entity == null ? default(Int32?) : Entity.LinkedDefect; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LinkedDefect, value))
                    {
                        Entity.LinkedDefect = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LinkedDefect);
                }
            }
        }
        public Boolean IsDeleted
        {
            get { return Entity == null ? default(Boolean) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        #endregion

        #region Constructors

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectRequisitionViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity backing this view model instance.</param>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        public DefectRequisitionViewModel(
        DefectRequisition entity,
        INavigationContext context)

        : this(entity, context, true)
        {
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectRequisitionViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity backing this view model instance.</param>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        /// <param name="isStartMarkingDirty">Indicate whether to raise the inital property change events.</param>
        public DefectRequisitionViewModel(
        DefectRequisition entity,
        INavigationContext context,
        Boolean isStartMarkingDirty)

        : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectRequisitionViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        public DefectRequisitionViewModel(
        INavigationContext context)

        : this(context, true)
        {
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectRequisitionViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        /// <param name="isStartMarkingDirty">Indicate whether to raise the inital property change events.</param>
        public DefectRequisitionViewModel(
        INavigationContext context,
        Boolean isStartMarkingDirty)

        : base(new DefectRequisition(), context, true, isStartMarkingDirty, true)
        {
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectRequisitionViewModel"/> class.
        /// </summary>
        public DefectRequisitionViewModel()
        {
        }

        #endregion
    }
}
