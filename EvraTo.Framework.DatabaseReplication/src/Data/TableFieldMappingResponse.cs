/*
 * Holds the replication settings for one table and wraps them in a view model for editing with
 * dirty tracking and validation. Each property reads through Entity and writes back only when one
 * is attached. A write calls AddConditionalIsDirty on a real change and raises a notification on
 * every write. AddValidationRules registers two rules keyed by property name. Neither constructor
 * calls it, so validation applies only after a caller invokes it.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class TableFieldMappingResponse
    {
        public string TableIdentifier;
        public string TableName;
        public bool IsTableActive;
        public string UniqueIdentifier;
        public string PrimaryKeys;
        public string VesselIdentifier;
        public string MediaFilePath;
        public string BlobFile;
        public string MediaSyncFlag;
        /// <summary>
        /// Nullable, so a mapping can leave the sync type unset; the query rule treats null as
        /// matching neither vessel option.
        /// </summary>
        public TablesyncType? TableTypeSync;
        public string TableTypeSyncQuery;
    }

    public class TableFieldMappingResponseViewModel : BaseEntityWrapper<TableFieldMappingResponse>
    {
        public string TableIdentifier
        {
            get { return Entity?.TableIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TableIdentifier, value))
                    {
                        Entity.TableIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TableIdentifier);
                }
            }
        }

        public string TableName
        {
            get { return Entity?.TableName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TableName, value))
                    {
                        Entity.TableName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TableName);
                }
            }
        }

        public bool IsTableActive
        {
            // A bool cannot be null, so a missing entity is reported as false through the
            // null-coalescing fallback.
            get { return Entity?.IsTableActive ?? false; }
            set
            {
                if (Entity != null)
                {
                    // Static Equals boxes the bools and compares their values, so writing the
                    // current value back skips the dirty call.
                    if (!Equals(Entity.IsTableActive, value))
                    {
                        Entity.IsTableActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsTableActive);
                }
            }
        }

        public string UniqueIdentifier
        {
            get { return Entity?.UniqueIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UniqueIdentifier, value))
                    {
                        Entity.UniqueIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UniqueIdentifier);
                }
            }
        }

        public string PrimaryKeys
        {
            get { return Entity?.PrimaryKeys; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrimaryKeys, value))
                    {
                        Entity.PrimaryKeys = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PrimaryKeys);
                }
            }
        }

        public string VesselIdentifier
        {
            get { return Entity?.VesselIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselIdentifier, value))
                    {
                        Entity.VesselIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselIdentifier);
                }
            }
        }

        public string MediaFilePath
        {
            get { return Entity?.MediaFilePath; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MediaFilePath, value))
                    {
                        Entity.MediaFilePath = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MediaFilePath);
                }
            }
        }

        public string BlobFile
        {
            get { return Entity?.BlobFile; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BlobFile, value))
                    {
                        Entity.BlobFile = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BlobFile);
                }
            }
        }

        public string MediaSyncFlag
        {
            get { return Entity?.MediaSyncFlag; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MediaSyncFlag, value))
                    {
                        Entity.MediaSyncFlag = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MediaSyncFlag);
                }
            }
        }

        /// <summary>
        /// Checked only by the query rule, which accepts a blank value whenever VesselIdentifier is
        /// filled or the sync type is not one of the two vessel options.
        /// </summary>
        public string TableTypeSyncQuery
        {
            get { return Entity?.TableTypeSyncQuery; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TableTypeSyncQuery, value))
                    {
                        Entity.TableTypeSyncQuery = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TableTypeSyncQuery);
                }
            }
        }

        public TablesyncType? TableTypeSync
        {
            get { return Entity?.TableTypeSync; }
            set
            {
                if (Entity != null)
                {
                    // Boxing a nullable enum gives null when it has no value, so Equals treats
                    // null to null as unchanged and null to any member as a change.
                    if (!Equals(Entity.TableTypeSync, value))
                    {
                        Entity.TableTypeSync = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TableTypeSync);
                }
            }
        }

        /// <summary>
        /// Adds no rules and passes nothing to the base beyond its default construction.
        /// </summary>
        public TableFieldMappingResponseViewModel()
        {

        }

        /// <summary>
        /// Forwards the entity and isStartMarkingDirty with fixed false values for the other two
        /// base flags; validation rules are not registered here.
        /// </summary>
        public TableFieldMappingResponseViewModel(TableFieldMappingResponse entity, INavigationContext context,
            bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, false)
        {
        }

        /// <summary>
        /// Each rule is a function that returns an error message or null. It is stored under the
        /// name that ObservableObject.GetPropertyName extracts from the lambda, so the key follows
        /// the property if it is renamed.
        /// </summary>
        public void AddValidationRules()
        {
            // IsNullOrWhiteSpace rejects null, empty and all-blank values: "   " gives the
            // mandatory message, while "ID1" gives null.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => UniqueIdentifier), () =>
            {
                //Mandatory
                if (string.IsNullOrWhiteSpace(UniqueIdentifier))
                {
                    return "Unique identifier is mandatory.";
                }
                else
                {
                    return null;
                }
            });

            // Keyed under TableTypeSyncQuery but reads three properties. The message appears only
            // when all three hold: VesselIdentifier is blank, TableTypeSync is
            // SendToSpecificVessel or SendToGroupVessel, and the query is blank. For example, a
            // blank vessel with SendToGroupVessel and a blank query fails. A non-blank
            // VesselIdentifier, a different or null sync type, or a non-blank query each makes it
            // return null.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => TableTypeSyncQuery), () =>
            {
                //Mandatory
                if (string.IsNullOrWhiteSpace(VesselIdentifier) &&
                    (TableTypeSync == TablesyncType.SendToSpecificVessel ||
                     TableTypeSync == TablesyncType.SendToGroupVessel) && (string.IsNullOrWhiteSpace(TableTypeSyncQuery)))
                {
                    return "Query is mandatory.";
                }
                else
                {
                    return null;
                }
            });
        }

        
    }
}
