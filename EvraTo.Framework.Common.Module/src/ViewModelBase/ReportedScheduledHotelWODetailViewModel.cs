/*
 * Exposes a ReportedScheduledHotelWODetail record to a screen as bindable properties that read
 * from and write to the wrapped entity. Each getter returns the entity's field, and each setter
 * writes the value through, calls AddConditionalIsDirty on a real change and raises
 * PropertyChanged. The only constructor passes the entity and navigation context to the base
 * wrapper without further setup.
 */
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a ReportedScheduledHotelWODetail for display. It adds no hooks, callbacks or
    /// validations, only the shared pass-through properties.
    /// </summary>
    public class ReportedScheduledHotelWODetailViewModel : BaseEntityWrapper<ReportedScheduledHotelWODetail>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public ReportedScheduledHotelWODetailViewModel(ReportedScheduledHotelWODetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// With no entity, the getters return null or false and the setters are ignored. Only a
        /// changed value marks the model dirty, while PropertyChanged is always raised.
        /// </summary>
        public string HdwId
        {
            // A null entity yields null here, so bindings can evaluate before the record is
            // supplied.
            get { return Entity == null ? null : Entity.HdwId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals(a, b) is true for two nulls and otherwise uses string
                    // equality, so setting HdwId from null to null, or to the same text, changes
                    // nothing but still notifies.
                    if (!Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HdwId);
                }
            }
        }
        /// <summary>
        /// Independent of HdwId; changing one never touches the other.
        /// </summary>
        public string HrwId
        {
            get { return Entity == null ? null : Entity.HrwId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HrwId, value))
                    {
                        Entity.HrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HrwId);
                }
            }
        }
        public string PjlId
        {
            get { return Entity == null ? null : Entity.PjlId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjlId, value))
                    {
                        Entity.PjlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjlId);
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
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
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
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        /// <summary>
        /// StatusDescription and StatusShortCode are separate fields with no link in this class, so
        /// updating one does not refresh the other.
        /// </summary>
        public string StatusDescription
        {
            get { return Entity == null ? null : Entity.StatusDescription; }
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
        public string StatusShortCode
        {
            get { return Entity == null ? null : Entity.StatusShortCode; }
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
        public string RemarkAndFinding
        {
            get { return Entity == null ? null : Entity.RemarkAndFinding; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RemarkAndFinding, value))
                    {
                        Entity.RemarkAndFinding = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemarkAndFinding);
                }
            }
        }
        /// <summary>
        /// Stored independently of AfterCondition; no rule here compares the two.
        /// </summary>
        public string BeforeCondition
        {
            get { return Entity == null ? null : Entity.BeforeCondition; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BeforeCondition, value))
                    {
                        Entity.BeforeCondition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BeforeCondition);
                }
            }
        }
        public string AfterCondition
        {
            get { return Entity == null ? null : Entity.AfterCondition; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AfterCondition, value))
                    {
                        Entity.AfterCondition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AfterCondition);
                }
            }
        }
        /// <summary>
        /// The nullable date is boxed for comparison: two empty values are equal, and two dates are
        /// equal only when their ticks match, whatever their DateTimeKind, so a different time on
        /// the same day counts as a change.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity == null ? null : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        /// <summary>
        /// Compared the same way as DueDate, so writing null over a stored date marks the model
        /// dirty.
        /// </summary>
        public DateTime? WorkDoneDate
        {
            get { return Entity == null ? null : Entity.WorkDoneDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }
        /// <summary>
        /// Returns false when no entity is set, so bindings never see null.
        /// </summary>
        public bool IsReportFormMigrationRequired
        {
            get { return Entity == null ? false : Entity.IsReportFormMigrationRequired; }
            set
            {
                if (Entity != null)
                {
                    // The bool is boxed for the comparison, so writing true over true is no
                    // change.
                    if (!Equals(Entity.IsReportFormMigrationRequired, value))
                    {
                        Entity.IsReportFormMigrationRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReportFormMigrationRequired);
                }
            }
        }
        /// <summary>
        /// Held as a string id and passed through as is; no lookup or validation happens in this
        /// class.
        /// </summary>
        public string IntervalTypeId
        {
            get { return Entity == null ? null : Entity.IntervalTypeId; }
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
    }    
}
