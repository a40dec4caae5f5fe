/*
 * Exposes a ReportDefinitionAuditLog entity held by the base wrapper as six bindable properties:
 * two timestamps and four strings. Every property reads straight through to Entity and writes
 * straight back into it, so the entity is the only store of state and the view model keeps no
 * copies. Each setter follows the same order: compare, write, mark dirty, then raise the change
 * notification.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ReportDefinitionAuditLogViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.ReportDefinitionAuditLog>
    {
        public DateTime LogDateUTC
        {
            // With no entity attached the getter yields DateTime.MinValue, the default, rather
            // than throwing, so a binding shown before Entity is set displays that value.
            get { return Entity == null ? default(DateTime) : Entity.LogDateUTC; }
            set
            {
                // When Entity is null the assignment is dropped silently and no change
                // notification is raised, so a value entered before an entity is attached is lost.
                if (Entity != null)
                {
                    // object.Equals boxes both DateTime values and compares them by value, so
                    // assigning the same instant again skips the write and leaves the dirty state
                    // untouched.
                    if (!object.Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so re-assigning the current value
                    // still notifies listeners; only the dirty marking depends on an actual
                    // change.
                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }
        public DateTime LogDate
        {
            get { return Entity == null ? default(DateTime) : Entity.LogDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDate, value))
                    {
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDate);
                }
            }
        }
        public String Event
        {
            // For the string properties the default is null, so a bound text field shows empty
            // when no entity is attached.
            get { return Entity == null ? default(String) : Entity.Event; }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive: changing "Run" to
                    // "run" counts as a change and marks the wrapper dirty, while null to null
                    // does not.
                    if (!object.Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Event);
                }
            }
        }
        public String ActionMessage
        {
            get { return Entity == null ? default(String) : Entity.ActionMessage; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionMessage, value))
                    {
                        Entity.ActionMessage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionMessage);
                }
            }
        }
        public String UpdatedBy
        {
            get { return Entity == null ? default(String) : Entity.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        public String UpdatorRole
        {
            get { return Entity == null ? default(String) : Entity.UpdatorRole; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatorRole, value))
                    {
                        Entity.UpdatorRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatorRole);
                }
            }
        }
    }
}
