/*
 * Presents a work-order reschedule header record to the UI by wrapping it in a view model whose
 * properties read from and write to the wrapped entity. Each entity-backed setter writes only when
 * the value differs, then calls AddConditionalIsDirty and raises a property-changed notification.
 * When Entity is null, getters return null and setters do nothing, not even notify. Every
 * constructor finishes with OnInitialised, which builds the display-only Interval text from
 * IntervalValue and IntervalTypeShortName. Interval lives in a field rather than on the entity, so
 * setting it marks nothing dirty.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.HotelDefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HotelDefectWORescheduleHeaderDetailViewModel : BaseEntityWrapper<HotelDefectWORescheduleHeaderDetail>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HotelDefectWORescheduleHeaderDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new HotelDefectWORescheduleHeaderDetail(), context, true)
        {
            // OnInitialised runs after the base constructor has stored the entity, so it can read
            // the entity's values. For a fresh record, Interval stays null unless both source
            // values are already filled.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectWORescheduleHeaderDetailViewModel(HotelDefectWORescheduleHeaderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // This overload passes no flags, so the base constructor's defaults decide how change
            // tracking starts.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public HotelDefectWORescheduleHeaderDetailViewModel(HotelDefectWORescheduleHeaderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The caller's flag is forwarded alongside fixed false and true arguments. Their
            // meaning is defined by BaseEntityWrapper, not here.
            OnInitialised();
        }


        private DateTime? _dueDate;
        /// <summary>
        /// This field holds only the composed display text for Interval and is never copied back to
        /// the entity.
        /// </summary>
        private string _interval;

        #region [PROPERTIES, INDEXERS]

        public string HdwId
        {
            // A null entity yields null rather than throwing, so bindings made before an entity is
            // attached read as empty.
            get { return Entity == null ? null : Entity.HdwId; }
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals treats two nulls as equal and compares values rather
                    // than references. Assigning the same value again therefore leaves the dirty
                    // state alone.
                    if (!Equals(Entity.HdwId, value))
                    {
                        this.Entity.HdwId = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value did not change, so bound
                    // controls refresh on every assignment.
                    this.RaisePropertyChanged(() => this.HdwId);
                }
            }
        }

        public string DueDateIntervalTypeId
        {
            get { return Entity == null ? null : Entity.DueDateIntervalTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDateIntervalTypeId, value))
                    {
                        this.Entity.DueDateIntervalTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DueDateIntervalTypeId);
                }
            }
        }

        public string IntervalTypeShortName
        {
            get { return Entity == null ? null : Entity.IntervalTypeShortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalTypeShortName, value))
                    {
                        this.Entity.IntervalTypeShortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntervalTypeShortName);
                }
            }
        }

        public int? IntervalValue
        {
            // The conditional expression types as int?, so a missing entity gives a null
            // IntervalValue rather than zero.
            get { return Entity == null ? null : Entity.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        this.Entity.IntervalValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntervalValue);
                }
            }
        }

        public string JobName
        {
            get { return Entity == null ? null : Entity.JobName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        this.Entity.JobName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.JobName);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity == null ? null : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        public string Description
        {
            get { return Entity == null ? null : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public string GuidelineText
        {
            get { return Entity == null ? null : Entity.GuidelineText; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GuidelineText, value))
                    {
                        this.Entity.GuidelineText = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GuidelineText);
                }
            }
        }
        public string ScheduledJobIntervalType
        {
            get { return Entity == null ? null : Entity.ScheduledJobIntervalType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ScheduledJobIntervalType, value))
                    {
                        this.Entity.ScheduledJobIntervalType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ScheduledJobIntervalType);
                }
            }
        }
        #endregion [PROPERTIES, INDEXERS]

        partial void OnInitialised();
        /// <summary>
        /// The Interval text is built only when both parts are present. For example, IntervalValue
        /// 3 and IntervalTypeShortName " wk " give "3 wk". If the value is null, or the short name
        /// is null, empty or whitespace, Interval is left untouched.
        /// </summary>
        partial void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(this.IntervalTypeShortName)
               && this.IntervalValue.HasValue
                )
            {
                // Only the short name is trimmed; the number is formatted with int's default
                // ToString.
                Interval = this.IntervalValue.ToString() + " " + this.IntervalTypeShortName.Trim();
            }

        }


        /// <summary>
        /// The IntervalValue and IntervalTypeShortName setters do not refresh this text. After a
        /// later edit of either one, it keeps the value composed at construction until someone
        /// assigns it directly.
        /// </summary>
        public string Interval
        {
            get { return _interval; }
            set
            {
                // There is no equality check here. Every assignment notifies, and nothing reaches
                // the entity or the dirty tracking.
                _interval = value;
                RaisePropertyChanged(() => Interval);
            }
        }

        /// <summary>
        /// The due date of the work order being rescheduled.
        /// </summary>
        public DateTime? DueDate
        {
            // The getter reads the entity directly, and the setter writes there too, so the record
            // always holds the current due date.
            get { return this.Entity == null ? null : this.Entity.DueDate; }
            set
            {
                if (this.Entity != null)
                {
                    // This follows the same compare, write, mark-dirty, then notify order as the
                    // properties above. A DateTime? holding the same instant is treated as
                    // unchanged.
                    if (!Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }
    }
}
