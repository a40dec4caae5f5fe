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
    public class PlannedForWODetailViewModel : BaseEntityWrapper<PlannedForWODetail>
    {
        
        #region Constructors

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
                OnInitialised();
            }

            public PlannedForWODetailViewModel(Services.INavigationContext context) 
                : this(context,true) 
            { }

            public PlannedForWODetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
                : base(new PlannedForWODetail(), context: context, isNewInstance: true, isStartMarkingDirty: isStartMarkingDirty)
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

        private void OnInitialised()
        {
            CreateValidations();
        }

        #endregion

        #region Properties

        public string PorId
        {
            get { return Entity != null ? Entity.PorId : default; }
            // Dirty marking happens only on a real change, but PropertyChanged is raised on every
            // set. The same pattern is used by all entity-backed properties here.
            set
            {
                if (Entity != null)
                {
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

        public DateTime? RequestedDueDate
        {
            get { return Entity?.RequestedDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedDueDate, value))
                    {
                        Entity.RequestedDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDueDate);
                }
            }
        }

        public DateTime OriginalDueDate
        {
            get { return Entity != null ? Entity.OriginalDueDate : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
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

        private int _maxAllowedDays;
        /// <summary>
        /// Kept on the view model, not the entity, and setting it never marks the record dirty. It
        /// stays 0 until set, and with 0 every plan date after the due date fails the third date
        /// check.
        /// </summary>
        public int MaxAllowedDays
        {
            get { return _maxAllowedDays; }
            set { Set(() => MaxAllowedDays, ref _maxAllowedDays, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Saves the entity passed in by the base save flow, which need not be the same reference
        /// as Entity.
        /// </summary>
        protected override async Task<UpdateResponse<PlannedForWODetail>> ExecuteSave(PlannedForWODetail entity, CancellationToken token)
        {
            var result = await VMService.DataService.VesselServiceCoreAPI.PlannedForWorkOrder(entity, false, token);

            return result;
        }

        protected override string GetSuccessCreateMessage(PlannedForWODetail entity)
        {
            return "Work Order planned successfully.";
        }

        private void CreateValidations()
        {
            // Only a null or empty Reason fails. A reason made only of spaces passes.
            AddPropertyValidation(() => Reason, () =>
            {
                if (string.IsNullOrEmpty(Reason))
                {
                    return "Reason and Justification cannot be blank.";
                }

                return string.Empty;
            });

            // Returning an empty string means the value is valid. With OriginalDueDate 10 Mar and
            // MaxAllowedDays 30, 10 Mar or earlier fails, 11 Mar to 9 Apr passes, and 10 Apr
            // fails.
            AddPropertyValidation(() => RequestedDueDate, () =>
            {
                if (!RequestedDueDate.HasValue)
                {
                    return "Plan date cannot be blank.";
                }
                else if (RequestedDueDate.Value.Date <= OriginalDueDate.Date)
                {
                    // The lower bound compares dates only, so a plan date on the due day fails
                    // whatever its time of day.
                    return "Plan date should be greater than original due date.";
                }
                else if (RequestedDueDate.Value.Date > OriginalDueDate.AddDays(MaxAllowedDays))
                {
                    // The upper bound compares the plan date at midnight with OriginalDueDate plus
                    // MaxAllowedDays, keeping its time. A plan date on that last day therefore
                    // still passes.
                    return string.Format("Re-planning a work order can only be done for {0} days beyond its due date.", MaxAllowedDays);
                }

                return string.Empty;
            });
        }

        #endregion

    }
}
