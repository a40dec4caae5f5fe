/*
 * Presents a document collection as a tab labelled "ATTACHMENTS" and hands that collection's
 * attachments to its upload call under a vessel id and a landing-form id. One constructor takes
 * the collection from the caller. The parameterless constructor serves the designer and builds an
 * empty collection only in design mode. UploadAttachments writes the ids onto the collection's
 * parameters before delegating, and Cleanup tears the collection down and drops the reference.
 */
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ConfirmLandingForm
{
    public class ConfirmLandingFormAttachmentsTabViewModel : TabItemViewModel
    {
        public DocumentDetailCollectionViewModel Attachments { get { return _attachments; } set { Set(() => Attachments, ref _attachments, value); } }
        private DocumentDetailCollectionViewModel _attachments;

        public bool IsInViewMode { get { return _isInViewMode; } set { Set(() => IsInViewMode, ref _isInViewMode, value); } }
        private bool _isInViewMode;


        public ConfirmLandingFormAttachmentsTabViewModel(INavigationContext context, DocumentDetailCollectionViewModel attachments) : base(context, "ATTACHMENTS", true, true)
        {
            Attachments = attachments;
        }

        /// <summary>
        /// Outside design mode Attachments stays null here, so UploadAttachments does nothing for
        /// an instance built this way.
        /// </summary>
        public ConfirmLandingFormAttachmentsTabViewModel() : base(NavigationContext.DesignContext(), "ATTACHMENTS", true, true)
        {
            //if in design mode,
            if (IsInDesignMode)
            {
                Attachments = new DocumentDetailCollectionViewModel();
            }
        }

        /// <summary>
        /// Does nothing when no collection is set. Otherwise the ids are first written to
        /// Parameters, when present, so the collection's parameters carry the same ids as the
        /// upload call, which always uses the category LFDOC and null as its last argument.
        /// </summary>
        public async Task UploadAttachments(string vesselId, string lfdId)
        {
            if (_attachments != null)
            {
                //update parameters
                if (_attachments.Parameters != null)
                {
                    _attachments.Parameters.SourceId = lfdId;
                    _attachments.Parameters.VesselId = vesselId;
                }

                await _attachments.UploadAttachments(vesselId, lfdId, DocumentCategory.LFDOC, null);
            }
        }

        public override void Cleanup()
        {
            if (_attachments != null)
            {
                _attachments.Cleanup();
                // Clearing the field makes a later UploadAttachments call a no-op instead of
                // working on a cleaned-up collection.
                _attachments = null;
            }

            base.Cleanup();
        }
    }
}
