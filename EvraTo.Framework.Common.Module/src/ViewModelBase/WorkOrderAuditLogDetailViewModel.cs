/*
 * Wraps a WorkOrderAuditLogDetail entity so the fields of one audit log entry can be bound: local
 * and UTC timestamps, event, action, comment, user name and role. Each property reads through to
 * Entity. On set, it writes back only when an entity exists, calls AddConditionalIsDirty only on a
 * real change, and then raises a change notification. Two constructors are declared: a
 * parameterless one and one taking an entity and a navigation context.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WorkOrderAuditLogDetailViewModel : BaseEntityWrapper<WorkOrderAuditLogDetail>
    {
        /// <summary>
        /// This relies entirely on the base parameterless constructor. If Entity is left null, the
        /// getters return defaults and the setters do nothing.
        /// </summary>
        public WorkOrderAuditLogDetailViewModel()
        {
        }

        /// <summary>
        /// This uses the base overload that takes just an entity and a context, leaving the other
        /// base settings to that overload.
        /// </summary>
        public WorkOrderAuditLogDetailViewModel(WorkOrderAuditLogDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }


        public DateTime LogDateLocal
        {
            // The property is non-nullable, so with no Entity the getter returns
            // default(DateTime), which is DateTime.MinValue rather than null.
            get { return Entity != null ? Entity.LogDateLocal : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so the same clock value
                    // tagged with a different Kind is not treated as a change.
                    if (!Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }

        /// <summary>
        /// This is stored separately from LogDateLocal, and setting one never updates the other.
        /// Any offset between them is whatever the caller assigns.
        /// </summary>
        public DateTime LogDateUTC
        {
            get { return Entity != null ? Entity.LogDateUTC : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogDateUTC, value))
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
            get { return Entity != null ? Entity.Event : null; }
            set
            {
                if (Entity != null)
                {
                    // Strings are compared ordinally and case-sensitively, so a change of letter
                    // case alone still calls AddConditionalIsDirty.
                    if (!Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Event);
                }
            }
        }
        public string Action
        {
            get { return Entity != null ? Entity.Action : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Action);
                }
            }
        }
        public string Comment
        {
            get { return Entity != null ? Entity.Comment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        /// <summary>
        /// With no Entity, this returns null and ignores assignments, as the other properties do.
        /// </summary>
        public string UserName
        {
            get { return Entity != null ? Entity.UserName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }
        public string UserRole
        {
            get { return Entity != null ? Entity.UserRole : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserRole);
                }
            }
        }
    }
}
