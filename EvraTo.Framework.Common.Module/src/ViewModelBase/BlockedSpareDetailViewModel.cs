/*
 * Wraps one BlockedSpareDetail entity for binding. Each entity-backed property reads through to
 * the entity and writes back to it, and calls AddConditionalIsDirty only when the new value
 * differs. The two public constructors chain to the entity constructor, which builds Interval
 * through OnInitialised; they then store the vessel id and either the on-board quantity (ROB) or
 * the vessel name. ROB, TotalBlockedQuantity and QuantityRequired feed the computed shortage
 * flags. Two lazily built commands open either the record the spare was reserved for or its
 * component, using the stored vessel id and name.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BlockedSpareDetailViewModel : BaseEntityWrapper<BlockedSpareDetail>
    {
        /// <summary>
        /// Backing store for ROB. Both shortage flags read ROB, so this is the stock figure they
        /// compare against.
        /// </summary>
        private int _rOB;
        /// <summary>
        /// Backing store for CanNavigateViewWorkOrder; false until something sets it.
        /// </summary>
        private bool _canNavigateViewWorkOrder;
        /// <summary>
        /// Backing store for CanViewComponent; false until something sets it.
        /// </summary>
        private bool _canViewComponent;
        /// <summary>
        /// Each wrapped property follows one rule: with no Entity the setter is ignored and the
        /// getter yields null. A real change marks the wrapper dirty, but PropertyChanged is raised
        /// even when the value is equal.
        /// </summary>
        public string PtrId
        {
            // The null-conditional read yields null for a missing Entity, so bindings see an empty
            // value rather than an exception.
            get { return Entity?.PtrId; }
            set
            {
                if (Entity != null)
                {
                    // String equality here is by value, so assigning an equal but separate string
                    // does not count as a change.
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity; none of the navigation calls below read it.
        /// </summary>
        public string PjbId
        {
            get { return Entity?.PjbId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjbId);
                }
            }
        }

        /// <summary>
        /// Passed as the CategoryId entry for unplanned work orders and as a positional argument to
        /// the defect and component navigations.
        /// </summary>
        public string PgrId
        {
            get { return Entity?.PgrId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        /// Forwarded to the defect and component screens as the parent identifier, in the position
        /// those calls expect.
        /// </summary>
        public string PtrParentId
        {
            get { return Entity?.PtrParentId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrParentId, value))
                    {
                        Entity.PtrParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrParentId);
                }
            }
        }

        /// <summary>
        /// Display-only pass-through; nothing in this class derives a value from it.
        /// </summary>
        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string JobName
        {
            get { return Entity?.JobName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string JobTypeShortCode
        {
            get { return Entity?.JobTypeShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        public string JobTypeDescription
        {
            get { return Entity?.JobTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        /// <summary>
        /// Holds the work order status code. The navigation branches choose a target by MlaIdSource
        /// and PstId, not by this status.
        /// </summary>
        public string WorkOrderStatusShortCode
        {
            get { return Entity?.WorkOrderStatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderStatusShortCode, value))
                    {
                        Entity.WorkOrderStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusShortCode);
                }
            }
        }

        public string WorkOrderStatusDescription
        {
            get { return Entity?.WorkOrderStatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderStatusDescription, value))
                    {
                        Entity.WorkOrderStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusDescription);
                }
            }
        }

        /// <summary>
        /// Interval is built from the IntervalType text, not from this id, so changing the id
        /// leaves Interval as it was.
        /// </summary>
        public string IntervalTypeId
        {
            get { return Entity?.IntervalTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }

        public int? IntervalFromValue
        {
            get { return Entity?.IntervalFromValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalFromValue, value))
                    {
                        Entity.IntervalFromValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalFromValue);
                }
            }
        }

        /// <summary>
        /// Read by OnInitialised only while the constructor runs. Setting it later does not rebuild
        /// Interval, so the displayed interval can fall out of step with this value.
        /// </summary>
        public int? IntervalValue
        {
            get { return Entity?.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        /// <summary>
        /// Comparison of nullable dates is by value. Setting null over null, or the same date
        /// again, leaves the row clean.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity?.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public DateTime? FromDueDate
        {
            get { return Entity?.FromDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDueDate, value))
                    {
                        Entity.FromDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDueDate);
                }
            }
        }

        public DateTime? ToDueDate
        {
            get { return Entity?.ToDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDueDate, value))
                    {
                        Entity.ToDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDueDate);
                }
            }
        }

        /// <summary>
        /// Without an Entity this reads as false rather than null, since the type is a plain bool.
        /// </summary>
        public bool IsCritical
        {
            // Short-circuit evaluation stops before Entity.IsCritical when Entity is null, so the
            // read cannot throw.
            get { return Entity != null && Entity.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public string ResponsibilityShortCode
        {
            get { return Entity?.ResponsibilityShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibilityShortCode, value))
                    {
                        Entity.ResponsibilityShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityShortCode);
                }
            }
        }

        public string ResponsibilityDescription
        {
            get { return Entity?.ResponsibilityDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ResponsibilityDescription, value))
                    {
                        Entity.ResponsibilityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibilityDescription);
                }
            }
        }

        /// <summary>
        /// Setting this raises only its own notification. HasAllocatedSpares and the ROB shortage
        /// flags derive from it and are refreshed separately.
        /// </summary>
        public int? TotalBlockedQuantity
        {
            get { return Entity?.TotalBlockedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalBlockedQuantity, value))
                    {
                        Entity.TotalBlockedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalBlockedQuantity);
                }
            }
        }

        /// <summary>
        /// Interval is built from this text together with IntervalValue, but only during
        /// construction; later sets do not rebuild it.
        /// </summary>
        public string IntervalType
        {
            get { return Entity?.IntervalType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }

        /// <summary>
        /// NavigateViewWorkOrder compares this value to enum keys to choose between the work order
        /// branch and the defect branch. Any other value, including null, opens nothing.
        /// </summary>
        public string MlaIdSource
        {
            get { return Entity?.MlaIdSource; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdSource, value))
                    {
                        Entity.MlaIdSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }

        public string SourceDescription
        {
            get { return Entity?.SourceDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceDescription, value))
                    {
                        Entity.SourceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceDescription);
                }
            }
        }

        /// <summary>
        /// Its meaning follows MlaIdSource. It is passed on as the work order id for work order
        /// sources and as the defect id for defect sources.
        /// </summary>
        public string SourceId
        {
            get { return Entity?.SourceId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string SourceHistoryId
        {
            get { return Entity?.SourceHistoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceHistoryId, value))
                    {
                        Entity.SourceHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceHistoryId);
                }
            }
        }

        /// <summary>
        /// A non-blank value sends work order navigation to the planned work order screen. A null,
        /// empty or whitespace value sends it to the unplanned work order view.
        /// </summary>
        public string PstId
        {
            get { return Entity?.PstId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        /// <summary>
        /// Setting null over a stored date counts as a change and calls AddConditionalIsDirty,
        /// because null and a value are not equal.
        /// </summary>
        public DateTime? RequestedOn
        {
            get { return Entity?.RequestedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedOn, value))
                    {
                        Entity.RequestedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedOn);
                }
            }
        }

        /// <summary>
        /// Plain pass-through; equal strings leave the dirty state untouched.
        /// </summary>
        public string RequestedBy
        {
            get { return Entity?.RequestedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }

        /// <summary>
        /// Feeds IsROBLessThanQuantityRequired; null means no requirement and so no shortage.
        /// </summary>
        public int? QuantityRequired
        {
            get { return Entity?.QuantityRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuantityRequired, value))
                    {
                        Entity.QuantityRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityRequired);
                }
            }
        }

        /// <summary>
        /// Assigned by both public constructors. It becomes the menu item Identifier and the
        /// VesselId passed to every navigation target.
        /// </summary>
        private String _vesselId;
        /// <summary>
        /// Assigned only by the vessel-name constructor. An instance built with the ROB constructor
        /// passes a null vessel name to the target screens.
        /// </summary>
        private String _vesselName;
        /// <summary>
        /// Non-nullable, so the shortage checks always compare against a number, 0 when never set.
        /// </summary>
        private Int32 _rob;
        /// <summary>
        /// Backing store for Interval. It stays null unless OnInitialised or a caller sets it.
        /// </summary>
        private String _interval;

        /// <summary>
        /// Held only on the view model, not on the entity, so changing it never affects the
        /// entity's dirty state.
        /// </summary>
        private bool _isAllocatedToSelectedSource;

        /// <summary>
        /// Null until ViewWorkOrderCommand is first read; then it holds the single shared instance.
        /// </summary>
        private RelayCommand _viewWorkOrderCommand;
        /// <summary>
        /// Null until ViewComponentCommand is first read; then it holds the single shared instance.
        /// </summary>
        private RelayCommand _viewComponentCommand;
        /// <summary>
        /// Stores the vessel and the on-board stock (ROB) after the entity constructor has run. ROB
        /// is only known at this point, so the ROB-versus-blocked flag is raised again here;
        /// bindings read before construction finished would otherwise keep the stale value.
        /// </summary>
        public BlockedSpareDetailViewModel(INavigationContext navigationContext, BlockedSpareDetail entity, string vesselId, int rob) : this(entity, navigationContext)
        {
            // Runs after the chained constructor, so OnInitialised has already built Interval. No
            // vessel name is stored in this path.
            _vesselId = vesselId;
            // The ROB setter raises a notification only for ROB itself. The blocked-quantity flag
            // is raised on the next line, but IsROBLessThanQuantityRequired is not raised here.
            ROB = rob;
            RaisePropertyChanged(() => IsROBLessThanTotalBlockedQuantity);
        }

        /// <summary>
        /// Stores the vessel id and name after the entity constructor has run; the name is what the
        /// work order and component views opened from this spare show for the vessel.
        /// </summary>
        public BlockedSpareDetailViewModel(INavigationContext navigationContext, BlockedSpareDetail entity, string vesselId, string vesselName) : this(entity, navigationContext)
        {
            // Runs after the chained constructor has set Entity and Interval. ROB keeps its
            // default of 0 in this path, so with 2 blocked units IsROBLessThanTotalBlockedQuantity
            // reads true.
            _vesselId = vesselId;
            _vesselName = vesselName;
        }

        /// <summary>
        /// Builds the display interval only when both parts exist. For example, IntervalValue 6 and
        /// IntervalType "Months" give "6 Months". If either part is missing or blank, Interval is
        /// left unchanged.
        /// </summary>
        private void OnInitialised()
        {
            // A whitespace-only IntervalType such as "  " counts as missing, as does a null
            // IntervalValue.
            if (!string.IsNullOrWhiteSpace(IntervalType) && IntervalValue.HasValue)
            {
                // Zero still counts as a value: IntervalValue 0 with IntervalType "Days" gives "0
                // Days". The text goes through the Interval setter, so a notification is raised.
                Interval = IntervalValue.ToString() + " " + IntervalType;
            }
        }
        /// <summary>
        /// Lifted comparison: a null TotalBlockedQuantity compares as false, so no quantity counts
        /// as nothing allocated.
        /// </summary>
        public bool HasAllocatedSpares => TotalBlockedQuantity > 0;
        /// <summary>
        /// True only when a blocked quantity exists and stock falls short of it. For example, ROB 3
        /// against 5 blocked gives true. A null quantity gives false, never a shortage.
        /// </summary>
        public bool IsROBLessThanTotalBlockedQuantity => TotalBlockedQuantity.HasValue && ROB < TotalBlockedQuantity.Value;
        /// <summary>
        /// Same rule against the required quantity. ROB 4 with 4 required is not a shortage; ROB 3
        /// is.
        /// </summary>
        public bool IsROBLessThanQuantityRequired => QuantityRequired.HasValue && ROB < QuantityRequired.Value;
        /// <summary>
        /// Created once on first read and then reused, so every binding shares one command instance
        /// and one CanExecute source.
        /// </summary>
        public RelayCommand ViewWorkOrderCommand
        {
            // The null-coalescing assignment builds the command only once.
            // CanNavigateViewWorkOrder is read as a bool at that moment, so later changes to it do
            // not reach this constructor call.
            get { return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder, CanNavigateViewWorkOrder)); }
        }
        /// <summary>
        /// Opens the record this blocked spare was reserved for, chosen by MlaIdSource. A source
        /// that is neither the work order key nor the defect key does nothing.
        /// </summary>
        public void NavigateViewWorkOrder()
        {
            // Carries the vessel into the target screen as the selected vessel menu item.
            UserMenuItem selectedVesselMenuItem = new UserMenuItem
            {
                Identifier = _vesselId,
                DisplayText = _vesselName,
                UserMenuItemType = UserMenuItemType.Vessel
            };

            // Plain string equality against the enum's key, so case and exact spelling must match
            // the stored key.
            if (MlaIdSource == EnumsHelper.GetKeyValue(AllocateSpareSource.WorkOrder))
            {
                // A schedule task id means a planned work order with its own screen. Without one,
                // the record is opened as an unplanned work order, in view-only mode.
                if (!string.IsNullOrWhiteSpace(PstId))
                {
                    // ParentId is this blocked-spare record's ID, not the component's parent.
                    // SourceId holds the work order id for this source.
                    PMSNavigationParameter pMSNavigationParameter = new PMSNavigationParameter
                    {
                        WorkOrderId = SourceId,
                        ScheduleTaskId = PstId,
                        ComponentId = PtrId,
                        ParentId = ID,
                        ShowBlueRibbonActions = true,
                        SelectedVessel = selectedVesselMenuItem,
                    };
                    // Unlike the unplanned and defect branches, this call takes only the parameter
                    // object, with no NavigationContext.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(pMSNavigationParameter);
                }
                else
                {
                    // SWO
                    var contextData = new System.Collections.Generic.Dictionary<string, object>
                        {
                            { "VesselId", _vesselId},
                            { "ComponentId", PtrId },
                            { "ParentId", ID},
                            { "CategoryId", PgrId },
                            { "AddSWO", false},
                            { "ViewSWO", true},
                            { "WorkOrderId", SourceId},
                            { "VesselName", _vesselName },
                            { "ComponentListKey", null  },
                        };

                    // The receiver reads the dictionary by string key, so every key must match its
                    // spelling exactly. AddSWO false with ViewSWO true asks for the existing
                    // record in view mode, and ComponentListKey is passed as null.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, contextData);
                }
            }
            else if (MlaIdSource == EnumsHelper.GetKeyValue(AllocateSpareSource.Defects))
            {
                // Arguments are positional, so their order must match the DefectManager signature.
                // SourceId is passed as the defect id for this source.
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(
                NavigationContext,
                    this.ID,
                    PgrId,
                    PtrId,
                    _vesselId,
                    _vesselName,
                   SourceId,
                    VMService.ModuleService.GlobalSettings.DefectFormName,
                    PtrParentId,
                    false,
                    true,
                    null,
                    null,
                    false,
                    false,
                    false);
            }
        }


        /// <summary>
        /// Built lazily in the same way as ViewWorkOrderCommand. CanViewComponent is read once, as
        /// a bool, when the command is first created.
        /// </summary>
        public RelayCommand ViewComponentCommand => _viewComponentCommand ?? (_viewComponentCommand = new RelayCommand(ViewComponent, CanViewComponent));
        /// <summary>
        /// Opens the component whatever the spare's source is, so it needs no MlaIdSource check.
        /// </summary>
        public void ViewComponent()
        {
            // Built the same way as in NavigateViewWorkOrder. With the ROB constructor,
            // DisplayText is null because no vessel name was stored.
            UserMenuItem selectedVesselMenuItem = new UserMenuItem
            {
                Identifier = _vesselId,
                DisplayText = _vesselName,
                UserMenuItemType = UserMenuItemType.Vessel
            };

            // Positional call; ID, PgrId, PtrId and PtrParentId must stay in this order to reach
            // the matching parameters.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(
                ID,
                PgrId,
                PtrId,
                PtrParentId,
                selectedVesselMenuItem,
                null,
                true,
                false,
                false,
                null,
                false);
        }

        /// <summary>
        /// Held on the view model rather than the entity, so setting it never calls
        /// AddConditionalIsDirty. The setter raises a notification even when the value is
        /// unchanged.
        /// </summary>
        public String Interval
        {
            get { return _interval; }
            set
            {
                _interval = value;
                RaisePropertyChanged(() => Interval);
            }
        }

        /// <summary>
        /// ROB lives outside the entity, so changing it does not mark the row dirty. Its setter
        /// raises only ROB. For example, with 3 blocked, moving ROB from 5 to 2 makes
        /// IsROBLessThanTotalBlockedQuantity true with no notification for that flag.
        /// </summary>
        public int ROB
        {
            get { return _rOB; }
            set
            {
                _rOB = value;
                RaisePropertyChanged(() => ROB);
            }
        }

        /// <summary>
        /// A plain flag with no link to the entity; its setter raises a notification on every
        /// assignment.
        /// </summary>
        public bool CanNavigateViewWorkOrder
        {
            get { return _canNavigateViewWorkOrder; }
            set
            {
                _canNavigateViewWorkOrder = value;
                RaisePropertyChanged(() => CanNavigateViewWorkOrder);
            }
        }

        /// <summary>
        /// A plain flag with no link to the entity; its setter raises a notification on every
        /// assignment.
        /// </summary>
        public bool CanViewComponent
        {
            get { return _canViewComponent; }
            set
            {
                _canViewComponent = value;
                RaisePropertyChanged(() => CanViewComponent);
            }
        }

        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged, so bindings refresh each
        /// time it is set.
        /// </summary>
        public bool IsAllocatedToSelectedSource
        {
            get { return _isAllocatedToSelectedSource; }
            set
            {
                _isAllocatedToSelectedSource = value;
                RaisePropertyChanged(() => IsAllocatedToSelectedSource);
            }
        }

        /// <summary>
        /// Both public constructors chain here. The base constructor receives the entity before
        /// OnInitialised reads IntervalType and IntervalValue; with a null entity both read null
        /// and Interval stays null.
        /// </summary>
        public BlockedSpareDetailViewModel(BlockedSpareDetail entity, INavigationContext context)
            : base(entity, context)
        {
            // Runs before the chaining constructors assign the vessel id, ROB or vessel name, so
            // OnInitialised must not depend on those fields.
            OnInitialised();
        }
    }
}
