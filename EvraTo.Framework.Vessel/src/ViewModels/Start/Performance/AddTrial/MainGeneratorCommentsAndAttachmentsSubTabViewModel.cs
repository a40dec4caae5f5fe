/*
 * Holds the comments-and-attachments tab of a vessel performance trial. On construction it takes
 * the trial view model, copies its view-mode flag and builds a document collection scoped to that
 * trial and vessel. Changes to that collection are passed on through the RaiseCommandChanged
 * callback. Cleanup releases the callback, then the trial view model, then the collection.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    public class MainGeneratorCommentsAndAttachmentsSubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Optional callback set by the owner; it is invoked whenever the attachment collection
        /// reports a change, so command states can be re-evaluated.
        /// </summary>
        public Action RaiseCommandChanged;
        private VesselPerformanceTrialViewModel _sharedObject;
        private DocumentDetailCollectionViewModel _items;
        private bool _isViewMode;
        public VesselPerformanceTrialViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
            set 
            { 
               Set(() => IsViewMode, ref _isViewMode, value); 
            }
        }
        public MainGeneratorCommentsAndAttachmentsSubTabViewModel(INavigationContext context, VesselPerformanceTrialViewModel sharedObject)
             : base(context, "COMMENTS AND ATTACHMENTS", true, true)
        {
            SharedObject = sharedObject;
            // A null trial is treated as editable.
            IsViewMode = SharedObject != null && SharedObject.IsViewMode;
            InitialiseFileAttachments();
        }

        private void InitialiseFileAttachments()
        {
            // The guard stops the collection and its event subscription from being created twice
            // if this runs again; the refresh happens either way.
            if (Items == null)
            {
                // SourceId is null when the trial is missing or its VptId is blank or whitespace.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _sharedObject != null && !string.IsNullOrWhiteSpace(_sharedObject.VptId)? _sharedObject.VptId : null,
                    VesselId = SharedObject.VesId,
                    DocumentSubModule = SubModule.VesselPerformanceTrial,
                    Category = DocumentCategory.Attachment,
                    EtxId = "GLAS00000217",
                });
                // The subscription is made only together with creation, so each collection change
                // fires RaiseCommandChanged once.
                Items.OnDocumentCollectionChanged += RaiseExternalChanges;
            }
            Items.Refresh();
        }

        private void RaiseExternalChanges()
        {
            RaiseCommandChanged?.Invoke();
        }

        public override void Cleanup()
        {
            // The callback is dropped first, so no change notification reaches the owner while the
            // collection below is being torn down.
            if (RaiseCommandChanged != null) { RaiseCommandChanged = null; }

            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if(Items!= null )
            {
                Items.Cleanup();
                Items = null;
            }
            base.Cleanup();
        }
    }
}
