/*
 * Wraps one WorkOrderInsufficientSparesResponse row for display and editing in a list. Each row
 * pairs a work order and its job details with a spare part, a quantity on board and a quantity
 * required. Properties read from the wrapped entity and write back through a changing hook, an
 * equality test, the entity update, a dirty mark, a changed hook and a property-changed
 * notification. Three lazily built commands open the work order, the spare and the spare's pending
 * orders through the module navigation service. Each command combines row fields with the vessel
 * id held in _vesselId. The second constructor wraps an existing entity and stores that vessel id;
 * the first starts from a new entity and leaves it null.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.ObjectModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Admin;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Localization;
using Sdcontracts;


namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    public partial class WorkOrderInsufficientSparesResponseViewModel : BaseEntityWrapper<WorkOrderInsufficientSparesResponse>
    {
    	#region Main Constructor
    	/// <summary>
    	/// Each row in the insufficient spares list is its own wrapper around a new response
    	/// entity, filled in after it is constructed.
    	/// </summary>
    	public WorkOrderInsufficientSparesResponseViewModel(INavigationContext context,bool isStartMarkingDirty) : 
            base(new WorkOrderInsufficientSparesResponse(), context, true, isStartMarkingDirty, true)
        {
            // This constructor never assigns _vesselId, so on a row built this way the three
            // navigation commands pass a null vessel identifier.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps one work order short of spares on the given vessel.
        /// </summary>
        public WorkOrderInsufficientSparesResponseViewModel(WorkOrderInsufficientSparesResponse entity, INavigationContext context, string vesselId)
            : base(entity, context, false, true, true)
        {
            // Stored before OnCreated and OnInitialised run, so any hook implementation already
            // sees the vessel. This constructor passes the given entity instead of a new one, and
            // passes true where the other constructor passes its isStartMarkingDirty argument.
            _vesselId = vesselId;
            OnCreated();
            OnInitialised();
        }
    	#endregion
    	#region Normal Public Properties
        /// <summary>
        /// Every property in this class follows this pattern: a null getter result and a skipped
        /// setter while no entity is wrapped.
        /// </summary>
        public string PtsId
        {
            get { return (Entity == null) ? null : Entity.PtsId; }
            set
            {
                if (Entity != null)
                {
                    OnPtsIdChanging(ref value);
                    if (!object.Equals(Entity.PtsId, value))
                    {
                        Entity.PtsId = value;
                        AddConditionalIsDirty();
                        OnPtsIdChanged();
                    }
                    RaisePropertyChanged(() => PtsId);
                }
            }
        }		
        /// <summary>
        /// VesselInventoryId is one of the keys the spare and pending order commands pass, so
        /// changing it changes which records those commands open.
        /// </summary>
        public string VesselInventoryId
        {
            get { return (Entity == null) ? null : Entity.VesselInventoryId; }
            set
            {
                if (Entity != null)
                {
                    OnVesselInventoryIdChanging(ref value);
                    if (!object.Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                        OnVesselInventoryIdChanged();
                    }
                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }		
        /// <summary>
        /// PartId is stored and announced, but none of the commands in this class read it.
        /// </summary>
        public string PartId
        {
            get { return (Entity == null) ? null : Entity.PartId; }
            set
            {
                if (Entity != null)
                {
                    OnPartIdChanging(ref value);
                    if (!object.Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                        OnPartIdChanged();
                    }
                    RaisePropertyChanged(() => PartId);
                }
            }
        }		
        public string PartName
        {
            get { return (Entity == null) ? null : Entity.PartName; }
            set
            {
                if (Entity != null)
                {
                    OnPartNameChanging(ref value);
                    if (!object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                        OnPartNameChanged();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }		
        public string MakerReferenceNumber
        {
            get { return (Entity == null) ? null : Entity.MakerReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    OnMakerReferenceNumberChanging(ref value);
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnMakerReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }		
        public string DrawingPosition
        {
            get { return (Entity == null) ? null : Entity.DrawingPosition; }
            set
            {
                if (Entity != null)
                {
                    OnDrawingPositionChanging(ref value);
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                        OnDrawingPositionChanged();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }		
        /// <summary>
        /// Nothing here checks QuantityROB against QuantityRequired. How many are short is read
        /// from the two values, for example 2 on board against 5 required leaves 3 short.
        /// </summary>
        public int? QuantityROB
        {
            get { return (Entity == null) ? null : Entity.QuantityROB; }
            set
            {
                if (Entity != null)
                {
                    OnQuantityROBChanging(ref value);
                    if (!object.Equals(Entity.QuantityROB, value))
                    {
                        Entity.QuantityROB = value;
                        AddConditionalIsDirty();
                        OnQuantityROBChanged();
                    }
                    RaisePropertyChanged(() => QuantityROB );
                }
            }
        }		
        /// <summary>
        /// For example, assigning 5 while the entity holds 5 skips the write, the dirty mark and
        /// OnQuantityRequiredChanged, but still raises the notification. Changing 5 to 6 runs all
        /// of them.
        /// </summary>
        public int? QuantityRequired
        {
            get { return (Entity == null) ? null : Entity.QuantityRequired; }
            set
            {
                if (Entity != null)
                {
                    OnQuantityRequiredChanging(ref value);
                    if (!object.Equals(Entity.QuantityRequired, value))
                    {
                        Entity.QuantityRequired = value;
                        AddConditionalIsDirty();
                        OnQuantityRequiredChanged();
                    }
                    RaisePropertyChanged(() => QuantityRequired );
                }
            }
        }		
        /// <summary>
        /// Nullable, so a row can hold no answer on criticality, which is not the same as false.
        /// </summary>
        public bool? IsCritical
        {
            // Null here can mean either that no entity is wrapped or that the entity's own value
            // is null; this property cannot tell the two apart.
            get { return (Entity == null) ? null : Entity.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    // To object.Equals a null bool? and false are different values, so clearing a
                    // stored false to null marks the row dirty.
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical );
                }
            }
        }		
        /// <summary>
        /// Null means no count is known, which is not the same as zero pending orders.
        /// </summary>
        public int? PendingOrderCount
        {
            get { return (Entity == null) ? null : Entity.PendingOrderCount; }
            set
            {
                if (Entity != null)
                {
                    OnPendingOrderCountChanging(ref value);
                    // Going from null to 0 counts as a change and marks the row dirty; assigning 0
                    // when 0 is stored does not.
                    if (!object.Equals(Entity.PendingOrderCount, value))
                    {
                        Entity.PendingOrderCount = value;
                        AddConditionalIsDirty();
                        OnPendingOrderCountChanged();
                    }
                    RaisePropertyChanged(() => PendingOrderCount );
                }
            }
        }		
        /// <summary>
        /// PstId is the value the work order command passes on as ScheduleTaskId.
        /// </summary>
        public string PstId
        {
            get { return (Entity == null) ? null : Entity.PstId; }
            set
            {
                if (Entity != null)
                {
                    OnPstIdChanging(ref value);
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                        OnPstIdChanged();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }		
        public string WorkOrderId
        {
            get { return (Entity == null) ? null : Entity.WorkOrderId; }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderIdChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                        OnWorkOrderIdChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }		
        public string JobName
        {
            get { return (Entity == null) ? null : Entity.JobName; }
            set
            {
                if (Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }		
        /// <summary>
        /// ComponentId is passed by all three navigation commands, so it must be set for any of
        /// them to carry a component.
        /// </summary>
        public string ComponentId
        {
            get { return (Entity == null) ? null : Entity.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    OnComponentIdChanging(ref value);
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }		
        /// <summary>
        /// ComponentName is stored separately from ComponentId, and nothing here updates the name
        /// when the id changes.
        /// </summary>
        public string ComponentName
        {
            get { return (Entity == null) ? null : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }		
        public DateTime? DueDate
        {
            get { return (Entity == null) ? null : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate );
                }
            }
        }		
        /// <summary>
        /// JobTypeId, JobTypeShortCode and JobType are three independent fields. Setting one does
        /// not update the other two.
        /// </summary>
        public string JobTypeId
        {
            get { return (Entity == null) ? null : Entity.JobTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeIdChanging(ref value);
                    if (!object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                        OnJobTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }		
        public string JobTypeShortCode
        {
            get { return (Entity == null) ? null : Entity.JobTypeShortCode; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeShortCodeChanging(ref value);
                    if (!object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                        OnJobTypeShortCodeChanged();
                    }
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }		
        public string JobType
        {
            get { return (Entity == null) ? null : Entity.JobType; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeChanging(ref value);
                    if (!object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                        OnJobTypeChanged();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }		
        #endregion
        #region Main Child Collection Aggregation
        #endregion
        #region Control Methods
        /// <summary>
        /// Null until the command property is first read, and set back to null by Cleanup so the
        /// next read builds a new command.
        /// </summary>
        RelayCommand _viewWorkOrderCommand;
        public RelayCommand ViewWorkOrderCommand
        {
            // The command is created on first read and then reused, so every binding to this
            // property shares one instance.
            get { return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(ViewWorkOrderDetail)); }
        }
        RelayCommand _viewSpareDetailCommand;
        /// <summary>
        /// Built with no can-execute function, so RelayCommand reports the command as always
        /// enabled, as it does for the other two commands.
        /// </summary>
        public RelayCommand ViewSpareDetailCommand
        {
            get { return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail)); }
        }
        RelayCommand _getPendingOrderDetailCommand;
        public RelayCommand GetPendingOrderDetailCommand
        {
            get { return _getPendingOrderDetailCommand ?? (_getPendingOrderDetailCommand = new RelayCommand(GetPendingOrderDetail)); }
        }
        #endregion
        #region Control Methods Action
        /// <summary>
        /// This field is not set by any of the properties above, including VesselId on the other
        /// wrapper, so it must be assigned elsewhere before the navigation commands run.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// Builds the navigation parameter from this row's current property values at the moment
        /// the command runs, not at construction, so edits made before clicking are included.
        /// </summary>
        private void ViewWorkOrderDetail()
        {
             // PstId is passed on as the schedule task id, and this row's ID as the parent id for
             // the work order screen.
             var parameter = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
            {
                WorkOrderId = this.WorkOrderId,
                ScheduleTaskId = this.PstId,
                ComponentId = this.ComponentId,
                ParentId = this.ID,
                ShowBlueRibbonActions = true,
                SelectedVessel = new UserMenuItem
                {
                    Identifier = _vesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                }
            };

            // Unlike the spare and pending order commands, this call receives only the parameter
            // and not this view model's NavigationContext.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(parameter);
        }
        private void ViewSpareDetail()
        {
            // The vessel is passed as a menu item of type Vessel built from the same _vesselId
            // used by the work order navigation.
            var selectedVesselMenuDetail = new UserMenuItem
            {
                Identifier = _vesselId,
                UserMenuItemType = UserMenuItemType.Vessel
            };
            // The spare is found by its vessel inventory id together with the component id, not by
            // PartId.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(this.NavigationContext, selectedVesselMenuDetail, this.VesselInventoryId, this.ComponentId, null, true);
        }
        /// <summary>
        /// Here the vessel inventory id comes before the vessel id, while the spare call passes the
        /// vessel menu item first. The argument order follows each navigation method's own
        /// signature.
        /// </summary>
        private void GetPendingOrderDetail()
        {
             // Pending orders are looked up by vessel inventory id, vessel and component, matching
             // the keys used to open the spare.
             VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPendingOrdersView(this.NavigationContext,this.VesselInventoryId,_vesselId,this.ComponentId);
        }

        /// <summary>
        /// Drops the lazily created commands so a later read builds new ones. Base cleanup runs
        /// last, after this class's own references are cleared.
        /// </summary>
        public override void Cleanup()
        {
            _viewWorkOrderCommand = null;
            _viewSpareDetailCommand = null;
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// A Changing hook can adjust a value without any reaction afterwards, and a Changed hook
        /// can react without adjusting it. Each takes effect only if some part of the class gives
        /// it a body.
        /// </summary>
        partial void OnPtsIdChanging(ref string value);
        partial void OnPtsIdChanged();
        partial void OnVesselInventoryIdChanging(ref string value);
        partial void OnVesselInventoryIdChanged();
        partial void OnPartIdChanging(ref string value);
        partial void OnPartIdChanged();
        partial void OnPartNameChanging(ref string value);
        partial void OnPartNameChanged();
        partial void OnMakerReferenceNumberChanging(ref string value);
        partial void OnMakerReferenceNumberChanged();
        partial void OnDrawingPositionChanging(ref string value);
        partial void OnDrawingPositionChanged();
        partial void OnQuantityROBChanging(ref int? value);
        partial void OnQuantityROBChanged();
        partial void OnQuantityRequiredChanging(ref int? value);
        partial void OnQuantityRequiredChanged();
        partial void OnIsCriticalChanging(ref bool? value);
        partial void OnIsCriticalChanged();
        partial void OnPendingOrderCountChanging(ref int? value);
        partial void OnPendingOrderCountChanged();
        partial void OnPstIdChanging(ref string value);
        partial void OnPstIdChanged();
        partial void OnWorkOrderIdChanging(ref string value);
        partial void OnWorkOrderIdChanged();
        partial void OnJobNameChanging(ref string value);
        partial void OnJobNameChanged();
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnJobTypeIdChanging(ref string value);
        partial void OnJobTypeIdChanged();
        partial void OnJobTypeShortCodeChanging(ref string value);
        partial void OnJobTypeShortCodeChanged();
        partial void OnJobTypeChanging(ref string value);
        partial void OnJobTypeChanged();
    }
}
