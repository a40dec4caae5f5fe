/*
 * Wraps a HazOccAuditLog record so its fields can be bound and edited, with each property reading
 * from and writing to the Entity that BaseEntityWrapper holds. The two constructors differ in
 * where the record comes from. One creates a fresh empty HazOccAuditLog and passes true as the
 * base's third argument; the other wraps a record the caller supplies and passes false. Both
 * forward isStartMarkingDirty, which defaults to true. Setters write only when a record exists,
 * call AddConditionalIsDirty only on an actual change, and raise a notification after every
 * assignment to a wrapped record.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    public class HazOccAuditLogViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.HazardousOccurrences.HazOccAuditLog>
    {
        #region Constructor

        /// <summary>
        /// Use this when no record exists yet. The new instance is created before the base
        /// constructor runs, so the wrapper starts with a record already in place.
        /// </summary>
        public HazOccAuditLogViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new EvraTo.Contracts.Custom.HazardousOccurrences.HazOccAuditLog(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Here the caller is responsible for providing the record. The only other difference in
        /// the base call is false instead of true as the third argument.
        /// </summary>
        public HazOccAuditLogViewModel(EvraTo.Contracts.Custom.HazardousOccurrences.HazOccAuditLog entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #endregion

        /// <summary>
        /// Every string property in this class shares the shape shown here and returns null when no
        /// record is wrapped.
        /// </summary>
        public System.String IalId
        {
            get { return Entity == null ? null : Entity.IalId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares string content, so assigning the same id again writes
                    // nothing and leaves the dirty state untouched.
                    if (!Object.Equals(Entity.IalId, value))
                    {
                        Entity.IalId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalId);
                }
            }
        }

        /// <summary>
        /// LogDate is a non-nullable DateTime, so the getter falls back to default(DateTime), which
        /// is DateTime.MinValue, when no record is wrapped.
        /// </summary>
        public System.DateTime LogDate
        {
            get { return Entity == null ? default : Entity.LogDate; }
            set
            {
                if (Entity != null)
                {
                    // Boxed DateTime values compare by tick count only. Two values that differ
                    // only in Kind count as equal, so they skip the write and the dirty mark.
                    if (!Object.Equals(Entity.LogDate, value))
                    {
                        Entity.LogDate = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification fires even when the date is unchanged, as long as a record
                    // is wrapped.
                    RaisePropertyChanged(() => LogDate);
                }
            }
        }

        public System.String Type
        {
            get { return Entity == null ? null : Entity.Type; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public System.String UpdatedBy
        {
            get { return Entity == null ? null : Entity.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public System.String UserName
        {
            get { return Entity == null ? null : Entity.UserName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }

        public System.String OldValue
        {
            get { return Entity == null ? null : Entity.OldValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OldValue);
                }
            }
        }

        /// <summary>
        /// NewValue is stored independently of OldValue; nothing here compares the two or keeps
        /// them in step.
        /// </summary>
        public System.String NewValue
        {
            get { return Entity == null ? null : Entity.NewValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewValue);
                }
            }
        }

        public System.String UserRole
        {
            get { return Entity == null ? null : Entity.UserRole; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserRole);
                }
            }
        }

        public System.String FieldName
        {
            get { return Entity == null ? null : Entity.FieldName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FieldName, value))
                    {
                        Entity.FieldName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FieldName);
                }
            }
        }

        public System.String Action
        {
            get { return Entity == null ? null : Entity.Action; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Action);
                }
            }
        }

        /// <summary>
        /// This is nullable, so a null result can mean either that no record is wrapped or that no
        /// update time is stored.
        /// </summary>
        public System.DateTime? UpdatedUTC
        {
            get { return Entity == null ? null : Entity.UpdatedUTC; }
            set
            {
                if (Entity != null)
                {
                    // Null over null is equal and skipped. Null over a time, or a time over null,
                    // is a change and marks dirty.
                    if (!Object.Equals(Entity.UpdatedUTC, value))
                    {
                        Entity.UpdatedUTC = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedUTC);
                }
            }
        }

        /// <summary>
        /// As with every setter here, assigning while Entity is null does nothing: no write, no
        /// dirty mark and no notification.
        /// </summary>
        public System.String EventDescription
        {
            get { return Entity == null ? null : Entity.EventDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EventDescription, value))
                    {
                        Entity.EventDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventDescription);
                }
            }
        }

    }
}
