/*
 * Wraps one company compliance answer so a screen can edit it, save it, and attach, view or remove
 * a supporting document. The entity properties read and write the wrapped Entity and mark the
 * wrapper dirty on real changes. IsQuestionApplicable and the upload name are held only in this
 * view model, so OnInitialised seeds them from the entity and UpdateDetails clears them. A file
 * chosen through OpenFile and ConfirmUpload is kept as a local path until UploadDocument stores
 * the document record, which needs the compliance detail id from a save. ViewDocument downloads
 * the stored cloud file and opens it, with busy state, cancellation token and progress indicator
 * shared across these flows.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Purchasing;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.DataServices.Shared.Models;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.ViewModel; 
    using GalaSoft.MvvmLight.Command;  
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using CloudDocumentDeleteRequest = EvraTo.Contracts.Custom.Document.CloudDocumentDeleteRequest;
    using CloudDocumentDetailsSearchRequest = EvraTo.Framework.Common.Model.DocumentAPI.CloudDocumentDetailsSearchRequest;
    using CloudDocumentDetailsSearchResponse = EvraTo.Framework.Common.Model.DocumentAPI.CloudDocumentDetailsSearchResponse;
    using DocumentDetail = EvraTo.Contracts.Custom.Document.DocumentDetail;
    using SaveDocumentRequest = EvraTo.Contracts.Custom.Document.SaveDocumentRequest;
    using global::EvraTo.Contracts.Custom.Document;
    using global::EvraTo.DataServices.Shared.Enumerations;
    using global::EvraTo.Framework.Common.Model.DocumentAPI;
    using global::EvraTo.Framework.Common.Model.Marine.Document; 

    /// <summary>
    /// Wrapper around CompanyComplianceDetail
    /// </summary>
   
    public partial class CompanyComplianceDetailViewModel : BaseEntityWrapper<CompanyComplianceDetail>
    {
        #region Data Members
        /// <summary>
        /// Backing field for Progress; it is non-null only between CreateProgess and
        /// CleanupProgess.
        /// </summary>
        ProgressIndicator _progress;
        /// <summary>
        /// Applicability as shown on screen, kept apart from Entity.IsApplicable so the nullable
        /// stored value can be shown as a plain yes or no.
        /// </summary>
        bool _isQuestionApplicable;
        /// <summary>
        /// Fallback name shown when the user has not picked a file; OnInitialised fills it from the
        /// stored CloudDocumentId.
        /// </summary>
        string _olDocumentName;
        /// <summary>
        /// Local path of the file the user picked, or null or empty when none is picked;
        /// UploadDocument reads it to decide what to save.
        /// </summary>
        string _uploadDocumentName;
        /// <summary>
        /// Both commands are created lazily by their properties, so they stay null until a binding
        /// first reads them.
        /// </summary>
        RelayCommand _viewFileCommand;
        RelayCommand _openFileCommand;
        #endregion

        #region Entity Properties
		/// <summary>
		/// Gets or sets the PcrId for the method specific context.
		/// </summary>
		public string PcrId
		{
		    get => (Entity != null) ? Entity.PcrId : null;

		    // Writes are ignored while Entity is null, and the wrapper is marked dirty only when
		    // the value really differs. PropertyChanged is raised either way, so bindings refresh
		    // even when the same value is set again. The other entity properties here follow the
		    // same pattern.
		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.PcrId, value))
		            {
		                Entity.PcrId = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => PcrId);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the PcqId for the method specific context.
		/// </summary>
		public string PcqId
		{
		    get => (Entity != null) ? Entity.PcqId : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.PcqId, value))
		            {
		                Entity.PcqId = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => PcqId);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the CmpId for the method specific context.
		/// </summary>
		public string CmpId
		{
		    get => (Entity != null) ? Entity.CmpId : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.CmpId, value))
		            {
		                Entity.CmpId = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => CmpId);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the PtmId for the method specific context.
		/// </summary>
		public string PtmId
		{
		    get => (Entity != null) ? Entity.PtmId : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.PtmId, value))
		            {
		                Entity.PtmId = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => PtmId);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the QuestionDescription for the method specific context.
		/// </summary>
		public string QuestionDescription
		{
		    get => (Entity != null) ? Entity.QuestionDescription : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.QuestionDescription, value))
		            {
		                Entity.QuestionDescription = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => QuestionDescription);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the IsBoolean for the method specific context.
		/// </summary>
		public bool IsBoolean
		{
		    get => (Entity != null) ? Entity.IsBoolean : false;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.IsBoolean, value))
		            {
		                Entity.IsBoolean = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => IsBoolean);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the IsFreeText for the method specific context.
		/// </summary>
		public bool IsFreeText
		{
		    get => (Entity != null) ? Entity.IsFreeText : false;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.IsFreeText, value))
		            {
		                Entity.IsFreeText = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => IsFreeText);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the IsDocument for the method specific context.
		/// </summary>
		public bool IsDocument
		{
		    get => (Entity != null) ? Entity.IsDocument : false;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.IsDocument, value))
		            {
		                Entity.IsDocument = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => IsDocument);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the IsFromToDate for the method specific context.
		/// </summary>
		public bool IsFromToDate
		{
		    get => (Entity != null) ? Entity.IsFromToDate : false;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.IsFromToDate, value))
		            {
		                Entity.IsFromToDate = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => IsFromToDate);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the IsApplicable for the method specific context.
		/// </summary>
		public bool? IsApplicable
		{
		    // Nullable, so a question can be answered yes, answered no or left unanswered (null);
		    // the getter also gives null while Entity is null.
		    get => (Entity != null) ? Entity.IsApplicable : (default(bool?));

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.IsApplicable, value))
		            {
		                Entity.IsApplicable = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => IsApplicable);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the Comment for the method specific context.
		/// </summary>
		public string Comment
		{
		    get => (Entity != null) ? Entity.Comment : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.Comment, value))
		            {
		                Entity.Comment = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => Comment);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the FromDate for the method specific context.
		/// </summary>
		public DateTime? FromDate
		{
		    get => (Entity != null) ? Entity.FromDate : (default(DateTime?));

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.FromDate, value))
		            {
		                Entity.FromDate = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => FromDate);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the ToDate for the method specific context.
		/// </summary>
		public DateTime? ToDate
		{
		    get => (Entity != null) ? Entity.ToDate : (default(DateTime?));

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.ToDate, value))
		            {
		                Entity.ToDate = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => ToDate);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the DocumentId for the method specific context.
		/// </summary>
		public string DocumentId
		{
		    get => (Entity != null) ? Entity.DocumentId : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.DocumentId, value))
		            {
		                Entity.DocumentId = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => DocumentId);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the CloudDocumentId for the method specific context.
		/// </summary>
		public string CloudDocumentId
		{
		    get => (Entity != null) ? Entity.CloudDocumentId : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.CloudDocumentId, value))
		            {
		                Entity.CloudDocumentId = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => CloudDocumentId);
		        }
		    }
		}

		/// <summary>
		/// Gets or sets the CloudFileName for the method specific context.
		/// </summary>
		public string CloudFileName
		{
		    get => (Entity != null) ? Entity.CloudFileName : null;

		    set
		    {
		        if (Entity != null)
		        {
		            if (!Equals(Entity.CloudFileName, value))
		            {
		                Entity.CloudFileName = value;
		                AddConditionalIsDirty();
		            }

		            RaisePropertyChanged(() => CloudFileName);
		        }
		    }
		}

        /// <summary>
        /// The setter writes only the backing field and raises a change; it neither updates
        /// Entity.IsApplicable nor marks the wrapper dirty.
        /// </summary>
        public bool IsQuestionApplicable
        {
            get
            {
                return _isQuestionApplicable;
            }
            set
            {
                _isQuestionApplicable = value;
                RaisePropertyChanged(() => IsQuestionApplicable);
            }
        }

        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        #endregion

        #region Navigation Properties

        #endregion

        #region Life cycle events & Calculated Properties

        /// <summary>
        /// Brings the view-model-only state into line with the loaded entity and refreshes the
        /// command states before AfterInitialised runs.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null)
            {
                if (Entity.IsBoolean)
                {
                    // A null IsApplicable becomes false, so an unanswered yes/no question shows as
                    // not applicable. The field is set directly, and one change notification
                    // follows.
                    _isQuestionApplicable = Entity.IsApplicable.GetValueOrDefault();
                    RaisePropertyChanged(() => IsQuestionApplicable);
                }
                if (IsDocument && !string.IsNullOrWhiteSpace(CloudDocumentId))
                {
                    // Shows the stored cloud id as the document name through the
                    // UploadDocumentName fallback until the user picks a new file.
                    _olDocumentName = CloudDocumentId;
                    RaisePropertyChanged(() => UploadDocumentName);
                }
            }

            // The commands may not exist yet because they are created lazily; when they do exist,
            // bound buttons must re-query CanExecute now that the entity is loaded.
            if (_openFileCommand != null)
            {
                _openFileCommand.RaiseCanExecuteChanged();
            }
            if (_viewFileCommand != null)
            {
                _viewFileCommand.RaiseCanExecuteChanged();
            }
            AfterInitialised();
        }

        /// <summary>
        /// Gets or sets the UploadDocumentName.
        /// </summary>
        public string UploadDocumentName
        {
            // A picked path wins over the stored name. For example, with _olDocumentName "abc" and
            // nothing picked the getter gives "abc"; after a user picks "C:\a.pdf" it gives
            // "C:\a.pdf"; setting it back to "" shows "abc" again.
            get => !string.IsNullOrWhiteSpace(_uploadDocumentName) ? _uploadDocumentName : _olDocumentName;
            set
            {
                // Set returns true only when the value changed and has raised PropertyChanged;
                // only then is the wrapper marked dirty.
                if (Set(() => UploadDocumentName, ref _uploadDocumentName, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }

        public RelayCommand ViewFileCommand
        {
            // Created on first read; CanViewFile enables it only for document questions that
            // already have a cloud document.
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile)); }
        }


        public RelayCommand OpenFileCommand
        {
            get { return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile, CanOpenFile)); }
        }

       
        /// <summary>
        /// Sends the single entity as a one-item batch save. The server is asked to return the
        /// saved rows only for document questions.
        /// </summary>
        protected override async Task<UpdateResponse<CompanyComplianceDetail>> ExecuteSave(CompanyComplianceDetail entity, System.Threading.CancellationToken token)
        {
            UpdateResponse<CompanyComplianceDetail> response = null;
            SaveCompanyComplianceRequest request = new SaveCompanyComplianceRequest()
            {
                Items = new List<CompanyComplianceDetail>() { entity },
                RefetchAfterSave = IsDocument
            };
            UpdateResponse<List<CompanyComplianceDetail>> result = await VMService.DataService.PurchasingDataserviceAPI.SaveCompanyCompliance(request, token);
            // When the call gives no result, the method returns null rather than an empty
            // response.
            if (result != null)
            {
                response = new UpdateResponse<CompanyComplianceDetail>();
                response.RecordsAffected = result.RecordsAffected;
                response.OperationSuccess = result.OperationSuccess;
                // For document questions the first refetched row replaces the entity, so
                // server-set values come back; otherwise, or if nothing came back, the entity that
                // was passed in is returned.
                if (IsDocument && result.Result != null && result.Result.Any())
                {
                    response.Result = result.Result.FirstOrDefault() ;
                }
                if(response.Result == null)
                {
                    response.Result = entity;
                }
            }

            return response;
        }

        #endregion

        #region Validation

     

        #endregion

        #region private Events

        /// <summary>
        /// Clears the document name and the date range when the question is marked not applicable,
        /// then refreshes the open-file command.
        /// </summary>
        private void UpdateDetails()
        {
            if (!IsQuestionApplicable)
            {
                _olDocumentName = default(string);
                // Goes through the setter so a real change marks the wrapper dirty.
                UploadDocumentName = default(string);
                // Raised again by hand because clearing _olDocumentName changes the getter result
                // even when _uploadDocumentName was already empty, a case in which Set raises
                // nothing.
                RaisePropertyChanged(() => UploadDocumentName);
                FromDate = default(DateTime?);
                ToDate = default(DateTime?);
            }

            if (_openFileCommand != null)
            {
                _openFileCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region UI events

        
        /// <summary>
        /// Opens a single-file picker whose filter lists each allowed type plus one entry that
        /// groups all of them; the choice arrives in ConfirmUpload.
        /// </summary>
        void OpenFile()
        {
            FileDialogParameters openFileDialog = new FileDialogParameters(true)
            {
                Filter = "Text Files (.txt)|*.txt" + "|Pdf Files (*.pdf)|*.pdf" + "|bmp files (.bmp)|*.bmp" + "|png files (.png)|*.png" + "|CSV Files (.csv)|*.csv" + "|GIF Files (.gif)|*.gif" + "|JPEG Files (.jpeg)|*.jpeg" + "|JPG Files (.jpg)|*.jpg" + "|Excel Files (.xlsx)|*.xlsx" + "|Word Document Files (.docx)|*.docx" + "|Word Document Files (.doc)|*.doc" + "|Excel Files (.xls)|*.xls " + "|All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = false,
            };
            VMService.DialogService.OpenFileDialog(openFileDialog, ConfirmUpload);
        }

        private void ConfirmUpload(bool? confirm, FileDialogParameters parameters)
        {
            // Only an explicit true counts as a choice; false or null from the dialog clears the
            // pick.
            if (confirm == true)
            {
                // The chosen file must pass both extension checks on the dialog parameters.
                if (parameters.ValidateSelectedFileForExtension() && parameters.ValidateSelectedFilesForExtension())
                {
                    // FileInfo.Length is in bytes and is divided by 1,048,576 to give megabytes as
                    // a double. For example, 15,728,640 bytes gives 15 and is rejected, and
                    // 5,242,880 gives 5 and is accepted.
                    double fileSize = new FileInfo(parameters.FileName).Length;

                    fileSize = fileSize / (1024 * 1024);

                    // The limit is exclusive of anything above 10 MB, so a file of exactly 10 MB
                    // passes.
                    if (fileSize > 10)
                    {
                        this.VMService.DialogService.Alert("Select file with size less than 10 MB");
                        // Clearing the pick makes UploadDocumentName fall back to the stored
                        // document name.
                        UploadDocumentName = "";
                    }
                    else if (fileSize <= 0)
                    {
                        this.VMService.DialogService.Alert("Cannot upload 0 byte file.");
                        UploadDocumentName = "";
                    }
                    else
                    {
                        UploadDocumentName = parameters.FileName;
                    }
                }
                else
                {
                    this.VMService.DialogService.Alert("Cannot select file. Extension not valid.");
                    UploadDocumentName = "";
                }
            }
            else
            {
                UploadDocumentName = "";
            }
        }

        /// <summary>
        /// Picking a file is allowed for any document question, even before a cloud document
        /// exists.
        /// </summary>
        private bool CanOpenFile()
        {
            return IsDocument;
        }

        private void ViewFile()
        {
            // The download runs in the background; ViewDocument handles busy state.
            var task = ViewDocument();
        }

        //This is to check whether user can view or download the file.
        private bool CanViewFile()
        {
            // Viewing needs both a document question and a stored cloud id to download.
            return IsDocument && !string.IsNullOrWhiteSpace(CloudDocumentId);
        }

        /// <summary>
        /// Downloads the stored cloud file under a busy mark and a progress indicator, then opens
        /// the local copy with the shell's default program.
        /// </summary>
        public async Task ViewDocument()
        {
            if (CanViewFile())
            {
                string documentPath = default(string);
                if (!string.IsNullOrWhiteSpace(CloudDocumentId))
                {
                    AddIsBusy();
                    // A new cancellation token is set up for this download, replacing the previous
                    // current one.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    CreateProgess();
                    try
                    {
                        documentPath = await VMService.DataService.DocumentService.DownloadCloudDocument(CloudDocumentId, DocumentId, DocumentCategory.CompanyCompliance, Progress, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    catch (Exception)
                    {
                        // Other failures undo the busy mark and the progress indicator before
                        // rethrowing, so each AddIsBusy still has a matching RemoveIsBusy.
                        CleanupProgess();
                        RemoveIsBusy();
                        throw;
                    }
                }

                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    // The returned path is checked again on disk before Process.Start hands it to
                    // the shell.
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                    }
                }
                CleanupProgess();
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Handler for the indicator's ProgressComplete event; it tears the indicator down as soon
        /// as progress reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Unsubscribes before dropping the reference so the discarded indicator no longer calls
        /// back into this view model; calling it twice is harmless because of the null check.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Does nothing while an indicator exists, so repeated calls never subscribe the handler
        /// twice.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }



        /// <summary>
        /// Uploads the document.
        /// </summary>
        public async Task UploadDocument(string complianceDetailId)
        {
            // Runs only for document questions and needs the saved compliance detail id, which
            // becomes the SourceId of a new document record.
            if (IsDocument && !string.IsNullOrWhiteSpace(complianceDetailId))
            {
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token = CreateCurrentCancelationToken();
                // The record to save comes from one of two places: it is loaded by DocumentId when
                // one is stored, or it is built from the picked file when none is. For a picked
                // path "C:\docs\cert.pdf" the title becomes "cert".
                DocumentDetail olDocumentEntity = default(DocumentDetail);
                if (!string.IsNullOrWhiteSpace(DocumentId))
                {
                    AddIsBusy();
                    try
                    {
                        // If this lookup is cancelled, olDocumentEntity stays null and the save
                        // below is skipped.
                        olDocumentEntity = await VMService.DataService.SSMarineDocumentAPI.GetDocumentByDatId(DocumentId, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(_uploadDocumentName))
                    olDocumentEntity = new DocumentDetail()
                    {
                        Title = Path.GetFileNameWithoutExtension(_uploadDocumentName),
                        RequiredToSync = true,
                        SsmId = SubModule.CompanyCompliance.GetKeyValue(),
                        DctId = DocumentCategoryType.General.GetKeyValue(),
                        SourceId = complianceDetailId
                    };
                // Null when there is neither a stored document nor a picked file, or when the
                // lookup was cancelled; then nothing is saved and no alert is shown.
                if (olDocumentEntity != null)
                {
                    // The document record's deleted flag follows the on-screen applicability, so
                    // answering not applicable soft-deletes an existing record.
                    olDocumentEntity.IsDeleted = !IsQuestionApplicable;
                    UpdateResponse<List<DocumentDetail>> savedDocuments = null;
                    AddIsBusy();
                    try
                    {
                        // Asks for the saved rows back, so the response carries the stored record
                        // with its DatId, which is checked below.
                        SaveDocumentRequest request = new SaveDocumentRequest()
                        {
                            saveObject = new List<DocumentDetail>() { olDocumentEntity },
                            isAuditLog = false,
                            refetchAfterSave = true
                        };
                        savedDocuments = await VMService.DataService.SSMarineDocumentAPI.SaveDocumentDetails(request, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // An empty or missing result, including a cancelled save, is reported as a
                    // failed save.
                    if (savedDocuments != null && savedDocuments.Result != null && savedDocuments.Result.Any())
                    {
                        AddIsBusy();
                        try
                        {
                            // Only the first row is used because the request held exactly one
                            // document.
                            DocumentDetail savedDocument = savedDocuments.Result.FirstOrDefault();
                            if (IsQuestionApplicable) 
                            {
                                // When applicable, the checks need a picked path that still exists
                                // on disk and a saved record with a DatId; otherwise an error is
                                // shown.
                                if (!string.IsNullOrWhiteSpace(_uploadDocumentName))
                                {
                                    if (File.Exists(_uploadDocumentName))
                                    {
                                        if (savedDocument != null && !string.IsNullOrWhiteSpace(savedDocument.DatId))
                                        {
                                            CreateProgess();
                                            CleanupProgess();
                                        }
                                        else
                                        {
                                            VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save document.");
                                        }
                                    }
                                    else
                                    {
                                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot add document. File does not exist.");
                                    }
                                }
                            }
                            else if (!IsQuestionApplicable && !string.IsNullOrWhiteSpace(DocumentId))
                            {
                                CloudDocumentDetailsSearchRequest cloudRequest = new CloudDocumentDetailsSearchRequest()
                                {
                                    MatchedIdentifiers = new List<string>() { DocumentId },
                                    DocumentCategories = new List<string>() { DocumentCategory.CompanyCompliance.GetKeyValue() }
                                };
                                CloudDocumentDetailsSearchResponse cloudSearch = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearchFirst(cloudRequest, token);
                                CreateProgess();
                                CloudDocumentDeleteRequest request = new CloudDocumentDeleteRequest();
                                // The delete request reuses the identifier found by the search.
                                request.Identifier = cloudSearch.CloudDocumentIdentifier;
                                // The category comes back as a description string; EnumsHelper
                                // maps it to an enum member name that Enum.Parse turns into a
                                // DocumentCategory.
                                request.DocumentCategory = (DocumentCategory)Enum.Parse(typeof(DocumentCategory), EnumsHelper.GetEnumItemFromKeyValue(typeof(DocumentCategory), cloudSearch.DocumentCateogoryDescription));
                                // Path.GetExtension keeps the leading dot, for example ".pdf", so
                                // the first DocumentFileType whose key value equals that text is
                                // chosen, and the enum's default is used when none matches.
                                request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => x.GetKeyValue() == Path.GetExtension(cloudSearch.DocumentFilename)).FirstOrDefault();
                                await VMService.DataService.DocumentService.DeleteCloudEntityDocument(request, token);
                                CleanupProgess();
                            }


                        }
                        catch (Exception)
                        {

                        }
                        finally
                        {
                            // Pairs with the AddIsBusy above on every exit from this block.
                            RemoveIsBusy();
                        }
                    }
                    else
                    {
                        // Reached when the document save returned no rows, for example when it was
                        // cancelled.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save document.");
                    }
                }
            }

        }

        #endregion








    }
}
