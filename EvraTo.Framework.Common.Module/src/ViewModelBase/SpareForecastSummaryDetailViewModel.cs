/*
 * Wraps one spare-forecast summary detail record so a view can bind to it and edit it. Most
 * properties pass straight through to the wrapped Entity and mark the row dirty only on a real
 * change. The constructor attaches the entity through the base class and then runs OnInitialised,
 * which builds the interval text, fixes the five ROB-below-threshold flags and IsComponent, and
 * registers the quantity and remark rules. RequestedQuantity, Remark and IsAddToPurchaseBasket
 * live on the view model, and a change to the quantity drives IsRemarkEnable and Remark. Three
 * lazily built commands open related views using ids read from the entity at run time, plus the
 * vessel id held in _vesselId.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.SpareForecast;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SpareForecastSummaryDetailViewModel : BaseEntityWrapper<SpareForecastSummaryDetail>
    {
        /// <summary>
        /// This constructor does not call OnInitialised. An instance built this way keeps
        /// IsComponent and every below-threshold flag false, leaves Interval as the entity holds
        /// it, and has no validation rules for quantity or remark.
        /// </summary>
        public SpareForecastSummaryDetailViewModel()
        {
        }

        /// <summary>
        /// The base constructor runs first and attaches the entity and navigation context. Only
        /// after that can OnInitialised read values through the pass-through properties, because
        /// each of them returns a default while Entity is null.
        /// </summary>
        public SpareForecastSummaryDetailViewModel(SpareForecastSummaryDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // If the entity passed in is null, every getter read here gives null or false. The
            // interval write is then skipped and all flags stay false, but validation is still
            // registered.
            OnInitialised();
        }

        #region Private Members

        /// <summary>
        /// Set outside this file; the navigation commands pass it as the vessel id.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// These five flags are filled only in OnInitialised and have no setters here.
        /// </summary>
        bool _isRobBelowTotalAllocatedQuantity = false;
        /// <summary>
        /// Set by OnInitialised to true only when ROB is strictly below TechnicalMin. It is false
        /// when either value is null.
        /// </summary>
        bool _isRobBelowTechMin = false;
        /// <summary>
        /// Follows the same rule against OperationalMin. ROB 1 with OperationalMin 2 gives true,
        /// and ROB 2 with OperationalMin 2 gives false.
        /// </summary>
        bool _isRobBelowOperationalMin = false;
        /// <summary>
        /// Follows the same rule against RequiredQuantity, using the values the entity held at
        /// construction.
        /// </summary>
        bool _isRobBelowRequiredQuantity = false;
        /// <summary>
        /// Follows the same rule against BurnRate, which is compared as a plain quantity and is not
        /// scaled by any period.
        /// </summary>
        bool _isRobBelowConsumptionRate = false;
        /// <summary>
        /// Held on the view model rather than the entity, so the basket quantity and remark are not
        /// part of the wrapped record and never mark it dirty.
        /// </summary>
        int? _requestedQuantity;
        /// <summary>
        /// OnRequestedQuantityChanged resets this to null whenever the quantity changes to null,
        /// zero or a negative value.
        /// </summary>
        string _remark;
        /// <summary>
        /// Gates both validation rules; while false, quantity and remark are never reported as
        /// invalid.
        /// </summary>
        bool _isAddToPurchaseBasket = false;
        /// <summary>
        /// Starts false, so the remark input stays disabled until RequestedQuantity first changes
        /// to a value above zero.
        /// </summary>
        bool _isRemarkEnable = false;
        /// <summary>
        /// OnInitialised fills this once from PtrId. CanNavigateComponent reads PtrId again on
        /// every check, so the two can differ after PtrId is edited.
        /// </summary>
        bool _isComponent = false;

        #endregion

        #region Public members

        /// <summary>
        /// Every setter below follows one pattern: with no Entity the value is dropped silently;
        /// the row is marked dirty only on a real change; the change notice is raised even when the
        /// value is unchanged.
        /// </summary>
        public string PwoId
        {
            get
            {
                // Returns the type's default (null, false or 0) while no Entity is attached, so
                // bindings can read the row before the entity is set.
                return Entity == null ? default : Entity.PwoId;
            }
            // PwoId is also what NavigateToAllocatedSpareDetail sends as SourceId, so changing it
            // changes the source the allocated-spare view opens for.
            set
            {
                // With no Entity there is nowhere to store the value, so the assignment is
                // discarded and no change notice is raised.
                if (Entity != null)
                {
                    // The static Equals handles null on either side: null against null counts as
                    // unchanged, and null against any text counts as a change. Strings are
                    // compared by value.
                    if (!Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        // This sits inside the change check, so assigning the same text again
                        // leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so bindings are notified even when the
                    // assignment changes nothing.
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        public string PstId
        {
            get
            {
                return Entity == null ? default : Entity.PstId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        /// <summary>
        /// A non-blank PtrId makes a row a component. OnInitialised derives IsComponent from it,
        /// CanNavigateComponent tests it, and all three navigation methods pass it as the component
        /// id.
        /// </summary>
        public string PtrId
        {
            get
            {
                return Entity == null ? default : Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        // A later PtrId change is stored here but does not refresh IsComponent,
                        // which keeps the value computed at construction.
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// PgrId is passed as the second argument to NavigateAddOrEditComponent when the component
        /// command runs.
        /// </summary>
        public string PgrId
        {
            get
            {
                return Entity == null ? default : Entity.PgrId;
            }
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

        /// <summary>
        /// VivId is sent by GetPendingOrderDetail and as VesselInventoryId by
        /// NavigateToAllocatedSpareDetail. NavigateComponent does not pass it.
        /// </summary>
        public string VivId
        {
            get
            {
                return Entity == null ? default : Entity.VivId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity == null ? default : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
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
            get
            {
                return Entity == null ? default : Entity.JobName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public DateTime? DueDate
        {
            get
            {
                return Entity == null ? default : Entity.DueDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Value types and nullables compare through their own Equals, so null against
                    // null counts as unchanged and does not mark the row dirty.
                    if (!Entity.DueDate.Equals(value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public string JobTypeId
        {
            get
            {
                return Entity == null ? default : Entity.JobTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        public string JobType
        {
            get
            {
                return Entity == null ? default : Entity.JobType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        public string JobTypeShortCode
        {
            get
            {
                return Entity == null ? default : Entity.JobTypeShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        /// <summary>
        /// OnInitialised writes this text straight onto the entity when both IntervalValue and
        /// IntervalType are present. Assigning through this setter afterwards replaces that text
        /// and marks the row dirty.
        /// </summary>
        public string Interval
        {
            get
            {
                return Entity == null ? default : Entity.Interval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        public string PartName
        {
            get
            {
                return Entity == null ? default : Entity.PartName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get
            {
                return Entity == null ? default : Entity.MakerReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public bool IsPartCritical
        {
            get
            {
                return Entity == null ? default : Entity.IsPartCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsPartCritical.Equals(value))
                    {
                        Entity.IsPartCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPartCritical);
                }
            }
        }

        /// <summary>
        /// RequiredQuantity is one of the five thresholds that ROB is compared against. The
        /// comparison is made once in OnInitialised, not again after an edit here.
        /// </summary>
        public int? RequiredQuantity
        {
            get
            {
                return Entity == null ? default : Entity.RequiredQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.RequiredQuantity.Equals(value))
                    {
                        Entity.RequiredQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequiredQuantity);
                }
            }
        }

        /// <summary>
        /// ROB is the left side of all five below-threshold comparisons. A null ROB leaves every
        /// one of those flags false.
        /// </summary>
        public int? ROB
        {
            get
            {
                return Entity == null ? default : Entity.ROB;
            }
            set
            {
                if (Entity != null)
                {
                    // An edit here updates only the entity. The five flags were fixed at
                    // construction and keep their old values.
                    if (!Entity.ROB.Equals(value))
                    {
                        Entity.ROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ROB);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so changing 1.0 to 1.00 is not treated as a
        /// change and does not mark the row dirty.
        /// </summary>
        public decimal? UnitCost
        {
            get
            {
                return Entity == null ? default : Entity.UnitCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.UnitCost.Equals(value))
                    {
                        Entity.UnitCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitCost);
                }
            }
        }

        public string StatusId
        {
            get
            {
                return Entity == null ? default : Entity.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string StatusShortCode
        {
            get
            {
                return Entity == null ? default : Entity.StatusShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                return Entity == null ? default : Entity.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public string IntervalTypeId
        {
            get
            {
                return Entity == null ? default : Entity.IntervalTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }

        /// <summary>
        /// OnInitialised builds the Interval text from IntervalValue only. This from-value plays no
        /// part in that text.
        /// </summary>
        public int? IntervalFromValue
        {
            get
            {
                return Entity == null ? default : Entity.IntervalFromValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IntervalFromValue.Equals(value))
                    {
                        Entity.IntervalFromValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalFromValue);
                }
            }
        }

        /// <summary>
        /// Together with IntervalType, this value builds the Interval text. A null value skips that
        /// write even when a type is present.
        /// </summary>
        public int? IntervalValue
        {
            get
            {
                return Entity == null ? default : Entity.IntervalValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IntervalValue.Equals(value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        /// <summary>
        /// A null, empty or whitespace type also skips the Interval write, leaving whatever text
        /// the entity arrived with.
        /// </summary>
        public string IntervalType
        {
            get
            {
                return Entity == null ? default : Entity.IntervalType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }

        public string IntervalTypeShortCode
        {
            get
            {
                return Entity == null ? default : Entity.IntervalTypeShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalTypeShortCode, value))
                    {
                        Entity.IntervalTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalTypeShortCode);
                }
            }
        }

        /// <summary>
        /// Nullable DateTime equality compares ticks and ignores Kind, so a local and a UTC value
        /// with the same ticks count as unchanged.
        /// </summary>
        public DateTime? FromRangeDueDate
        {
            get
            {
                return Entity == null ? default : Entity.FromRangeDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.FromRangeDueDate.Equals(value))
                    {
                        Entity.FromRangeDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromRangeDueDate);
                }
            }
        }

        public DateTime? ToRangeDueDate
        {
            get
            {
                return Entity == null ? default : Entity.ToRangeDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.ToRangeDueDate.Equals(value))
                    {
                        Entity.ToRangeDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToRangeDueDate);
                }
            }
        }

        /// <summary>
        /// PtrParentId is passed as the fourth argument to NavigateAddOrEditComponent and is not
        /// read anywhere else in this class.
        /// </summary>
        public string PtrParentId
        {
            get
            {
                return Entity == null ? default : Entity.PtrParentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrParentId, value))
                    {
                        Entity.PtrParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrParentId);
                }
            }
        }

        public string ComponentMakerId
        {
            get
            {
                return Entity == null ? default : Entity.ComponentMakerId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentMakerId, value))
                    {
                        Entity.ComponentMakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentMakerId);
                }
            }
        }

        public string ComponentMaker
        {
            get
            {
                return Entity == null ? default : Entity.ComponentMaker;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentMaker, value))
                    {
                        Entity.ComponentMaker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentMaker);
                }
            }
        }

        public int? PendingOrdersQuantity
        {
            get
            {
                return Entity == null ? default : Entity.PendingOrdersQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.PendingOrdersQuantity.Equals(value))
                    {
                        Entity.PendingOrdersQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingOrdersQuantity);
                }
            }
        }

        /// <summary>
        /// IsCritical and IsPartCritical are separate entity fields, each with its own change check
        /// and dirty marking.
        /// </summary>
        public bool IsCritical
        {
            get
            {
                return Entity == null ? default : Entity.IsCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsCritical.Equals(value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public string DueDateIntervalTypeId
        {
            get
            {
                return Entity == null ? default : Entity.DueDateIntervalTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDateIntervalTypeId, value))
                    {
                        Entity.DueDateIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDateIntervalTypeId);
                }
            }
        }

        public string JobIntervalTypeId
        {
            get
            {
                return Entity == null ? default : Entity.JobIntervalTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        public string WorkOrderIndicationId
        {
            get
            {
                return Entity == null ? default : Entity.WorkOrderIndicationId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderIndicationId, value))
                    {
                        Entity.WorkOrderIndicationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderIndicationId);
                }
            }
        }

        /// <summary>
        /// TotalAllocatedQuantity is the threshold behind IsRobBelowTotalAllocatedQuantity. ROB 2
        /// against 5 raises that flag, but only at construction.
        /// </summary>
        public int? TotalAllocatedQuantity
        {
            get
            {
                return Entity == null ? default : Entity.TotalAllocatedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.TotalAllocatedQuantity.Equals(value))
                    {
                        Entity.TotalAllocatedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAllocatedQuantity);
                }
            }
        }

        public int? QuantityAllocatedToJob
        {
            get
            {
                return Entity == null ? default : Entity.QuantityAllocatedToJob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.QuantityAllocatedToJob.Equals(value))
                    {
                        Entity.QuantityAllocatedToJob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityAllocatedToJob);
                }
            }
        }

        public string WbdId
        {
            get
            {
                return Entity == null ? default : Entity.WbdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WbdId, value))
                    {
                        Entity.WbdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WbdId);
                }
            }
        }

        public string WidId
        {
            get
            {
                return Entity == null ? default : Entity.WidId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WidId, value))
                    {
                        Entity.WidId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WidId);
                }
            }
        }

        /// <summary>
        /// NavigateToAllocatedSpareDetail sends this as SourceTypeId, paired with PwoId as
        /// SourceId.
        /// </summary>
        public string AllocationSourceTypeId
        {
            get
            {
                return Entity == null ? default : Entity.AllocationSourceTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllocationSourceTypeId, value))
                    {
                        Entity.AllocationSourceTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocationSourceTypeId);
                }
            }
        }

        public string AllocationSourceType
        {
            get
            {
                return Entity == null ? default : Entity.AllocationSourceType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllocationSourceType, value))
                    {
                        Entity.AllocationSourceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocationSourceType);
                }
            }
        }

        /// <summary>
        /// BurnRate is the threshold behind IsRobBelowConsumptionRate and is compared directly with
        /// ROB.
        /// </summary>
        public int? BurnRate
        {
            get
            {
                return Entity == null ? default : Entity.BurnRate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.BurnRate.Equals(value))
                    {
                        Entity.BurnRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BurnRate);
                }
            }
        }

        /// <summary>
        /// TechnicalMin is the threshold behind IsRobBelowTechMin. A null TechnicalMin means that
        /// flag never sets.
        /// </summary>
        public int? TechnicalMin
        {
            get
            {
                return Entity == null ? default : Entity.TechnicalMin;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.TechnicalMin.Equals(value))
                    {
                        Entity.TechnicalMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalMin);
                }
            }
        }

        /// <summary>
        /// OperationalMin is the threshold behind IsRobBelowOperationalMin and follows the same
        /// null and strict-comparison rules.
        /// </summary>
        public int? OperationalMin
        {
            get
            {
                return Entity == null ? default : Entity.OperationalMin;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.OperationalMin.Equals(value))
                    {
                        Entity.OperationalMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalMin);
                }
            }
        }

        public int? LeadTime
        {
            get
            {
                return Entity == null ? default : Entity.LeadTime;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.LeadTime.Equals(value))
                    {
                        Entity.LeadTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeadTime);
                }
            }
        }

        /// <summary>
        /// This value is read from the entity as stored. Unlike the IsRobBelow flags, it is not
        /// computed in this class.
        /// </summary>
        public bool IsJobAtRisk
        {
            get
            {
                return Entity == null ? default : Entity.IsJobAtRisk;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsJobAtRisk.Equals(value))
                    {
                        Entity.IsJobAtRisk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsJobAtRisk);
                }
            }
        }

        public int? AverageLeadTime
        {
            get
            {
                return Entity == null ? default : Entity.AverageLeadTime;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.AverageLeadTime.Equals(value))
                    {
                        Entity.AverageLeadTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageLeadTime);
                }
            }
        }

        public int? ReorderQuantity
        {
            get
            {
                return Entity == null ? default : Entity.ReorderQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.ReorderQuantity.Equals(value))
                    {
                        Entity.ReorderQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReorderQuantity);
                }
            }
        }

        public string ReorderRemarks
        {
            get
            {
                return Entity == null ? default : Entity.ReorderRemarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReorderRemarks, value))
                    {
                        Entity.ReorderRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReorderRemarks);
                }
            }
        }

        /// <summary>
        /// Unlike the other quantities this is a plain int, so with no Entity it reads 0 instead of
        /// null.
        /// </summary>
        public int TotalRequestedQuantity
        {
            get
            {
                return Entity == null ? default : Entity.TotalRequestedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.TotalRequestedQuantity.Equals(value))
                    {
                        Entity.TotalRequestedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRequestedQuantity);
                }
            }
        }

        public string PurchaseBasketPtrId
        {
            get
            {
                return Entity == null ? default : Entity.PurchaseBasketPtrId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PurchaseBasketPtrId, value))
                    {
                        Entity.PurchaseBasketPtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseBasketPtrId);
                }
            }
        }

        public bool IsDefect
        {
            get
            {
                return Entity == null ? default : Entity.IsDefect;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsDefect.Equals(value))
                    {
                        Entity.IsDefect = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefect);
                }
            }
        }

        public bool IsWorkOrder
        {
            get
            {
                return Entity == null ? default : Entity.IsWorkOrder;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsWorkOrder.Equals(value))
                    {
                        Entity.IsWorkOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWorkOrder);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Derives the display interval and the five below-threshold flags from the entity once,
        /// then registers validation. The flags are computed here only, so later edits to ROB or
        /// the thresholds through the setters do not refresh them.
        /// </summary>
        private void OnInitialised()
        {
            // Writes straight to the entity rather than through the Interval setter, so building
            // the display text neither marks the row dirty nor raises a change notice for
            // Interval. Example: IntervalValue 500 and IntervalType "Hours" give "500 Hours".
            if (!string.IsNullOrWhiteSpace(IntervalType) && IntervalValue.HasValue)
                Entity.Interval = $"{IntervalValue.ToString()} {IntervalType}";

            // Lifted comparison on int? yields false when either side is null, so the HasValue
            // checks only restate that; a missing ROB or threshold never raises a flag. Example:
            // ROB 2, TotalAllocatedQuantity 5 gives true; ROB null, TotalAllocatedQuantity 5 gives
            // false.
            _isRobBelowTotalAllocatedQuantity = ROB < TotalAllocatedQuantity && ROB.HasValue && TotalAllocatedQuantity.HasValue;
            // The flag is written to its field, which skips the property setter, so the change
            // notice must be raised by hand for bound indicators to refresh.
            RaisePropertyChanged(() => IsRobBelowTotalAllocatedQuantity);

            // Same null rule as above: with TechnicalMin null the flag stays false whatever ROB
            // is. The comparison is strict, so ROB equal to the minimum is not flagged.
            _isRobBelowTechMin = ROB < TechnicalMin && ROB.HasValue && TechnicalMin.HasValue;
            // Raised right after its own field is set. Each flag is computed on its own and does
            // not depend on the others.
            RaisePropertyChanged(() => IsRobBelowTechMin);

            // Follows the same strict, null-aware rule against OperationalMin. ROB 5 with
            // OperationalMin 8 gives true, and ROB 8 with OperationalMin 8 gives false.
            _isRobBelowOperationalMin = ROB < OperationalMin && ROB.HasValue && OperationalMin.HasValue;
            RaisePropertyChanged(() => IsRobBelowOperationalMin);

            // Follows the same rule against RequiredQuantity. A null on either side gives false.
            _isRobBelowRequiredQuantity = ROB < RequiredQuantity && ROB.HasValue && RequiredQuantity.HasValue;
            RaisePropertyChanged(() => IsRobBelowRequiredQuantity);

            // BurnRate is compared directly against ROB as a quantity; ROB 3 with BurnRate 4 sets
            // the flag, ROB 4 with BurnRate 4 does not.
            _isRobBelowConsumptionRate = ROB < BurnRate && ROB.HasValue && BurnRate.HasValue;
            // Like every raise in this method, this notice fires even when the flag stays false.
            RaisePropertyChanged(() => IsRobBelowConsumptionRate);
            // A row counts as a component whenever PtrId holds any non-blank text; a null, empty
            // or whitespace id leaves it false.
            _isComponent = !string.IsNullOrWhiteSpace(PtrId);
            // Notified the same way, so a view bound to IsComponent sees the value computed from
            // the attached entity.
            RaisePropertyChanged(() => IsComponent);

            // Validation rules are added after the flags are set, so this must run once per
            // initialisation; calling it again would register the same rules a second time.
            CreateValidation();
        }

        #endregion

        #region RelayCommands

        /// <summary>
        /// Stays null until the command property is first read, which then fills it.
        /// </summary>
        private RelayCommand _getPendingOrderDetailCommand = null;
        public RelayCommand GetPendingOrderDetailCommand
        {
            get
            {
                // Each command is created on first access and the same instance is reused
                // afterwards, so bindings keep one command object.
                return _getPendingOrderDetailCommand ?? (_getPendingOrderDetailCommand = new RelayCommand(GetPendingOrderDetail));
            }
        }

        /// <summary>
        /// Built lazily in the same way as the pending-order command and reused afterwards.
        /// </summary>
        private RelayCommand _viewAllocatedSpareDetailCommand = null;
        public RelayCommand ViewAllocatedSpareDetailCommand
        {
            get
            {
                return _viewAllocatedSpareDetailCommand ?? (_viewAllocatedSpareDetailCommand = new RelayCommand(NavigateToAllocatedSpareDetail));
            }
        }

        /// <summary>
        /// This backing field holds the only command here that is created with a can-execute
        /// delegate.
        /// </summary>
        private RelayCommand _navigateComponentCommand = null;
        public RelayCommand NavigateComponentCommand
        {
            get
            {
                // Only this command has a can-execute check, so the component link can be disabled
                // while the other two commands can always run.
                return _navigateComponentCommand ?? (_navigateComponentCommand = new RelayCommand(NavigateComponent, CanNavigateComponent));
            }
        }
        #endregion

        #region Command Methhods

        /// <summary>
        /// Passes VesselId here, while the other navigation methods read _vesselId directly.
        /// </summary>
        private void GetPendingOrderDetail()
        {
            // VesselId returns _vesselId, so this passes the same value the other two methods read
            // from the field. VivId and PtrId are read when the command runs and are null when no
            // Entity is attached.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPendingOrdersView(NavigationContext, VivId,VesselId, PtrId);
        }

        /// <summary>
        /// ParentId takes this row's ID, and SourceId takes the work order id, paired with
        /// AllocationSourceTypeId so the target view can tell which kind of source it refers to.
        /// </summary>
        private void NavigateToAllocatedSpareDetail()
        {
            // Every value is read at the moment the command runs, so edits made since construction
            // are included.
            var param = new PMSNavigationParameter()
            {
                VesselInventoryId = VivId,
                VesselId = _vesselId,
                ComponentId = PtrId,
                ParentId = ID,
                SourceTypeId = AllocationSourceTypeId,
                SourceId = PwoId
            };
            // This goes through the Common navigation group, while the other two commands use the
            // PlannedMaintenance group.
            VMService.ModuleNavigationService.Common.NavigateToAllocatedSpareDetailView(NavigationContext, param);
        }

        /// <summary>
        /// Opens the component editor for the vessel held in _vesselId, with the menu item typed as
        /// ComponentsAssignment; the flag arguments are passed through exactly as given.
        /// </summary>
        /// <summary>
        /// The component link is offered only when the row names a component.
        /// </summary>
        public bool CanNavigateComponent()
        {
            // This test matches the one in OnInitialised but reads PtrId on each call, so it
            // follows edits made after construction.
            return !string.IsNullOrWhiteSpace(PtrId);
        }

        public void NavigateComponent()
        {
            // The vessel id travels in the menu item's Identifier, not as its own argument. A null
            // _vesselId is passed through unchanged.
            var usermenuItem = new UserMenuItem()
            {
                Identifier = _vesselId,
                UserMenuItemType = UserMenuItemType.ComponentsAssignment
            };
            // The arguments are ID, PgrId, PtrId, PtrParentId and the menu item, then null, true,
            // false and false. Unlike the other two commands, NavigationContext is not passed
            // here.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, PgrId, PtrId,
                PtrParentId, usermenuItem, null, true, false, false);
        }
        #endregion

        #region Validation

        /// <summary>
        /// The two rules depend on each other: a remark without a quantity fails the quantity rule,
        /// and a quantity without a remark fails the remark rule. Both apply only while
        /// _isAddToPurchaseBasket is set; otherwise both return an empty string, which means valid.
        /// </summary>
        private void CreateValidation()
        {
            // The rule is a lambda that reads the basket flag, remark and quantity each time it is
            // evaluated. In the range branch only a negative quantity fails: -1 gives the range
            // message, while 0 passes.
            AddPropertyValidation(() => RequestedQuantity, () =>
            {
                // A blank quantity is reported only when a remark is present; with both quantity
                // and remark blank the row passes, so an untouched row is not flagged.
                if (_isAddToPurchaseBasket && !string.IsNullOrWhiteSpace(Remark) && !RequestedQuantity.HasValue)
                {
                    // Example: with the basket on, Remark "spare needed" and RequestedQuantity
                    // null, this message is returned. With the remark blank instead, there is no
                    // error.
                    return "Purchase basket quantity cannot be blank.";
                }
                else if (_isAddToPurchaseBasket && RequestedQuantity.HasValue && RequestedQuantity < 0)
                    return "Purchase basket quantity should be greater than 0.";

                // An empty string is what marks the property as having no error.
                return string.Empty;
            });

            // This mirrors the quantity rule from the other side: once a quantity is present, a
            // remark is required.
            AddPropertyValidation(() => Remark, () =>
            {
                // Fires once any quantity is entered, including zero or a negative value, as long
                // as the remark is null, empty or whitespace.
                if (_isAddToPurchaseBasket && RequestedQuantity.HasValue && string.IsNullOrWhiteSpace(Remark))
                {
                    // Example: with the basket on, RequestedQuantity 2 and Remark made only of
                    // spaces, this message is returned, because whitespace counts as blank.
                    return "Remarks cannot be blank";
                }
                // With the basket off, or with no quantity at all, the rule always reaches this
                // line and reports no error.
                return string.Empty;
            });

        }

        /// <summary>
        /// Keeps the remark tied to a positive quantity: any value above zero enables the remark,
        /// while null, zero or a negative value disables it and clears the text. Example: changing
        /// 3 to 0 disables the remark field and sets Remark to null.
        /// </summary>
        void OnRequestedQuantityChanged()
        {
            // The HasValue test restates the lifted comparison, which is false for null. A
            // quantity of 1 enables the remark, while 0 and -2 do not.
            if (RequestedQuantity.HasValue && RequestedQuantity > 0)
            {
                // Set through the property, so the bound remark input is notified and becomes
                // editable.
                IsRemarkEnable = true;
            }
            else
            {
                // Set through the property, so a notice is raised even when the value was already
                // false.
                IsRemarkEnable = false;
                // Clearing the remark here means a quantity of zero or below never keeps an old
                // remark, so the remark rule cannot fail on leftover text after the quantity is
                // removed.
                Remark = null;
            }
        }
        #endregion

        /// <summary>
        /// The public setter can overwrite the value that OnInitialised computed from PtrId. Writes
        /// raise a notice and do not mark the entity dirty.
        /// </summary>
        public bool IsComponent
        {
            get { return _isComponent; }
            // There is no equality test here, so every assignment raises a change notice, even
            // with the same value.
            set
            {
                _isComponent = value;
                RaisePropertyChanged(() => IsComponent);
            }
        }

        /// <summary>
        /// This drives the remark input's enabled state. Within this class it is set only by
        /// OnRequestedQuantityChanged.
        /// </summary>
        public bool IsRemarkEnable
        {
            get { return _isRemarkEnable; }
            set
            {
                _isRemarkEnable = value;
                RaisePropertyChanged(() => IsRemarkEnable);
            }
        }

        /// <summary>
        /// Each flag property stores its own field. A write here changes only the indicator, not
        /// ROB or BurnRate.
        /// </summary>
        public bool IsRobBelowConsumptionRate
        {
            get { return _isRobBelowConsumptionRate; }
            set
            {
                _isRobBelowConsumptionRate = value;
                RaisePropertyChanged(() => IsRobBelowConsumptionRate);
            }
        }

        /// <summary>
        /// Writing here sets the indicator directly, without comparing ROB and OperationalMin
        /// again.
        /// </summary>
        public bool IsRobBelowOperationalMin
        {
            get { return _isRobBelowOperationalMin; }
            set
            {
                _isRobBelowOperationalMin = value;
                RaisePropertyChanged(() => IsRobBelowOperationalMin);
            }
        }

        /// <summary>
        /// Writing here sets the indicator directly, without comparing ROB and RequiredQuantity
        /// again.
        /// </summary>
        public bool IsRobBelowRequiredQuantity
        {
            get { return _isRobBelowRequiredQuantity; }
            set
            {
                _isRobBelowRequiredQuantity = value;
                RaisePropertyChanged(() => IsRobBelowRequiredQuantity);
            }
        }

        /// <summary>
        /// Writing here sets the indicator directly, without comparing ROB and TechnicalMin again.
        /// </summary>
        public bool IsRobBelowTechMin
        {
            get { return _isRobBelowTechMin; }
            set
            {
                _isRobBelowTechMin = value;
                RaisePropertyChanged(() => IsRobBelowTechMin);
            }
        }

        /// <summary>
        /// Writing here sets the indicator directly, without comparing ROB and
        /// TotalAllocatedQuantity again.
        /// </summary>
        public bool IsRobBelowTotalAllocatedQuantity
        {
            get { return _isRobBelowTotalAllocatedQuantity; }
            set
            {
                _isRobBelowTotalAllocatedQuantity = value;
                RaisePropertyChanged(() => IsRobBelowTotalAllocatedQuantity);
            }
        }

        /// <summary>
        /// There is no change check and no dirty marking. OnRequestedQuantityChanged writes null
        /// through this setter, which also notifies bindings.
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                RaisePropertyChanged(() => Remark);
            }
        }

        /// <summary>
        /// Unlike the other view-model-only properties, this one goes through Set, so the follow-up
        /// logic runs only on an actual change.
        /// </summary>
        public int? RequestedQuantity
        {
            get { return _requestedQuantity; }
            set
            {
                // Set's result gates the call. Assigning 3 when the value is already 3 skips
                // OnRequestedQuantityChanged, so Remark is not cleared again.
                if (Set(() => RequestedQuantity, ref _requestedQuantity, value))
                {
                    // This runs after the new value is stored, so OnRequestedQuantityChanged reads
                    // the updated quantity.
                    OnRequestedQuantityChanged();
                }
            }
        }

        /// <summary>
        /// GetPendingOrderDetail reads this property, while the other two commands read the backing
        /// field. Both give the same value.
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
        /// This goes through Set like RequestedQuantity, but nothing else runs on a change. Remark
        /// and IsRemarkEnable keep their values when the basket flag flips.
        /// </summary>
        public bool IsAddToPurchaseBasket
        {
            get { return _isAddToPurchaseBasket; }
            set { Set(() => IsAddToPurchaseBasket, ref _isAddToPurchaseBasket, value); }
        }
    }
}
