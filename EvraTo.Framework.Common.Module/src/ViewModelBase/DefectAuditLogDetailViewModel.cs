/*
 * Wraps a DefectAuditLogDetail entity for data binding. Its two timestamps and its text fields
 * (action, description, old and new value, user name, user role and DaeId) are exposed as
 * properties that read and write straight through to the entity. Every setter follows the same
 * order: it ignores the call when no entity is attached, copies the value and calls
 * AddConditionalIsDirty only when the value differs from the stored one, then raises a change
 * notification. The constructors either wrap a supplied entity or create an empty one, and
 * isStartMarkingDirty defaults to true.
 */
using System;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;



namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DefectAuditLogDetailViewModel : BaseEntityWrapper<DefectAuditLogDetail>
    {

        /// <summary>
        /// With no entity attached, the getter yields default(DateTime), which is 0001-01-01
        /// 00:00:00, and the setter drops the value without raising any notification.
        /// </summary>
        public DateTime LogDateLocal
        {
            get { return Entity == null ? default(DateTime) : Entity.LogDateLocal; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind, so a value that
                    // differs only in Kind counts as unchanged and is not written.
                    if (!Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was unchanged, as long as an
                    // entity is attached.
                    RaisePropertyChanged(() => LogDateLocal);
                }
            }
        }

        public DateTime LogDateUTC
        {
            // No conversion happens between the local and UTC values; each is stored independently
            // of the other.
            get { return Entity == null ? default(DateTime) : Entity.LogDateUTC; }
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

        public string Action
        {
            // Returns null both when no entity is attached and when the entity's Action is null,
            // so callers cannot tell the two cases apart.
            get { return Entity?.Action; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and with case sensitivity, so "Open"
                    // replacing "open" counts as a change, while null replacing null does not.
                    if (!Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Action);
                }
            }
        }

        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string NewValue
        {
            get { return Entity?.NewValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewValue);
                }
            }
        }

        public string OldValue
        {
            get { return Entity?.OldValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OldValue);
                }
            }
        }

        public string UserName
        {
            get { return Entity?.UserName; }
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
            get { return Entity?.UserRole; }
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

        public string DaeId
        {
            get { return Entity?.DaeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DaeId, value))
                    {
                        Entity.DaeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DaeId);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public DefectAuditLogDetailViewModel(DefectAuditLogDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for a supplied entity, whereas the constructors
        /// that create their own entity pass true.
        /// </summary>
        public DefectAuditLogDetailViewModel(DefectAuditLogDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public DefectAuditLogDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly created DefectAuditLogDetail and passes true as the third base argument.
        /// </summary>
        public DefectAuditLogDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DefectAuditLogDetail(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
