/*
 * Adds the tree and attachment state of a catalogue section, along with the section fields stored
 * on the wrapped entity. Backing-field properties go through MVVM Light's Set. ParentSectionId,
 * ParentSectionName, SectionId, SectionName and SectionDocumentId read and write the entity behind
 * a null check. A constructor given an entity passes it to the base with false as the third
 * argument. The context-only overloads build a new CatalogueSectionDetail and pass true. The
 * shorter overloads pass true for isStartMarkingDirty.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a CatalogueSectionDetail and also serves as a node in a section tree. The Sections*
    /// fields, IsExpanded, IsRootNode and ChildSectionGroup live on the view model, not the entity,
    /// so editing them never marks the record changed.
    /// </summary>
    public partial class CatalogueSectionDetailViewModel : BaseEntityWrapper<CatalogueSectionDetail>
    {

        #region For Catelogue Section
        /// <summary>
        /// SectionsId is separate from the entity's SectionId, and SectionsParentId from
        /// ParentSectionId. Nothing in this class copies one to the other, so a tree node and its
        /// entity can disagree until something sets both.
        /// </summary>
        public string SectionsId
        {
            get
            {
                return _sectionsId;
            }
            set
            {
                // MVVM Light's Set stores the value and raises PropertyChanged only when it
                // differs from the current one.
                Set(() => SectionsId, ref _sectionsId, value);
            }
        }
        public string SectionsParentId
        {
            get
            {
                return _sectionsParentId;
            }
            set
            {
                Set(() => SectionsParentId, ref _sectionsParentId, value);
            }
        }
        public string SectionsName
        {
            get
            {

                return _sectionsName;
            }
            set
            {
                Set(() => SectionsName, ref _sectionsName, value);
            }
        }
        /// <summary>
        /// Flipping IsExpanded only stores and announces the flag. It does not fill or clear
        /// ChildSectionGroup.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                Set(() => IsExpanded, ref _isExpanded, value);
            }
        }
        /// <summary>
        /// Set compares the new collection with the current one, so assigning the same instance
        /// raises nothing. Items added to or removed from it are not reported through this
        /// property.
        /// </summary>
        public SpecialisedObservableCollection<CatalogueSectionDetailViewModel> ChildSectionGroup
        {
            get { return _childSectionGroup; }
            set
            {
                Set(() => ChildSectionGroup, ref _childSectionGroup, value);
            }
        }
        /// <summary>
        /// IsRootNode is a plain flag and is not derived from SectionsParentId or ParentSectionId,
        /// so whatever builds the tree has to set it.
        /// </summary>
        public bool IsRootNode
        {
            get { return _isRootNode; }
            set
            {
                Set(() => IsRootNode, ref _isRootNode, value);
            }
        }

        #endregion
        #region Attachment
        /// <summary>
        /// Attachments and ImageAttachment are held only by the view model. Replacing either does
        /// not change SectionDocumentId or any other entity field here.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get
            {
                return _attachments;
            }
            set
            {
                Set(() => Attachments, ref _attachments, value);
            }
        }
        public DocumentDetailViewModel ImageAttachment
        {
            get
            {
                return _imageAttachment;
            }
            set
            {
                Set(() => ImageAttachment, ref _imageAttachment, value);
            }
        }
        #endregion

        #region Partial Codes

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="CatalogueSectionDetailViewModel"/> class.</summary>
        /// <param name="entity">The source CatalogueSectionDetail.</param>
        public CatalogueSectionDetailViewModel(CatalogueSectionDetail entity, INavigationContext context)
             : this(entity, context, true)
        {

        }

        /// <summary>Initializes a new instance of the <see cref="CatalogueSectionDetailViewModel"/> class.</summary>
        /// <param name="entity">The source CatalogueSectionDetail.</param>
        public CatalogueSectionDetailViewModel(CatalogueSectionDetail entity, INavigationContext context, bool isStartMarkingDirty)
             : base(entity, context, false, isStartMarkingDirty)
        {

        }

        /// <summary>Initializes a new instance of the <see cref="CatalogueSectionDetailViewModel"/> class.</summary>
        public CatalogueSectionDetailViewModel(INavigationContext context)
             : this(context, true)
        {

        }

        /// <summary>Initializes a new instance of the <see cref="CatalogueSectionDetailViewModel"/> class.</summary>
        public CatalogueSectionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
             : base(new CatalogueSectionDetail(), context, true, isStartMarkingDirty)
        {

        }

        /// <summary>Initializes a new instance of the <see cref="CatalogueSectionDetailViewModel"/> class.</summary>
        public CatalogueSectionDetailViewModel()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// The entity-backed properties here follow the same guarded pattern, without Changing or
        /// Changed hooks: they mark the record changed only on a real difference and always notify.
        /// </summary>
        public string ParentSectionId
        {
            get
            {
                // With no Entity, every entity-backed getter here returns null and the matching
                // setter drops the value without notifying. A view model without an Entity
                // therefore ignores edits without any error.
                return Entity != null ? Entity.ParentSectionId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals handles null on either side, so writing null over null, or the
                    // same string again, leaves dirty state alone. For example, setting "A" when
                    // the entity already holds "A" only raises the notification.
                    if (!object.Equals(Entity.ParentSectionId, value))
                    {
                        Entity.ParentSectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentSectionId);
                }
            }
        }

        /// <summary>
        /// ParentSectionName is stored independently of ParentSectionId. Changing the id does not
        /// refresh the name, and each one marks dirty on its own.
        /// </summary>
        public string ParentSectionName
        {
            get
            {
                return Entity != null ? Entity.ParentSectionName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentSectionName, value))
                    {
                        Entity.ParentSectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentSectionName);
                }
            }
        }

        /// <summary>
        /// SectionId and SectionName live on the entity, so changes here reach the record, unlike
        /// the tree-side SectionsId and SectionsName.
        /// </summary>
        public string SectionId
        {
            get
            {
                return Entity != null ? Entity.SectionId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SectionId, value))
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
            get
            {
                return Entity != null ? Entity.SectionName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SectionName, value))
                    {
                        Entity.SectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionName);
                }
            }
        }

        /// <summary>
        /// SectionDocumentId is a plain string on the entity. Setting it does not load or replace
        /// Attachments or ImageAttachment.
        /// </summary>
        public string SectionDocumentId
        {
            get
            {
                return Entity != null ? Entity.SectionDocumentId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SectionDocumentId, value))
                    {
                        Entity.SectionDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionDocumentId);
                }
            }
        }

        #endregion
        #region Validations
        #endregion
        #region Attachments
        #endregion
        #region Extra Codes
        #endregion
        #region Methods

        #endregion

        #region Life Cycle Methods

        #endregion

        #region Functionalities

        #endregion

        #region On Changed Methods

        #endregion

        #endregion
    }
}
