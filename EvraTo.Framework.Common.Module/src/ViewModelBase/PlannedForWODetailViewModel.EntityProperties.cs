/*
 * Exposes the identifying and descriptive string fields of a work-order re-planning record as
 * bindable properties that write through to the wrapped entity, plus MaxAllowedDays, which lives
 * only on the view model. Every constructor except the parameterless one reaches a base call and
 * then OnInitialised, which registers the Reason and plan-date rules from CreateValidations. Those
 * rules read OriginalDueDate and MaxAllowedDays each time they run, so MaxAllowedDays needs its
 * limit before a plan date is judged. A successful create reports a fixed confirmation text.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a PlannedForWODetail for re-planning a work order. Reason and RequestedDueDate are
    /// validated against OriginalDueDate and MaxAllowedDays.
    /// </summary>
    public partial class PlannedForWODetailViewModel : BaseEntityWrapper<PlannedForWODetail>
    {
        
        #region Constructors

            /// <summary>
            /// Turns dirty marking on by passing true, the same default the (context) overload
            /// uses.
            /// </summary>
            public PlannedForWODetailViewModel(PlannedForWODetail entity, Services.INavigationContext context)
                : this(entity, context, true)
            { }

            /// <summary>
            /// Validations are registered only by constructors that call OnInitialised. The
            /// parameterless constructor registers none.
            /// </summary>
            public PlannedForWODetailViewModel(PlannedForWODetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
                : base(entity, context: context, isStartMarkingDirty: isStartMarkingDirty)
            {
                // Called only after the base constructor has stored the entity, so the registered
                // rules read this wrapper's own Reason, RequestedDueDate and OriginalDueDate.
                OnInitialised();
            }

            public PlannedForWODetailViewModel(Services.INavigationContext context) 
                : this(context,true) 
            { }

            /// <summary>
            /// Wraps a freshly constructed entity and passes isNew as true; the validation rules
            /// are registered in the same way as for an existing entity.
            /// </summary>
            public PlannedForWODetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
                : base(new PlannedForWODetail(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty)
            {
                OnInitialised();
            }

            /// <summary>
            /// Leaves Entity unset and registers no validations. Every getter then returns its
            /// default, and every setter does nothing.
            /// </summary>
            public PlannedForWODetailViewModel() { }

        #endregion

        #region Events

        /// <summary>
        /// Each of the four entity-bearing constructors reaches this exactly once, after its base
        /// call.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        #endregion

        #region Properties

        public string PorId
        {
            // Returns null when no entity is wrapped, because default for string is null.
            get { return Entity != null ? Entity.PorId : default; }
            // Dirty marking happens only on a real change, but PropertyChanged is raised on every
            // set. The same pattern is used by all entity-backed properties here.
            set
            {
                if (Entity != null)
                {
                    // Equals here is object.Equals, so two nulls count as equal, while a change
                    // from null to an empty string counts as a real change and marks the record
                    // dirty.
                    if (!Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PorId);
                }
            }
        }

        public string PwoId
        {
            get { return Entity != null ? Entity.PwoId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        public string PwrId
        {
            get { return Entity != null ? Entity.PwrId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwrId, value))
                    {
                        Entity.PwrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PwrId);
                }
            }
        }

        public string PlannedForWorkOrderStatus
        {
            get { return Entity != null ? Entity.PlannedForWorkOrderStatus : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedForWorkOrderStatus, value))
                    {
                        Entity.PlannedForWorkOrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedForWorkOrderStatus);
                }
            }
        }

        /// <summary>
        /// Reason is stored as typed, without trimming, so the blank-text rule sees exactly this
        /// value.
        /// </summary>
        public string Reason
        {
            get { return Entity != null ? Entity.Reason : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        public string RequestedBy
        {
            get { return Entity != null ? Entity.RequestedBy : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }

        public string ScheduleJobIntervalTypeId
        {
            get { return Entity != null ? Entity.ScheduleJobIntervalTypeId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScheduleJobIntervalTypeId, value))
                    {
                        Entity.ScheduleJobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScheduleJobIntervalTypeId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Kept on the view model, not the entity, and setting it never marks the record dirty. It
        /// stays 0 until set, and with 0 every plan date after the due date fails the third date
        /// check.
        /// </summary>
        public int MaxAllowedDays
        {
            get { return _maxAllowedDays; }
            // Set raises PropertyChanged only when the value differs. Example: OriginalDueDate 10
            // March at midnight with MaxAllowedDays 5 accepts plan dates 11 to 15 March, while 10
            // March fails the second check and 16 March fails the third.
            set { Set(() => MaxAllowedDays, ref _maxAllowedDays, value); }
        }

        #endregion
        #region Methods

        protected override string GetSuccessCreateMessage(PlannedForWODetail entity)
        {
            // The entity argument is ignored, so every successful create shows this same text
            // whatever was planned.
            return "Work Order planned successfully.";
        }

        #endregion

    }
}
