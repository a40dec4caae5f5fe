/*
 * Exposes one drill campaign maintainer audit-log entry for data binding, reading and writing each
 * field straight through to the wrapped entity. Every getter returns null while no entity is
 * wrapped, and every setter does nothing in that case. A setter writes the value and calls
 * AddConditionalIsDirty only when object.Equals finds a difference. It raises PropertyChanged
 * whenever an entity exists, even if the value was the same.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.VesselContract;

namespace EvraTo.Framework.Common.Module.ViewModel.DrillCampaignMaintainer
{
    /// <summary>
    /// Holds no state of its own. All data lives in the Entity supplied by BaseEntityWrapper, so
    /// swapping the entity changes every property at once.
    /// </summary>
    public class DrillCampaignMaintainerAuditLogResponseViewModel :
        BaseEntityWrapper<DrillCampaignMaintainerAuditLogResponse>
    {
        #region Properties

        /// <summary>
        /// The Entity null check comes first: with no entity, the assignment is dropped silently
        /// and no notification is sent.
        /// </summary>
        public string EventType
        {
            get { return Entity is not null ? Entity.EventType : null; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.EventType, value))
                    {
                        Entity.EventType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventType);
                }
            }
        }

        /// <summary>
        /// Stored as given, with no trimming or checks. Because Equals treats null and an empty
        /// string as different, switching between them marks the wrapper dirty.
        /// </summary>
        public string DcdId
        {
            get { return Entity is not null ? Entity.DcdId : null; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DcdId, value))
                    {
                        Entity.DcdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DcdId);
                }
            }
        }

        public string Description
        {
            get { return Entity is not null ? Entity.Description : null; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// For DateTime? the getter's default is null. Equals on two boxed DateTime values compares
        /// ticks only, so a value that differs only in Kind counts as unchanged and is not written.
        /// </summary>
        public DateTime? LogDateLocal
        {
            get { return Entity is not null ? Entity.LogDateLocal : default; }
            set
            {
                if (Entity is not null)
                {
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
        /// Independent of LogDateLocal. Setting one does not convert or update the other, so
        /// callers must keep the pair consistent themselves.
        /// </summary>
        public DateTime? LogDateUTC
        {
            get { return Entity is not null ? Entity.LogDateUTC : default; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// Plain text with no parsing. Together with OldValue it shows the before and after of the
        /// logged change, and each side can be set on its own.
        /// </summary>
        public string NewValue
        {
            get { return Entity is not null ? Entity.NewValue : null; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// The same pass-through rule as NewValue. A null entity gives null, and a write that
        /// matches the old value only re-raises PropertyChanged.
        /// </summary>
        public string OldValue
        {
            get { return Entity is not null ? Entity.OldValue : null; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// Compared with case-sensitive string equality, so a change only in letter case still
        /// marks the wrapper dirty.
        /// </summary>
        public string UserName
        {
            get { return Entity is not null ? Entity.UserName : null; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// Like the other text fields, it is written only on a real change.
        /// </summary>
        public string RefNo
        {
            get { return Entity is not null ? Entity.RefNo : null; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.RefNo, value))
                    {
                        Entity.RefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RefNo);
                }
            }
        }

        /// <summary>
        /// The last field of the entry. It follows the same null-entity and dirty-marking rules as
        /// every other property here.
        /// </summary>
        public string UserRole
        {
            get { return Entity is not null ? Entity.UserRole : null; }
            set
            {
                if (Entity is not null)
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


        #endregion Properties

    }
}
