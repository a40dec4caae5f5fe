/*
 * Wraps a CatalogueItemDetailResponse so a view can bind to it, and mirrors each of its fields as
 * a property that reads and writes straight through to the wrapped Entity. Each setter follows the
 * same steps: it does nothing if no entity is attached, otherwise it writes and calls
 * AddConditionalIsDirty only when the value really differs, then raises a change notification. Two
 * extra properties, Attachments and ImageAttachment, hold related document view models that live
 * only in this wrapper and never reach the entity. Cleanup releases those two and then hands over
 * to the base cleanup.
 */
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CatalogueItemDetailResponseViewModel : BaseEntityWrapper<CatalogueItemDetailResponse>
    {
        /// <summary>
        /// Backing store for Attachments; kept here rather than on the entity, so changing it never
        /// marks the item dirty.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        /// <summary>
        /// Backing store for ImageAttachment; like _attachments, it is independent of the wrapped
        /// entity.
        /// </summary>
        private DocumentDetailViewModel _imageAttachment;

        /// <summary>
        /// Releases this wrapper's own child view models before the base cleanup runs, so they are
        /// dropped while this object is still in its pre-cleanup state.
        /// </summary>
        public override void Cleanup()
        {
            if (Attachments != null)
            {
                // The collection is told to clean up first, because after the next line this
                // wrapper no longer holds a reference to it.
                Attachments.Cleanup();
                // Assigning through the property, not the field, also raises a change notification
                // for Attachments.
                Attachments = null;
            }

            if (ImageAttachment != null)
            {
                // The image attachment is only dereferenced here; no Cleanup call is made on it,
                // and the property setter raises a notification for the change to null.
                ImageAttachment = null;
            }

            // Runs last so the base class cleans up after the attachment view models have been
            // released.
            base.Cleanup();
        }

        /// <summary>
        /// Reads pass through to the entity and give null when no entity is attached; all the
        /// string properties below use this same pattern.
        /// </summary>
        public string CatId
        {
            get { return Entity != null ? Entity.CatId : null; }
            set
            {
                // With no entity the assignment is silently dropped and no notification is raised,
                // so bound controls keep showing the null from the getter.
                if (Entity != null)
                {
                    // The static object.Equals compares strings by value and treats two nulls as
                    // equal, so setting null over null or "A" over "A" leaves the dirty state
                    // alone.
                    if (!Equals(Entity.CatId, value))
                    {
                        Entity.CatId = value;
                        // Called only for a real change; re-entering the same value in a bound
                        // field does not make the item count as modified.
                        AddConditionalIsDirty();
                    }
                    // Raised whether or not the value changed, so any set with an entity attached
                    // notifies the binding, even when the value is the same.
                    RaisePropertyChanged(() => CatId);
                }
            }
        }
        public string CidId
        {
            get { return Entity != null ? Entity.CidId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CidId, value))
                    {
                        Entity.CidId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CidId);
                }
            }
        }
        public string PartName
        {
            get { return Entity != null ? Entity.PartName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }
        public string MakerReferenceNumber
        {
            get { return Entity != null ? Entity.MakerReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }
        public string DrawingPosition
        {
            get { return Entity != null ? Entity.DrawingPosition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        public string UnitOfMeasurement
        {
            get { return Entity != null ? Entity.UnitOfMeasurement : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitOfMeasurement, value))
                    {
                        Entity.UnitOfMeasurement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitOfMeasurement);
                }
            }
        }
        public string EttId
        {
            get { return Entity != null ? Entity.EttId : null; }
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
        public int? CloudDocumentStatus
        {
            // Nullable, so a missing entity and an entity with no status both read as null.
            get { return Entity != null ? Entity.CloudDocumentStatus : null; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed int? values, so 3 against 3 counts as equal and null
                    // against null as well; only a change such as null to 3 marks the item dirty.
                    if (!Equals(Entity.CloudDocumentStatus, value))
                    {
                        Entity.CloudDocumentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloudDocumentStatus);
                }
            }
        }
        public string ParentSectionName
        {
            get { return Entity != null ? Entity.ParentSectionName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentSectionName, value))
                    {
                        Entity.ParentSectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentSectionName);
                }
            }
        }
        public string ParentSectionId
        {
            get { return Entity != null ? Entity.ParentSectionId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentSectionId, value))
                    {
                        Entity.ParentSectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentSectionId);
                }
            }
        }
        public string SectionId
        {
            get { return Entity != null ? Entity.SectionId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionId, value))
                    {
                        Entity.SectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionId);
                }
            }
        }
        public string SectionName
        {
            get { return Entity != null ? Entity.SectionName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionName, value))
                    {
                        Entity.SectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionName);
                }
            }
        }
        public string SectionDocumentId
        {
            get { return Entity != null ? Entity.SectionDocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionDocumentId, value))
                    {
                        Entity.SectionDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionDocumentId);
                }
            }
        }
        public int SectionCloudDocumentStatus
        {
            // Unlike CloudDocumentStatus this is a plain int, so with no entity the getter returns
            // 0, which cannot be told apart from a real status of 0.
            get { return Entity != null ? Entity.SectionCloudDocumentStatus : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionCloudDocumentStatus, value))
                    {
                        Entity.SectionCloudDocumentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionCloudDocumentStatus);
                }
            }
        }
        public bool IsDiscontinued
        {
            // Gives false when no entity is attached, the same as an item that is not
            // discontinued.
            get { return Entity != null ? Entity.IsDiscontinued : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDiscontinued, value))
                    {
                        Entity.IsDiscontinued = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDiscontinued);
                }
            }
        }
        public string EquipmentPartDescription
        {
            get { return Entity != null ? Entity.EquipmentPartDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentPartDescription, value))
                    {
                        Entity.EquipmentPartDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentPartDescription);
                }
            }
        }

        /// <summary>
        /// Not backed by the entity; the setter stores the reference and notifies, with no dirty
        /// tracking.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                // No equality check here, so assigning the same collection again still raises a
                // notification.
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        /// <summary>
        /// Same shape as Attachments: a wrapper-only reference with a notification on every set and
        /// no dirty marking.
        /// </summary>
        public DocumentDetailViewModel ImageAttachment
        {
            get { return _imageAttachment; }
            set
            {
                _imageAttachment = value;
                RaisePropertyChanged(() => ImageAttachment);
            }
        }
    }
}
