/*
 * Keeps an editable list of attachment wrappers. Files enter from a file dialog, whose chosen
 * names go to a navigation call that opens an add-attachment dialog with this collection passed
 * in, or from a drop, which builds wrappers directly. Deleting asks for confirmation, sends the
 * cloud identifiers of the selected items to the crewing data service while the busy flag is
 * raised, and then removes those items from the list. RaiseCommandChanges refreshes both commands'
 * enabled state, and Cleanup drops the stored parameter and commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Document;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.Data
{
    public class AttachmentEditableCollectionViewModel : BaseEditableCollection<AttachmentWrapper>, IDropTarget
    {
        /// <summary>
        /// Passed to every add-attachment navigation call; it stays null when the single-argument
        /// constructor is used.
        /// </summary>
        private string _torvalixExtensionId;
        /// <summary>
        /// Given to each wrapper created by Drop, so it is null for dropped files when the
        /// single-argument constructor is used.
        /// </summary>
        private TORVALIXAttachmentParameter _attachmentParameter;
        private RelayCommand _addAttachmentCommand;
        private RelayCommand _deleteAttachmentCommand;

        /// <summary>
        /// Gets the Add attachment command.
        /// </summary>
        public RelayCommand AddAttachmentCommand
        {
            get
            {
                // The command is built on first access and then reused, so RaiseCommandChanges
                // always reaches the same instance.
                return _addAttachmentCommand ?? (_addAttachmentCommand = new RelayCommand(AddAttachment, CanAddAttachment));
            }
        }

        /// <summary>
        /// Gets the Delete attachment command.
        /// </summary>
        public RelayCommand DeleteAttachmentCommand
        {
            get
            {
                return _deleteAttachmentCommand ?? (_deleteAttachmentCommand = new RelayCommand(DeleteAttachment, CanDeleteAttachment));
            }
        }

        #region Constructor
        public AttachmentEditableCollectionViewModel(INavigationContext navigationContext, string torvalixExtensionId, TORVALIXAttachmentParameter attachmentParameter) : base(navigationContext)
        {
            _torvalixExtensionId = torvalixExtensionId;
            _attachmentParameter = attachmentParameter;
        }

        public AttachmentEditableCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }
        #endregion

        #region Delete Command
        private bool CanDeleteAttachment()
        {
            // Delete is blocked while busy or editing, and needs a non-empty list and at least one
            // selected item.
            return !IsBusy && !IsInEditMode && Items != null && Items.Any() && SelectedItems != null && SelectedItems.Any();
        }

        private void DeleteAttachment()
        {
            if (CanDeleteAttachment())
            {
                VMService.DialogService.Confirm("You are about to delete this attachment. Would you like to continue?", (result) =>
                {
                    if (result.HasValue && result.Value)
                    {
                        // The call is not awaited, so the confirm callback returns before the
                        // service responds.
                        DeleteTorvalixAttachmentAsync();
                    }
                });
            }
        }

        private async void DeleteTorvalixAttachmentAsync()
        {
            // Stays false if the service call is cancelled, which keeps the items in the list
            // unless no remote delete was needed.
            bool documentResponse = false;
            List<string> newDocumentId = new List<string>();           

            // Items with no cloud identifier were never stored remotely, so they are skipped here
            // and only removed locally later.
            foreach (var item in SelectedItems)
            {
                if (!string.IsNullOrWhiteSpace(item.CloudDocumentIdentifier))
                {
                    newDocumentId.Add(item.CloudDocumentIdentifier);
                }
            }

            AddIsBusy();
            try
            {     
                // Only identifiers of the new system are sent; the old-system list is passed as
                // null.
                documentResponse = await DeleteCrewScannedDocument(null, newDocumentId);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }          

            // The success alert and the removal run only when the service returned true, or when
            // no selected item had a cloud identifier to delete.
            if (documentResponse || !newDocumentId.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Success! This attachment has been deleted.");
                // Removes every selected item, including those that had no cloud identifier; for
                // example, with three selected items and one identifier, all three go once the
                // service returns true.
                RemoveRange(SelectedItems);
            }
        }

        private async Task<bool> DeleteCrewScannedDocument(List<string> oldDocumentId, List<string> newDocumentId)
        {
            var result = false; 
            try
            {
                // The token from GetCurrentCancellationToken lets the call be cancelled, and
                // cancellation then yields false.
                result = await VMService.DataService.CrewingDataserviceAPI.DeleteCrewDocumentScanned(new DeleteCrewDocumentScannedRequest { OldSystemDocumentId = oldDocumentId, NewSystemDocumentId = newDocumentId }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }

            return result;
        }

        #endregion

        #region Edit Command
        private bool CanEditAttachment()
        {
            // Unlike the delete check, this ignores the busy and edit-mode state.
            return Items != null && Items.Any() && SelectedItems != null && SelectedItems.Any();
        }

        private void EditAttachment()
        {
            if (CanEditAttachment())
            {
                // Opens the same dialog as adding, but with no file list.
                VMService.ModuleNavigationService.CrewRiskAssessment.TORVALIXNavigateAddAttachmentEditableDialogView(NavigationContext, null, _torvalixExtensionId, null, null, true, this);
            }
        }

        /// <summary>
        /// Implementation of Add command for entity.
        /// </summary>
        private bool CanAddAttachment()
        {
            // Always true, so the add command is always enabled.
            return true;
        }

        private void AddAttachment()
        {
            if (CanAddAttachment())
            {
                // The callback continues only when the dialog returned true and at least one file
                // name was chosen.
                VMService.DialogService.OpenFileDialog(DocumentUploadHelper.GetDialogParameters(), (b, result) =>
                {
                    if (b == true && result.FileNames != null && result.FileNames.Any())
                    {
                        NavigateAddAttachmentsDialogView(result.FileNames);
                    }
                });
            }
        }

        private void NavigateAddAttachmentsDialogView(IEnumerable<string> files)
        {
            VMService.ModuleNavigationService.CrewRiskAssessment.TORVALIXNavigateAddAttachmentEditableDialogView(NavigationContext, files, _torvalixExtensionId, null, null, true, this);
        }

        #region Public Method
        /// <summary>
        /// Validation is handed entirely to the wrapper's own Validate.
        /// </summary>
        protected override bool ValidateItem(AttachmentWrapper item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
        }
        #endregion

        /// <summary>
        /// Removes the selection locally with no service call, and marks the collection dirty even
        /// when nothing was selected.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                RemoveRange(SelectedItems);
            }

            AddIsDirty();
        }
        #endregion

        #region Can Delete
        protected override bool CanDelete()
        {
            return Items != null && Items.Any() && SelectedItems != null && SelectedItems.Any();
        }
        #endregion

        #region Command Helper
        protected override void RaiseCommandChanges()
        {
            // The null checks never fail, because these getters create the commands on demand.
            if (AddAttachmentCommand != null)
            {
                AddAttachmentCommand.RaiseCanExecuteChanged();
            }

            if (DeleteAttachmentCommand != null)
            {
                DeleteAttachmentCommand.RaiseCanExecuteChanged();
            }
            // The base call runs last, so the base class's own command state is refreshed after
            // the two attachment commands.
            base.RaiseCommandChanges();
        }
        #endregion


        #region Drop
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            var fileData = data.OfType<FileDragData>().ToList();

            // A null result from the helper counts as no uploadable file; for example, if two
            // files are dragged and the helper returns one name, drop is allowed.
            return fileData.Any() && DocumentUploadHelper.CanUploadFiles(fileData.Select(x => x.FileName).ToArray())?.Any() == true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            var fileData = data.OfType<FileDragData>().ToList();

            // The same helper check as in CanDrop runs again, so the files added always match the
            // files that made drop possible.
            var files = DocumentUploadHelper.CanUploadFiles(fileData.Select(x => x.FileName).ToArray());
            if (files != null && files.Any())
            {
                // Only the dragged files that the helper returned are added.
                foreach (var item in fileData.Where(x => files.Contains(x.FileName)))
                {
                    var wrapper = new AttachmentWrapper(NavigationContext, item.FileName, _attachmentParameter);
                    Add(wrapper);
                    // Each new wrapper is marked dirty only after it has been added to the
                    // collection.
                    wrapper.SetStartMarkDirty();
                }
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Releasing the parameter means any wrapper created by a later drop would receive
            // null.
            if(_attachmentParameter != null) {
                _attachmentParameter = null;
            }
            _addAttachmentCommand = null;
            _deleteAttachmentCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
