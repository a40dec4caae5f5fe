/*
 * Presents a DocManDirectory record as properties that read and write straight through the base
 * class's Entity. There is no logic linking one property to another. Getters return null, false, 0
 * or a null date when no entity is attached. Each setter stores the value and calls
 * AddConditionalIsDirty only when object.Equals reports a difference. It then raises a change
 * notification for that property, provided an entity exists.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No fields or derived values; every property is a direct pass-through to one member of
    /// Entity, so all state lives in the wrapped object.
    /// </summary>
    public class DocManDirectoryViewModel : BaseEntityWrapper<Contracts.DtoClasses.DocManDirectory>
    {
        public string DmId
        {
            get
            {
                return Entity?.DmId;
            }
            set
            {
                // Assignments made before an entity is attached are lost, since the setter has
                // nowhere to store them and raises nothing.
                if (Entity != null)
                {
                    // Strings compare ordinally and case-sensitively, so a DmId differing only in
                    // letter case is treated as a new value.
                    if (!object.Equals(Entity.DmId, value))
                    {
                        Entity.DmId = value;
                        // Marking dirty happens after the store and only on a real change;
                        // repeating the same value does not mark the directory dirty.
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, changed or not.
                    RaisePropertyChanged(() => DmId);
                }
            }
        }

        /// <summary>
        /// Foldername and FullFolderName are separate entity members; setting one never recomputes
        /// or updates the other.
        /// </summary>
        public string Foldername
        {
            get
            {
                return Entity?.Foldername;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Foldername, value))
                    {
                        Entity.Foldername = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Foldername);
                }
            }
        }

        public bool IsAutoDownload
        {
            get
            {
                // Reads false both with no entity and with the flag unset, so this property cannot
                // show whether an entity is present.
                return Entity?.IsAutoDownload ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAutoDownload, value))
                    {
                        Entity.IsAutoDownload = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAutoDownload);
                }
            }
        }

        public bool? IsAutoSubscribed
        {
            get
            {
                // This nullable flag keeps three states. It reads null when there is no entity or
                // when the entity holds null, so null is not the same as false here.
                return Entity?.IsAutoSubscribed ?? default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable bools compare as values, with null equal only to null. Going
                    // from null to false therefore counts as a change and marks dirty.
                    if (!object.Equals(Entity.IsAutoSubscribed, value))
                    {
                        Entity.IsAutoSubscribed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAutoSubscribed);
                }
            }
        }

        public bool IsOfficeOnly
        {
            get
            {
                return Entity?.IsOfficeOnly ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOfficeOnly, value))
                    {
                        Entity.IsOfficeOnly = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficeOnly);
                }
            }
        }

        /// <summary>
        /// Independent of IsOfficeOnly; nothing here keeps the two flags consistent with each
        /// other.
        /// </summary>
        public bool IsVesselSensitive
        {
            get
            {
                return Entity?.IsVesselSensitive ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselSensitive, value))
                    {
                        Entity.IsVesselSensitive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselSensitive);
                }
            }
        }

        /// <summary>
        /// Holds the parent's identifier as plain text; the wrapper does not resolve, check or
        /// cycle-test it against DmId.
        /// </summary>
        public string Parentid
        {
            get
            {
                return Entity?.Parentid;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Parentid, value))
                    {
                        Entity.Parentid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Parentid);
                }
            }
        }

        public string Siteid
        {
            get
            {
                return Entity?.Siteid;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Siteid, value))
                    {
                        Entity.Siteid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Siteid);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return Entity?.UpdatedBy;
            }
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

        /// <summary>
        /// Stored independently of UpdatedBy, so setting one does not refresh the other.
        /// </summary>
        public string UpdatedByName
        {
            get
            {
                return Entity?.UpdatedByName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedByName, value))
                    {
                        Entity.UpdatedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedByName);
                }
            }
        }

        public System.DateTime? UpdatedOn
        {
            get
            {
                // A missing entity and a null stored date both read as null.
                return Entity?.UpdatedOn ?? default(System.DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public string VesId
        {
            get
            {
                return Entity?.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Unlike IsAutoSubscribed above, this flag is a plain bool and reads false when no entity
        /// is attached.
        /// </summary>
        public bool IsSubscribed
        {
            get
            {
                return Entity?.IsSubscribed ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSubscribed, value))
                    {
                        Entity.IsSubscribed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSubscribed);
                }
            }
        }

        public string FullFolderName
        {
            get
            {
                return Entity?.FullFolderName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FullFolderName, value))
                    {
                        Entity.FullFolderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FullFolderName);
                }
            }
        }

        /// <summary>
        /// Plain pass-through of a stored count; the wrapper does not recompute it from any files
        /// or subscriptions.
        /// </summary>
        public int SubscribedUnreadCount
        {
            get
            {
                // A missing entity reads as 0, the same as a directory with no unread items.
                return Entity?.SubscribedUnreadCount ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Integers compare by value after boxing. A stored 3 set to 4 marks dirty,
                    // while 3 set to 3 only raises the notification.
                    if (!object.Equals(Entity.SubscribedUnreadCount, value))
                    {
                        Entity.SubscribedUnreadCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubscribedUnreadCount);
                }
            }
        }
    }
}
