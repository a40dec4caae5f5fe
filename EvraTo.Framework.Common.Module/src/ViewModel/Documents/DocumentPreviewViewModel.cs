/*
 * Shows a document preview built from the DocumentPreviewRequest passed on each Refresh. Each
 * refresh creates a new attachment view model and gives it CloseAction and SaveAction as
 * callbacks. Cancelling runs the request's CloseOnCancelAction. Saving hands the attachment's file
 * names to CloseOnSaveAction and clears the cancel callback before closing. Cleanup unsubscribes
 * from Closed and disposes the attachment.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Documents
{
    using Framework.Common.ModuleNavigation.Common;
    using Framework.Common.Module.ViewModel.Data;
    using System;

    using Framework.Common.ViewModel;
    using System.Linq;

    using System.Collections.Generic;

    public class DocumentPreviewViewModel : BaseNavigationViewModel
    {
        private DocumentPreviewRequest _request;
        private DocumentPreviewAttachmentViewModel _attachment;

        public DocumentPreviewAttachmentViewModel Attachment
        {
            get => _attachment;
            set => Set(() => Attachment, ref _attachment, value);
        }

        public DocumentPreviewViewModel()
            : base("Preview Document", "Preview Document")
        {
            this.Closed += OnDocumentPreviewViewModelClosed;
        }

        protected override void Refresh(object parameter)
        {
            // A parameter of another type leaves _request null and keeps the current Attachment
            // unchanged.
            this._request = parameter as DocumentPreviewRequest;

            if (this._request != null)
            {
                if (this.Attachment != null)
                {
                    // The old attachment is cleaned up before being replaced, so no state carries
                    // over between refreshes.
                    this.Attachment.Cleanup();
                    this.Attachment = null;
                }

                this.Attachment = new DocumentPreviewAttachmentViewModel(NavigationContext, this._request, CloseAction, SaveAction);
                // A null CanAddNewFiles counts as true, so add mode is off only when the request
                // sets it to false.
                this.Attachment.IsAddMode = this._request.CanAddNewFiles.GetValueOrDefault(true);
                // This comes after setup so the new attachment starts out not dirty.
                this.Attachment.ClearIsDirty();
            }
        }

        void OnDocumentPreviewViewModelClosed(object sender, EventArgs e)
        {
            if (this._request != null && this._request.CloseOnCancelAction != null)
            {
                this._request.CloseOnCancelAction();
            }
        }

        public void CloseAction()
        {
            if (this._request.CloseOnCancelAction != null)
            {
                this._request.CloseOnCancelAction();
            }
            this.Close();
        }

        public void SaveAction()
        {
            if (this._request.CloseOnSaveAction != null && this.Attachment != null && this.Attachment.Items != null)
            {
                // Names keep the order of Items, and an empty Items list still calls the callback
                // with an empty list.
                var filenames = this.Attachment.Items.Select(x => x.FileName).ToList();
                this._request.CloseOnSaveAction(filenames);
            }

            if (this._request.CloseOnCancelAction != null)
            {
                // With the callback cleared, the Closed handler finds nothing to invoke after a
                // save.
                this._request.CloseOnCancelAction = null;
            }

            this.CloseAfterSave();
        }

        public override void Cleanup()
        {
            this.Closed -= OnDocumentPreviewViewModelClosed;
            this._request = null;
            if (this._attachment != null)
            {
                this._attachment.Cleanup();
                this._attachment = null;
            }
            base.Cleanup();
        }
    }
}
