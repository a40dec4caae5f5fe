/*
 * Represents one node of a sections tree, with its id, parent id, name, expansion flag, root
 * marker and a collection of child nodes of the same type. On construction the node builds an
 * attachment collection keyed by the given sections id and hooks that collection's
 * refresh-complete callback. When a refresh yields attachments, the first one becomes
 * ImageAttachment and the caller's onImageLoaded action is invoked. ViewAttachmentCommand opens
 * that first attachment, and Cleanup tears down children, attachments and callbacks.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Tree for Sections Groups
    /// </summary>
    public class SectionsGroupTreeViewModel : BaseViewModel
    {
        /// <summary>
        /// Callback from the constructor's caller; it runs each time an attachment refresh finds at
        /// least one attachment, and it may be null.
        /// </summary>
        Action _onImageLoaded;

        /// <summary>
        /// sections Id
        /// </summary>
        public string SectionsId
        {
            get { return _sectionsId; }
            set { Set(() => SectionsId, ref _sectionsId, value); }
        }
        string _sectionsId;

        /// <summary>
        /// sections Parent Id
        /// </summary>
        public string SectionsParentId
        {
            get { return _sectionsParentId; }
            set { Set(() => SectionsParentId, ref _sectionsParentId, value); }
        }
        string _sectionsParentId;

        /// <summary>
        /// sections Name
        /// </summary>
        public string SectionsName
        {
            get { return _sectionsName; }
            set { Set(() => SectionsName, ref _sectionsName, value); }
        }
        string _sectionsName;

        /// <summary>
        /// Flag to Indicate tree item is expanded or collapsed
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }
        bool _isExpanded = false;

        /// <summary>
        /// List of child sections groups
        /// </summary>
        public SpecialisedObservableCollection<SectionsGroupTreeViewModel> ChildSectionGroup
        {
            // Children nest recursively to form the tree; the collection is created empty in the
            // constructor, so it stays non-null until Cleanup.
            get { return _childSectionGroup; }
            set { Set(() => ChildSectionGroup, ref _childSectionGroup, value); }
        }
        SpecialisedObservableCollection<SectionsGroupTreeViewModel> _childSectionGroup;

        /// <summary>
        /// Check Root Node Exists
        /// </summary>
        public bool IsRootNode
        {
            // Defaults to false, and this class never derives it from SectionsParentId.
            get { return _isRootNode; }
            set { Set(() => IsRootNode, ref _isRootNode, value); }
        }
        bool _isRootNode = false;

        /// <summary>
        /// Attachment Collection View Model - sections (Attachment Details - sections)
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }
        DocumentDetailCollectionViewModel _attachments;

        /// <summary>
        /// sections Image Attachment
        /// </summary>
        public DocumentDetailViewModel ImageAttachment
        {
            // Filled by RefreshComplete with the first attachment, so it mirrors the first item of
            // Attachments after the last non-empty refresh.
            get { return _imageAttachment; }
            set { Set(() => ImageAttachment, ref _imageAttachment, value); }
        }
        DocumentDetailViewModel _imageAttachment;

        /// <summary>
        /// View Attachment Command
        /// </summary>
        public RelayCommand ViewAttachmentCommand
        {
            get
            {
                // Created lazily on first access and then cached; Cleanup clears the cache.
                return _viewAttachmentCommand ?? (_viewAttachmentCommand = new RelayCommand(
                                                    () => ViewAttachment()));
            }
        }

        RelayCommand _viewAttachmentCommand;

        /// <summary>
        /// Constructor of sections group
        /// </summary>
        public SectionsGroupTreeViewModel(Action onImageLoaded, string sectionsId)
        {
            _onImageLoaded = onImageLoaded;
            // The sectionsId argument is used only as the attachment source id, and the SectionsId
            // property is not assigned here. The parameters turn IsFinalSave on and
            // IsInlineEditing off, using the sections sub-module and category.
            Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
            {
                SourceId = sectionsId,
                IsFinalSave = true,
                IsInlineEditing = false,
                DocumentSubModule = SubModule.sections,
                Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.sections,
                EtxId = "GLAS00000117"
            });
            // Hooked once the collection exists, so RefreshComplete runs whenever the collection
            // reports a finished refresh.
            Attachments.OnRefreshComplete = RefreshComplete;

            // Starts empty, and this class never adds to it.
            ChildSectionGroup = new SpecialisedObservableCollection<SectionsGroupTreeViewModel>();
        }
        #region Private Methods

        /// <summary>
        /// View attachment
        /// </summary>
        void ViewAttachment()
        {
            // Does nothing when there are no attachments; otherwise it opens only the first one,
            // the same item used as ImageAttachment.
            if (Attachments != null && Attachments.Any())
            {
                Attachments.FirstOrDefault().ViewFile();
            }
        }

        /// <summary>
        /// Refresh complete
        /// </summary>
        void RefreshComplete()
        {
            // On an empty result neither ImageAttachment nor the callback is touched, so any
            // previous image stays in place.
            if (Attachments.Any())
            {
                ImageAttachment = Attachments.FirstOrDefault();
                if (_onImageLoaded != null)
                {
                    _onImageLoaded();
                }
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Children are released first, then the attachments and the image, then the callback
            // and the cached command; each field is nulled so a second call skips it.
            if (_childSectionGroup != null)
            {
                _childSectionGroup.Cleanup();
                _childSectionGroup = null;
            }
            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }
            if (_imageAttachment != null)
            {
                _imageAttachment.Cleanup();
                _imageAttachment = null;
            }
            if (_onImageLoaded != null)
            {
                _onImageLoaded = null;
            }
            _viewAttachmentCommand = null;
            base.Cleanup();
        }
    }
}
