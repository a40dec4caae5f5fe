/*
 * Exposes one lube oil consumption audit log entry to the UI as bindable properties that read and
 * write straight through to the wrapped entity. Every property follows the same pattern. The
 * getter returns null while no entity is wrapped. The setter changes the entity field, flags the
 * wrapper dirty, and then raises a change notification for that property. No state is kept outside
 * the entity, so what a bound view shows is what the entity holds.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    public class LubeOilConsumptionAuditLogDetailViewModel : BaseEntityWrapper<LubeOilConsumptionAuditLogDetail>
    {
        /// <summary>
        /// The parameterless constructor leaves all entity setup to the base wrapper. While Entity
        /// is null, every getter yields null and every setter does nothing.
        /// </summary>
        public LubeOilConsumptionAuditLogDetailViewModel()
        {
        }

        /// <summary>
        /// Hands the entity and navigation context to the base wrapper. The base supplies the
        /// inherited Entity, dirty tracking and change notification that the properties below rely
        /// on.
        /// </summary>
        public LubeOilConsumptionAuditLogDetailViewModel(LubeOilConsumptionAuditLogDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Properties

        public DateTime? UtcDateTime
        {
            get { return Entity?.UtcDateTime; }
            set
            {
                // With no entity there is nowhere to store the value, so the assignment is dropped
                // silently and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so assigning the same
                    // timestamp again, or null over null, neither writes the field nor marks the
                    // record dirty.
                    if (!object.Equals(Entity.UtcDateTime, value))
                    {
                        Entity.UtcDateTime = value;
                        AddConditionalIsDirty();
                    }

                    // Notification fires even when the value did not change, so bound views
                    // refresh on every assignment while the dirty flag moves only on a real
                    // change.
                    RaisePropertyChanged(() => UtcDateTime);
                }
            }
        }

        public DateTime? LocalDateTime
        {
            get { return Entity?.LocalDateTime; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocalDateTime, value))
                    {
                        Entity.LocalDateTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocalDateTime);
                }
            }
        }

        public string ActionEventType
        {
            get { return Entity?.ActionEventType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionEventType, value))
                    {
                        Entity.ActionEventType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActionEventType);
                }
            }
        }

        public string ActionDescription
        {
            get { return Entity?.ActionDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActionDescription, value))
                    {
                        Entity.ActionDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActionDescription);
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
                    if (!object.Equals(Entity.NewValue, value))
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
                    if (!object.Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OldValue);
                }
            }
        }

        /// <summary>
        /// This follows the same write-through pattern as the timestamps. For strings,
        /// object.Equals compares ordinally and is case-sensitive, so a change in letter case alone
        /// counts as an edit and marks the record dirty.
        /// </summary>
        public string UserName
        {
            get { return Entity?.UserName; }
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

        public string RoleName
        {
            get { return Entity?.RoleName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RoleName);
                }
            }
        }
        #endregion
    }
}
