/*
 * Holds the settings and child view models that one document viewer is opened with. These are the
 * button flags, attachment parameters, the attachments collection, a template view model, and the
 * parent and source ids. Each property raises change notification through Set when its value
 * differs. Cleanup releases the three view-model-valued members this object holds.
 */
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class ViewDocumentsParameters : BaseViewModel
    {
        public ViewDocumentsParameters(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        #region Properties

        private bool _hideAddAttachmentsButton;
        private bool _hasDeleteButton;
        private bool _hasPreloadedAttachments;
        /// <summary>
        /// These three fields are cleaned up and nulled by Cleanup. The string and bool fields are
        /// left as they are.
        /// </summary>
        private AttachmentParameters _attachmentsParameters;
        private DocumentDetailCollectionViewModel _attachments;
        private BaseViewModel _templateViewModel;
        private string _parentId;
        private string _sourceId;
        private bool _hasLinkButton;

        /// <summary>
        /// Run by the viewer after its attachments are saved, so the owner can reload.
        /// </summary>
        public System.Action OnSaveAction { get; set; }

        public bool HideAddAttachmentsButton
        {
            get => _hideAddAttachmentsButton;
            set => Set(() => HideAddAttachmentsButton, ref _hideAddAttachmentsButton, value);
        }

        public bool HasDeleteButton
        {
            get => _hasDeleteButton;
            set => Set(() => HasDeleteButton, ref _hasDeleteButton, value);
        }

        public bool HasPreloadedAttachments
        {
            get => _hasPreloadedAttachments;
            set => Set(() => HasPreloadedAttachments, ref _hasPreloadedAttachments, value);
        }

        public AttachmentParameters AttachmentsParameters
        {
            get => _attachmentsParameters;
            set => Set(() => AttachmentsParameters, ref _attachmentsParameters, value);
        }

        public DocumentDetailCollectionViewModel Attachments
        {
            get => _attachments;
            set => Set(() => Attachments, ref _attachments, value);
        }

        public BaseViewModel TemplateViewModel
        {
            get => _templateViewModel;
            set => Set(() => TemplateViewModel, ref _templateViewModel, value);
        }

        public string ParentId
        {
            get => _parentId;
            set => Set(() => ParentId, ref _parentId, value);
        }

        public string SourceId
        {
            get => _sourceId;
            set => Set(() => SourceId, ref _sourceId, value);
        }

        public bool HasLinkButton
        {
            get => _hasLinkButton;
            set => Set(() => HasLinkButton, ref _hasLinkButton, value);
        }

        #endregion Properties

        #region Cleanup
        /// <summary>
        /// Works on the backing fields, so no property-changed notifications are raised while
        /// tearing down. OnSaveAction is not cleared here. The base cleanup runs last, after the
        /// children are released.
        /// </summary>
        public override void Cleanup()
        {
            // Each null check turns that step into a no-op on a second Cleanup call, since the
            // field is nulled right after its own Cleanup.
            if (_attachmentsParameters != null)
            {
                _attachmentsParameters.Cleanup();
                _attachmentsParameters = null;
            }
            if (_templateViewModel != null)
            {
                _templateViewModel.Cleanup();
                _templateViewModel = null;
            }
            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }

            base.Cleanup();
        }
        #endregion Cleanup
    }
}
