/*
 * Manages the list of files waiting to be attached to a work order and closes the screen once
 * every upload has finished or every file has been removed. Refresh builds one AttachmentWrapper
 * per file path in the navigation dictionary and selects the first. After that, the collection
 * changes only through two Messenger handlers registered in the constructor: "AddDocument" moves
 * the selection forward after an upload, and "DeleteDocument" removes a wrapper. CleanupDocuments
 * runs at the start of Refresh and again in Cleanup, so wrappers from an earlier visit are
 * disposed before new ones are built.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    using GalaSoft.MvvmLight.Messaging;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    using GalaSoft.MvvmLight.Command;
    using System;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;

    public class DocumentsAddViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Replaced as a whole on each Refresh and set to null by CleanupDocuments, so the message
        /// handlers check it for null before use.
        /// </summary>
        private SpecialisedObservableCollection<AttachmentWrapper> _documents;
        /// <summary>
        /// The wrapper shown in detail; the message handlers use its position in Documents to pick
        /// the next selection.
        /// </summary>
        private AttachmentWrapper _selectedDocument;

        /// <summary>
        /// Gets or sets the Documents
        /// </summary>
        public SpecialisedObservableCollection<AttachmentWrapper> Documents
        {
            get
            {
                return this._documents;
            }

            set
            {
                this.Set(() => this.Documents, ref this._documents, value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedDocument
        /// </summary>
        public AttachmentWrapper SelectedDocument
        {
            get
            {
                return this._selectedDocument;
            }

            set
            {
                this.Set(() => this.SelectedDocument, ref this._selectedDocument, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DocumentsAddViewModel()
            : base("Add Attachments", "Add Attachments", new ResourceIcon("NotesGeometry"))
        {
            // The token strings must match the ones the sender uses; messages of this type sent
            // under any other token never reach these handlers.
            Messenger.Default.Register<EntityChangedMessage<AttachmentWrapper>>(this, "AddDocument", this.DocumentAdded);
            Messenger.Default.Register<EntityChangedMessage<AttachmentWrapper>>(this, "DeleteDocument", this.DocumentDeleted);
        }

        protected override void Refresh(object parameter)
        {

            var param = parameter as Dictionary<string, object>;


            // Earlier wrappers are cleaned up before the new collection replaces them, so they are
            // disposed and not just dropped.
            this.CleanupDocuments();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();


            // A parameter that is not a Dictionary<string, object> leaves Documents null; the
            // handlers then do nothing until a later Refresh.
            if (param != null)
            {
                // All three keys must be present with these types, or the indexer or the cast
                // throws.
                var attachments = (List<string>)param["FilesToUpload"];
                var vesselId = (string)param["VesselId"];
                var workOrderId = (string)param["WorkOrderId"];

                // Create new Data.

                this.Documents = new SpecialisedObservableCollection<AttachmentWrapper>(
                    this.NavigationContext,
                    attachments.Select(x => new AttachmentWrapper(this.NavigationContext, vesselId, x)));

                // Select a attachment.
                this.SelectedDocument = this.Documents.FirstOrDefault();

            }
        }


        /// <summary>
        /// DocumentAdded
        /// </summary>
        /// <param name="obj">The entity changed message.</param>
        private void DocumentAdded(EntityChangedMessage<AttachmentWrapper> obj)
        {
            if (this.Documents != null)
            {
                // IndexOf returns -1 when nothing is selected, so the expression below then
                // selects index 0.
                var selectedIndex = this.Documents.IndexOf(this.SelectedDocument);
                // Moves the selection one step forward unless it is already on the last item. With
                // three documents, index 1 moves to index 2, and index 2 stays where it is.
                this.SelectedDocument = (this.Documents.Count - 1) == selectedIndex
                                             ? this.Documents[selectedIndex]
                                             : this.Documents[selectedIndex + 1];

                // The screen closes only once every wrapper reports FINISHED; one pending or
                // failed upload keeps it open.
                if (this.Documents.All(x => x.UploadState == UploadStates.FINISHED))
                {
                    this.CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Document Delete
        /// </summary>
        private void DocumentDeleted(EntityChangedMessage<AttachmentWrapper> message)
        {
            if (this.Documents != null)
            {
                // Entities not in the current collection, such as ones from an earlier Refresh,
                // are ignored.
                if (this.Documents.Contains(message.Entity))
                {
                    var selectedIndex = this.Documents.IndexOf(message.Entity);

                    // The new selection is chosen before Remove, while the indices still match.
                    // Deleting index 0 of three selects the item at index 1, which becomes index 0
                    // once the removal is done.
                    this.SelectedDocument = (this.Documents.Count - 1) == selectedIndex
                                                 ? this.Documents[selectedIndex]
                                                 : this.Documents[selectedIndex + 1];

                    this.Documents.Remove(message.Entity);

                    // Removing the last remaining file leaves nothing to upload, so the screen
                    // closes.
                    if (!this.Documents.Any())
                    {
                        this.CloseAfterSave();
                    }

                }              
            }
        }

        private void CleanupDocuments()
        {
            if (this.Documents != null)
            {
                // The items are cleaned up first and the collection after them, then the
                // collection is emptied and released through the property so that bindings see
                // null.
                this.Documents.CleanupItems();
                this.Documents.Cleanup();
                this.Documents.Clear();
                this.Documents = null;
            }

            // The selection is cleaned up separately because Documents may already be null at this
            // point.
            if (this.SelectedDocument != null)
            {
                this.SelectedDocument.Cleanup();
                this.SelectedDocument = null;
            }
        }

        public override void Cleanup()
        {
            // These calls match the constructor's registrations, so after cleanup messages sent
            // under these tokens no longer reach this instance.
            Messenger.Default.Unregister<EntityChangedMessage<AttachmentWrapper>>(this, "AddDocument", this.DocumentAdded);
            Messenger.Default.Unregister<EntityChangedMessage<AttachmentWrapper>>(this, "DeleteDocument", this.DocumentDeleted);

            this.CleanupDocuments();

            base.Cleanup();
        }
    }
}
