/*
 * Exposes a weekly-minutes audit-log record as bindable string properties that read and write the
 * wrapped Entity directly, so the view model keeps no copy of these values. Each setter stores the
 * value and calls AddConditionalIsDirty only when the value really changes, then raises a change
 * notification. With no Entity, reads give null and writes are dropped. Constructors either wrap a
 * given record or build a new empty one.
 */
using System;
using EvraTo.Contracts.Custom.WeeklyMinutes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WeeklyMinuteAuditLogViewModel : BaseEntityWrapper<WeeklyMinuteAuditLog>
    {

        /// <summary>
        /// The getter returns null while no Entity is wrapped, so bindings show an empty value
        /// instead of throwing.
        /// </summary>
        public string Event
        {
            get { return Entity == null ? default(string) : Entity.Event; }
            // Every property here uses this setter pattern. A null Entity makes the assignment a
            // no-op with no notification. Otherwise the value is stored and dirty-tracked only on
            // a real change, and the notification fires either way. For example, setting "Saved"
            // when Event is already "Saved" raises PropertyChanged but skips
            // AddConditionalIsDirty.
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats null and empty as
                    // different, so replacing null with "" counts as a change and marks the
                    // record.
                    if (!object.Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the equality check, so listeners are notified even
                    // when the value did not change.
                    RaisePropertyChanged(() => Event);
                }
            }
        }

        public string Description
        {
            get { return Entity == null ? default(string) : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string OldValue
        {
            get { return Entity == null ? default(string) : Entity.OldValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OldValue, value))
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
            get { return Entity == null ? default(string) : Entity.NewValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewValue);
                }
            }
        }
        public string UserName
        {
            get { return Entity == null ? default(string) : Entity.UserName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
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
            get { return Entity == null ? default(string) : Entity.UserRole; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserRole);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and delegates to the three-argument form.
        /// </summary>
        public WeeklyMinuteAuditLogViewModel(WeeklyMinuteAuditLog entity, INavigationContext context) : this(entity, context, true)
        {
        }
        /// <summary>
        /// A supplied record goes to the base with false as the third argument. The context-only
        /// constructors pass true together with a freshly created record instead.
        /// isStartMarkingDirty is forwarded unchanged.
        /// </summary>
        public WeeklyMinuteAuditLogViewModel(WeeklyMinuteAuditLog entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

		public WeeklyMinuteAuditLogViewModel(INavigationContext context) : this(context, true)
		{
		}
		/// <summary>
		/// Creates a new empty WeeklyMinuteAuditLog so the setters have an Entity to write into.
		/// </summary>
		public WeeklyMinuteAuditLogViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WeeklyMinuteAuditLog(), context, true, isStartMarkingDirty, true)
		{
        }
        /// <summary>
        /// Passes no entity or context to the base class, so the properties return null and ignore
        /// writes for as long as Entity is null.
        /// </summary>
        public WeeklyMinuteAuditLogViewModel()
        {
        }
    }
}
