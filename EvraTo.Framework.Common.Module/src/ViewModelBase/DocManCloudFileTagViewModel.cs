/*
 * Wraps a DocManCloudFileTag so its fields can be read and edited as properties backed by the base
 * class's Entity. Getters fall back to null or false when no entity is attached. Setters write
 * into Entity, call AddConditionalIsDirty only on an actual change, then raise a change
 * notification for the property even if nothing changed.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DocManCloudFileTagViewModel : BaseEntityWrapper<Contracts.DtoClasses.DocManCloudFileTag>
    {
        public string DmfId
        {
            get
            {
                return Entity?.DmfId;
            }
            set
            {
                // Without an entity the setter does nothing at all, not even raising the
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

        public string DmtId
        {
            get
            {
                return Entity?.DmtId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DmtId, value))
                    {
                        Entity.DmtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DmtId);
                }
            }
        }

        /// <summary>
        /// The nested DocManCloudFile object is compared with its type's Equals. Unless that type
        /// overrides it, assigning a different instance with the same contents still counts as a
        /// change.
        /// </summary>
        public Contracts.DtoClasses.DocManCloudFileTagTypes.DocManCloudFile DocManCloudFile
        {
            get
            {
                return Entity?.DocManCloudFile;
            }
            set
            {
                if (Entity != null)
                {
                    // Only the reference held by the tag is replaced here; DmfId is a separate
                    // member and is not updated by this setter.
                    if (!object.Equals(Entity.DocManCloudFile, value))
                    {
                        Entity.DocManCloudFile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocManCloudFile);
                }
            }
        }

        /// <summary>
        /// Spelled Isdeleted with a lower-case d on both this property and the entity, unlike
        /// IsDeleted on the comments wrapper.
        /// </summary>
        public bool Isdeleted
        {
            get
            {
                return Entity?.Isdeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Isdeleted, value))
                    {
                        Entity.Isdeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Isdeleted);
                }
            }
        }

        public string Tag
        {
            get
            {
                return Entity?.Tag;
            }
            set
            {
                if (Entity != null)
                {
                    // Tags are compared ordinally and case-sensitively, so retyping "Urgent" as
                    // "urgent" counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.Tag, value))
                    {
                        Entity.Tag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tag);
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

        public System.DateTime? UpdatedOn
        {
            get
            {
                // Unlike the comments wrapper's non-nullable date, a missing entity reads as null
                // here, the same as an entity with no date stored.
                return Entity?.UpdatedOn ?? default(System.DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and null against a value as
                    // different, so clearing a set date marks dirty while clearing an already
                    // empty one does not.
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
    }
}
