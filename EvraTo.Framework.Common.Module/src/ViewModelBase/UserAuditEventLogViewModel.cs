/*
 * Wraps a UserAuditEventLog entry so that one audit record, with its times, event, values and
 * user, can be bound in the UI. Each property reads through to the entity, giving null or the
 * type's default when there is none, and writes back only while an entity is present. A write
 * raises a change notification, and a real change also asks for the dirty mark. The constructors
 * either wrap a given entry or create an empty one, and both paths default isStartMarkingDirty to
 * true.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a UserAuditEventLog entry for display. The setters still mark the wrapper dirty like
    /// any editable wrapper.
    /// </summary>
    public class UserAuditEventLogViewModel : BaseEntityWrapper<UserAuditEventLog>
    {
        #region Properties

        /// <summary>
        /// Both the UTC and the local time are stored separately; setting one does not recompute
        /// the other.
        /// </summary>
        public DateTime LogDateUTC
        {
            get
            {
                return Entity?.LogDateUTC ?? default(DateTime);
            }

            set
            {
                if (Entity != null)
                {
                    // DateTime equality ignores Kind, so a value with the same ticks but another
                    // Kind is not treated as a change and is not stored.
                    if (!object.Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogDateUTC);
                }
            }
        }

        /// <summary>
        /// With no entity this reads DateTime.MinValue, the same default as the UTC value.
        /// </summary>
        public DateTime LogDateLocal
        {
            get
            {
                return Entity?.LogDateLocal ?? default(DateTime);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogDateLocal);
                }
            }
        }

        public string Event
        {
            get
            {
                return Entity?.Event;
            }

            set
            {
                if (Entity != null)
                {
                    // Only a different string marks the wrapper dirty; reassigning the same text
                    // just raises the notification.
                    if (!object.Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Event);
                }
            }
        }

        public string Description
        {
            get
            {
                // With no entity this reads null, so bindings show an empty description.
                return Entity?.Description;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// The old and new values are plain strings, and comparison is ordinal equality through
        /// object.Equals, so a change in case counts as a change.
        /// </summary>
        public string OldValue
        {
            get
            {
                return Entity?.OldValue;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OldValue);
                }
            }
        }

        public string NewValue
        {
            get
            {
                return Entity?.NewValue;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NewValue);
                }
            }
        }

        public string UserName
        {
            get
            {
                // The user name is passed through as given, with no check against UserRole.
                return Entity?.UserName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UserName);
                }
            }
        }

        public string UserRole
        {
            get
            {
                return Entity?.UserRole;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UserRole);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public UserAuditEventLogViewModel(UserAuditEventLog entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The given entity is wrapped as it is; the third base argument is false here, where the
        /// constructors that create their own entity pass true.
        /// </summary>
        public UserAuditEventLogViewModel(UserAuditEventLog entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument form with isStartMarkingDirty set to true.
        /// </summary>
        public UserAuditEventLogViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A fresh, empty UserAuditEventLog is created, so Entity is not null and the setters store
        /// values from the start.
        /// </summary>
        public UserAuditEventLogViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UserAuditEventLog(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity or context of its own; the wrapper starts with whatever the base
        /// class's parameterless constructor sets up.
        /// </summary>
        public UserAuditEventLogViewModel()
        {
        }

        #endregion
    }
}
