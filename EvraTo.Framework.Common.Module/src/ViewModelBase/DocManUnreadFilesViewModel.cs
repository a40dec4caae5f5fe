/*
 * Presents a DocManUnreadFiles record from the custom document-manager contracts as properties
 * that read and write through the base class's Entity. Getters give null for text and
 * default(DateTime) for the two dates when no entity is attached. Setters store the value and call
 * AddConditionalIsDirty only when it differs from the stored one. They then raise a change
 * notification, or do nothing when Entity is null.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a type from Contracts.Custom.DocumentManager rather than Contracts.DtoClasses, but
    /// uses the same pass-through pattern as the other wrappers.
    /// </summary>
    public class DocManUnreadFilesViewModel : BaseEntityWrapper<Contracts.Custom.DocumentManager.DocManUnreadFiles>
    {
        /// <summary>
        /// Returns null both with no entity attached and with no identifier stored.
        /// </summary>
        public string DmfId
        {
            get
            {
                return Entity?.DmfId;
            }
            set
            {
                // Assignments made while no entity is attached are discarded without a
                // notification.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DmfId, value))
                    {
                        Entity.DmfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DmfId);
                }
            }
        }

        /// <summary>
        /// File, folder, vessel, office and fleet names are separate text members; the wrapper
        /// derives none of them from DmfId or VesselId.
        /// </summary>
        public string FileName
        {
            get
            {
                return Entity?.FileName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileName);
                }
            }
        }

        public string FolderName
        {
            get
            {
                return Entity?.FolderName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FolderName, value))
                    {
                        Entity.FolderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FolderName);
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
        /// Named VesselId here, where the directory and comments wrappers use VesId; bindings must
        /// use each wrapper's own name.
        /// </summary>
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
                    // Ordinal, case-sensitive comparison, so an identifier changed only in letter
                    // case still marks the wrapper dirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string OfficeName
        {
            get
            {
                return Entity?.OfficeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }

        public string FleetName
        {
            get
            {
                return Entity?.FleetName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetName, value))
                    {
                        Entity.FleetName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetName);
                }
            }
        }

        public System.DateTime UploadedDate
        {
            get
            {
                // Non-nullable, so a missing entity reads as DateTime.MinValue rather than null.
                return Entity?.UploadedDate ?? default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime comparison looks only at ticks, so a value differing only in Kind
                    // is not stored and does not mark dirty.
                    if (!object.Equals(Entity.UploadedDate, value))
                    {
                        Entity.UploadedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UploadedDate);
                }
            }
        }

        /// <summary>
        /// ReadBy and ReadDate are set separately; setting one does not fill in the other.
        /// </summary>
        public string ReadBy
        {
            get
            {
                return Entity?.ReadBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReadBy, value))
                    {
                        Entity.ReadBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReadBy);
                }
            }
        }

        public System.DateTime ReadDate
        {
            get
            {
                // Same fallback as UploadedDate: DateTime.MinValue when no entity is attached.
                return Entity?.ReadDate ?? default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // Equal tick counts count as unchanged even if Kind differs, so such an
                    // assignment leaves the stored value and dirty state as they were.
                    if (!object.Equals(Entity.ReadDate, value))
                    {
                        Entity.ReadDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReadDate);
                }
            }
        }
    }
}
