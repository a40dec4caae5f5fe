/*
 * Wraps an AssociatedJob entity as a bindable view model. Each public property reads through to
 * the wrapped entity, and returns null or false when there is no entity. A write to a property
 * runs its changing hook, then writes to the entity and calls AddConditionalIsDirty only when the
 * value really differs, then runs its changed hook, and raises a change notification on every
 * write. The constructors either wrap an existing entity or build a new one, then run the
 * OnCreated and OnInitialised hooks in a fixed order. The read-only Interval text is built from
 * IntervalValue and IntervalType.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AssociatedJobViewModel : BaseEntityWrapper<AssociatedJob>
    {
        #region Partial Codes

        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="AssociatedJobViewModel"/> class.</summary>
        /// <param name="entity">The source AssociatedJob.</param>
        public AssociatedJobViewModel(AssociatedJob entity, INavigationContext context)
             : this(entity, context, true)
        {

        }

        /// <summary>Initializes a new instance of the <see cref="AssociatedJobViewModel"/> class.</summary>
        /// <param name="entity">The source AssociatedJob.</param>
        public AssociatedJobViewModel(AssociatedJob entity, INavigationContext context, bool isStartMarkingDirty)
             : base(entity, context, false, isStartMarkingDirty)
        {
            // For an existing entity only OnInitialised runs, and false goes to the base as its
            // third argument. OnCreated is kept for the path that builds its own entity.
            OnInitialised();
        }

        /// <summary>Initializes a new instance of the <see cref="AssociatedJobViewModel"/> class.</summary>
        public AssociatedJobViewModel(INavigationContext context)
             : this(context, true)
        {

        }

        /// <summary>Initializes a new instance of the <see cref="AssociatedJobViewModel"/> class.</summary>
        public AssociatedJobViewModel(INavigationContext context, bool isStartMarkingDirty)
             : base(new AssociatedJob(), context, true, isStartMarkingDirty)
        {
            // This path creates its own AssociatedJob and passes true to the base, then runs
            // OnCreated before OnInitialised, so anything set at creation is already in place when
            // initialisation runs.
            OnCreated();
            OnInitialised();
        }

        /// <summary>Initializes a new instance of the <see cref="AssociatedJobViewModel"/> class.</summary>
        public AssociatedJobViewModel()
        {
        }

        /// <summary>
        /// Reached only from the constructor that builds a new AssociatedJob, and always before
        /// OnInitialised.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Runs last in both the entity constructor and the context-only constructor. The
        /// parameterless constructor calls neither hook.
        /// </summary>
        private void OnInitialised()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Every mapped property below follows the same steps: read through to the entity, and on
        /// write run the changing hook, compare, store, call AddConditionalIsDirty, run the changed
        /// hook, then notify.
        /// </summary>
        public string PajId
        {
            get
            {
                // With no wrapped entity the getter returns null and does not throw, so a binding
                // against an empty wrapper shows nothing.
                return Entity != null ? Entity.PajId : null;
            }
            set
            {
                // When Entity is null the whole assignment is dropped without any notice: no hook
                // runs and no notification is raised.
                if (Entity != null)
                {
                    // The value is passed by ref, so the hook can replace it before the comparison
                    // and the store, and the replaced value is what reaches the entity.
                    OnPajIdChanging(ref value);
                    // object.Equals treats two nulls as equal, so assigning null over null, or the
                    // same string, skips the store, the dirty call and the changed hook.
                    if (!object.Equals(Entity.PajId, value))
                    {
                        Entity.PajId = value;
                        // The dirty call sits inside the equality check, so assigning a value
                        // equal to the current one never marks the wrapper dirty.
                        AddConditionalIsDirty();
                        OnPajIdChanged();
                    }
                    // The notification is outside the equality check, so it fires on every write
                    // to a non-null entity, including writes that change nothing.
                    RaisePropertyChanged(() => PajId);
                }
            }
        }

        public string VesId
        {
            get
            {
                return Entity != null ? Entity.VesId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string PwoId
        {
            get
            {
                return Entity != null ? Entity.PwoId : null;
            }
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

        /// <summary>
        /// When there is no entity this getter returns false, which a caller cannot tell apart from
        /// a stored false.
        /// </summary>
        public bool IsReported
        {
            get
            {
                return Entity != null ? Entity.IsReported : false;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsReportedChanging(ref value);
                    // For bool the two values are boxed before object.Equals compares them, but
                    // the result is still a comparison by value: true against true counts as
                    // unchanged.
                    if (!object.Equals(Entity.IsReported, value))
                    {
                        Entity.IsReported = value;
                        AddConditionalIsDirty();
                        OnIsReportedChanged();
                    }
                    RaisePropertyChanged(() => IsReported);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : false;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Nullable date; null means no due date and is a valid stored value.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return Entity != null ? Entity.DueDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    // Example: if DueDate is null and null is assigned again, Equals(null, null)
                    // is true, so nothing is stored and no dirty call is made, yet DueDate is
                    // still notified.
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity != null ? Entity.ComponentName : null;
            }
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

        public string JobName
        {
            get
            {
                return Entity != null ? Entity.JobName : null;
            }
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
        /// IntervalValue is one of the two parts of the Interval text, so a null here gives
        /// Interval with an empty number part.
        /// </summary>
        public int? IntervalValue
        {
            get
            {
                return Entity != null ? Entity.IntervalValue : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnIntervalValueChanging(ref value);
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

        /// <summary>
        /// IntervalType gives the text after the space in Interval.
        /// </summary>
        public string IntervalType
        {
            get
            {
                return Entity != null ? Entity.IntervalType : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnIntervalTypeChanging(ref value);
                    if (!object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                        OnIntervalTypeChanged();
                    }
                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }

        /// <summary>
        /// A short code and its longer partner text are stored and notified on their own; setting
        /// one never updates the other here.
        /// </summary>
        public string StatusShortCode
        {
            get
            {
                return Entity != null ? Entity.StatusShortCode : null;
            }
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

        public string Status
        {
            get
            {
                return Entity != null ? Entity.Status : null;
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

        /// <summary>
        /// As with the status pair, ResponsibleRankShortCode and ResponsibleRank are independent
        /// setters.
        /// </summary>
        public string ResponsibleRankShortCode
        {
            get
            {
                return Entity != null ? Entity.ResponsibleRankShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankShortCodeChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankShortCodeChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }

        public string ResponsibleRank
        {
            get
            {
                return Entity != null ? Entity.ResponsibleRank : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankChanging(ref value);
                    if (!object.Equals(Entity.ResponsibleRank, value))
                    {
                        Entity.ResponsibleRank = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRank);
                }
            }
        }

        public string JobTypeShortCode
        {
            get
            {
                return Entity != null ? Entity.JobTypeShortCode : null;
            }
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

        public string JobTypeDescription
        {
            get
            {
                return Entity != null ? Entity.JobTypeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeDescriptionChanging(ref value);
                    if (!object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                        OnJobTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        /// <summary>
        /// A nullable date with the same null rules as DueDate.
        /// </summary>
        public DateTime? LastCompletedDate
        {
            get
            {
                return Entity != null ? Entity.LastCompletedDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnLastCompletedDateChanging(ref value);
                    if (!object.Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                        OnLastCompletedDateChanged();
                    }
                    RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }

        /// <summary>
        /// This field holds the last string built by the Interval getter and is overwritten on each
        /// read.
        /// </summary>
        private string _interval;
        /// <summary>
        /// Read-only and worked out again on every get from the current IntervalValue and
        /// IntervalType.
        /// </summary>
        public string Interval
        {
            get
            {
                // String concatenation turns null into empty text. For example, 30 and "Days" give
                // "30 Days", null and "Days" give " Days", and two nulls give a single space.
                return _interval = IntervalValue + " " + IntervalType;
            }
        }


        #endregion

        #region Validations

        #endregion

        #region Attachments

        #endregion

        #region Extra Codes

        #endregion

        #region Methods


        #endregion

        #region Life Cycle Methods

        #endregion

        #region Functionalities

        #endregion

        #region On Changed Methods
        /// <summary>
        /// Each changing hook gets the incoming value by ref before the equality check, so a change
        /// made here decides whether the property counts as changed at all.
        /// </summary>
        private void OnPajIdChanging(ref string value)
        {
        }

        /// <summary>
        /// Each changed hook runs only after the new value is stored and AddConditionalIsDirty has
        /// been called, and before the property notification.
        /// </summary>
        private void OnPajIdChanged()
        {
        }

        private void OnVesIdChanging(ref string value)
        {
        }

        private void OnVesIdChanged()
        {
        }

        private void OnPwoIdChanging(ref string value)
        {
        }

        private void OnPwoIdChanged()
        {
        }

        private void OnIsReportedChanging(ref bool value)
        {
        }

        private void OnIsReportedChanged()
        {
        }

        private void OnIsDeletedChanging(ref bool value)
        {
        }

        private void OnIsDeletedChanged()
        {
        }

        private void OnDueDateChanging(ref DateTime? value)
        {
        }

        private void OnDueDateChanged()
        {
        }

        private void OnComponentNameChanging(ref string value)
        {
        }

        private void OnComponentNameChanged()
        {
        }

        private void OnJobNameChanging(ref string value)
        {
        }

        private void OnJobNameChanged()
        {
        }

        private void OnIntervalValueChanging(ref int? value)
        {
        }

        private void OnIntervalValueChanged()
        {
        }

        private void OnIntervalTypeChanging(ref string value)
        {
        }

        private void OnIntervalTypeChanged()
        {
        }

        private void OnStatusShortCodeChanging(ref string value)
        {
        }

        private void OnStatusShortCodeChanged()
        {
        }

        private void OnStatusChanging(ref string value)
        {
        }

        private void OnStatusChanged()
        {
        }

        private void OnResponsibleRankShortCodeChanging(ref string value)
        {
        }

        private void OnResponsibleRankShortCodeChanged()
        {
        }

        private void OnResponsibleRankChanging(ref string value)
        {
        }

        private void OnResponsibleRankChanged()
        {
        }

        private void OnJobTypeShortCodeChanging(ref string value)
        {
        }

        private void OnJobTypeShortCodeChanged()
        {
        }

        private void OnJobTypeDescriptionChanging(ref string value)
        {
        }

        private void OnJobTypeDescriptionChanged()
        {
        }

        private void OnLastCompletedDateChanging(ref DateTime? value)
        {
        }

        /// <summary>
        /// The last changed hook, reached only when LastCompletedDate really differs from the
        /// stored value.
        /// </summary>
        private void OnLastCompletedDateChanged()
        {
        }
        #endregion

        #endregion
    }
}
