/*
 * Wraps a work basket details response entity for binding. Most properties read and write straight
 * through to the entity, while four display values (three due-state flags and an interval string)
 * live in fields of the view model itself. Both constructors end by calling OnInitialised, which
 * derives those four values from DueDate, Frequency and FrequencyTypeShortCode as they stand at
 * that moment. The entity-backed setters write the entity, call AddConditionalIsDirty and call
 * their partial hooks, but they do not call OnInitialised, so a later edit does not update the
 * derived values by that path. With no entity, every entity-backed getter returns its type's
 * default and every such setter is ignored.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;

using EvraTo.Framework.Common.Services;

using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
    public partial class DaughterCraftWorkBasketDetailsResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.DaughterCraft.DaughterCraftWorkBasketDetailsResponse>
    {
        #region Properties

        /// <summary>
        /// These three flags are set once in OnInitialised and are mutually exclusive; only one of
        /// them is ever made true there.
        /// </summary>
        private bool _isOverDueVisible;
        /// <summary>
        /// Made true when the due date falls in a month before the current one.
        /// </summary>
        private bool _isOverduePeriodVisible;
        /// <summary>
        /// Made true when the job is neither overdue this month nor overdue from an earlier month,
        /// which includes a job with no due date at all.
        /// </summary>
        private bool _isDue;
        /// <summary>
        /// Held only on the view model: writing Interval never reaches the entity, and editing
        /// Frequency later does not rebuild this text.
        /// </summary>
        private string _interval;

        /// <summary>
        /// Like the other two flags, this is view state rather than entity data, so writing it
        /// leaves the wrapped entity untouched.
        /// </summary>
        public bool IsOverDueVisible
        {
            get { return _isOverDueVisible; }
            // A caller can write the flag directly, and this setter does not clear the other two
            // flags.
            set { Set(() => IsOverDueVisible, ref _isOverDueVisible, value); }
        }

        public bool IsOverduePeriodVisible
        {
            get { return _isOverduePeriodVisible; }
            // Writing this flag does not clear IsOverDueVisible or IsDue, so a caller that sets it
            // by hand must reset the others itself.
            set { Set(() => IsOverduePeriodVisible, ref _isOverduePeriodVisible, value); }
        }

        public bool IsDue
        {
            get { return _isDue; }
            // A bound view reads this flag as the job's normal state, because OnInitialised sets
            // it whenever neither overdue band applies.
            set { Set(() => IsDue, ref _isDue, value); }
        }

        /// <summary>
        /// Display text of the repeat interval, made from Frequency followed by
        /// FrequencyTypeShortCode.
        /// </summary>
        public string Interval
        {
            // Starts null and stays null only until a constructor runs, because OnInitialised
            // always assigns it, at worst an empty string.
            get { return _interval; }
            // The setter goes through Set on the view model field, so the entity and its dirty
            // state are not involved.
            set { Set(() => Interval, ref _interval, value); }
        }

        /// <summary>
        /// This property shows the pattern that every entity-backed property below repeats. With no
        /// entity the getter returns null for a string, and the setter returns without raising any
        /// notification.
        /// </summary>
        public string ScheduleTaskId
        {
            get { return base.Entity != null ? base.Entity.ScheduleTaskId : default; }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook takes the value by ref, so it can rewrite it before the
                    // comparison below; with no hook implemented the call compiles away.
                    OnScheduleTaskIdChanging(ref value);
                    // The static object.Equals compares string content, so assigning an equal but
                    // separate string, for example a second "A1", neither writes the entity nor
                    // calls AddConditionalIsDirty.
                    if (!Equals(base.Entity.ScheduleTaskId, value))
                    {
                        base.Entity.ScheduleTaskId = value;
                        AddConditionalIsDirty();
                        OnScheduleTaskIdChanged();
                    }
                    // Raised outside the change check, so a bound control is still told to re-read
                    // the value when the hook rewrote it to the current value or nothing changed.
                    RaisePropertyChanged(() => ScheduleTaskId);
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern as ScheduleTaskId: an unchanged value raises PropertyChanged
        /// but does not call AddConditionalIsDirty.
        /// </summary>
        public string WorkOrderId
        {
            get { return base.Entity != null ? base.Entity.WorkOrderId : default; }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderIdChanging(ref value);
                    if (!Equals(base.Entity.WorkOrderId, value))
                    {
                        base.Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                        OnWorkOrderIdChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }

        public string ComponentId
        {
            get { return base.Entity != null ? base.Entity.ComponentId : default; }
            set
            {
                if (Entity != null)
                {
                    OnComponentIdChanging(ref value);
                    if (!Equals(base.Entity.ComponentId, value))
                    {
                        base.Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// Name fields are carried as plain strings alongside their id fields; changing ComponentId
        /// does not update ComponentName, or the reverse.
        /// </summary>
        public string ComponentName
        {
            get { return base.Entity != null ? base.Entity.ComponentName : default; }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!Equals(base.Entity.ComponentName, value))
                    {
                        base.Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string JobId
        {
            get { return base.Entity != null ? base.Entity.JobId : default; }
            set
            {
                if (Entity != null)
                {
                    OnJobIdChanging(ref value);
                    if (!Equals(base.Entity.JobId, value))
                    {
                        base.Entity.JobId = value;
                        AddConditionalIsDirty();
                        OnJobIdChanged();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string JobName
        {
            get { return base.Entity != null ? base.Entity.JobName : default; }
            set
            {
                if (Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if (!Equals(base.Entity.JobName, value))
                    {
                        base.Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        /// <summary>
        /// Status and WorkOrderStatusId are separate entity fields, and this setter touches only
        /// the first.
        /// </summary>
        public string Status
        {
            get { return base.Entity != null ? base.Entity.Status : default; }
            set
            {
                if (Entity != null)
                {
                    OnStatusChanging(ref value);
                    if (!Equals(base.Entity.Status, value))
                    {
                        base.Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string WorkOrderStatusId
        {
            get { return base.Entity != null ? base.Entity.WorkOrderStatusId : default; }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderStatusIdChanging(ref value);
                    if (!Equals(base.Entity.WorkOrderStatusId, value))
                    {
                        base.Entity.WorkOrderStatusId = value;
                        AddConditionalIsDirty();
                        OnWorkOrderStatusIdChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusId);
                }
            }
        }

        public string WorkOrderStatusDescription
        {
            get { return base.Entity != null ? base.Entity.WorkOrderStatusDescription : default; }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderStatusDescriptionChanging(ref value);
                    if (!Equals(base.Entity.WorkOrderStatusDescription, value))
                    {
                        base.Entity.WorkOrderStatusDescription = value;
                        AddConditionalIsDirty();
                        OnWorkOrderStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusDescription);
                }
            }
        }

        public string JobTypeId
        {
            get { return base.Entity != null ? base.Entity.JobTypeId : default; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeIdChanging(ref value);
                    if (!Equals(base.Entity.JobTypeId, value))
                    {
                        base.Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                        OnJobTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        /// <summary>
        /// Type sits beside JobTypeId and JobTypeDescription as a separate entity field; each of
        /// the three setters writes only its own field.
        /// </summary>
        public string Type
        {
            get { return base.Entity != null ? base.Entity.Type : default; }
            set
            {
                if (Entity != null)
                {
                    OnTypeChanging(ref value);
                    if (!Equals(base.Entity.Type, value))
                    {
                        base.Entity.Type = value;
                        AddConditionalIsDirty();
                        OnTypeChanged();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public string JobTypeDescription
        {
            get { return base.Entity != null ? base.Entity.JobTypeDescription : default; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeDescriptionChanging(ref value);
                    if (!Equals(base.Entity.JobTypeDescription, value))
                    {
                        base.Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                        OnJobTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        /// <summary>
        /// Nullable, so a job with no repeat count keeps null here rather than zero.
        /// </summary>
        public int? Frequency
        {
            // default(int?) is null, so with no entity the getter yields null rather than zero,
            // and Interval then takes nothing from it.
            get { return base.Entity != null ? base.Entity.Frequency : default(int?); }
            set
            {
                if (Entity != null)
                {
                    OnFrequencyChanging(ref value);
                    // Both sides are boxed for the comparison: null against null is equal, so
                    // clearing an already empty Frequency does not call AddConditionalIsDirty,
                    // while 5 against null differs.
                    if (!Equals(base.Entity.Frequency, value))
                    {
                        base.Entity.Frequency = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new count; Interval was built once in
                        // OnInitialised and is not rebuilt by this setter.
                        OnFrequencyChanged();
                    }
                    RaisePropertyChanged(() => Frequency);
                }
            }
        }

        public string FrequencyTypeShortCode
        {
            get { return base.Entity != null ? base.Entity.FrequencyTypeShortCode : default; }
            set
            {
                if (Entity != null)
                {
                    OnFrequencyTypeShortCodeChanging(ref value);
                    // Part of the Interval text, yet a change here is not carried into Interval by
                    // this setter.
                    if (!Equals(base.Entity.FrequencyTypeShortCode, value))
                    {
                        base.Entity.FrequencyTypeShortCode = value;
                        AddConditionalIsDirty();
                        OnFrequencyTypeShortCodeChanged();
                    }
                    RaisePropertyChanged(() => FrequencyTypeShortCode);
                }
            }
        }

        public string ResponsibleRankId
        {
            get { return base.Entity != null ? base.Entity.ResponsibleRankId : default; }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankIdChanging(ref value);
                    if (!Equals(base.Entity.ResponsibleRankId, value))
                    {
                        base.Entity.ResponsibleRankId = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankIdChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }

        /// <summary>
        /// Rank id, short code and description are three independent entity fields; setting one
        /// does not look up or change the others.
        /// </summary>
        public string ResponsibleRankShortCode
        {
            get { return base.Entity != null ? base.Entity.ResponsibleRankShortCode : default; }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankShortCodeChanging(ref value);
                    if (!Equals(base.Entity.ResponsibleRankShortCode, value))
                    {
                        base.Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankShortCodeChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }

        public string ResponsibleRankDescription
        {
            get { return base.Entity != null ? base.Entity.ResponsibleRankDescription : default; }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankDescriptionChanging(ref value);
                    if (!Equals(base.Entity.ResponsibleRankDescription, value))
                    {
                        base.Entity.ResponsibleRankDescription = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankDescriptionChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRankDescription);
                }
            }
        }

        /// <summary>
        /// Drives the due and overdue flags in OnInitialised; null counts as due.
        /// </summary>
        public DateTime? DueDate
        {
            // With no entity this returns null, which OnInitialised places in the due band rather
            // than either overdue band.
            get { return base.Entity != null ? base.Entity.DueDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    // DateTime equality compares the full timestamp, so moving 3 March 09:00 to 3
                    // March 17:00 counts as a change and calls AddConditionalIsDirty, even though
                    // OnInitialised only looks at the date part.
                    if (!Equals(base.Entity.DueDate, value))
                    {
                        base.Entity.DueDate = value;
                        AddConditionalIsDirty();
                        // The due-state flags are not recalculated by this setter, so they keep
                        // the band chosen when the view model was built.
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// A three-state value: null and false compare as different in the setter, so changing null
        /// to false writes the entity and calls AddConditionalIsDirty.
        /// </summary>
        public bool? IsCritical
        {
            get { return base.Entity != null ? base.Entity.IsCritical : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    if (!Equals(base.Entity.IsCritical, value))
                    {
                        base.Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Not used by OnInitialised, so a completion date has no effect on the overdue flags; a
        /// completed job can still be flagged overdue.
        /// </summary>
        public DateTime? WOCompleteDate
        {
            get { return base.Entity != null ? base.Entity.WOCompleteDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnWOCompleteDateChanging(ref value);
                    if (!Equals(base.Entity.WOCompleteDate, value))
                    {
                        base.Entity.WOCompleteDate = value;
                        AddConditionalIsDirty();
                        OnWOCompleteDateChanged();
                    }
                    RaisePropertyChanged(() => WOCompleteDate);
                }
            }
        }

        /// <summary>
        /// Nullable like Frequency, so with no entity or no value the getter returns null rather
        /// than zero.
        /// </summary>
        public int? LeftHours
        {
            get { return base.Entity != null ? base.Entity.LeftHours : default(int?); }
            set
            {
                if (Entity != null)
                {
                    OnLeftHoursChanging(ref value);
                    if (!Equals(base.Entity.LeftHours, value))
                    {
                        base.Entity.LeftHours = value;
                        AddConditionalIsDirty();
                        OnLeftHoursChanged();
                    }
                    RaisePropertyChanged(() => LeftHours);
                }
            }
        }

        /// <summary>
        /// Three-state flag with the same boxed comparison as IsCritical: null to true or false is
        /// a change, true to true is not.
        /// </summary>
        public bool? IsRobLessThanReq
        {
            get { return base.Entity != null ? base.Entity.IsRobLessThanReq : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    OnIsRobLessThanReqChanging(ref value);
                    if (!Equals(base.Entity.IsRobLessThanReq, value))
                    {
                        base.Entity.IsRobLessThanReq = value;
                        AddConditionalIsDirty();
                        OnIsRobLessThanReqChanged();
                    }
                    RaisePropertyChanged(() => IsRobLessThanReq);
                }
            }
        }

        /// <summary>
        /// Plain string pass-through; an empty string and null are different values to Equals, so
        /// swapping one for the other calls AddConditionalIsDirty.
        /// </summary>
        public string AssignedToId
        {
            get { return base.Entity != null ? base.Entity.AssignedToId : default; }
            set
            {
                if (Entity != null)
                {
                    OnAssignedToIdChanging(ref value);
                    if (!Equals(base.Entity.AssignedToId, value))
                    {
                        base.Entity.AssignedToId = value;
                        AddConditionalIsDirty();
                        OnAssignedToIdChanged();
                    }
                    RaisePropertyChanged(() => AssignedToId);
                }
            }
        }

        public string VesselId
        {
            get { return base.Entity != null ? base.Entity.VesselId : default; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Equals(base.Entity.VesselId, value))
                    {
                        base.Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return base.Entity != null ? base.Entity.VesselName : default; }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!Equals(base.Entity.VesselName, value))
                    {
                        base.Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern; the getter returns null when no entity is wrapped.
        /// </summary>
        public string DwoId
        {
            get { return base.Entity != null ? base.Entity.DwoId : default; }
            set
            {
                if (Entity != null)
                {
                    OnDwoIdChanging(ref value);
                    if (!Equals(base.Entity.DwoId, value))
                    {
                        base.Entity.DwoId = value;
                        AddConditionalIsDirty();
                        OnDwoIdChanged();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Always wraps a brand new empty entity, so OnInitialised runs before any caller can set
        /// DueDate or Frequency.
        /// </summary>
        public DaughterCraftWorkBasketDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DaughterCraftWorkBasketDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any value it places on the new entity, such
            // as a due date, is what the flags and Interval are derived from.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an entity supplied by the caller; the third base argument is false here and true
        /// in the constructor above, which supplies a new entity.
        /// </summary>
        public DaughterCraftWorkBasketDetailsResponseViewModel(EvraTo.Framework.Common.Model.Marine.DaughterCraft.DaughterCraftWorkBasketDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Derives the flags and Interval from the supplied entity's DueDate, Frequency and
            // FrequencyTypeShortCode as they are at this point; a null entity leaves all three
            // getters null and so sets IsDue and an empty Interval.
            OnInitialised();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sorts the job into one of three bands by comparing the date part of DueDate with the
        /// local clock. Overdue this month: due on or after the first day of the current month but
        /// before today. For example, on 15 March a job due on 3 March falls here. Overdue from
        /// earlier: due before the first of the current month, such as 28 February on that same
        /// day. Everything else counts as due: a due date of today or later, and a missing due
        /// date. The flags are only set to true and never reset, so calling this again after
        /// DueDate changes can leave more than one of them set.
        /// </summary>
        public void OnInitialised()
        {
            // Today is excluded by the strict less-than, so a job due today counts as due and not
            // as overdue. On the first day of a month the range is empty, because the first and
            // today are the same date.
            if (DueDate.HasValue && DueDate.Value.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) && DueDate.Value.Date < DateTime.Now.Date)
            {
                // Both ends of the range are compared as dates at midnight, so a time of day on
                // DueDate never moves a job between bands.
                IsOverDueVisible = true;
            }
            else if (DueDate.HasValue && DueDate.Value.Date < new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
            {
                // On 1 April a job due 31 March lands here: it fails the first test because 31
                // March is before 1 April, and the range of the first test is empty on that day
                // anyway.
                IsOverduePeriodVisible = true;
            }
            else
            {
                // Reached for a null DueDate and for any date from today onward; for example, on
                // 15 March a job due 20 March, or one due that same day, sets only this flag.
                IsDue = true;
            }

            // String concatenation treats a null Frequency or a null short code as empty. For
            // example, 3 and "M" give "3M", while null and "M" give just "M".
            Interval = Frequency + FrequencyTypeShortCode;
        }
        #endregion
        /// <summary>
        /// Each field has a Changing hook that receives the proposed value by ref and a Changed
        /// hook that runs only after the entity holds a different value; hooks left unimplemented
        /// are removed by the compiler along with their calls.
        /// </summary>
        partial void OnScheduleTaskIdChanging(ref string value);
        partial void OnScheduleTaskIdChanged();
        partial void OnWorkOrderIdChanging(ref string value);
        partial void OnWorkOrderIdChanged();
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnJobIdChanging(ref string value);
        partial void OnJobIdChanged();
        partial void OnJobNameChanging(ref string value);
        partial void OnJobNameChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnWorkOrderStatusIdChanging(ref string value);
        partial void OnWorkOrderStatusIdChanged();
        partial void OnWorkOrderStatusDescriptionChanging(ref string value);
        partial void OnWorkOrderStatusDescriptionChanged();
        partial void OnJobTypeIdChanging(ref string value);
        partial void OnJobTypeIdChanged();
        partial void OnTypeChanging(ref string value);
        partial void OnTypeChanged();
        partial void OnJobTypeDescriptionChanging(ref string value);
        partial void OnJobTypeDescriptionChanged();
        /// <summary>
        /// The ref int? lets a hook replace or clear the count before it is compared with the
        /// stored value.
        /// </summary>
        partial void OnFrequencyChanging(ref int? value);
        partial void OnFrequencyChanged();
        partial void OnFrequencyTypeShortCodeChanging(ref string value);
        partial void OnFrequencyTypeShortCodeChanged();
        partial void OnResponsibleRankIdChanging(ref string value);
        partial void OnResponsibleRankIdChanged();
        partial void OnResponsibleRankShortCodeChanging(ref string value);
        partial void OnResponsibleRankShortCodeChanged();
        partial void OnResponsibleRankDescriptionChanging(ref string value);
        partial void OnResponsibleRankDescriptionChanged();
        /// <summary>
        /// A hook here sees the new date before the comparison, so it could normalise it, for
        /// example to midnight, and thus decide whether the setter counts a change.
        /// </summary>
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnIsCriticalChanging(ref bool? value);
        partial void OnIsCriticalChanged();
        partial void OnWOCompleteDateChanging(ref DateTime? value);
        partial void OnWOCompleteDateChanged();
        partial void OnLeftHoursChanging(ref int? value);
        partial void OnLeftHoursChanged();
        partial void OnIsRobLessThanReqChanging(ref bool? value);
        partial void OnIsRobLessThanReqChanged();
        partial void OnAssignedToIdChanging(ref string value);
        partial void OnAssignedToIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnDwoIdChanging(ref string value);
        /// <summary>
        /// As with the other Changed hooks, this one runs only when the value really differs, and
        /// after AddConditionalIsDirty but before PropertyChanged is raised.
        /// </summary>
        partial void OnDwoIdChanged();
    }
}
