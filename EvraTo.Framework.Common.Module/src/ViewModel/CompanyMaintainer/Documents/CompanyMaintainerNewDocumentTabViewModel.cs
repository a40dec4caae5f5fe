/*
 * Drives a tab that lists a company's documents in an active or an archived view, shows a preview
 * pane for the selected one, and offers commands to view, download, add, edit and delete
 * documents. Refresh stores the company and ViX ids and sets button visibility from permission
 * checks. It then loads the status counts, the document list and the allowed upload extensions in
 * that order, all on one cancellation token. Selecting a list item runs SelectedItemChanged, which
 * replaces DocumentDetails with a fresh preview model. That model either receives a file
 * downloaded into a temp folder and shown as an image or PDF, or receives a thumbnail when the
 * type is not viewable. Refresh loads nothing until Initialise has created AttachmentList and the
 * extension lists. _isShowActiveDocuments picks the status used for list requests and navigation,
 * and it gates edit and delete.
 */
#region References

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents.Fixed.Model.Editing;
using Telerik.Windows.Documents.Spreadsheet;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Model;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    public partial class CompanyMaintainerNewDocumentTabViewModel : TabItemViewModel<CompanyDocumentParameter>
    {
        #region Private Fields

        /// <summary>
        /// Pipe-separated "name|*ext" pairs built by GetAllowedFileExtensions; while it is null or
        /// blank, AddAttachment falls back to a built-in filter string.
        /// </summary>
        private string fileFilters;
        /// <summary>
        /// Extension details returned by the document service; besides building fileFilters, they
        /// are handed to the add-document screen.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private string _companyId;
        private string _vixId;

        /// <summary>
        /// Local folder for previews; every file directly inside it is deleted on each list reload
        /// and on Cleanup, so it must hold nothing else.
        /// </summary>
        private string _documentDownloadTempFolder;
        /// <summary>
        /// Filled in Initialise; CheckForIsImageOrPdf compares lower-cased extensions against it.
        /// </summary>
        private List<string> _imagesExtensionList;
        /// <summary>
        /// Filled in Initialise; a selected document whose extension is in this list is downloaded
        /// in full for preview, and any other document gets only a thumbnail.
        /// </summary>
        private List<string> _allowedDocumentExtensionToViewList;
        /// <summary>
        /// Set only at the end of a Refresh with a non-null parameter; DeleteAttachment passes it
        /// back to Refresh to reload everything after a delete.
        /// </summary>
        private CompanyDocumentParameter _parameter;
        private SpecialisedObservableCollection<DocumentDetailsDTO> _attachmentList;
        private CompanyMaintainerDocumentPreviewViewModel _documentDetails;
        /// <summary>
        /// True selects active documents and false selects archived ones; it also disables edit and
        /// delete while the archived view is shown.
        /// </summary>
        private bool _isShowActiveDocuments;
        private int _activeAttachmentCount;
        private int _archivedeAttachmentCount;
        /// <summary>
        /// When true, list and count requests also carry the ViX id, and the add, edit and delete
        /// buttons are hidden.
        /// </summary>
        private bool _isFromMDMValidator;
        private bool _isShowAddDocumentButton;
        private bool _isShowEditDocumentButton;
        private bool _isShowDeleteDocumentButton;




        /// <summary>
        /// Each command is created on first get and cached; Cleanup nulls the cached fields, so a
        /// later get builds a new instance.
        /// </summary>
        private RelayCommand _viewCommand;
        /// <summary>
        /// Gets the ViewCommand.
        /// </summary>
        public RelayCommand ViewCommand
        {
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(this.ViewDocument, this.CanViewDocument)); }
        }

        /// <summary>
        /// Has no CanExecute predicate and is not part of RaiseCanExecute, so it is always enabled.
        /// </summary>
        private RelayCommand<string> _showAttachmentsCommand;
        /// <summary>
        /// Gets the ShowAttachments.
        /// </summary>
        public RelayCommand<string> ShowAttachmentsCommand
        {
            get { return _showAttachmentsCommand ?? (_showAttachmentsCommand = new RelayCommand<string>(ShowAttachments)); }
        }

        private RelayCommand _downloadAttachmentCommand;
        /// <summary>
        /// Gets the DownloadAttachments.
        /// </summary>
        public RelayCommand DownloadAttachmentsCommand
        {
            get { return _downloadAttachmentCommand ?? (_downloadAttachmentCommand = new RelayCommand(DownloadAttachment, CanDownloadAttachment)); }
        }

        private RelayCommand _addAttachmentCommand;
        /// <summary>
        /// Gets the AddAttachments.
        /// </summary>
        public RelayCommand AddAttachmentCommand
        {
            get { return _addAttachmentCommand ?? (_addAttachmentCommand = new RelayCommand(AddAttachment, CanAddAttachment)); }
        }

        private RelayCommand _editAttachmentCommand;
        /// <summary>
        /// Gets the EditAttachments.
        /// </summary>
        public RelayCommand EditAttachmentCommand
        {
            get { return _editAttachmentCommand ?? (_editAttachmentCommand = new RelayCommand(EditAttachment, CanEditAttachment)); }
        }

        private RelayCommand _deleteCommand;
        /// <summary>
        /// Gets the DeleteCommand.
        /// </summary>
        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteDocument, CanDeleteAttachment)); }
        }

        #endregion
        /// <summary>
        /// The base receives a fixed caption string for the tab.
        /// </summary>
        public CompanyMaintainerNewDocumentTabViewModel(INavigationContext context) : base(context, "VETTING DOCUMENTS")
        {
            // Starts in the active view, so the first Refresh requests active documents.
            _isShowActiveDocuments = true;
            // Temp path is the local directory plus "Temp" and a fixed subfolder.
            _documentDownloadTempFolder = Path.Combine(Directories.GetLocalDirectory(), "Temp", "Shipsure");
        }

   

        #region private Methods
        /// <summary>
        /// Copies title, upload date and formatted size from the selected item into the preview,
        /// then downloads or thumbnails the file by its extension.
        /// </summary>
        private async void ShowSelectedDocument()
        {
            if(AttachmentList != null && AttachmentList.SelectedItem != null &&  DocumentDetails != null)
            {
                DocumentDetails.DocumentName = AttachmentList.SelectedItem.DocumentTitle;
                DocumentDetails.UploadedOn = AttachmentList.SelectedItem.UpdatedOn;
                int size = AttachmentList.SelectedItem.FileSize;
                DocumentDetails.FileSize = size.GetFileSizeInBytes();
                var fileNameWithextension = AttachmentList.SelectedItem.FileName;
                // Path.GetExtension keeps the dot, so "report.pdf" gives ".pdf" and a name without
                // an extension gives an empty string.
                string extension = Path.GetExtension(fileNameWithextension);               
                await DowloadFileLocally(extension);
            }
        }

        /// <summary>
        /// Opens the preview screen with the company, metadata id, ViX id and the numeric status of
        /// the current view as a string.
        /// </summary>
        private void ViewDocument()
        {
            if(AttachmentList != null && AttachmentList.Any() && AttachmentList.SelectedItem != null)
            {
                string status = ((int)DocumentStatus.Active).ToString();

                if (!_isShowActiveDocuments)
                {
                    status = ((int)DocumentStatus.Archived).ToString();
                }

                Dictionary<string, object> parameters = new Dictionary<string, object>() { { "CompanyId", _companyId }, { "DocumentMetadataId", AttachmentList.SelectedItem.DocumentMetaDataId }, { "DocumentStatusId", status }, { "VixID", _vixId } };
                VMService.ModuleNavigationService.Common.NavigatePreviewDocument(this.NavigationContext, parameters);
            }
        }

        /// <summary>
        /// The extension match uses List.Contains, which is case-sensitive, so "A.PDF" yields
        /// ".PDF" and matches only if the list holds that exact casing.
        /// </summary>
        private bool CanViewDocument()
        {
            string extension = string.Empty;

            if (AttachmentList != null && AttachmentList.Any() && AttachmentList.SelectedItem != null)
            {
                var fileNameWithextension = AttachmentList.SelectedItem.FileName;
                extension = Path.GetExtension(fileNameWithextension);
            }

            // With no selection the extension stays empty, and the null checks then return false
            // before the list is searched.
            if (AttachmentList != null && AttachmentList.SelectedItem != null && _allowedDocumentExtensionToViewList.Contains(extension))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The argument is parsed as an integer; "1" selects the active view, while an empty value
        /// (read as 0) or any other number selects the archived view.
        /// </summary>
        private async void ShowAttachments(string attachmentType)
        {
            int type = !string.IsNullOrWhiteSpace(attachmentType) ? Convert.ToInt32(attachmentType) : 0;
            if (type ==1)
            {
                IsShowActiveDocuments = true;
            }
            else
            {
                IsShowActiveDocuments = false;
            }

            if (AttachmentList != null)
            {
                // Any exception from the reload is caught and written to debug output, so the busy
                // marker is always removed in finally.
                AttachmentList.AddIsBusy();
                try
                {
                    await GetAttachmentList(CreateCurrentCancelationToken());
                }
                catch (Exception ex)
                {
                    Debug.WriteLine($"Ship Particulars Refresh -> {ex.Message}");
                }
                finally
                {
                    AttachmentList.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Reloads the list for the current view, resets the preview and selects the first
        /// document, which starts that document's preview through the selection handler.
        /// </summary>
        private async Task GetAttachmentList(CancellationToken token)
        {
            // Clearing before the request leaves the list empty while loading, and it stays empty
            // if the call is cancelled, because documents then remains the initial empty list.
            AttachmentList.Clear();
            GetDocumentsRequest request = GetAttachemnetListRequest(_isShowActiveDocuments);
            var documents = new List<DocumentDetailsDTO>();
            try
            {
                documents = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyDocumentList(request,token);
            }
            catch (OperationCanceledException)
            {
                
            }

            // Clears the temp folder and blanks the preview fields before the selection is set.
            if (DocumentDetails != null)
            {               
                // Stale temp files from earlier previews are removed before a new selection
                // downloads its file.
                DeleteAllFilesFromDirectory();
                DocumentDetails.HasDocument = true;
                DocumentDetails.FileSize = string.Empty;
                DocumentDetails.DocumentName = string.Empty;
                DocumentDetails.UploadedOn = null;
                DocumentDetails.PdfDocument = null;
                DocumentDetails.PdfDocumentPath = null;
                DocumentDetails.DocumentImage = null;
            }

            // A null or empty result leaves the list empty and no item selected.
            if (documents != null && documents.Any())
            {
                AttachmentList.AddRange(documents);
                // Selecting the first item raises OnSelectedItemChanged, which rebuilds
                // DocumentDetails and starts its download.
                AttachmentList.SelectedItem = documents.FirstOrDefault();
            }

            // Re-evaluates command state even when nothing was loaded, so selection-dependent
            // commands become disabled.
            RaiseCanExecute();
        }

        /// <summary>
        /// Builds the request for the list and the counts; for example, isForActive false sets
        /// DocumentStatus to (int)DocumentStatus.Archived. The ViX id is sent only when
        /// IsFromMDMValidator is set.
        /// </summary>
        private GetDocumentsRequest GetAttachemnetListRequest(bool isForActive)
        {
            if (_isFromMDMValidator)
            {
                return new GetDocumentsRequest()
                {
                    CompanyId = _companyId,
                    ViXId = _vixId,
                    DocumentStatus = isForActive ? (int)DocumentStatus.Active : (int)DocumentStatus.Archived
                };
            }
            else
            {
                return new GetDocumentsRequest()
                {
                    CompanyId = _companyId,
                    DocumentStatus = isForActive ? (int)DocumentStatus.Active : (int)DocumentStatus.Archived
                };
            }
        }
      
        /// <summary>
        /// Asks the document service to download the selected document, keeping the tab busy until
        /// the call returns or is cancelled.
        /// </summary>
        private async void DownloadAttachment()
        {
            string documentMetadataId = AttachmentList != null && AttachmentList.SelectedItem != null ? AttachmentList.SelectedItem.DocumentId : null;
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();
            // Dereferences SelectedItem directly and relies on CanDownloadAttachment having
            // required a selection.
            bool isFromSHipshure = AttachmentList.SelectedItem.Source == "Shipsure 2.0";

            // The group id depends on an exact, case-sensitive match of Source with a fixed source
            // string; any other value, including null, selects the second id.
            DownloadDocumentRequest documentRequest = new DownloadDocumentRequest()
            {
                EttId = documentMetadataId,
                EtxId = isFromSHipshure ? "VGRP00000036" : "VGRP00000037"
            };
            this.AddIsBusy();
            try
            {
                string cloudDoucmentPath = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(documentRequest, null, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private bool CanDownloadAttachment()
        {
            return AttachmentList != null && AttachmentList.SelectedItem != null;
        }

        /// <summary>
        /// Deletes in two steps: the maintainer service removes the record first, and only on
        /// success is the stored file removed using the Ett_Id from that response.
        /// </summary>
        private async void DeleteAttachment(string documentMetadataId)
        {
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();
            this.AddIsBusy();
            APIUpdateResponse response = null;
            try
            {
                response = await this.VMService.DataService.ShipsureMaintainerService.DeleteCompanyDocumentsV2(documentMetadataId);

                if (response != null && response.IsOperationSuccess)
                {
                    bool cloudeDelete = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(response.Ett_Id, token);
                    this.VMService.DialogService.AlertOnUI(MessageType.Information, "Success! This document has been deleted.");
                    // Reruns the full Refresh with the stored parameter so counts, list and
                    // filters reflect the deletion.
                    Refresh(_parameter);
                }
                else
                {
                    // Reached when the response is null or reports IsOperationSuccess as false.
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to delete document");
                }

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Asks for confirmation and deletes only when the dialog closes with a boxed true; false
        /// or null does nothing.
        /// </summary>
        private async void DeleteDocument()
        {
            if(AttachmentList != null && AttachmentList.SelectedItem != null && !string.IsNullOrWhiteSpace(AttachmentList.SelectedItem.DocumentMetaDataId))
            {
                DialogParameters dialogParameters = new DialogParameters
                {
                    Content = "Are you sure that you want to delete the document?",
                    Closed = (value) =>
                    {
                        if (Equals(value, true))
                        {
                            // Reads SelectedItem when the dialog closes, not when it opened.
                            DeleteAttachment(AttachmentList.SelectedItem.DocumentMetaDataId);
                        }
                    }
                };

                this.VMService.DialogService.Confirm(dialogParameters);
            }
        }

        private bool CanDeleteAttachment()
        {
            // Deletion is offered only in the active view and only for items with a metadata id.
            return AttachmentList != null && AttachmentList.SelectedItem != null && !string.IsNullOrWhiteSpace(AttachmentList.SelectedItem.DocumentMetaDataId) && _isShowActiveDocuments;
        }

        /// <summary>
        /// When the service returned no allowed extensions, a built-in filter list is used.
        /// Otherwise "All Files" comes first, followed by the service-supplied filters.
        /// </summary>
        /// <summary>
        /// Documents are attached to a known company.
        /// </summary>
        private bool CanAddAttachment()
        {
            return !string.IsNullOrWhiteSpace(_companyId);
        }

        private void AddAttachment()
        {
            // Filters are "label|pattern" pairs separated by pipes, as the file dialog expects.
            string filter=null;
            if (string.IsNullOrWhiteSpace(fileFilters))
            {
                filter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png";
            }
            else
            {
                // For example, fileFilters "PDF|*.pdf" becomes "All Files|*.*|PDF|*.pdf".
                filter = "All Files|*.*|" + fileFilters;
            }
            FileDialogParameters parameters = new FileDialogParameters(true)
            {
                Filter = filter,
                Title = "Open",
                Multiselect = true
            };

            this.VMService.DialogService.OpenFileDialog(parameters, (b, result) =>
            {
                // b is compared with true, so a cancelled dialog (false or null) adds nothing;
                // every selected file is forwarded together.
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    AddAttachments(result.FileNames);
                }
            });
        }

        /// <summary>
        /// Fetches the upload extensions for a fixed group and category and turns them into dialog
        /// filter pairs.
        /// </summary>
        private async Task GetAllowedFileExtensions(CancellationToken token)
        {
            try
            {
                // A cancelled call leaves _cloudEntityExtensionDetails at its previous value.
                _cloudEntityExtensionDetails = await this.VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("VGRP00000036","CompanyVettingDocuments",token);
            }
            catch (OperationCanceledException)
            {

            }

            // On a null or empty result fileFilters is not reset, so filters from an earlier load
            // remain.
            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                fileFilters = null;
                foreach (var item in _cloudEntityExtensionDetails)
                {
                    // Concatenating onto null starts from an empty string; entries ("PDF", ".pdf")
                    // and ("Word", ".docx") give "PDF|*.pdf|Word|*.docx|".
                    fileFilters += item.DetName + "|*" + item.DetExtension +"|";                 
                }
                // Trimming drops the trailing pipe, so that example ends as
                // "PDF|*.pdf|Word|*.docx".
                fileFilters = fileFilters.Trim('|');
            }
        }

        private void AddAttachments(IEnumerable<string> fileNames)
        {
            // The add screen calls this delegate after saving so the list and counts reload here.
            Action<string> refreshList = RefreshAfterAddEdit;

            Dictionary<string, object> parameters = new Dictionary<string, object>() { 
                { "CompanyId", _companyId },
                { "FilesToUpload", fileNames.ToList() },
                { "RefreshList", refreshList },
                { "GetFileEntityExtensionDetails", _cloudEntityExtensionDetails } 
            };
            VMService.ModuleNavigationService.Common.NavigateAddEditDocument(this.NavigationContext, parameters);
        }

        /// <summary>
        /// Opens the add/edit screen in edit mode for the selected document, passing the status of
        /// the current view.
        /// </summary>
        private async void EditAttachment()
        {
            if (AttachmentList != null && AttachmentList.SelectedItem != null)
            {
                Action<string> refreshList = RefreshAfterAddEdit;
                string status = ((int)DocumentStatus.Active).ToString();
                // This if has no braces, so it governs only the single status assignment below it.
                if (!_isShowActiveDocuments)

                    status = ((int)DocumentStatus.Archived).ToString();



                Dictionary<string, object> parameters = new Dictionary<string, object>() { 
                    { 
                       "IsForEditDocument", true
                    },
                    { "CompanyId", _companyId },
                   { "DocumentMetadataId", AttachmentList.SelectedItem.DocumentMetaDataId },
                   { "DocumentStatusId", status },
                   { "RefreshList", refreshList } 
                };
                VMService.ModuleNavigationService.Common.NavigateAddEditDocument(this.NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Editing is offered only for a selection in the active view.
        /// </summary>
        private bool CanEditAttachment()
        {
            return AttachmentList != null && AttachmentList.SelectedItem != null && _isShowActiveDocuments;
        }

        /// <summary>
        /// Every selection gets a new preview object, and pending downloads compare their captured
        /// copy with DocumentDetails to detect that the selection has moved on.
        /// </summary>
        private void SelectedItemChanged(DocumentDetailsDTO item)
        {
            if (DocumentDetails != null)
            {
                DocumentDetails.Cleanup();
                DocumentDetails = null;
            }
            // A null item leaves DocumentDetails null and commands are not re-evaluated here;
            // GetAttachmentList re-evaluates them after each reload.
            if (item != null)

            {
                DocumentDetails = new CompanyMaintainerDocumentPreviewViewModel();
                DocumentDetails.HasDocument = true;
                RaiseCanExecute();
                ShowSelectedDocument();
            }
        }

        /// <summary>
        /// Only commands that have been created are notified; ShowAttachmentsCommand has no
        /// predicate and is skipped.
        /// </summary>
        private void RaiseCanExecute()
        {
            if(_viewCommand !=null)
            {
                _viewCommand.RaiseCanExecuteChanged();
            }

            if (_deleteCommand != null)
            {
                _deleteCommand.RaiseCanExecuteChanged();
            }

            if(_editAttachmentCommand != null)
            {
                _editAttachmentCommand.RaiseCanExecuteChanged();
            }
            if(_addAttachmentCommand!= null)
            {
                _addAttachmentCommand.RaiseCanExecuteChanged();
            }
            if(_downloadAttachmentCommand != null)
            {
                _downloadAttachmentCommand.RaiseCanExecuteChanged();
            }

        }

        /// <summary>
        /// Get ClientId from config
        /// </summary>
        private string GetDocumentSourceFromConfig()
        {
            string documentSource = null;
            // AppSettings returns null for a missing key, so this method then returns null.
            var clientId = ConfigurationManager.AppSettings["ShipsureApplicationClientId"];
            if (clientId != null)
            {
                documentSource = clientId.ToString();
                return documentSource;
            }
            return null;

        }

        /// <summary>
        /// Loads both counts one after the other; any exception is logged and leaves the affected
        /// counts at 0.
        /// </summary>
        private async Task GetStatusCount(CancellationToken token)
        {
            List<DocumentStatusResponse> activeCountList = new List<DocumentStatusResponse>();
            List<DocumentStatusResponse> archivedCountList = new List<DocumentStatusResponse>();
            AttachmentList.AddIsBusy();
            try
            {
                 // If the first call throws, neither list is replaced; if only the second throws,
                 // the archived list stays empty.
                 activeCountList = await this.VMService.DataService.ShipsureMaintainerService.GetDocumentCounts(GetAttachemnetListRequest(true), token);
                 archivedCountList = await this.VMService.DataService.ShipsureMaintainerService.GetDocumentCounts(GetAttachemnetListRequest(false), token);
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"Ship Particulars Refresh -> {ex.Message}");
            }
            finally
            {
                AttachmentList.RemoveIsBusy();
            }

            int activeDocumentCount = 0;
            if(activeCountList != null && activeCountList.Any())
            {
                // The active count sums every entry, so entries with 3 and 2 documents give 5.
                activeCountList.ForEach(x =>
                {
                    activeDocumentCount += x.DocumentCount;
                });
               
            }
            ActiveAttachmentCount = activeDocumentCount;

            // The archived count comes from the first entry's DocumentCount, or 0 when there is
            // none.
            ArchivedeAttachmentCount = archivedCountList != null && archivedCountList.Any() ? archivedCountList.FirstOrDefault().DocumentCount : 0;           
        }

        /// <summary>
        /// Fills the preview in one of two ways: a viewable extension downloads the whole file into
        /// the temp folder, and any other non-empty extension loads a thumbnail or a placeholder
        /// image.
        /// </summary>
        private async Task DowloadFileLocally(string extension)
        {
            // Covers a call made while no preview exists by creating one that is marked as having
            // a document.
            if (DocumentDetails == null)
            {
                DocumentDetails = new CompanyMaintainerDocumentPreviewViewModel();
                DocumentDetails.HasDocument = true;
            }

            if (_allowedDocumentExtensionToViewList.Contains(extension))
            {
                CloudDocumentDownloadRequest downloadRequest = new CloudDocumentDownloadRequest()
                {

                    Identifier = AttachmentList.SelectedItem.DocumentId,
                    DocumentCategory = DocumentCategory.SolmeLixThirdPartyVettingDocuments
                };

                // The local file name is the document id plus the extension, so each document
                // has its own temp path.
                string fileName = AttachmentList.SelectedItem.DocumentId + extension;
                // Creates the temp folder if needed before building the target path.
                CheckIfDirectoryExists();

                CustomQueueRequest customQueue = new CustomQueueRequest()
                {
                    FilePath = Path.Combine(_documentDownloadTempFolder, fileName),
                    HideDownloadedDocumentOnUI = true
                };

                // Removes any earlier copy at the same path; a failed delete is ignored and the
                // download goes ahead.
                if (File.Exists(customQueue.FilePath))
                {
                    try
                    {
                        File.Delete(customQueue.FilePath);
                    }
                    catch { }
                }

                string tempPath = null;
                // Captured so the busy marker is removed from the same object and so a later
                // selection change can be detected after the await.
                var details = DocumentDetails;
                details.AddIsBusy();
                try
                {
                    tempPath = await this.VMService.DataService.DocumentService.GetCloudDocumentDownloadedPath(downloadRequest, new ProgressIndicator(),
                       customQueue, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    details.RemoveIsBusy();
                }

                // A newer selection replaced the preview during the download, so this result is
                // dropped.
                if (details != DocumentDetails)
                {
                    return;
                }

                // An empty path, including after cancellation, marks the preview as having no
                // document and clears every display field.
                if (!string.IsNullOrWhiteSpace(tempPath))
                {
                    DocumentDetails.DocumentPath = tempPath;
                    ShowDocuments();
                }
                else
                {
                    DocumentDetails.HasDocument = false;
                    DocumentDetails.PdfDocument = null;
                    DocumentDetails.PdfDocumentPath = null;
                    DocumentDetails.DocumentImage = null;
                }
            }
            else
            {
                if (DocumentDetails != null)
                {
                    if (!string.IsNullOrWhiteSpace(extension) && AttachmentList != null && AttachmentList.SelectedItem != null)
                    {
                        // The current token is released and a new one is created before the
                        // thumbnail request.
                        base.ReleaseCurrentCancelationToken();
                        CancellationToken token = base.CreateCurrentCancelationToken();

                        // Without a ThumbnailId, or when the response has no bytes, the packaged
                        // no-image picture is shown.
                        if (!string.IsNullOrWhiteSpace(AttachmentList.SelectedItem.ThumbnailId))
                        {
                            ThumbnailDownloadRequestNew request = new ThumbnailDownloadRequestNew()
                            {
                                ThumbnailId= AttachmentList.SelectedItem.ThumbnailId
                            };

                            var details = DocumentDetails;
                            var response = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(request, token).WithCatchCancellation();
                            // Same staleness check as the full download: a result for an older
                            // selection is discarded.
                            if (details != DocumentDetails)
                            {
                                return;
                            }

                            if (response != null && response.DocumentBytes != null)
                            {
                                DocumentDetails.DocumentImage = new MemoryStream(response.DocumentBytes).GetImageAndDisposeStream();
                            }
                            else
                            {
                                DocumentDetails.DocumentImage = new BitmapImage(new Uri("pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));
                            }
                        }
                        else
                        {
                            DocumentDetails.DocumentImage = new BitmapImage(new Uri("pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));
                        }
                        // Thumbnails and placeholders are always shown as images, so the PDF
                        // fields are cleared.
                        DocumentDetails.IsImage = true;
                        DocumentDetails.HasDocument = true;
                        DocumentDetails.PdfDocument = null;
                        DocumentDetails.PdfDocumentPath = null;
                    }
                    else
                    {
                        // An empty extension, or no selection, removes the preview entirely.
                        DocumentDetails.Cleanup();
                        DocumentDetails = null;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the previous image and PDF before choosing a viewer; a zero-byte file leaves all
        /// three fields empty.
        /// </summary>
        private void ShowDocuments()
        {
            DocumentDetails.DocumentImage = null;
            DocumentDetails.PdfDocument = null;
            DocumentDetails.PdfDocumentPath = null;

            // FileInfo.Length throws FileNotFoundException if the downloaded file is no longer on
            // disk.
            FileInfo info = new FileInfo(DocumentDetails.DocumentPath);
            long length = info.Length;

            if (length >= 1)
            {
                SetSourceForViewer();
            }
        }

        /// <summary>
        /// The extension is lower-cased first, so "D1.JPG" is checked as ".jpg"; an extension that
        /// is neither an image nor ".pdf" leaves IsImage and HasDocument as they were.
        /// </summary>
        private void CheckForIsImageOrPdf()
        {
            FileInfo info = new FileInfo(DocumentDetails.DocumentPath);
            if (_imagesExtensionList.Contains(info.Extension.ToLower()))
            {
                DocumentDetails.IsImage = true;
                DocumentDetails.HasDocument = true;
            }
            else if (info.Extension.ToLower() == ".pdf")
            {
                DocumentDetails.IsImage = false;
                DocumentDetails.HasDocument = true;
            }
        }

        /// <summary>
        /// Uses the flags set by CheckForIsImageOrPdf to load a bitmap, point the PDF viewer at the
        /// file, or report an unavailable type.
        /// </summary>
        private async void SetSourceForViewer()
        {
            CheckForIsImageOrPdf();

            if (DocumentDetails.IsImage && DocumentDetails.HasDocument)
            {
                DocumentDetails.DocumentImage = await GetBitmapImageAsync();

                DocumentDetails.PdfDocument = null;
                DocumentDetails.PdfDocumentPath = null;
            }
            else if (!DocumentDetails.IsImage && DocumentDetails.HasDocument)
            {
                string fileName = DocumentDetails.DocumentPath;
                // PdfDocumentSource reads the downloaded temp file through a file URI built from
                // the local path.
                DocumentDetails.PdfDocument = new PdfDocumentSource(new Uri(fileName));
                DocumentDetails.PdfDocumentPath = fileName;
                DocumentDetails.DocumentImage = null;

            }
            else
            {
                DocumentDetails.HasDocument = false;
                DocumentDetails.PdfDocument = null;
                DocumentDetails.PdfDocumentPath = null;
                DocumentDetails.DocumentImage = null;
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Document type not available");
            }
        }

        /// <summary>
        /// Decodes the image on a pool thread; the path is captured first, so later changes to
        /// DocumentDetails do not affect this load.
        /// </summary>
        private Task<BitmapImage> GetBitmapImageAsync()
        {
            string fileName = DocumentDetails.DocumentPath;
            return Task.Run<BitmapImage>(() =>
            {
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = new Uri(fileName);
                // OnLoad reads the whole image during EndInit, so the temp file is not kept open
                // and can be deleted later.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.EndInit();
                // Freezing lets the bitmap built on the pool thread be used on the UI thread.
                bitmap.Freeze();
                return bitmap;
            });
        }
        private void CheckIfDirectoryExists()
        {
            if (!Directory.Exists(_documentDownloadTempFolder))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(_documentDownloadTempFolder);
            }
        }


        /// <summary>
        /// Deletes only files directly in the temp folder, not subfolders; a file that cannot be
        /// deleted, such as one still open, is skipped silently.
        /// </summary>
        private void DeleteAllFilesFromDirectory()
        {
            DirectoryInfo directory = new DirectoryInfo(_documentDownloadTempFolder);
            if (!directory.Exists)
            {
                return;
            }
            foreach (FileInfo file in directory.GetFiles())
            {
                try
                {
                    file.Delete();
                }
                catch (Exception)
                {

                }
            }
        }
        #endregion




        #region Public Methods

        /// <summary>
        /// Must run before Refresh: it creates AttachmentList and hooks the selection handler, and
        /// it fills the extension lists that the view and download checks read.
        /// </summary>
        public override void Initialise()
        {
            _imagesExtensionList = SharedFunctions.GetImageExtensionList();
            _allowedDocumentExtensionToViewList = SharedFunctions.GetAllowedDocumentExtensionToViewList();
            AttachmentList = new SpecialisedObservableCollection<DocumentDetailsDTO>();
            AttachmentList.OnSelectedItemChanged += SelectedItemChanged;
        }

        /// <summary>
        /// Applies a new parameter, resets the preview and reloads everything; a null parameter
        /// skips all of that and only calls the base Refresh.
        /// </summary>
        public override async void Refresh(CompanyDocumentParameter parameter)
        {
            if (parameter != null)
            {
                _companyId = parameter.CompanyId;
                _vixId = parameter.VixId;

                IsFromMDMValidator = parameter.IsFromMDMValidator;
                // Each button is shown only outside the MDM validator and only when the matching
                // fixed security key grants permission.
                IsShowAddDocumentButton = !IsFromMDMValidator && VMService.ModuleService.GetSecurityKey(null, "A36DEB06-3945-4020-898E-BABA99E0BDA4").Permission;
                IsShowEditDocumentButton = !IsFromMDMValidator && VMService.ModuleService.GetSecurityKey(null, "5DA9164E-F87B-4DEE-A381-1148A9AD3F99").Permission;
                IsShowDeleteDocumentButton = !IsFromMDMValidator && VMService.ModuleService.GetSecurityKey(null, "C9389410-4A09-48E4-9D3D-5DFA535E6F35").Permission;




                // The old preview is discarded before loading, so no stale document stays visible
                // while the new list loads.
                if (DocumentDetails != null)
                {
                    DocumentDetails.Cleanup();
                    DocumentDetails = null;       
                }

                if (AttachmentList != null)
                {
                    AttachmentList.AddIsBusy();
                    base.ReleaseCurrentCancelationToken();
                    CancellationToken token = base.GetCurrentCancellationToken();
                    // All three loads share one token and one catch, so an exception from the list
                    // load skips the extension load.
                    try
                    {
                        await GetStatusCount(token);
                        await GetAttachmentList(token);
                        await GetAllowedFileExtensions(token);


                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine($"Ship Particulars Refresh -> {ex.Message}");
                    }
                    finally
                    {
                        AttachmentList.RemoveIsBusy();
                    }
                }
                // Stored even if loading failed, so a later delete can still call Refresh.
                _parameter = parameter;
            }
            base.Refresh(parameter);
        }
        /// <summary>
        /// Releases commands, the list and the preview, and deletes the temp files; the selection
        /// handler is detached so the discarded list no longer calls back into this object.
        /// </summary>
        public override void Cleanup()
        {
            _viewCommand = null;
            _showAttachmentsCommand = null;
            _downloadAttachmentCommand = null;
            _addAttachmentCommand = null;
            _editAttachmentCommand = null;
            _deleteCommand = null;

            if(_attachmentList != null)
            {
                _attachmentList.Clear();
                AttachmentList.OnSelectedItemChanged -= SelectedItemChanged;
                _attachmentList = null;
            }

            DeleteAllFilesFromDirectory();


            if (DocumentDetails != null)
            {
                DocumentDetails.Cleanup();
                DocumentDetails = null;
            }
            _imagesExtensionList = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Shares _companyId with Refresh; setting it does not re-evaluate AddAttachmentCommand
        /// until RaiseCanExecute runs.
        /// </summary>
        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public SpecialisedObservableCollection<DocumentDetailsDTO> AttachmentList
        {
            get { return _attachmentList; }
            set
            {
                _attachmentList = value;
                RaisePropertyChanged(() => AttachmentList);
            }
        }

        /// <summary>
        /// The reference itself tells pending downloads whether their result is still current, so a
        /// new object must be assigned for each selection.
        /// </summary>
        public CompanyMaintainerDocumentPreviewViewModel DocumentDetails
        {
            get { return _documentDetails; }
            set
            {
                _documentDetails = value;
                RaisePropertyChanged(() => DocumentDetails);
            }
        }

        /// <summary>
        /// Set by ShowAttachments before the list reloads; the commands that read it are
        /// re-evaluated by the RaiseCanExecute at the end of that reload.
        /// </summary>
        public bool IsShowActiveDocuments
        {
            get { return _isShowActiveDocuments; }
            set
            {
                _isShowActiveDocuments = value;
                RaisePropertyChanged(() => IsShowActiveDocuments);
            }
        }

        public int ActiveAttachmentCount
        {
            get { return _activeAttachmentCount; }
            set
            {
                _activeAttachmentCount = value;
                RaisePropertyChanged(() => ActiveAttachmentCount);
            }
        }

        /// <summary>
        /// Filled by GetStatusCount from the first archived count entry.
        /// </summary>
        public int ArchivedeAttachmentCount
        {
            get { return _archivedeAttachmentCount; }
            set
            {
                _archivedeAttachmentCount = value;
                RaisePropertyChanged(() => ArchivedeAttachmentCount);
            }
        }

        /// <summary>
        /// Set from the parameter in Refresh; it controls the ViX id in requests and hides the
        /// editing buttons.
        /// </summary>
        public bool IsFromMDMValidator
        {
            get { return _isFromMDMValidator; }
            set
            {
                _isFromMDMValidator = value;
                RaisePropertyChanged(() => IsFromMDMValidator);
            }
        }

        public bool IsShowAddDocumentButton
        {
            get { return _isShowAddDocumentButton; }
            set
            {
                _isShowAddDocumentButton = value;
                RaisePropertyChanged(() => IsShowAddDocumentButton);
            }
        }

        public bool IsShowEditDocumentButton
        {
            get { return _isShowEditDocumentButton; }
            set
            {
                _isShowEditDocumentButton = value;
                RaisePropertyChanged(() => IsShowEditDocumentButton);
            }
        }

        public bool IsShowDeleteDocumentButton
        {
            get { return _isShowDeleteDocumentButton; }
            set
            {
                _isShowDeleteDocumentButton = value;
                RaisePropertyChanged(() => IsShowDeleteDocumentButton);
            }
        }

        /// <summary>
        /// After an add or edit the documents and their counts are loaded again.
        /// </summary>
        private async void RefreshAfterAddEdit(string companyId)
        {
            // Reloads with the stored _companyId, loading the list before the counts; unlike
            // Refresh it neither resets the preview first nor reloads the allowed extensions.
            var token = CreateCurrentCancelationToken();
            await GetAttachmentList(token);
            await GetStatusCount(token);
        }
    }
}
