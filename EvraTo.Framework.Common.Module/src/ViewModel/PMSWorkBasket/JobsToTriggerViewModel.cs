/*
 * Wraps one JobsToTrigger record so a view can bind to it. Each property reads the entity, or null
 * or 0 when there is none. Each setter runs a changing hook that may rewrite the value, writes the
 * entity and marks it dirty only on a real change, and then notifies. Construction runs OnCreated,
 * then OnInitialised, which gives Due and SpecialJobs rows today's trigger date when they have
 * none. SetTriggerDueDateReadOnly combines a caller flag with the row status, and
 * ViewWorkOrderCommand opens the work order using this row's ids and SelectedVessel.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using JobsToTrigger = EvraTo.Contracts.Custom.PlannedMaintenance.JobsToTrigger;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    public partial class JobsToTriggerViewModel : BaseEntityWrapper<JobsToTrigger>
    {
		#region Fileds
		/// <summary>
		/// Starts editable; SetTriggerDueDateReadOnly is the only place that changes it.
		/// </summary>
		private bool _isTriggerDateReadOnly = false;
		/// <summary>
		/// Used only when building the navigation parameter in NavigateViewWorkOrder; it is written
		/// through SelectedVessel and cleared in Cleanup.
		/// </summary>
		private UserMenuItem _selectedVessel;
		/// <summary>
		/// Backing field for the lazily built command; it is null until the first read and again
		/// after Cleanup.
		/// </summary>
		private RelayCommand _viewWorkOrderCommand;
		#endregion

		#region Properties
		/// <summary>
		/// Also sent as ScheduleTaskId when the work order is opened, so a change here changes
		/// which schedule task the work order view receives.
		/// </summary>
		public String PstId
        {
            // With no entity this reads as null, so bound controls show empty instead of throwing.
            get { return (Entity != null) ? Entity.PstId : null; }
            set
            {
                // When there is no entity the assignment is ignored: no hook runs, nothing is
                // marked dirty and no notification is raised.
                if (Entity != null)
                {
					// The hook receives the value by ref, and the comparison and write below use
					// whatever it leaves there.
					OnPstIdChanging(ref value);
                    // object.Equals is null-safe on both sides: null against null counts as no
                    // change, but null against an empty string counts as a change and marks the
                    // row dirty.
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        // This runs only after the entity already holds the new value, so the row
                        // is marked changed only when the stored value really differed.
                        AddConditionalIsDirty();

						OnPstIdChanged();
                    }
					
                    // This is raised even when nothing changed, so a value rewritten or rejected
                    // by the hook is pushed back to the view.
                    RaisePropertyChanged(() => PstId);
                }
            }
        }
        
        public String JobClassShortCode
        {
            get { return (Entity != null) ? Entity.JobClassShortCode : null; }
            set
            {
                if (Entity != null)
                {
					OnJobClassShortCodeChanging(ref value);
                    if (!object.Equals(Entity.JobClassShortCode, value))
                    {
                        Entity.JobClassShortCode = value;
                        AddConditionalIsDirty();

						OnJobClassShortCodeChanged();
                    }
					
                    RaisePropertyChanged(() => JobClassShortCode);
                }
            }
        }
        
        public String JobClass
        {
            get { return (Entity != null) ? Entity.JobClass : null; }
            set
            {
                if (Entity != null)
                {
					OnJobClassChanging(ref value);
                    if (!object.Equals(Entity.JobClass, value))
                    {
                        Entity.JobClass = value;
                        AddConditionalIsDirty();

						OnJobClassChanged();
                    }
					
                    RaisePropertyChanged(() => JobClass);
                }
            }
        }
        
        /// <summary>
        /// Unlike the string properties, this cannot be null, so with no entity it reads as 0 and
        /// looks like a zero interval to the view.
        /// </summary>
        public Int32 IntervalValue
        {
            get { return (Entity != null) ? Entity.IntervalValue : default(System.Int32); }
            set
            {
                if (Entity != null)
                {
					OnIntervalValueChanging(ref value);
                    // Both ints are boxed and compared by value, so setting 5 over 5 leaves the
                    // row clean.
                    if (!object.Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();

						OnIntervalValueChanged();
                    }
					
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }
        
        public String IntervalName
        {
            get { return (Entity != null) ? Entity.IntervalName : null; }
            set
            {
                if (Entity != null)
                {
					OnIntervalNameChanging(ref value);
                    if (!object.Equals(Entity.IntervalName, value))
                    {
                        Entity.IntervalName = value;
                        AddConditionalIsDirty();

						OnIntervalNameChanged();
                    }
					
                    RaisePropertyChanged(() => IntervalName);
                }
            }
        }
        
        public String JobName
        {
            get { return (Entity != null) ? Entity.JobName : null; }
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
        
        public String PjbId
        {
            get { return (Entity != null) ? Entity.PjbId : null; }
            set
            {
                if (Entity != null)
                {
					OnPjbIdChanging(ref value);
                    if (!object.Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();

						OnPjbIdChanged();
                    }
					
                    RaisePropertyChanged(() => PjbId);
                }
            }
        }
        
        public String ConditionColor
        {
            get { return (Entity != null) ? Entity.ConditionColor : null; }
            set
            {
                if (Entity != null)
                {
					OnConditionColorChanging(ref value);
                    if (!object.Equals(Entity.ConditionColor, value))
                    {
                        Entity.ConditionColor = value;
                        AddConditionalIsDirty();

						OnConditionColorChanged();
                    }
					
                    RaisePropertyChanged(() => ConditionColor);
                }
            }
        }
        
        public String ConditionDescription
        {
            get { return (Entity != null) ? Entity.ConditionDescription : null; }
            set
            {
                if (Entity != null)
                {
					OnConditionDescriptionChanging(ref value);
                    if (!object.Equals(Entity.ConditionDescription, value))
                    {
                        Entity.ConditionDescription = value;
                        AddConditionalIsDirty();

						OnConditionDescriptionChanged();
                    }
					
                    RaisePropertyChanged(() => ConditionDescription);
                }
            }
        }
        
        /// <summary>
        /// DateTime equality compares ticks only, so two values that differ only in Kind count as
        /// equal here, while a difference in time of day still counts as a change.
        /// </summary>
        public DateTime? OriginalDueDate
        {
            get { return (Entity != null) ? Entity.OriginalDueDate : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
					OnOriginalDueDateChanging(ref value);
                    if (!object.Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();

						OnOriginalDueDateChanged();
                    }
					
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }
        
        /// <summary>
        /// A date set through this property marks the row dirty and notifies, unlike the default
        /// written in OnInitialised. This setter does not itself check IsTriggerDateReadOnly; that
        /// flag is only exposed for the view.
        /// </summary>
        public DateTime? TriggerDueDate
        {
            get { return (Entity != null) ? Entity.TriggerDueDate : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
					OnTriggerDueDateChanging(ref value);
                    if (!object.Equals(Entity.TriggerDueDate, value))
                    {
                        Entity.TriggerDueDate = value;
                        AddConditionalIsDirty();

						OnTriggerDueDateChanged();
                    }
					
                    RaisePropertyChanged(() => TriggerDueDate);
                }
            }
        }

        /// <summary>
        /// Sent as WorkOrderId when navigating, so null here means the work order view is opened
        /// without a work order id.
        /// </summary>
        public String PwoId
        {
            get { return (Entity != null) ? Entity.PwoId : null; }
            set
            {
                if (Entity != null)
                {
					OnPwoIdChanging(ref value);
                    if (!object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();

						OnPwoIdChanged();
                    }
					
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }
        
        public String PjiId
        {
            get { return (Entity != null) ? Entity.PjiId : null; }
            set
            {
                if (Entity != null)
                {
					OnPjiIdChanging(ref value);
                    if (!object.Equals(Entity.PjiId, value))
                    {
                        Entity.PjiId = value;
                        AddConditionalIsDirty();

						OnPjiIdChanged();
                    }
					
                    RaisePropertyChanged(() => PjiId);
                }
            }
        }
        
        public String PorId
        {
            get { return (Entity != null) ? Entity.PorId : null; }
            set
            {
                if (Entity != null)
                {
					OnPorIdChanging(ref value);
                    if (!object.Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();

						OnPorIdChanged();
                    }
					
                    RaisePropertyChanged(() => PorId);
                }
            }
        }
        
        /// <summary>
        /// Sent as ComponentId in the navigation parameter next to the schedule task id.
        /// </summary>
        public String ComponentId
        {
            get { return (Entity != null) ? Entity.ComponentId : null; }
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
        /// This status drives both the default trigger date and the read-only rule. This setter
        /// does not itself re-apply either one, so call SetTriggerDueDateReadOnly again after the
        /// status changes.
        /// </summary>
        public String StatusId
        {
            get { return (Entity != null) ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
					OnStatusIdChanging(ref value);
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();

						OnStatusIdChanged();
                    }
					
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        
        public String StatusShortCode
        {
            get { return (Entity != null) ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
					OnStatusShortCodeChanging(ref value);
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();

						OnStatusShortCodeChanged();
                    }
					
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        
        public String StatusDescription
        {
            get { return (Entity != null) ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
					OnStatusDescriptionChanging(ref value);
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();

						OnStatusDescriptionChanged();
                    }
					
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        
		/// <summary>
		/// Read-only to callers so the status rule in SetTriggerDueDateReadOnly cannot be bypassed.
		/// </summary>
		public bool IsTriggerDateReadOnly
		{
			// There is no setter, so a binding cannot make the date editable in a way that gets
			// past the status rule.
			get { return _isTriggerDateReadOnly; }
		}

		public UserMenuItem SelectedVessel
		{
			// Returns the cached vessel as given; it is null until a caller sets it and again
			// after Cleanup.
			get { return _selectedVessel; }
			set
			{
				// Set raises PropertyChanged only when the vessel reference changes.
				Set(() => SelectedVessel, ref _selectedVessel, value);
			}
		}

		/// <summary>
		/// Created on first read and reused; Cleanup drops it so a later read builds a fresh
		/// command.
		/// </summary>
		public RelayCommand ViewWorkOrderCommand
		{
			get
			{
				// No CanExecute delegate is passed, so the command is always enabled, including on
				// rows whose PwoId is null.
				return _viewWorkOrderCommand
					?? (_viewWorkOrderCommand = new RelayCommand(
					NavigateViewWorkOrder));
			}
		}

        #endregion

        #region Constuctor
        /// <summary>
        /// Chains with isStartMarkingDirty set to true, so callers that do not pass the flag get
        /// the base's dirty tracking from the start.
        /// </summary>
        public JobsToTriggerViewModel(JobsToTrigger entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing record. The hooks run only after base construction, so the
        /// trigger-date default in OnInitialised reads the status that was loaded with the entity.
        /// </summary>
        public JobsToTriggerViewModel(JobsToTrigger entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnCreated comes first, so any state it prepares is in place before OnInitialised
            // reads StatusId and TriggerDueDate.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Builds on a new JobsToTrigger; the partial OnInitialised then defaults the trigger date
        /// from the status.
        /// </summary>
        public JobsToTriggerViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new JobsToTrigger(), context, true, isStartMarkingDirty, true)
        {
			// Same order as the wrapping constructor. Because a new JobsToTrigger is built here,
			// StatusId depends on what that new entity holds, and unless it matches Due or
			// SpecialJobs no default date is set.
			OnCreated();
            OnInitialised();
		}


        #endregion

        #region Method
        /// <summary>
        /// Writes straight to the entity rather than through TriggerDueDate, so the default neither
        /// marks the row dirty nor raises a notification.
        /// </summary>
        private void OnInitialised()
        {
            // An existing trigger date is never overwritten; only Due and SpecialJobs rows get the
            // default.
            if (!Entity.TriggerDueDate.HasValue
                && (StatusId == EnumsHelper.GetKeyValue(JobStatus.Due)
                    || StatusId == EnumsHelper.GetKeyValue(JobStatus.SpecialJobs)))
            {
                // Today's date at midnight local time; for example 14:35 on 3 March yields 3 March
                // 00:00, so comparisons with date-only values match.
                Entity.TriggerDueDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            }
        }

		/// <summary>
		/// The caller's flag only applies to Due rows; any other status forces the date read-only,
		/// including SpecialJobs rows that got a default date.
		/// </summary>
		public void SetTriggerDueDateReadOnly(bool isReadOnly)
		{
			// The caller's flag is stored first and can only be tightened below, never loosened.
			_isTriggerDateReadOnly = isReadOnly;
			// StatusId reads the entity, so this must run after the status is loaded or the rule
			// locks every row.
			if (this.StatusId != EnumsHelper.GetKeyValue(JobStatus.Due))
			{
				// For example, a Due row with false stays editable, while a SpecialJobs row with
				// false becomes read-only even though OnInitialised gave it a default date.
				_isTriggerDateReadOnly = true;
			}
			// Raised unconditionally because the field is set without Set, which would otherwise
			// notify.
			RaisePropertyChanged(() => IsTriggerDateReadOnly);
		}

		/// <summary>
		/// Passes the work order, schedule task and component ids with this row's ID as parent;
		/// PwoId may be null for jobs not yet triggered.
		/// </summary>
		private void NavigateViewWorkOrder()
		{
			// Built fresh on each run, so it carries the current ids and vessel rather than the
			// values from when the command was created.
			PMSNavigationParameter pmsNavigationParameter = new PMSNavigationParameter()
			{
				WorkOrderId = this.PwoId,
				ScheduleTaskId = this.PstId,
				ComponentId = this.ComponentId,
				ParentId = this.ID,
				ShowBlueRibbonActions = true,
				SelectedVessel = _selectedVessel
			};
			// Unlike the property setters, this navigation passes no navigation context, only the
			// parameter object.
			VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(pmsNavigationParameter);
		}

        /// <summary>
        /// Clears references to the vessel and command before the base cleanup, which must still
        /// run last.
        /// </summary>
        public override void Cleanup()
        {
			// The vessel is only released, not cleaned up, because this view model did not create
			// it.
			if (_selectedVessel != null)
			{
				_selectedVessel = null;
			}
			// Dropping the command lets it be collected along with its delegate back to this
			// instance; a later read of ViewWorkOrderCommand builds a new one.
			_viewWorkOrderCommand = null;
			// Base cleanup runs after the local references are cleared, so the order of teardown
			// stays the same if the base touches bound state.
			base.Cleanup();
        }
        #endregion
        /// <summary>
        /// If a hook has no body anywhere, the calls in the setters do nothing. If it has one, the
        /// changing hook can replace the value by ref before the setter compares it.
        /// </summary>
        partial void OnPstIdChanging(ref String value);
        partial void OnPstIdChanged();
        partial void OnJobClassShortCodeChanging(ref String value);
        partial void OnJobClassShortCodeChanged();
        partial void OnJobClassChanging(ref String value);
        partial void OnJobClassChanged();
        /// <summary>
        /// The interval hook gets an Int32 by ref, so it can, for example, clamp a value but cannot
        /// set it to null.
        /// </summary>
        partial void OnIntervalValueChanging(ref Int32 value);
        partial void OnIntervalValueChanged();
        partial void OnIntervalNameChanging(ref String value);
        partial void OnIntervalNameChanged();
        partial void OnJobNameChanging(ref String value);
        partial void OnJobNameChanged();
        partial void OnPjbIdChanging(ref String value);
        partial void OnPjbIdChanged();
        partial void OnConditionColorChanging(ref String value);
        partial void OnConditionColorChanged();
        partial void OnConditionDescriptionChanging(ref String value);
        partial void OnConditionDescriptionChanged();
        partial void OnOriginalDueDateChanging(ref DateTime? value);
        partial void OnOriginalDueDateChanged();
        /// <summary>
        /// This hook is reached only through the TriggerDueDate setter, not through the default
        /// date that OnInitialised writes directly to the entity.
        /// </summary>
        partial void OnTriggerDueDateChanging(ref DateTime? value);
        partial void OnTriggerDueDateChanged();
        partial void OnPwoIdChanging(ref String value);
        partial void OnPwoIdChanged();
        partial void OnPjiIdChanging(ref String value);
        partial void OnPjiIdChanged();
        partial void OnPorIdChanging(ref String value);
        partial void OnPorIdChanged();
        partial void OnComponentIdChanging(ref String value);
        partial void OnComponentIdChanged();
        /// <summary>
        /// StatusId hooks can see a status change, which the read-only rule does not pick up on its
        /// own.
        /// </summary>
        partial void OnStatusIdChanging(ref String value);
        partial void OnStatusIdChanged();
        partial void OnStatusShortCodeChanging(ref String value);
        partial void OnStatusShortCodeChanged();
        partial void OnStatusDescriptionChanging(ref String value);
        partial void OnStatusDescriptionChanged();
    }
}
