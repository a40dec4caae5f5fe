/*
 * Supplies the comments-and-attachments tab of a main engine performance trial. The constructor
 * stores the shared trial and view-mode flag, then builds a document collection bound to that
 * trial's vessel and trial identifiers and refreshes it. Changes to the documents are forwarded
 * through RaiseCommandChanged so the owner can update its commands. Cleanup also cleans the shared
 * trial object, not just the tab's own collection.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    public class MainEngineCommentsAndAttachmentsTabViewModel : TabItemViewModel<VesselPerformanceTrialViewModel>
    {
        /// <summary>
        /// Set by the owner; while null, document changes are not forwarded.
        /// </summary>
        public Action RaiseCommandChanged;
        private VesselPerformanceTrialViewModel _sharedObject;
        public VesselPerformanceTrialViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private DocumentDetailCollectionViewModel _items;
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }


        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }
        public MainEngineCommentsAndAttachmentsTabViewModel(INavigationContext context, VesselPerformanceTrialViewModel parameter, bool isViewMode)
            : base (context, "COMMENTS AND ATTACHMENTS", true, false)
        {
            IsViewMode = isViewMode;
            SharedObject = parameter;
            InitialiseFileAttachments();
        }

        private void InitialiseFileAttachments()
        {
            // The collection is built once, and only when a trial is present; its change event is
            // subscribed at that point.
            if (Items == null && SharedObject != null)
            {
                // SourceId is null when the trial has no VptId, leaving the attachments tied only
                // to the vessel, sub-module and category.
                AttachmentParameters attachmentParameters = new AttachmentParameters
                {
                    SourceId = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.VptId) ? SharedObject.VptId : null,
                    VesselId = SharedObject.VesId,
                    DocumentSubModule = SubModule.VesselPerformance,
                    Category = DocumentCategory.MainEnginePerformance,
                    EtxId = "GLAS00000219",
                };

                Items = new DocumentDetailCollectionViewModel(NavigationContext, attachmentParameters);
                Items.OnDocumentCollectionChanged += RaiseExternalChanges;
            }

            // An existing collection is reloaded every time this method runs.
            if (Items != null)
            {
                Items.Refresh();
            }
        }

        private void RaiseExternalChanges()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }

        /// <summary>
        /// Cleans and clears the shared trial passed in at construction, so the owner must not
        /// reuse it after this tab is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            base.Cleanup();
        }
    }
}
