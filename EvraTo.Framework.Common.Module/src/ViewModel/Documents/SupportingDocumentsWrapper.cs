/*
 * Wraps one cloud document search result as a bindable supporting-document item. It exposes the
 * file name, title, thumbnail and permission flags to the view, and turns the view, delete,
 * transfer-to-office and request-document actions into relay commands whose can-execute checks
 * also set the matching flags. A delete runs through a confirmation dialog, the inherited delete
 * call, an audit log entry and the Refresh callback. Transfer and request each call their data
 * service with a fresh cancellation token and report the outcome in a dialog. Static helpers build
 * the open-file dialog settings and screen the chosen files by extension and size before upload.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.Documents
{
    public partial class SupportingDocumentsWrapper : CloudDocumentSearchResponseViewModel, IDocumentUpload
    {
        /// <summary>
        /// The owner sets this callback to reload its list. It is invoked after a successful delete
        /// or transfer, so it must be assigned before either command runs.
        /// </summary>
        public Action Refresh;
        #region Private Properties
        /// <summary>
        /// Full path passed to the constructor; it is also the source for the thumbnail and for the
        /// short name.
        /// </summary>
        private readonly string _fileName;
        /// <summary>
        /// File name without its folder or extension, so "C:\docs\Survey.pdf" gives "Survey". It
        /// seeds both the description and the title.
        /// </summary>
        private readonly string _shortFilename;
        #endregion Private Properties

        #region Public Properties

        public string FileName
        {
            get { return _fileName; }
        }

        public string ShortFileName
        {
            get { return _shortFilename; }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        public UploadStates UploadState
        {
            get { return _uploadState; }
            set
            {
                Set(() => UploadState, ref _uploadState, value);
            }
        }

        /// <summary>
        /// Trimmed copy of the entity's description, for display.
        /// </summary>
        public string DocDescription
        {
            get { return Entity.DocumentDescription.Trim(); }
        }

        private ProgressIndicator _progress;
        private UploadStates _uploadState;

        bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        /// <summary>
        /// The constructor fills this backing field directly, so the initial title does not mark
        /// the item dirty.
        /// </summary>
        string _documentTitle;
        public string DocumentTitle
        {
            get { return _documentTitle; }
            set
            {
                // Set returns true only when the value actually changes, so re-entering the same
                // title neither marks the item dirty nor refreshes the commands.
                if (Set(() => DocumentTitle, ref _documentTitle, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();

                }
            }
        }

        private bool _canDelete;
        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                Set(() => CanDelete, ref _canDelete, value);
            }
        }

        private bool _canView;
        public bool CanView
        {
            get { return _canView; }
            set
            {
                Set(() => CanView, ref _canView, value);
            }
        }

        /// <summary>
        /// Unlike the other flags, CanTransfer raises no change notification; it is only updated
        /// through CanTransferToOffice.
        /// </summary>
        private bool _canTransfer;
        public bool CanTransfer
        {
            get { return _canTransfer; }
            set { _canTransfer = value; }
        }

        #endregion Public Properties

        #region Command Properties

        RelayCommand _viewFileCommand;
        public RelayCommand ViewFileCommand
        {
            // Created on first access and then cached; Cleanup drops this one, so a later access
            // builds a new command.
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewAttachedFile, CanViewFile)); }
        }

        RelayCommand _deleteFileCommand;
        public RelayCommand DeleteFileCommand
        {
            get { return _deleteFileCommand ?? (_deleteFileCommand = new RelayCommand(DeleteFile, CanDeleteFile)); }
        }

        RelayCommand _transferToOfficeCommand;
        public RelayCommand TransferToOfficeCommand
        {
            get { return _transferToOfficeCommand ?? (_transferToOfficeCommand = new RelayCommand(TransferToOffice, CanTransferToOffice)); }
        }

        RelayCommand _requestDocumentCommand;
        public RelayCommand RequestDocumentCommand
        {
            get { return _requestDocumentCommand ?? (_requestDocumentCommand = new RelayCommand(RequestDocument, CanUserRequestDocument)); }
        }
        #endregion Command Properties

        #region Constructors

        public SupportingDocumentsWrapper(INavigationContext navigationContext, string vesselId, string fileName)
            : base(navigationContext)
        {
            // Must be assigned before LoadThumbnail runs, because that method reads FileName to
            // decide whether to fetch a thumbnail.
            _fileName = fileName;
            // LoadThumbnail starts here and its unfinished task is handed to the image view model,
            // so the constructor does not wait for the thumbnail.
            Thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);

            VesselId = vesselId;
            DocumentDescription = _shortFilename;
            // Writes to the field rather than the property, which skips the setter's dirty marking
            // and command refresh; the notification is raised by hand on the next line.
            _documentTitle =  _shortFilename;
            RaisePropertyChanged(() => DocumentTitle);
            // Registers the rule that flags a null, empty or whitespace-only title.
            AddValidationRules();
        }


        #endregion Constructors

        #region Protected Methods
        /// <summary>
        /// Re-queries can-execute for the view and delete commands only. This runs after a title
        /// change and after a confirmed delete.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (ViewFileCommand != null)
            {
                ViewFileCommand.RaiseCanExecuteChanged();
            }

            if (DeleteFileCommand != null)
            {
                DeleteFileCommand.RaiseCanExecuteChanged();
            }
        }

        private void AddValidationRules()
        {
            // An empty string means the title is valid; a null or whitespace-only title yields the
            // message.
            AddPropertyValidation(() => DocumentTitle, () => string.IsNullOrWhiteSpace(DocumentTitle) ? "File description missing." : string.Empty);
        }

        private async Task<object> LoadThumbnail()
        {

            // With no file path there is nothing to render, so the thumbnail source resolves to
            // null.
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                var thumb = await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
                return thumb;
            }
            return null;
        }

        /// <summary>
        /// Clears the dirty flag before closing the navigation context; does nothing when there is
        /// no context.
        /// </summary>
        private void Close()
        {
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                NavigationContext.Close();
            }
        }
        #endregion Protected Methods

        #region Open File
        /// <summary>
        /// Copies the caller's name onto the entity and opens it through ViewFile only when both
        /// the name and the identifier are non-blank. The request object is built only for that
        /// check.
        /// </summary>
        public async void HitViewCommand(String DocName,String Identifire)
        {
            Entity.DocumentFilename = DocName;

            CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest();
            request.Identifier = Identifire;

            if (!string.IsNullOrWhiteSpace(Entity.DocumentFilename) && !string.IsNullOrWhiteSpace(request.Identifier))
            {
                await ViewFile();
            }
        }
        
        /// <summary>
        /// Also stores the result in CanView, so the bound flag follows each can-execute query. The
        /// result is false when there is no entity or no file name.
        /// </summary>
        public bool CanViewFile()
        {
            CanView = Entity != null && !string.IsNullOrWhiteSpace(Entity.DocumentFilename);
            return CanView;
        }

        /// <summary>
        /// Repeats the can-execute check before opening, so a direct call made without the command
        /// follows the same rule.
        /// </summary>
        public async void ViewAttachedFile()
        {
            if (CanViewFile())
            {
                await ViewFile();
            }
        }

        /// <summary>
        /// True only for a non-blank path while the upload state is Idle.
        /// </summary>
        private bool CanSaveFile()
        {
            return !string.IsNullOrWhiteSpace(FileName) && UploadState == UploadStates.Idle;
        }
        #endregion

        #region Request Missing Doc
        private bool CanUserRequestDocument()
        {
            return CanRequestDocument;
        }

        /// <summary>
        /// Async void wrapper, so the relay command can start the asynchronous request.
        /// </summary>
        private async void RequestDocument()
        {
            await GenerateRequestForDocument();
        }

        private async Task GenerateRequestForDocument()
        {
            if (CanUserRequestDocument())
            {
                ReplicationNewReqResponse response = new ReplicationNewReqResponse();
                // Without a cloud identifier no service call is made, and the alert below shows
                // the message of the empty response created above.
                if (!string.IsNullOrWhiteSpace(CloudDocumentIdentifier))
                {
                    AddIsBusy();
                    var requestDetails = new ReplicationDocumentRequest();
                    requestDetails.DocPrimaryKey = CloudDocumentIdentifier;
                    requestDetails.VesselId = VesselId;
                    // Releases the previous token before creating a fresh one for this call.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    try
                    {
                        var _user = await VMService.UserSessionData.GetCurrentUser();
                        // A missing user is sent as an empty user id rather than stopping the
                        // request.
                        requestDetails.UserId =_user != null ? _user.UserId : ""; 
                        response = await VMService.DataService.ReplicationCoreAPI.GenerateNewDocumentRequest(requestDetails, cancelToken);
                    }
                    catch (OperationCanceledException)
                    { }
                    catch (Exception)
                    {
                        // Any other failure nulls the response, which shows the generic error
                        // alert. A cancellation leaves the response created above in place.
                        response = null;
                    }
                }
                if (response != null)
                {
                    VMService.DialogService.Alert(response.ValidationMessage);
                }
                else
                {
                    VMService.DialogService.Alert("Unable to generate document request.");
                }
                RemoveIsBusy();
            }
        }
        #endregion

        #region Transfer to Office

        public bool CanTransferToOffice()
        {
            // A document that is already synchronised cannot be transferred; the result is kept in
            // CanTransfer.
            CanTransfer = Entity != null && !Entity.IsFileSync;
            return CanTransfer;
        }

        public async void TransferToOffice()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            List<string> requestEttId = new List<string>();
            // With no entity or no identifier the list stays empty, and the empty list is still
            // sent to the service.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.CloudDocumentIdentifier))
            {
                requestEttId.Add(Entity.CloudDocumentIdentifier);
            }

            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSMarineDocumentAPI.UpdateCloudTransferToOfficeStatus(requestEttId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // The finally block removes the busy state even when the call throws.
                RemoveIsBusy();
            }
            // A cancellation leaves the response null, so it is reported as a failed transfer, as
            // is a false result.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Transfer to Office Successful");
                Refresh.Invoke();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Transfer to Office Failed");
            }
        }
        #endregion Transfer to Office

        #region Delete File
        /// <summary>
        /// Same confirmation flow as DeleteFile, for callers that do not go through the command.
        /// </summary>
        public void HitDeleteFileCommand()
        {
            VMService.DialogService.Confirm(
                    "Are you sure you want to delete this supporting document?",
                    b => { DeleteConfirmation(b); }
                 );
        }

        public bool CanDeleteFile()
        {
            // Stores the result in CanDelete; deleting needs only an entity to be present.
            CanDelete = Entity != null;
            return CanDelete;
        }

        public void DeleteFile()
        {
            VMService.DialogService.Confirm(
                    "Are you sure you want to delete this supporting document?",
                    b => { DeleteConfirmation(b); }
                 );
        }

        /// <summary>
        /// The dialog passes a nullable answer; only an explicit true deletes, while false or null
        /// does nothing.
        /// </summary>
        private async Task DeleteConfirmation(bool? isConfirm)
        {
            if (isConfirm != null && (bool)isConfirm)
            {
                await ExecuteDelete();
                // Re-queries view and delete availability after the attempt, whatever its outcome.
                RaiseCommandChanges();
            }
        }

        private async Task ExecuteDelete()
        {
            try
            {
                var token = CreateCurrentCancelationToken();
                // Delegates to the two-argument overload with the current entity; a null result
                // counts as a failure.
                var result = await ExecuteDelete(Entity, token);
                if (result != null && result.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Success! This document has been deleted.");
                    // The log entry is written after the success message and before the list
                    // reloads through Refresh.
                    await LogDocumentDelete();
                    Refresh.Invoke();
                }
                else
                {
                    VMService.DialogService.Alert("Could not delete document.");
                }
            }
            catch (OperationCanceledException)
            { }
        }


        /// <summary>
        /// Records the deletion against the inspection whose id is the entity's MatchedId. Any
        /// failure of the save is swallowed, so it never turns a successful delete into an error.
        /// </summary>
        private async Task LogDocumentDelete()
        {
            InspectionAuditLogLight log = new InspectionAuditLogLight();
            log.InspectionId = this.Entity.MatchedId;
            log.VaeId = "GLAS00000003";
            log.Action = string.Format("Document '{0}' deleted from inspection.", this.Entity.DocumentDescription);
            // Stamped in local time, not UTC.
            log.UpdatedOn = DateTime.Now;
            // Reuses the token created in ExecuteDelete rather than creating a new one.
            var token = GetCurrentCancellationToken();
            try
            {
                await VMService.DataService.VesselServiceCoreAPI.SaveInspectionAuditLog(log, token);
            }
            catch { }

        }
        #endregion

        #region Upload File

        /// <summary>
        /// Each filter entry is a display name and a pattern separated by '|'. The last pair lists
        /// all the accepted extensions together.
        /// </summary>
        public static FileDialogParameters GetDialogParameters()
        {
            FileDialogParameters fileDialogParameters = new FileDialogParameters(true)
            {
                Filter = "Text Files (.txt)|*.txt" +
                            "|Pdf Files (*.pdf)|*.pdf" +
                            "|bmp files (.bmp)|*.bmp" +
                            "|png files (.png)|*.png" +
                            "|CSV Files (.csv)|*.csv" +
                            "|GIF Files (.gif)|*.gif" +
                            "|JPEG Files (.jpeg)|*.jpeg" +
                            "|JPG Files (.jpg)|*.jpg" +
                            "|Excel Files (.xlsx)|*.xlsx" +
                            "|Word Document Files (.docx)|*.docx" +
                            "|Word Document Files (.doc)|*.doc" +
                            "|Excel Files (.xls)|*.xls " +
                             "|All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = true
            };
            #region FilterIndex Set
            /*Sets the index of item to be displayed in drop down list in open dialog*/
            // Count of total filter options
            int filterCount = fileDialogParameters.Filter.Split('|').Length;
            // The 13 pairs split into 26 pieces, so FilterIndex becomes 13, which is the position
            // of the last pair, All Files, when counting from one.
            fileDialogParameters.FilterIndex = filterCount / 2;
            #endregion
            return fileDialogParameters;
        }

        /// <summary>
        /// Returns only the files that pass. Every rejection is collected into one message and
        /// shown in a single alert.
        /// </summary>
        public static List<string> CanUploadFiles(string[] fileNames)
        {
            FileDialogParameters fileDialogParameters = GetDialogParameters();
            fileDialogParameters.FileNames = fileNames;
            string errorMessage = string.Empty;
            List<string> approvedFiles = new List<string>();

            foreach (string files in fileNames)
            {
                bool allConditions = true;
                // The same parameters object is reused for each file; its FileName is swapped so
                // the extension validation checks the current file.
                fileDialogParameters.FileName = files;
                if (string.IsNullOrEmpty(Path.GetExtension(fileDialogParameters.FileName)) || !fileDialogParameters.ValidateSelectedFileForExtension())
                {
                    errorMessage += string.Format("Sorry! File {0} is not an acceptable type.", files) + Environment.NewLine;
                    allConditions = false;
                }
                // The size check also runs for a file already rejected by type, so one file can
                // add two messages; files with no extension skip it.
                if (!string.IsNullOrEmpty(Path.GetExtension(fileDialogParameters.FileName)))
                {
                    // Converts bytes to megabytes: 3,145,728 bytes gives 3.0 and exceeds the 2 MB
                    // limit, while exactly 2,097,152 bytes gives 2.0 and passes.
                    double fileSizeMegaBytes = new System.IO.FileInfo(files).Length / (1024.0 * 1024.0);
                    if (fileSizeMegaBytes > 2)
                    {
                        errorMessage += string.Format("Select file with size less than 2 MB") + Environment.NewLine;
                        allConditions = false;
                    }
                    else if (fileSizeMegaBytes <= 0)
                    {
                        // Reached only for an empty file, because a file length is never negative.
                        errorMessage += string.Format("Sorry! Size of file {0} is 0 bytes.", files) + Environment.NewLine;
                        allConditions = false;
                    }
                }
                if (allConditions)
                {
                    approvedFiles.Add(files);
                }
            }
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                // This is a static method, so the service is resolved through the service locator
                // rather than through the instance's VMService.
                var VMService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IViewModelService>();
                // Trim removes the trailing newline after the last message.
                VMService.DialogService.AlertOnUI(MessageType.Error, errorMessage.Trim());
            }

            return approvedFiles;
        }
        #endregion

        #region Progress
        /// <summary>
        /// Creates the indicator once and subscribes to its completion. CleanupProgess undoes both
        /// steps, so a later call creates a new indicator.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribing before the reference is dropped keeps the finished indicator from
                // calling back into this item.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion Progress

        #region Cleanup

        /// <summary>
        /// Releases the progress subscription and the cached view command before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupProgess();
            if (_viewFileCommand != null)
                _viewFileCommand = null;
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
