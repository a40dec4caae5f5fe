/*
 * Backs the "ATTACHMENTS" tab for a request. Refresh builds the document collection once with
 * fixed PMS job settings, points it at the current vessel and request id, and reloads it.
 * Document-collection changes, and property changes after a completed load, are forwarded through
 * ExternalChanges, while selecting the tab calls Selected with false. Cleanup releases the
 * collection and drops both callbacks.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class AttachmentTabViewModel : TabItemViewModel
    {
        #region FIELDS
        /// <summary>
        /// Invoked only with false, from OnSelected.
        /// </summary>
        public Action<bool> Selected;
        /// <summary>
        /// Raised when the attachment collection or, after a load, its property values change.
        /// </summary>
        public Action ExternalChanges;
        private string _vesselId;
        private string _requestId;

        private DocumentDetailCollectionViewModel _attachments;
        private bool _canAddAttachment;
        #endregion FIELDS

        #region PROPERTIES
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        public bool CanAddAttachment
        {
            get { return _canAddAttachment; }
            set { Set(() => CanAddAttachment, ref _canAddAttachment, value); }
        }
        #endregion PROPERTIES

        #region CONSTRUCTORS
        public AttachmentTabViewModel(INavigationContext navigationContext, string vesselId, string requestId)
            : base(navigationContext, "ATTACHMENTS", isEnabled: true, isAdvancedSearch: false)
        {
            _vesselId = vesselId;
            _requestId = requestId;
        }

        public AttachmentTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "ATTACHMENTS", isEnabled: true, isAdvancedSearch: false)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion CONSTRUCTORS

        public override void Refresh(object parameter)
        {
            // Adding is enabled only while the request id is null or empty.
            CanAddAttachment = string.IsNullOrEmpty(_requestId);

            if (Attachments == null)
            {
                // Created on the first Refresh only; later refreshes reuse it.
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    DocumentSubModule = SubModule.PMS,
                    Category = DocumentCategory.Job,
                    EtxId = "GLAS00000124"
                });
            }

            if (Attachments != null && Attachments.Parameters != null)
            {
                // Vessel and source ids are reassigned on every refresh, before the reload.
                Attachments.Parameters.VesselId = _vesselId;
                Attachments.Parameters.SourceId = _requestId;
            }

            Attachments.Refresh();
            // Handlers are attached after the reload is started.
            Attachments.OnRefreshComplete += OnRefreshComplete;
            Attachments.OnDocumentCollectionChanged += RaiseExternalChanges;
        }

        protected override void OnSelected()
        {
            RaiseOnSelected();

            base.OnSelected();
        }

        /// <summary>
        /// OnPropertyValuesChanged is hooked only once a load completes, so property edits are
        /// forwarded only after loading has finished.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (Attachments != null)
            {
                Attachments.OnPropertyValuesChanged += RaiseExternalChanges;
            }
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private void RaiseOnSelected()
        {
            if (Selected != null)
            {
                Selected(false);
            }
        }

        #region CLEANUP
        public override void Cleanup()
        {
            // Cleaning up the collection before nulling it frees its own resources.
            if (Attachments != null)
            {
                Attachments.Cleanup();
                Attachments = null;
            }

            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }
            if (Selected != null)
            {
                Selected = null;
            }

            base.Cleanup();
        }
        #endregion CLEANUP
    }
}
