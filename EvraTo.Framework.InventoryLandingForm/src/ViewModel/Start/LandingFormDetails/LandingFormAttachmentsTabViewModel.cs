/*
 * Shows the attachments of one landing form in a tab. It keeps the form id and the vessel id and
 * builds a document collection for the landing-form category and sub-module. Two paths reload the
 * tab: the tab's Refresh with a detail response, and a messenger message carrying a
 * LandingFormDetailViewModel. Both paths set the ids and then rebuild the collection. The
 * design-time constructor supplies an empty collection, and Cleanup releases it.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Resource.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingFormDetails
{
    public class LandingFormAttachmentsTabViewModel : TabItemViewModel<LandingFormDetailResponseViewModel>
    {
        #region ParentNavigationData

        /// <summary>
        /// Prefix of the messenger token; with "p1" a sender must use
        /// "p1RefreshLandingFormAttachments" to reach this tab.
        /// </summary>
        private string _parentNavigationId;

        private string _lfdId;
        private string _vesselId;

        #endregion

        private DocumentDetailCollectionViewModel _attachments;
        public DocumentDetailCollectionViewModel Attachments
        {
            get => _attachments;
            set => Set(() => Attachments, ref _attachments, value);
        }

        #region Constructors

        public LandingFormAttachmentsTabViewModel(Common.Services.INavigationContext context, string parentNavigationId) : base(context, "ATTACHMENTS", true, false)
        {
            _parentNavigationId = parentNavigationId;
            // Registration is keyed on this instance and on the parent-specific token, so tabs
            // under different parents do not receive each other's refreshes.
            Messenger.Default.Register<LandingFormDetailViewModel>(this, $"{_parentNavigationId}RefreshLandingFormAttachments", RefreshList);
        }

        /// <summary>
        /// Design-time constructor: no messenger registration, and an empty collection so the view
        /// has something to bind to.
        /// </summary>
        public LandingFormAttachmentsTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "ATTACHMENTS", false)
        {
            Attachments = new DocumentDetailCollectionViewModel();
        }

        #endregion

        /// <summary>
        /// A null parameter leaves the ids and the current attachments unchanged.
        /// </summary>
        public override void Refresh(LandingFormDetailResponseViewModel parameter)
        {
            if (parameter != null)
            {
                this._lfdId = parameter.LfdId;
                this._vesselId = parameter.VesselId;

                InitialiseAttachments();
            }
        }

        /// <summary>
        /// Each call replaces the bound collection with a new one built from the current ids and
        /// loads it at once.
        /// </summary>
        private void InitialiseAttachments()
        {
            Attachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters());
            Attachments.Refresh();            
        }

        /// <summary>
        /// The values are read from the fields at call time, so _lfdId and _vesselId must be set
        /// before this is called.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            return new AttachmentParameters
            {
                Category = DocumentCategory.LandingForm,
                DocumentSubModule = SubModule.LandingForm,
                SourceId = this._lfdId,
                VesselId = this._vesselId,
                EtxId = "GLAS00000154"
            };
        }


        /// <summary>
        /// The message type exposes the vessel id as VesId, so it is read from that member here; a
        /// null message is ignored.
        /// </summary>
        private void RefreshList(LandingFormDetailViewModel response)
        {
            if (response != null)
            {
                this._lfdId = response.LfdId;
                this._vesselId = response.VesId;

                InitialiseAttachments();
            }
        }

        public override void Cleanup()
        {
            // The collection is cleaned up before its reference is dropped, and the base cleanup
            // runs last.
            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }

            base.Cleanup();
        }
    }
}
