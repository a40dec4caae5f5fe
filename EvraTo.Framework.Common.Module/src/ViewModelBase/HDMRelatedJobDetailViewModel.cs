/*
 * Exposes each field of a wrapped HDMRelatedJobDetail record as a bindable property, reading from
 * and writing to the record that BaseEntityWrapper holds as Entity. Every property follows the
 * same pattern. The getter falls back to a type default when no record is wrapped. The setter
 * writes only when a record exists, calls AddConditionalIsDirty only when the value actually
 * differs, and then raises a change notification. This class keeps no state of its own, so the
 * wrapped record is the only place the values live.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Framework.Common.ViewModel;
    /// <summary>
    /// The constructor passes both the record and the navigation context straight to the base
    /// class, and does no checks of its own. The properties below handle a null Entity themselves.
    /// </summary>
    public class HDMRelatedJobDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.HotelDefectManager.HDMRelatedJobDetail>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HDMRelatedJobDetailViewModel(EvraTo.Contracts.Custom.HotelDefectManager.HDMRelatedJobDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Mirrors Entity.WorkOrderId. The same read, compare, write and notify shape repeats in
        /// every property of this class, so a change to the pattern has to be made in each one.
        /// </summary>
        public System.String WorkOrderId
        {
            // Reading before a record is wrapped returns null instead of throwing, so a binding
            // can show an empty field.
            get { return Entity == null ? null : Entity.WorkOrderId; }
            set
            {
                // With no record wrapped, the assignment is dropped silently and no notification
                // is raised, so a bound control keeps showing the getter's null.
                if (Entity != null)
                {
                    // Object.Equals compares strings by content and treats two nulls as equal, so
                    // assigning null over null, or "A" over "A", skips the write.
                    if (!Object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        // Dirty marking happens only on a real change. For example, setting "WO-2"
                        // over "WO-1" writes and marks, while setting "WO-1" again does neither.
                        this.AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so every assignment to a wrapped record
                    // raises a notification, even when the value is unchanged.
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }

        public System.String WorkOrderName
        {
            get { return Entity == null ? null : Entity.WorkOrderName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderName, value))
                    {
                        Entity.WorkOrderName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderName);
                }
            }
        }

        public System.String DefectId
        {
            get { return Entity == null ? null : Entity.DefectId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DefectId, value))
                    {
                        Entity.DefectId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectId);
                }
            }
        }

        public System.String DefectDescription
        {
            get { return Entity == null ? null : Entity.DefectDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DefectDescription, value))
                    {
                        Entity.DefectDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectDescription);
                }
            }
        }

        public System.String JobType
        {
            get { return Entity == null ? null : Entity.JobType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        /// <summary>
        /// For DateTime? both sides box to either null or a DateTime. Null against a date counts as
        /// a change, while two equal dates do not.
        /// </summary>
        public System.DateTime? DueDate
        {
            // Null here means either that no record is wrapped or that the record has no due date;
            // this property cannot tell the two apart.
            get { return Entity == null ? null : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public System.String StatusId
        {
            get { return Entity == null ? null : Entity.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public System.String StatusShortCode
        {
            get { return Entity == null ? null : Entity.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public System.String StatusDescription
        {
            get { return Entity == null ? null : Entity.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// Interval is non-nullable, so the getter reports 0 when no record is wrapped, which looks
        /// the same as a stored interval of 0.
        /// </summary>
        public System.Int32 Interval
        {
            get { return Entity == null ? 0 : Entity.Interval; }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed before the comparison, but Object.Equals still compares
                    // them by value. So 3 against 5 is a change, and 5 against 5 is not.
                    if (!Object.Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        public System.String IntervalType
        {
            get { return Entity == null ? null : Entity.IntervalType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }

        public System.String JobGuidelineText
        {
            get { return Entity == null ? null : Entity.JobGuidelineText; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobGuidelineText, value))
                    {
                        Entity.JobGuidelineText = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobGuidelineText);
                }
            }
        }

        public System.String JobDescription
        {
            get { return Entity == null ? null : Entity.JobDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        /// <summary>
        /// Falls back to false when no record is wrapped, so an unbound view shows the flag as
        /// unset.
        /// </summary>
        public System.Boolean ReportFormRequired
        {
            get { return Entity == null ? false : Entity.ReportFormRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportFormRequired, value))
                    {
                        Entity.ReportFormRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportFormRequired);
                }
            }
        }

        /// <summary>
        /// Same shape as ReportFormRequired: false when no record is wrapped. Switching true to
        /// false, or back, marks dirty once for each actual change.
        /// </summary>
        public System.Boolean IsJobCompleted
        {
            get { return Entity == null ? false : Entity.IsJobCompleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsJobCompleted, value))
                    {
                        Entity.IsJobCompleted = value;
                        this.AddConditionalIsDirty();
                    }
                    // The property is named through a lambda expression, so a rename done by
                    // refactoring also updates this reference.
                    RaisePropertyChanged(() => IsJobCompleted);
                }
            }
        }

    }
}
