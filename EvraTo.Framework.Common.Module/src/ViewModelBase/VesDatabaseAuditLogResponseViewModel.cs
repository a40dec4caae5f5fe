/*
 * Exposes one audit-log entry of the vessel database maintainer for binding. It covers when the
 * entry was logged, the action, the old and new values, the user and the related identifiers.
 * Every property reads from and writes to the wrapped Entity. Reads fall back to null or
 * default(DateTime) when no Entity is wrapped, and writes are dropped entirely in that case. A
 * real change marks the wrapper dirty, and PropertyChanged is raised on every set while an Entity
 * exists.
 */
using System;
using EvraTo.Contracts.Custom.VesselDatabaseMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesDatabaseAuditLogResponseViewModel : BaseEntityWrapper<VesDatabaseAuditLogResponse>
    {
        /// <summary>
        /// With no Entity wrapped, this reads default(DateTime), which is DateTime.MinValue rather
        /// than null, so bindings show that minimum value instead of an empty field.
        /// </summary>
        public System.DateTime LogDate
        {
            get
            {
                return Entity?.LogDate ?? default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. Assigning the same
                    // instant with a different Kind therefore counts as unchanged: nothing is
                    // written, no dirty mark is added, and the Entity keeps its old Kind.
                    if (!object.Equals(Entity.LogDate, value))
                    {
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogDate);
                }
            }
        }
        /// <summary>
        /// Kept as a separate field from LogDate, with the same default and equality rules. Neither
        /// property converts or derives from the other.
        /// </summary>
        public System.DateTime LogDateUtc
        {
            get
            {
                return Entity?.LogDateUtc ?? default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDateUtc, value))
                    {
                        Entity.LogDateUtc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogDateUtc);
                }
            }
        }
        /// <summary>
        /// A plain string copied to and from the Entity; no parsing or validation is applied to it.
        /// </summary>
        public string Action
        {
            get
            {
                return Entity?.Action;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Action, value))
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
            get
            {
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
        /// OldValue and NewValue are stored and compared as strings exactly as given; no comparison
        /// between the two is made here.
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
        /// <summary>
        /// User name and role are passed through as strings like the other fields, and an unchanged
        /// value still raises PropertyChanged.
        /// </summary>
        public string UserName
        {
            get
            {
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
        /// <summary>
        /// This and the two identifiers below are opaque strings copied to and from the Entity; the
        /// wrapper does not check or link them.
        /// </summary>
        public string VddId
        {
            get
            {
                return Entity?.VddId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VddId, value))
                    {
                        Entity.VddId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VddId);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string ValId
        {
            get
            {
                return Entity?.ValId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ValId, value))
                    {
                        Entity.ValId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ValId);
                }
            }
        }
    }
}
