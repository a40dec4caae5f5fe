/*
 * View model for one company certificate document. It either wraps a stored
 * CompanyCertificateDocumentDetail or stands for a local file picked for upload, and each case has
 * its own constructor. Viewing downloads the stored document through the document service and
 * opens the returned path, while save and delete go through the purchasing data service and finish
 * by calling Refresh. Progress and thumbnail helpers are created lazily and released in Cleanup.
 * The static helpers build the file dialog settings and check picked files before any items are
 * created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Process = System.Diagnostics.Process;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    [Obsolete]
    public partial class CommonDocumentViewModel : CompanyCertificateDocumentDetailViewModel, IDocumentUpload
    {
        /// <summary>
        /// Raised by Close. Cleanup sets it to null, so a dialog that is closed after cleanup does
        /// nothing.
        /// </summary>
        public Action CloseDialog;
        public Action Refresh;
        private readonly string _fileName;

        private readonly string _shortFilename;

        private BaseImageViewModel _thumbnail;
        private ProgressIndicator _progress;

        /// <summary>
        /// Set to Uploaded for stored entities. ExecuteSave moves it to Processing and then to
        /// Completed, and Validate sets it to Ready or Error.
        /// </summary>
        private UploadStates _uploadState;

        private bool _canDelete;
        private bool _canView;

        private RelayCommand _viewFileCommand;
        private RelayCommand _deleteFileCommand;
        private RelayCommand _closeCommand;

        /// <summary>
        /// Created on first access. Its can-execute check also updates CanView as a side effect.
        /// </summary>
        public RelayCommand ViewFileCommand
        {
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFileDownload, CanViewFile)); }
        }


        /// <summary>
        /// Runs the asynchronous Delete from a synchronous command. Availability comes from
        /// CanDeleteFile, which only checks that an entity exists.
        /// </summary>
        public RelayCommand DeleteFileCommand
        {
            get { return _deleteFileCommand ?? (_deleteFileCommand = new RelayCommand(async () => await Delete(), CanDeleteFile)); }
        }

        public RelayCommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(Close)); }
        }

        /// <summary>
        /// Wraps an entity that already exists. No thumbnail is made here, so FetchFileThumbnail
        /// later downloads one by the entity's ThbId.
        /// </summary>
        public CommonDocumentViewModel(INavigationContext navigationContext, CompanyCertificateDocumentDetail entity, Action refresh) : base(entity, navigationContext, true)
        {
            Refresh = refresh;
            _uploadState = UploadStates.Uploaded;
        }


        /// <summary>
        /// Sets up a new document for a local file. The file's name is used as the default
        /// certificate name, and the expiry date defaults to today.
        /// </summary>
        public CommonDocumentViewModel(INavigationContext navigationContext, string fileName, string companyId,
            Action refresh) : base(navigationContext, false)
        {
            _fileName = fileName;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            // _fileName must be assigned before this line, because LoadThumbnail runs at once and
            // reads FileName.
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
            CmpId = companyId;
            CertificateName = _shortFilename;
            ExpiryDate = DateTime.Now.Date;

            Refresh = refresh;

            // FileName, ShortFileName and Thumbnail have no raising setters, so their change is
            // announced here.
            RaisePropertyChanged(() => FileName);
            RaisePropertyChanged(() => ShortFileName);
            RaisePropertyChanged(() => Thumbnail);
        }


        /// <summary>
        /// Parameterless constructor for the designer; it fills sample data only in design mode.
        /// </summary>
        public CommonDocumentViewModel()
        {
            if (IsInDesignMode)
            {
                _fileName = @"C:\Back Up\Test File Name.txt";

                Entity = new CompanyCertificateDocumentDetail()
                {
                    CmpId = "GLAS00036320",
                    CertificateName = "Test Certificate Name",
                    ExpiryDate = DateTime.Today.AddYears(1)
                };
            }
        }

        /// <summary>
        /// Builds the thumbnail only once. Calling it again while a thumbnail exists has no effect.
        /// </summary>
        public void FetchFileThumbnail()
        {
            if (_thumbnail == null)
            {
                _thumbnail = new BaseImageViewModel(NavigationContext, GetThumbnail());
                RaisePropertyChanged(() => Thumbnail);
            }
        }

        /// <summary>
        /// Reads the thumbnail from the local file. It returns null when no file name is set, as in
        /// entity-backed items.
        /// </summary>
        private async Task<object> LoadThumbnail()
        {
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }

            return null;
        }

        /// <summary>
        /// Downloads the stored thumbnail by the entity's ThbId. It returns null when there is no
        /// id, no response or no bytes.
        /// </summary>
        private async Task<object> GetThumbnail()
        {
            // Replaces the view model's current token with a new one before the download starts.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            System.Windows.Media.ImageSource bitmap = null;

            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.ThbId))
            {
                var request = new ThumbnailDownloadRequestNew()
                {
                    ThumbnailId = Entity.ThbId
                };

                var response = await
                    VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(request, token)
                        .WithCatchCancellation();

                if (response != null && response.DocumentBytes != null)
                {
                    bitmap = StreamHelper.GetImageAndDisposeStream(new MemoryStream(response.DocumentBytes));
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Adds the rules that require a name and a document type. Callers such as
        /// CompanyMaintainerAttachmentData add them after creating each item, before any
        /// validation.
        /// </summary>
        public void AddValidationRules()
        {
            ValidationRules.Add(() => CertificateName, () => string.IsNullOrWhiteSpace(CertificateName) ? "Document name is required." : null);
            ValidationRules.Add(() => DctId, () => string.IsNullOrWhiteSpace(DctId) ? "Document type is required." : null);
        }

        /// <summary>
        /// Closes only when a handler is attached.
        /// </summary>
        private void Close()
        {
            if (CloseDialog != null)
            {
                CloseDialog();
            }
        }

        /// <summary>
        /// Viewing needs a saved record (a non-blank CceId). The result is also stored in CanView
        /// so that bindings update.
        /// </summary>
        public bool CanViewFile()
        {
            CanView = Entity != null && !string.IsNullOrWhiteSpace(Entity.CceId);
            return CanView;
        }

        public bool CanDeleteFile()
        {
            CanDelete = Entity != null;

            return CanDelete;
        }

        /// <summary>
        /// Downloads the document and opens it; the command and the collection's double-click call this.
        /// </summary>
        public async void ViewFileDownload()
        {
            await ViewFile();
        }

        /// <summary>
        /// Downloads the company document by EttId with progress reporting, then opens it. Busy
        /// state and progress are set at the start and cleared at the end.
        /// </summary>
        public async Task ViewFile()
        {
            if (CanViewFile())
            {
                AddIsBusy();
                CreateProgess();

                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                string documentPath = null;

                // A cancelled download only leaves documentPath null, so nothing is opened and the
                // busy state is still cleared below.
                try
                {
                    documentPath =
                        await VMService.DataService.DocumentService.GetCompanyDocument(Entity.EttId, string.Empty, Progress,
                            cancelToken);
                }
                catch (OperationCanceledException)
                {
                }

                // Process.Start with a file path opens it in the application linked to its type. A
                // returned path that no longer exists raises an error alert instead.
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Document path is not specified.");
                    }
                }

                CleanupProgess();
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The filter lists one pattern per file type and ends with an "All Files" entry that
        /// combines all of them.
        /// </summary>
        public static FileDialogParameters GetDialogParameters()
        {
            var parameters = new FileDialogParameters(true)
            {
                Filter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = true
            };

            // 13 label/pattern pairs split into 26 parts, and 26 / 2 = 13 selects the last pair,
            // "All Files", when counting from one.
            parameters.FilterIndex = parameters.Filter.Split('|').Length / 2;

            return parameters;
        }

        /// <summary>
        /// Checks the picked files and returns only those that pass. Each failure adds a line to
        /// one combined alert, and null is returned when more than ten files are given.
        /// </summary>
        public static List<string> CanUploadFiles(string[] files)
        {
            var parameters = GetDialogParameters();
            parameters.FileNames = files;
            var errors = "";
            var acceptableFiles = new List<string>();

            // Ten files at most per batch. With eleven or more, nothing is checked and the call
            // returns null after an alert.
            if (files.Length <= 10)
            {
                foreach (var uploadApprovalFile in files)
                {
                    var hasValidation = true;
                    parameters.FileName = uploadApprovalFile;

                    if (!parameters.ValidateSelectedFileForExtension())
                    {
                        errors += string.Format("Invalid filename extension.") + Environment.NewLine;
                        hasValidation = false;
                    }

                    // Converts bytes to MiB, for example 3,145,728 bytes / 1,048,576 = 3.0, which
                    // is over the limit. A zero-byte file gives 0 and counts as empty.
                    double cFileSize = new FileInfo(uploadApprovalFile).Length / 1048576.0;

                    if (cFileSize > 2)
                    {
                        errors += string.Format("File too large.") + Environment.NewLine;
                        hasValidation = false;
                    }
                    else if (cFileSize <= 0)
                    {
                        errors += string.Format("Empty file.") + Environment.NewLine;
                        hasValidation = false;
                    }

                    if (hasValidation)
                    {
                        acceptableFiles.Add(uploadApprovalFile);
                    }
                }
            }
            else
            {
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Error,
                    string.Format("{0} save failed", "Company Document"));
                return null;
            }

            // All problems are shown in one alert. Files that passed are still returned.
            if (!string.IsNullOrWhiteSpace(errors))
            {
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Error,
                    errors.Trim());
            }

            return acceptableFiles;
        }

        /// <summary>
        /// Does nothing if an indicator exists, so nested calls share one. The ProgressComplete
        /// handler removes the indicator once it reports completion.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress != null)
            {
                return;
            }

            Progress = new ProgressIndicator();
            Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
        }

        /// <summary>
        /// Saves the certificate record with a refetch. Any error, or a save that affects no
        /// records, is turned into one alert, and Refresh runs in every case that gets past the
        /// first check.
        /// </summary>
        protected override async Task<UpdateResponse<CompanyCertificateDocumentDetail>> ExecuteSave(
            CompanyCertificateDocumentDetail entity, CancellationToken cancellationToken)
        {
            // A new record (no CceId) whose local file is missing returns null without saving.
            if (string.IsNullOrWhiteSpace(entity.CceId) && !File.Exists(FileName))
            {
                return null;
            }

            // Captured before the save call, so it reflects whether this was an add when the call
            // began.
            var forAdd = string.IsNullOrWhiteSpace(entity.CceId);

            var saveCompleted = string.Empty;

            // Set before the remote call so the item shows it is in progress while the save runs.
            UploadState = UploadStates.Processing;

            CreateProgess();

            UpdateResponse<CompanyCertificateDocumentDetail> response = null;
            CloudDocumentUploadResponse cloudDocumentUploadResponse = null;

            try
            {
                var request = new SaveCompanyCertificateRequest
                {
                    Item = entity,
                    RefetchAfterSave = true
                };

                response = await VMService.DataService.PurchasingDataserviceAPI.SaveCompanyCertificate(request, cancellationToken);

                if (response != null && response.Result != null && forAdd)
                {
                    if (cloudDocumentUploadResponse == null)
                    {
                        throw new Exception("Failed to upload document to the Cloud");
                    }
                }

                // UploadState moves to Completed only when at least one record was affected.
                // Otherwise the item stays in Processing and an error message is recorded.
                if (response.RecordsAffected > 0)
                {
                    UploadState = UploadStates.Completed;
                }
                else
                {
                    saveCompleted = "Company document not stored correctly";
                }
            }
            catch (Exception e)
            {
                saveCompleted = e.Message;
            }
            finally
            {
                CleanupProgess();
            }

            // The message text follows "Company Document save failed" directly.
            if (!string.IsNullOrWhiteSpace(saveCompleted))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error,
                    string.Format("{0} save failed", "Company Document") + saveCompleted);
            }

            // The owner is refreshed whether the save succeeded or not.
            if (Refresh != null)
            {
                Refresh();
            }

            return response;
        }

        /// <summary>
        /// Saving is blocked while a busy operation, such as ViewFile, is running.
        /// </summary>
        public override bool CanSave()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Deletes the certificate record by CceId. Only if that succeeds does it look up and
        /// delete the matching cloud document. It always returns an empty response, and errors
        /// surface only as an alert.
        /// </summary>
        protected override async Task<UpdateResponse<CompanyCertificateDocumentDetail>> ExecuteDelete(
            CompanyCertificateDocumentDetail entity, CancellationToken cancellationToken)
        {
            var saveCompleted = string.Empty;

            // Finds the cloud document by the record's CceId, limited to the company-maintainer
            // document category.
            var cloudRequest = new CloudDocumentDetailsSearchRequest() { MatchedIdentifiers = new List<string>() { entity.CceId }, DocumentCategories = new List<string>() { DocumentCategory.CompanyMainainer.GetKeyValue() } };

            CreateProgess();

            var result = false;

            try
            {
                // The flag is set on the local entity before the remote delete, so it stays set
                // even if the delete fails.
                entity.IsDeleted = true;
                result =
                    await VMService.DataService.PurchasingDataserviceAPI.DeleteCompanyCertificate(entity.CceId,
                        cancellationToken);

                if (!result)
                {
                    saveCompleted = "Failed to delete Company document.";                       
                }
                else
                {
                    // When no cloud document is found, the record delete still stands and no error
                    // is reported.
                    var cloudSearch = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearchFirst(cloudRequest, cancellationToken);

                    if (cloudSearch != null && !string.IsNullOrWhiteSpace(cloudSearch.CloudDocumentIdentifier))
                    {
                        // The category is mapped back from its description through its key value.
                        // The file type is the enum value whose key equals the extension including
                        // its dot (for example ".pdf"); if none matches, it falls back to the
                        // default value.
                        var request = new CloudDocumentDeleteRequest
                        {
                            Identifier =
                                 cloudSearch.CloudDocumentIdentifier,
                            DocumentCategory = (DocumentCategory)Enum.Parse(typeof(DocumentCategory), EnumsHelper.GetEnumItemFromKeyValue(typeof(DocumentCategory), cloudSearch.DocumentCateogoryDescription)),
                            DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => x.GetKeyValue() == Path.GetExtension(cloudSearch.DocumentFilename)).FirstOrDefault()
                        };

                        await VMService.DataService.DocumentService.DeleteCloudEntityDocument(request, cancellationToken);
                    }
                }
            }
            catch (Exception e)
            {
                saveCompleted = e.Message;
            }
            finally
            {
                CleanupProgess();
            }

            if (!string.IsNullOrWhiteSpace(saveCompleted))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} save failed", "Company document") + saveCompleted);
            }

            if (Refresh != null)
            {
                Refresh();
            }

            return new UpdateResponse<CompanyCertificateDocumentDetail>();
        }

        /// <summary>
        /// Updates UploadState as a side effect. Without an Entity it returns false even if the
        /// base rules pass.
        /// </summary>
        public override bool Validate()
        {
            UploadState = Entity != null ? UploadStates.Ready : UploadStates.Error;

            return base.Validate() && Entity != null;
        }

        /// <summary>
        /// Detaches the completion handler before dropping the indicator, so a stale indicator
        /// cannot clear a newer one.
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
        /// Clears the field directly, so no property change is raised for Thumbnail.
        /// </summary>
        private void CleanupThumbnail()
        {
            if (Thumbnail != null)
            {
                Thumbnail.Cleanup();
                _thumbnail = null;
            }
        }

        /// <summary>
        /// Detaches the dialog callback, progress and thumbnail before the base cleanup, and drops
        /// the view and close commands so they are rebuilt on next access.
        /// </summary>
        public override void Cleanup()
        {
            CloseDialog = null;

            CleanupProgess();
            CleanupThumbnail();

            _viewFileCommand = null;
            _closeCommand = null;

            base.Cleanup();
        }

        public string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Gets the local file's name without its extension.
        /// </summary>
        public string ShortFileName
        {
            get { return _shortFilename; }
        }

        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                _thumbnail = value;
                RaisePropertyChanged(() => Thumbnail);
            }
        }

        /// <summary>
        /// The indicator exists only while a view, save or delete is running. It is null otherwise.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        public UploadStates UploadState
        {
            get { return _uploadState; }
            set
            {
                _uploadState = value;
                RaisePropertyChanged(() => UploadState);
            }
        }

        /// <summary>
        /// Runs when the progress finishes and releases the indicator.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Hides the base CanDelete. CanDeleteFile writes this value so bindings see whether an
        /// entity is present.
        /// </summary>
        public new bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                _canDelete = value;
                RaisePropertyChanged(() => CanDelete);
            }
        }

        /// <summary>
        /// Written by CanViewFile each time the view command checks whether it can run.
        /// </summary>
        public bool CanView
        {
            get { return _canView; }
            set
            {
                _canView = value;
                RaisePropertyChanged(() => CanView);
            }
        }
    }
}
