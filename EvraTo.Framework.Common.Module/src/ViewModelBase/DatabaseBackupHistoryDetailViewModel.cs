/*
 * Exposes one replication backup history detail record as bindable properties, each reading from
 * and writing to the wrapped Entity supplied by the base wrapper. When there is no Entity, every
 * getter returns its type's default and every setter does nothing. When there is an Entity, a
 * setter stores the value and calls AddConditionalIsDirty only if the value differs, but it raises
 * the property-changed notification either way. The constructors either wrap a given entity or
 * create a new empty one. Each constructor passes the dirty-marking flag, defaulting to true, to
 * the base class.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DatabaseBackupHistoryDetailViewModel : BaseEntityWrapper<Contracts.Custom.Replication.DatabaseBackupHistoryDetail>
    {
        /// <summary>
        /// With no Entity the getter returns 0, so a reader cannot tell a missing record from a
        /// backup numbered 0.
        /// </summary>
        public int BackupNumber
        {
            get
            {
                return Entity == null ? default(int) : Entity.BackupNumber;
            }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals boxes both ints and compares their values, so only
                    // a real change reaches the entity and AddConditionalIsDirty.
                    if (!Equals(Entity.BackupNumber, value))
                    {
                        Entity.BackupNumber = value;
                        AddConditionalIsDirty();
                    }
                    // Notification sits outside the equality check: setting 5 over an existing 5
                    // still notifies bindings but does not call AddConditionalIsDirty.
                    RaisePropertyChanged(() => BackupNumber);
                }
            }
        }

        public DateTime? BackupCreatedOn
        {
            get
            {
                // A null result can mean either no Entity or a record whose creation time is
                // unset.
                return Entity == null ? default(DateTime?) : Entity.BackupCreatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so clearing an already-null date
                    // does not mark the record dirty.
                    if (!Equals(Entity.BackupCreatedOn, value))
                    {
                        Entity.BackupCreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BackupCreatedOn);
                }
            }
        }

        public string ShipsureBackupFileName
        {
            get
            {
                return Entity == null ? default(string) : Entity.ShipsureBackupFileName;
            }
            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so changing "a.bak" to
                    // "A.bak" counts as a change.
                    if (!Equals(Entity.ShipsureBackupFileName, value))
                    {
                        Entity.ShipsureBackupFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureBackupFileName);
                }
            }
        }

        public decimal? ShipsureBackupSizeMB
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.ShipsureBackupSizeMB;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value, so replacing 1.0 with 1.00 is not a
                    // change and does not mark the record dirty.
                    if (!Equals(Entity.ShipsureBackupSizeMB, value))
                    {
                        Entity.ShipsureBackupSizeMB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureBackupSizeMB);
                }
            }
        }

        /// <summary>
        /// Three states are kept apart: null and false are not equal, so setting false over null
        /// marks the record dirty.
        /// </summary>
        public bool? IsShipsureBackupCreated
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.IsShipsureBackupCreated;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsShipsureBackupCreated, value))
                    {
                        Entity.IsShipsureBackupCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShipsureBackupCreated);
                }
            }
        }

        public string ReplicationBackupFileName
        {
            get
            {
                return Entity == null ? default(string) : Entity.ReplicationBackupFileName;
            }
            set
            {
                if (Entity != null)
                {
                    // Same ordinal, case-sensitive comparison as the other file-name property.
                    if (!Equals(Entity.ReplicationBackupFileName, value))
                    {
                        Entity.ReplicationBackupFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationBackupFileName);
                }
            }
        }

        public decimal? ReplicationBackupSizeMB
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.ReplicationBackupSizeMB;
            }
            set
            {
                if (Entity != null)
                {
                    // As with the other size, null versus 0 counts as a change, while differences
                    // only in decimal scale do not.
                    if (!Equals(Entity.ReplicationBackupSizeMB, value))
                    {
                        Entity.ReplicationBackupSizeMB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationBackupSizeMB);
                }
            }
        }

        public bool? IsReplicationBackupCreated
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.IsReplicationBackupCreated;
            }
            set
            {
                if (Entity != null)
                {
                    // Null, true and false are each distinct values here, matching the other
                    // created flag.
                    if (!Equals(Entity.IsReplicationBackupCreated, value))
                    {
                        Entity.IsReplicationBackupCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReplicationBackupCreated);
                }
            }
        }

        public string FinalStatus
        {
            get
            {
                return Entity == null ? default(string) : Entity.FinalStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FinalStatus, value))
                    {
                        // The status text is stored exactly as given, with no check against a set
                        // of allowed values.
                        Entity.FinalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FinalStatus);
                }
            }
        }

        public string FailedReason
        {
            get
            {
                return Entity == null ? default(string) : Entity.FailedReason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FailedReason, value))
                    {
                        // Any string, including empty or null, is accepted, and it is compared
                        // ordinally before the record is marked dirty.
                        Entity.FailedReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FailedReason);
                }
            }
        }

        public string CreatedBy
        {
            get
            {
                return Entity == null ? default(string) : Entity.CreatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        // Stored as passed in; nothing here fills this in automatically.
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Wraps an existing entity and marks dirty changes from the start by passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public DatabaseBackupHistoryDetailViewModel(Contracts.Custom.Replication.DatabaseBackupHistoryDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, while the new-entity constructor passes true,
        /// so the base can tell a supplied entity from a freshly created one.
        /// </summary>
        public DatabaseBackupHistoryDetailViewModel(Contracts.Custom.Replication.DatabaseBackupHistoryDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public DatabaseBackupHistoryDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new, empty DatabaseBackupHistoryDetail, so setters work at once; its fields
        /// start at their type defaults, such as 0 and null.
        /// </summary>
        public DatabaseBackupHistoryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new Contracts.Custom.Replication.DatabaseBackupHistoryDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// No entity is assigned here, so unless the base constructor sets one, the getters return
        /// defaults and the setters ignore values.
        /// </summary>
        public DatabaseBackupHistoryDetailViewModel()
        {
        }

        #endregion
    }
}
