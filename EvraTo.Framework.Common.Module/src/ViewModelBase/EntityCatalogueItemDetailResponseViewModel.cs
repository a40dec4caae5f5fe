/*
 * Wraps a catalogue item detail response so a view can bind to its fields and the wrapper can
 * track edits. Each property reads through to the wrapped entity and returns null when there is
 * none. Each setter ignores writes while no entity is wrapped. Otherwise it stores a differing
 * value, asks for the dirty mark through AddConditionalIsDirty, and raises a change notification
 * on every write, even an unchanged one. Two attachment references sit beside the entity fields
 * and are assigned through their own setters; Cleanup releases both before the base cleanup runs.
 */
using System.Reflection;
using EvraTo.Contracts.Custom.EntityCatalogue;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityCatalogueItemDetailResponseViewModel : BaseEntityWrapper<EntityCatalogueItemDetailResponse>
    {
        #region Fields

        /// <summary>
        /// Attachment wrappers that belong to this item. Cleanup releases them, so they must not be
        /// shared with another owner that outlives this one.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        /// <summary>
        /// A single document held apart from the Attachments collection; this class never adds it
        /// to that collection or takes it from there.
        /// </summary>
        private DocumentDetailViewModel _imageAttachment;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Reads give null rather than throwing when no entity is wrapped, so bindings simply show
        /// an empty value.
        /// </summary>
        public string EchId
        {
            get => Entity?.EchId;
            set
            {
                // Without an entity the write is dropped silently: nothing is stored, nothing is
                // marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // Equals is null-aware, so writing null over null is not an edit.
                    if (!Equals(Entity.EchId, value))
                    {
                        Entity.EchId = value;
                        // The dirty mark is asked for only on a real change; setting "A" over "A"
                        // skips this line but still reaches the notification below.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EchId);
                }
            }
        }
        /// <summary>
        /// Same read-through and dirty pattern as EchId, with no link between the two ids kept by
        /// this class.
        /// </summary>
        public string EciId
        {
            get => Entity?.EciId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EciId, value))
                    {
                        Entity.EciId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EciId);
                }
            }
        }
        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so changing "valve" to
                    // "Valve" counts as an edit and marks the wrapper dirty.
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
            get => Entity?.MakerReferenceNumber;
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
            get => Entity?.DrawingPosition;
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
        /// <summary>
        /// Held as one free text value; nothing here checks it against a list of units.
        /// </summary>
        public string UnitOfMeasurement
        {
            get => Entity?.UnitOfMeasurement;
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
        /// <summary>
        /// Follows the same pattern; an empty string and null count as different values, so
        /// replacing null with "" marks the wrapper dirty.
        /// </summary>
        public string EttId
        {
            get => Entity?.EttId;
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
        /// <summary>
        /// The nullable status stays null when no entity is wrapped. Equals compares the boxed
        /// values, so 2 and 2 count as unchanged.
        /// </summary>
        public int? CloudDocumentStatus
        {
            get => Entity?.CloudDocumentStatus;
            set
            {
                if (Entity != null)
                {
                    // Moving from null to 0 is a change, because null and a boxed 0 are not equal,
                    // so clearing and setting zero are distinct edits.
                    if (!Equals(Entity.CloudDocumentStatus, value))
                    {
                        Entity.CloudDocumentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloudDocumentStatus);
                }
            }
        }

        /// <summary>
        /// The parent section name and id are stored independently; setting one never updates or
        /// checks the other.
        /// </summary>
        public string ParentSectionName
        {
            get => Entity?.ParentSectionName;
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
            get => Entity?.ParentSectionId;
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
        /// <summary>
        /// SectionId is also not compared with ParentSectionId, so the wrapper accepts a section
        /// that names itself as its parent.
        /// </summary>
        public string SectionId
        {
            get => Entity?.SectionId;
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
            get => Entity?.SectionName;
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
        /// <summary>
        /// The section's document id is kept apart from any document in Attachments; the two are
        /// not matched here.
        /// </summary>
        public string SectionDocumentId
        {
            get => Entity?.SectionDocumentId;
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
        /// <summary>
        /// The section's own document status, kept separate from the item's CloudDocumentStatus.
        /// </summary>
        public int? SectionCloudDocumentStatus
        {
            get => Entity?.SectionCloudDocumentStatus;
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
        /// <summary>
        /// Three-state value. Null with an entity present is kept as its own state and is distinct
        /// from false.
        /// </summary>
        public bool? IsDiscontinued
        {
            // The getter returns null both when no entity is wrapped and when the entity's value
            // is null, so a binding cannot tell those cases apart.
            get => Entity?.IsDiscontinued;
            set
            {
                if (Entity != null)
                {
                    // Null against false is unequal, so turning an unset value into false marks
                    // the wrapper dirty, while false over false does not.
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
            get => Entity?.EquipmentPartDescription;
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

        #endregion Properties

        #region Public & Overriden Methods

        /// <summary>
        /// Tears down the owned attachment collection before the base cleanup runs. Attachments is
        /// reset through its property, so any bound view is told about the change if that setter
        /// raises one.
        /// </summary>
        public override void Cleanup()
        {
            // Attachments is read through the property, and the null check lets Cleanup run more
            // than once without failing.
            if (Attachments != null)
            {
                // The collection is cleaned up before its reference is dropped, so its own
                // handlers are detached rather than left alive.
                Attachments.Cleanup();
                // Clearing through the setter raises a notification for Attachments, so a bound
                // list is detached from the released collection.
                Attachments = null;
            }
            // The image attachment is only dereferenced here and is not cleaned up itself. Its
            // release therefore depends on whoever else holds it.
            if (ImageAttachment != null)
            {
                // The null check only spares a notification when nothing was held; after this line
                // the property reads null.
                ImageAttachment = null;
            }

                // Base cleanup runs after both attachments have been released.
                base.Cleanup();
        }

        #endregion Public & Overriden Methods

        /// <summary>
        /// The setter swaps the reference only; a collection replaced here is not cleaned up by
        /// this class, only the one present when Cleanup runs.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                // Null is accepted, and assigning the same collection again still raises the
                // notification below.
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        /// <summary>
        /// Like Attachments, the setter holds any value including null and leaves a replaced
        /// document to its other holders.
        /// </summary>
        public DocumentDetailViewModel ImageAttachment
        {
            get { return _imageAttachment; }
            set
            {
                _imageAttachment = value;
                // Raised on every assignment, so a view showing the image is refreshed even when
                // the same document is set again.
                RaisePropertyChanged(() => ImageAttachment);
            }
        }
    }
}
