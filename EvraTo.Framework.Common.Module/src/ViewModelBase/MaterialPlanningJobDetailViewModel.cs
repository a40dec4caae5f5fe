/*
 * Exposes a MaterialPlanningJobDetail entity to the UI through pass-through properties that read
 * from and write to the wrapped Entity. A setter does nothing without an entity. Otherwise it
 * stores the value and calls AddConditionalIsDirty only when the value differs, then raises a
 * change notification whether or not it did. The class declares no constructors, so the
 * compiler-supplied parameterless one, which calls the base parameterless constructor, is the only
 * way to create it.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every property forwards to the entity member of the same name; the wrapper holds no state of
    /// its own.
    /// </summary>
    public class MaterialPlanningJobDetailViewModel : BaseEntityWrapper<MaterialPlanningJobDetail>
    {
        public string PtrId
        {
            get { return Entity?.PtrId; }
            set
            {
                if (Entity != null)
                {
                    // The two-argument Equals is null-safe and compares strings by value, so
                    // assigning null over null, or the same text again, skips
                    // AddConditionalIsDirty.
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, even when the value was
                    // unchanged.
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity?.ComponentName; }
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

        public string PjbId
        {
            get { return Entity?.PjbId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals here behaves the same as the unqualified Equals in the first
                    // two properties: it is null-safe and value-based.
                    if (!Object.Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjbId);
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
                    if (!Object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string PgrId
        {
            get { return Entity?.PgrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public int JobInterval
        {
            // The property type is not nullable, so a missing entity reads as 0 and cannot be told
            // apart from a real interval of 0.
            get { return Entity?.JobInterval ?? 0; }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value. Assigning 30 over 30 skips
                    // AddConditionalIsDirty but still raises the notification.
                    if (!Object.Equals(Entity.JobInterval, value))
                    {
                        Entity.JobInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobInterval);
                }
            }
        }

        /// <summary>
        /// Nullable, so both a missing entity and an unset value read as null, while 0 is a real
        /// value. Changing null to 0 counts as a change and calls AddConditionalIsDirty.
        /// </summary>
        public int? JobFromInterval
        {
            get { return Entity?.JobFromInterval; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobFromInterval, value))
                    {
                        Entity.JobFromInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobFromInterval);
                }
            }
        }

        public string JobIntervalShortCode
        {
            get { return Entity?.JobIntervalShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobIntervalShortCode, value))
                    {
                        Entity.JobIntervalShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalShortCode);
                }
            }
        }

        public string JobIntervalDescription
        {
            get { return Entity?.JobIntervalDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobIntervalDescription, value))
                    {
                        Entity.JobIntervalDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalDescription);
                }
            }
        }

        /// <summary>
        /// Dates compare by tick value, and null against null counts as unchanged.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity?.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
    }
}
