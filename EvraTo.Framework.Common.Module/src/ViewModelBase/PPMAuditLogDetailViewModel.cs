/*
 * Wraps a PPMAuditLogDetail entity for binding and exposes its log timestamps, event, field, user
 * and old and new values as properties. Each setter writes through only when an entity is present
 * and calls AddConditionalIsDirty only when the value differs. Any assignment that reaches the
 * entity raises property-changed. OnInitialised derives two date-only values from the timestamps:
 * UTCDate, stored on the entity, and LocalDate, which lives only in this view model.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PPMAuditLogDetailViewModel : BaseEntityWrapper<PPMAuditLogDetail>
    {
        /// <summary>
        /// Leaves Entity unset, so until one is assigned every getter returns its type's default
        /// and every setter is ignored.
        /// </summary>
        public PPMAuditLogDetailViewModel()
        {
        }

        /// <summary>
        /// Passes the entity and navigation context straight to the BaseEntityWrapper constructor.
        /// </summary>
        public PPMAuditLogDetailViewModel(PPMAuditLogDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        public DateTime LogDateLocal
        {
            // Returns default(DateTime), not an error, when no entity is wrapped.
            get { return Entity == null ? default(DateTime) : Entity.LogDateLocal; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares the boxed DateTime values, so an identical timestamp
                    // does not reach AddConditionalIsDirty but still raises the change
                    // notification.
                    if (!Object.Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }

        public DateTime LogDateUTC
        {
            get { return Entity == null ? default(DateTime) : Entity.LogDateUTC; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }

        public string Event
        {
            get
            {
                // Returns null when no entity is wrapped, since that is default(string).
                return Entity == null ? default(string) : Entity.Event;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on strings compares contents, so assigning an equal string
                    // skips AddConditionalIsDirty. Null and an empty string count as different
                    // values.
                    if (!Object.Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Event);
                }
            }
        }

        public string FieldDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.FieldDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FieldDescription, value))
                    {
                        Entity.FieldDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FieldDescription);
                }
            }
        }

        public string UserName
        {
            get
            {
                return Entity == null ? default(string) : Entity.UserName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }

        public string OldValue
        {
            get
            {
                return Entity == null ? default(string) : Entity.OldValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OldValue);
                }
            }
        }

        public string NewValue
        {
            get
            {
                return Entity == null ? default(string) : Entity.NewValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewValue);
                }
            }
        }

        public string UserRole
        {
            get
            {
                return Entity == null ? default(string) : Entity.UserRole;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserRole);
                }
            }
        }
        DateTime _utcDate;
        /// <summary>
        /// Backing store for LocalDate. It is never written to the entity, so setting it never
        /// calls AddConditionalIsDirty.
        /// </summary>
        DateTime _localDate;
        /// <summary>
        /// Truncates both timestamps to midnight with .Date, so a time of 14:35 becomes 00:00 of
        /// the same day. UTCDate goes through its entity-backed setter, so a differing stored value
        /// is overwritten and AddConditionalIsDirty is called. LocalDate only updates its field.
        /// </summary>
        void OnInitialised()
        {
            // Reads LogDateUTC through the property, so with no entity this yields
            // default(DateTime), and the UTCDate setter then ignores it.
            UTCDate = LogDateUTC.Date;
            LocalDate = LogDateLocal.Date;
        }
        /// <summary>
        /// Raises a notification on every assignment, even an unchanged value, because there is no
        /// equality check here.
        /// </summary>
        public DateTime LocalDate
        {
            get { return _localDate; }
            set
            {
                _localDate = value;
                RaisePropertyChanged(() => LocalDate);
            }
        }

        public DateTime UTCDate
        {
            // Unlike LocalDate, this reads and writes Entity.UTCDate, so assignments change the
            // wrapped entity and may call AddConditionalIsDirty.
            get { return Entity != null ? Entity.UTCDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UTCDate, value))
                    {
                        Entity.UTCDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UTCDate);
                }
            }
        }
    }
}
