/*
 * Wraps a catalogue section entity for display and holds a collection of child sections and a
 * collection of attachments for the section. When the attachments collection finishes refreshing,
 * its first document becomes the section's image, and the callback supplied by the creator runs so
 * the owner can react once an image is available. The view-attachment command opens that same
 * first document. Cleanup cleans up and drops the attachments and image, and releases the callback
 * and command, before the base cleanup runs.
 */
using Enumerations = EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;
using ContractsCustom = EvraTo.Contracts.Custom.Catalogue;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

#region CatalogueSectionDetailViewModel

public partial class CatalogueSectionDetailViewModel : BaseEntityWrapper<ContractsCustom.CatalogueSectionDetail>
{
    #region Fields

    /// <summary>
    /// Callback supplied by the creator; it runs only when a refresh yields at least one
    /// attachment.
    /// </summary>
    private Action _onImageLoaded;
    string _sectionsId;
    string _sectionsParentId;
    string _sectionsName;
    bool _isExpanded;
    SpecialisedObservableCollection<CatalogueSectionDetailViewModel> _childSectionGroup;
    bool _isRootNode;
    DocumentDetailCollectionViewModel _attachments;
    DocumentDetailViewModel _imageAttachment;
    GalaSoft.MvvmLight.Command.RelayCommand _viewAttachmentCommand;

    #endregion Fields


    #region Initializer

    /// <summary>
    /// Chains to the three-argument constructor with false before wiring attachments; sectionsId
    /// becomes the attachment source id, so leaving it null leaves the source id null.
    /// </summary>
    public CatalogueSectionDetailViewModel(ContractsCustom.CatalogueSectionDetail entity,
                                           INavigationContext context,
                                           Action onImageLoaded,
                                           string sectionsId = null) : this(entity, context, false)
    {
        _onImageLoaded = onImageLoaded;

        Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
        {
            SourceId = sectionsId,
            IsFinalSave = true,
            IsInlineEditing = false,
            DocumentSubModule = Enumerations.Common.SubModule.CatalogueSection,
            Category = Enumerations.Document.DocumentCategory.CatalogueSection,
            EtxId = "GLAS00000117"
        });
        // Hooking the completion callback here means ImageAttachment is set only after the
        // collection refreshes, never during construction.
        Attachments.OnRefreshComplete = RefreshComplete;

        ChildSectionGroup = [];
    }

    #endregion Initializer


    #region Properties


    /// <summary>
    /// Gets the view Attachment command
    /// </summary>
    public GalaSoft.MvvmLight.Command.RelayCommand ViewAttachmentCommand => _viewAttachmentCommand ?? (_viewAttachmentCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewAttachment));
    #endregion Properties

    #region Methods

    /// <summary>
    /// Opens only the first attachment; the null and Any checks make the command do nothing when
    /// there are no attachments or after Cleanup has dropped the collection.
    /// </summary>
    private void ViewAttachment()
    {
        if (Attachments is not null && Attachments.Any())
        {
            Attachments.FirstOrDefault().ViewFile();
        }
    }

    /// <summary>
    /// With an empty collection neither the image nor the callback is touched, so any earlier
    /// ImageAttachment stays in place.
    /// </summary>
    private void RefreshComplete()
    {
        if (Attachments.Any())
        {
            ImageAttachment = Attachments.FirstOrDefault();

            _onImageLoaded?.Invoke();
        }
    }

    /// <summary>
    /// Attachments and image are cleaned up before being dropped, while the callback and command
    /// are only released, so a later ViewAttachmentCommand access builds a fresh command.
    /// </summary>
    public override void Cleanup()
    {
        if (_childSectionGroup is not null)
            _childSectionGroup = null;

        if (_attachments is not null)
        {
            _attachments.Cleanup();
            _attachments = null;
        }

        if (_imageAttachment is not null)
        {
            _imageAttachment.Cleanup();
            _imageAttachment = null;
        }

        if (_onImageLoaded is not null)
            _onImageLoaded = null;

        if (_viewAttachmentCommand is not null)
            _viewAttachmentCommand = null;

        base.Cleanup();
    }



    public int? SectionCloudDocumentStatus
    {
        get => Entity?.SectionCloudDocumentStatus;
        set
        {
            if (Entity is null) return;

            // Marks dirty only on a real change but raises PropertyChanged on every write that
            // reaches an entity; setting 2 when the status is already 2 notifies without dirtying.
            if (!object.Equals(Entity.SectionCloudDocumentStatus, value))
            {
                Entity.SectionCloudDocumentStatus = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => SectionCloudDocumentStatus);
        }
    }

    #endregion Methods
}

#endregion CatalogueSectionDetailViewModel
