/*
 * Exposes a BudgetAuditLogDetail held in the inherited Entity as bindable properties, one per
 * entity field, each reading and writing straight through to that object. Every setter follows the
 * same sequence. With no Entity, it skips everything. Otherwise it copies the value and calls
 * AddConditionalIsDirty only when the value differs by Object.Equals, and then calls
 * RaisePropertyChanged. No field is kept here and the wrapped Entity is the only state, so the
 * getters show changes made to that object elsewhere, though no notification is raised for those.
 */
using System;

using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BudgetAuditLogDetailViewModel : BaseEntityWrapper<BudgetAuditLogDetail>
    {
        public string AuditLogId
        {
            // With no Entity the getter yields null, the same as an entity whose AuditLogId is
            // null, so callers cannot tell the two cases apart from this value.
            get { return Entity != null ? Entity.AuditLogId : null; }
            set
            {
                // A set made while Entity is null is dropped entirely: nothing is stored,
                // AddConditionalIsDirty is not called and no change notification is raised.
                if (Entity != null)
                {
                    // Object.Equals copes with null on either side and compares strings by value,
                    // case-sensitively, so assigning "A1" over "A1" leaves the dirty state alone
                    // while "a1" over "A1" counts as a change.
                    if (!Object.Equals(Entity.AuditLogId, value))
                    {
                        // Assigning before AddConditionalIsDirty and the notification means
                        // anything reacting to either already reads the new value through the
                        // getter.
                        Entity.AuditLogId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so a notification goes out on every set,
                    // even when the value was identical and nothing was marked dirty.
                    RaisePropertyChanged(() => this.AuditLogId);
                }
            }
        }
        public string EventId
        {
            get { return Entity != null ? Entity.EventId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EventId, value))
                    {
                        Entity.EventId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EventId);
                }
            }
        }
        public string EventDescription
        {
            get { return Entity != null ? Entity.EventDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EventDescription, value))
                    {
                        Entity.EventDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EventDescription);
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
                    if (!Object.Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Action);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }
        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        public string RoleDecription
        {
            get { return Entity != null ? Entity.RoleDecription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RoleDecription, value))
                    {
                        Entity.RoleDecription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RoleDecription);
                }
            }
        }
        public DateTime? UpdatedOn
        {
            // default(DateTime?) is null, so a missing Entity and an unset UpdatedOn both read as
            // null.
            get { return Entity != null ? Entity.UpdatedOn : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind, so setting the same
                    // instant with a different Kind is treated as unchanged and the entity keeps
                    // its old Kind.
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        public DateTime? UpdatedOnUTC
        {
            get { return Entity != null ? Entity.UpdatedOnUTC : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedOnUTC, value))
                    {
                        Entity.UpdatedOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedOnUTC);
                }
            }
        }
    }
}
