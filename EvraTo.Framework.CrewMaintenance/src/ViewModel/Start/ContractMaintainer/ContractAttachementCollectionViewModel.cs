/*
 * Manages the list of CBA-category attachments for one contract. It loads the list through the
 * crewing data service, keyed on `_contractId`. Adding and editing hand off to the add-attachment
 * navigation, which calls `RefreshAfterCBAUpload` when it is done. Deleting asks for confirmation
 * and then calls the document service. Viewing the selected item first searches the cloud for
 * documents matching its `DocumentId`, then downloads each match, and opens the file only when
 * exactly one path comes back. Each service call is wrapped in `AddIsBusy`/`RemoveIsBusy`, with
 * the removal in a `finally`, so the busy state is released even when the call throws.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Diagnostics;
using System.IO;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using System.Windows;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer
{
    public class ContractAttachementCollectionViewModel : BaseEntityCollection<CBADocDetailsViewModel>, IDropTarget
    {
        /// <summary>
        /// Set only by the two-argument constructor. With the one-argument constructor it stays
        /// null, and that null is what loading, adding and editing pass on as the contract key.
        /// </summary>
        private string _contractId;
        /// <summary>
        /// Created on first access of `ViewAttachmentCommand` and dropped in `Cleanup`.
        /// </summary>
        private RelayCommand _viewAttachmentCommand;

        public ContractAttachementCollectionViewModel(INavigationContext navigation, string contractId) : base(navigation)
        {
            _contractId = contractId;
        }

        public ContractAttachementCollectionViewModel(INavigationContext navigation) : base(navigation)
        {
        }

        public RelayCommand ViewAttachmentCommand
        {
            get
            {
                // The command is enabled only while an item is selected. `RaiseCommandChanges`
                // re-checks this condition.
                return _viewAttachmentCommand ?? (_viewAttachmentCommand = new RelayCommand(ViewAttachment, CanViewAttachment));
            }
        }

        private bool CanViewAttachment()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Downloads the selected attachment and hands the local path to the shell to open. Nothing
        /// opens when zero or several paths come back, or when the file is not on disk.
        /// </summary>
        private async void ViewAttachment()
        {
            var filepaths = await this.GetFileFromCloud(CreateCurrentCancelationToken());
            // For example, if the search matches two cloud documents for the same id, two paths
            // come back and nothing is opened.
            if (filepaths != null && filepaths.Count == 1)
            {
                string filepath = filepaths.FirstOrDefault();

                if (File.Exists(filepath))
                {
                    Process.Start(filepath);
                }
            }
        }

        /// <summary>
        /// Builds the download requests first, then downloads them one at a time. A cancelled
        /// download skips only that file, and the loop goes on with the next one. Returns an empty
        /// list when there is nothing to download.
        /// </summary>
        private async Task<List<string>> GetFileFromCloud(CancellationToken token)
        {
            List<CloudDocumentDownloadRequest> downloadRequestList = await GetDownloadRequest(token);
            List<string> documentPaths = new List<string>();
            string documentPath;

            if (downloadRequestList != null && downloadRequestList.Any())
            {
                // The busy state covers only the download loop, not the search in
                // `GetDownloadRequest`.
                AddIsBusy();
                try
                {
                    foreach (CloudDocumentDownloadRequest downloadRequest in downloadRequestList)
                    {
                        try
                        {
                            // The downloaded document stays visible on the UI and a completion
                            // message is shown. `FileName` is not set by `GetDownloadRequest`, so
                            // `ShortFileName` receives the request's default value.
                            CustomQueueRequest customQueue = new CustomQueueRequest()
                            {
                                HideDownloadedDocumentOnUI = false,
                                ShowFileDownloadedMessage = true,
                                ShortFileName = downloadRequest.FileName,
                            };

                            // The cloud identifier goes in as `EttId`, alongside a fixed `EtxId`
                            // literal.
                            documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                            {
                                EttId = downloadRequest.Identifier,
                                EtxId = "GLAS00000177"
                            }, customQueue, token);

                            documentPaths.Add(documentPath);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                    }
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return documentPaths;
        }

        /// <summary>
        /// Needs a non-null `SelectedItem`; the command's can-execute check provides this. The
        /// search is restricted to the CBA category and to successful uploads, and filters on the
        /// selected `DocumentId` both as an identifier and as a field value.
        /// </summary>
        private async Task<List<CloudDocumentDownloadRequest>> GetDownloadRequest(CancellationToken token)
        {
            CloudDocumentSearchRequest request = new CloudDocumentSearchRequest
            {
                DocumentCategories = new List<DocumentCategory> { DocumentCategory.CBA },
                CloudDocumentIdentifiers = new List<string> { base.SelectedItem.DocumentId },
                Status = CloudUploadStatus.Success,
                FieldValue = base.SelectedItem.DocumentId,
                FieldInfo = new DataServices.Shared.Contracts.Common.FieldInfo(CloudDocumentFieldIndex.DocumentId)
            };

            List<CloudDocumentSearchResponse> documents = new List<CloudDocumentSearchResponse>();
            List<CloudDocumentDownloadRequest> downloadRequests = new List<CloudDocumentDownloadRequest>();

            // If the search is cancelled, `documents` stays an empty list, so the method returns
            // no requests.
            try
            {
                documents = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (documents != null && documents.Any())
            {
                foreach (var searchResponse in documents)
                {
                    // Null entries in the response are skipped, so the request count can be lower
                    // than the response count.
                    if (searchResponse != null)
                    {
                        downloadRequests.Add(new CloudDocumentDownloadRequest
                        {
                            Identifier = searchResponse.CloudDocumentIdentifier,
                        });
                    }
                }
            }
            
            return downloadRequests;

        }

         /// <summary>
         /// Opens the file dialog with a null document type. Attachments are added only when the
         /// dialog is confirmed and at least one file was picked.
         /// </summary>
         protected override void ExecuteAdd()
        {
            string selectedDocumentType = null;

            VMService.DialogService.OpenFileDialog(DocumentDetailViewModel.GetDialogParameters(selectedDocumentType), (b, result) =>
            {
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    AddAttachments(result.FileNames);
                }
            });
        }

        /// <summary>
        /// The parameter sets the CBA category, the contract id as the foreign key, and a fixed
        /// `EttRefrence2` value. The refresh callback reloads the list after the upload.
        /// </summary>
        private void AddAttachments(IEnumerable<string> files)
         {
             CrewMaintenanceAttachmentParameter attachmentParameter = new CrewMaintenanceAttachmentParameter()
             {
                 DocumentCategoryType = DocumentCategory.CBA,
                 ForeignKeyMatchedId = _contractId,
                 EttRefrence2 = "GLAS00000035"
             };

             VMService.ModuleNavigationService.CrewMaintenance.NavigateAddAttachment(NavigationContext, files, attachmentParameter,
                 RefreshAfterCBAUpload);
         }

        private void RefreshAfterCBAUpload()
        {
            base.Refresh();
        }

        /// <summary>
        /// Returns at once after showing the confirmation. The actual delete runs later, in the
        /// `Closed` callback.
        /// </summary>
        protected override Task ExecuteDelete(CBADocDetailsViewModel item)
        {
            var dialogParameters = new DialogParameters()
            {
                Content = "Are you sure you want to delete selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async (value) =>
                {
                    // A null or false dialog result means the user declined, so nothing is
                    // deleted.
                    if (value == null || value.Equals(false)) return;
                    // The current token is released before a fresh one is created for the delete
                    // call.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // `response` stays false if the call is cancelled, so a cancellation is
                    // reported as a failed delete.
                    var response = false;
                    AddIsBusy();
                    try
                    {
                        response = await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(item.DocumentId, token);
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    if (response)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success,
                            string.Format("{0} deleted successfully", "Attachment"));
                        Refresh();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error,
                            string.Format("{0} delete failed", "Attachment"));
                    }
                }
            };
            VMService.DialogService.Confirm(dialogParameters);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Ignores a null item or an item without an `Entity`. Passes no files, only the existing
        /// entity, and omits the `EttRefrence2` value that adding sets.
        /// </summary>
        protected override void ExecuteEdit(CBADocDetailsViewModel item)
        {
            if (item != null)
            {
                if (item.Entity != null)
                {
                    CrewMaintenanceAttachmentParameter attachmentParameter = new CrewMaintenanceAttachmentParameter()
                    {
                        DocumentCategoryType = DocumentCategory.CBA,
                        ForeignKeyMatchedId = _contractId
                    };

                    VMService.ModuleNavigationService.CrewMaintenance.NavigateAddAttachment(NavigationContext, null, attachmentParameter,
                        RefreshAfterCBAUpload, null, item.Entity);
                }
            }
        }

        /// <summary>
        /// If the load is cancelled, `result` stays null and the current items are kept. Otherwise
        /// the list is cleared and rebuilt, so an empty result empties the view.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            List<Contracts.Custom.Crew.CBADocDetails> result = null;
            try
            {
                result = await VMService.DataService.CrewingDataserviceAPI.GetCBADocsByFkID(_contractId, null, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null)
            {
                Clear();
                var documents = result.Select(x => new CBADocDetailsViewModel(x, NavigationContext)).ToList();
                this.AddRange(documents);
            }
        }

        protected override void RaiseCommandChanges()
        {
            // The check keeps the command from being created just to raise a change.
            if (_viewAttachmentCommand != null)
            {
                ViewAttachmentCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// True only when adding is allowed and at least one dragged item is a `FileDragData`.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            if (CanAdd())
            {
                var fileDatas = data.OfType<FileDragData>().ToList();
                return fileDatas != null && fileDatas.Any();
            }
            return false;
        }

        public void Drop(IEnumerable<IDragData> data)
        {

        }
        /// <summary>
        /// The items are cleared and the cached command dropped before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Clear();
            this._viewAttachmentCommand = null;

            base.Cleanup();
        }
    }
}
