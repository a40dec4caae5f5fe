/*
 * Hosts an attachment collection as the landing form's "ATTACHMENTS" tab and exposes it, along
 * with a view-mode flag, as change-notifying properties. The runtime constructor takes the
 * collection from the caller. UploadAttachments first stamps the vessel and source ids onto the
 * collection's parameters, then hands the upload to the collection under the landing-form
 * documentation category. Cleanup releases the collection and clears the field, so any later
 * upload does nothing.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.DataServices.Shared.Enumerations.Document;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using EvraTo.Framework.Resource.FrameworkDialog;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingForm
{
    /// <summary>
    /// ViewModel for Landing Form Attachments Tab
    /// </summary>
    public class LandingFormAttachmentsTabViewModel : TabItemViewModel
    {
        private DocumentDetailCollectionViewModel _attachments;
        private bool _isInViewMode;

        #region Properties

        /// <summary>
        /// Collection of attachments for this Landing Form
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get => _attachments;
            // Set raises a property-changed notification, so bound views refresh when the
            // collection is replaced.
            set => Set(() => Attachments, ref _attachments, value);
        }

        /// <summary>
        /// Controls if in view mode
        /// </summary>
        public bool IsInViewMode
        {
            get => _isInViewMode;
            set => Set(() => IsInViewMode, ref _isInViewMode, value);
        }

        #endregion

        #region Constructor

        public LandingFormAttachmentsTabViewModel(
            INavigationContext context,
            DocumentDetailCollectionViewModel attachments)
            : base(context, "ATTACHMENTS", enableClientConfigurableTab: true, enableTab: true)
        {
            // Assigning through the property instead of the field also raises the change
            // notification.
            Attachments = attachments;
        }

        /// <summary>
        /// This constructor uses a design navigation context. Outside design mode Attachments stays
        /// null, so UploadAttachments and Cleanup skip the collection.
        /// </summary>
        public LandingFormAttachmentsTabViewModel() 
            : base(NavigationContext.DesignContext(), "ATTACHMENTS", enableClientConfigurableTab: true, enableTab: true)
        {
            if (IsInDesignMode)
            {
                Attachments = new DocumentDetailCollectionViewModel();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Upload attachments to this document
        /// </summary>
        public async Task UploadAttachments(string vesselId, string lfdId)
        {
            if (_attachments != null)
            {
                // Set parent properties for document parameters context
                if (_attachments.Parameters != null)
                {
                    // The ids are copied into Parameters before the upload so that the
                    // collection's parameter context matches the ids passed to it. When Parameters
                    // is null, the upload still runs with the explicit ids.
                    _attachments.Parameters.SourceId = lfdId;
                    _attachments.Parameters.VesselId = vesselId;
                }

                await _attachments.UploadAttachments(
                    vesselId,
                    lfdId,
                    DocumentCategory.LandingFormDocumentation, // LandingFormDocumentation category (117)
                    null);
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (_attachments != null)
            {
                _attachments.Cleanup();
                // Clearing the field means a repeated Cleanup call only runs the base cleanup.
                _attachments = null;
            }
            
            base.Cleanup();
        }

        #endregion
    }
}
