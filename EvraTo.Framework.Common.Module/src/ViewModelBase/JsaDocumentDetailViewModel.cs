/*
 * Exposes a JsaDocumentDetail entity as bindable properties, each a pass-through getter and setter
 * on the entity field with the same name. A setter writes to Entity only when Entity is non-null,
 * and calls AddConditionalIsDirty only when the new value differs from the stored one. It then
 * calls RaisePropertyChanged for that property even when nothing changed. Reads on a null Entity
 * give null for reference and nullable types, and the type's default for bool and Guid. No
 * constructor is declared here, so how Entity is supplied is up to the base class.
 */
using System;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class JsaDocumentDetailViewModel : BaseEntityWrapper<JsaDocumentDetail>
    {
        public string JdtId
        {
            get
            {
                return Entity == null ? null : Entity.JdtId;
            }
            set
            {
                // Because of this guard, a binding that writes before an entity is attached loses
                // the value silently rather than throwing.
                if (Entity != null)
                {
                    if (!Equals(Entity.JdtId, value))
                    {
                        Entity.JdtId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised outside the inequality check, so listeners are notified on every
                    // assignment while an entity is present, including repeats of the current
                    // value.
                    RaisePropertyChanged(() => JdtId);
                }
            }
        }

        public string Title
        {
            get
            {
                return Entity == null ? null : Entity.Title;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity == null ? null : Entity.Description;
            }
            set
            {
                if (Entity != null)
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

        public string JjdId
        {
            get
            {
                return Entity == null ? null : Entity.JjdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JjdId, value))
                    {
                        Entity.JjdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JjdId);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                // Here default is false, so a view bound to a wrapper without an entity shows the
                // record as not deleted.
                return Entity == null ? default : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    // This compares boxed bools, so setting false when the entity already holds
                    // false neither marks the wrapper dirty nor changes the entity.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string FilePath
        {
            get
            {
                return Entity == null ? null : Entity.FilePath;
            }
            set
            {
                if (Entity != null)
                {
                    // The path is stored exactly as given, with no normalisation, so two paths
                    // that differ only in case or separators count as a change and mark the
                    // wrapper dirty.
                    if (!Equals(Entity.FilePath, value))
                    {
                        Entity.FilePath = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FilePath);
                }
            }
        }

        public string EttId
        {
            get
            {
                return Entity == null ? null : Entity.EttId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        public string EttFileName
        {
            get
            {
                return Entity == null ? null : Entity.EttFileName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EttFileName, value))
                    {
                        Entity.EttFileName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EttFileName);
                }
            }
        }

        public Guid UniqueIdentifier
        {
            get
            {
                return Entity == null ? default : Entity.UniqueIdentifier;
            }
            set
            {
                if (Entity != null)
                {
                    // Guid equality compares the whole value, so only a genuinely different
                    // identifier marks the wrapper dirty.
                    if (!Equals(Entity.UniqueIdentifier, value))
                    {
                        Entity.UniqueIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UniqueIdentifier);
                }
            }
        }

        public DateTime? CreatedOn
        {
            get
            {
                return Entity == null ? null : Entity.CreatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime? values are compared with DateTime.Equals, which looks at ticks and
                    // ignores Kind, so replacing a local time with a UTC time of the same ticks
                    // counts as no change and leaves the dirty state alone.
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
    }
}
