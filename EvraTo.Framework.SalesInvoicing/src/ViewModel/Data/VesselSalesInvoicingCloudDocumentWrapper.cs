/*
 * Represents one PDF as a sales invoice cloud document, both for a new upload and for an existing
 * entity. ExecuteSave validates it, fetches the allowed extension list, uploads the file, writes a
 * document log entry, sets UploadState, and broadcasts an EntityChangedMessage. ExecuteDelete
 * follows the same pattern: it deletes, logs with isDelete true, and broadcasts. The static
 * helpers build the PDF file dialog settings and screen file names by extension and size before
 * they are wrapped.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class VesselSalesInvoicingCloudDocumentWrapper : CloudDocumentSearchResponseViewModel, IDocumentUpload
    {
        /// <summary>
        /// The file name without folder or extension, which also becomes the default document
        /// description.
        /// </summary>
        private readonly string _shortFilename;

        private ProgressIndicator _progress;
        /// <summary>
        /// CanSave requires Ready here. ExecuteSave moves it to Complete or Error.
        /// </summary>
        private UploadStates _uploadState;

        string IDocumentUpload.FileName => FileName;

        public string ShortFileName => _shortFilename;

        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }


        public UploadStates UploadState
        {
            get => _uploadState;
            set => Set(() => UploadState, ref _uploadState, value);
        }

        /// <summary>
        /// Filled by GetAllowedExtension before each upload. It stays at its previous value if that
        /// request is cancelled.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;


        /// <summary>
        /// Creates a blank instance, used as the payload of the EntityChangedMessage broadcasts.
        /// </summary>
        public VesselSalesInvoicingCloudDocumentWrapper() : base()
        { }

        public VesselSalesInvoicingCloudDocumentWrapper(INavigationContext navigationContext, string accountingCompanyId, string invoiceId, string fileName) : base(navigationContext, false)
        {
            // For a new file, the entity is tied to the company and invoice, uses the sales
            // invoice category, and takes its description from the short file name.
            AddValidationRules();
            FileName = fileName;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            Entity.CoyId = accountingCompanyId;            
            Entity.DocumentCategory = DocumentCategory.corporate_forms_sales_invoice;
            Entity.MatchedId = invoiceId;
            Entity.DocumentDescription = _shortFilename;            
            // The thumbnail load task starts here, while the wrapper is constructed.
            Thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
        }

        public VesselSalesInvoicingCloudDocumentWrapper(INavigationContext navigationContext, CloudDocumentSearchResponseViewModel entity) : base(entity.Entity, navigationContext)
        {
            // Wraps an existing entity: no thumbnail is loaded and no entity fields are changed.
            AddValidationRules();
            FileName = entity.DocumentFilename;
        }

        Task IDocumentUpload.Save() => Save();

        private async Task<object> LoadThumbnail()
        {
            // A blank file name yields a null thumbnail without calling the service.
            if (!String.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }
            return null;
        }

        private void AddValidationRules()
        {
            // The key check means the description rule is registered only once for this instance.
            if (!ValidationRules.ContainsKey(nameof(DocumentDescription)))
            {
                ValidationRules.Add(nameof(DocumentDescription), () =>
                {
                    if (string.IsNullOrWhiteSpace(DocumentDescription))
                    {
                        return "Description is missing.";
                    }
                    return null;
                });
            }
        }

        public override bool CanSave()
        {
            // Both a file name and the Ready state are required, so a completed or failed upload
            // is not saved again.
            return !string.IsNullOrWhiteSpace(FileName) && UploadState == UploadStates.Ready;
        }

        protected override async Task<UpdateResponse<CloudDocumentSearchResponse>> ExecuteSave(CloudDocumentSearchResponse entity, CancellationToken token)
        {
            // If validation or CanSave fails, nothing is uploaded, UploadState does not change,
            // and null is returned.
            if (base.Validate() && CanSave())
            {
                // The extension list uses a freshly created token, not the token passed to this
                // method.
                await GetAllowedExtension(CreateCurrentCancelationToken());
                var result = false;
                ApiCloudDocumentUploadResponse cloudDocument = null;
                CloudEntityExtensionDetail extDetail = null;

                AddIsBusy();
                try
                { 
                    // Extensions are compared in lower case with the leading dot, so "report.PDF"
                    // gives ".pdf". If nothing matches, extDetail stays null and the upload gets
                    // null.
                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FileName).Extension.ToLower()))
                    {
                        extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FileName).Extension.ToLower());
                    }
                    // The company and invoice ids come from the entity parameter, while the
                    // description comes from Entity.
                    cloudDocument = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew() { CoyId = entity.CoyId},
                                                                                                            entity.MatchedId,
                                                                                                            FileName,
                                                                                                            Entity.DocumentDescription,
                                                                                                            false,
                                                                                                            extDetail,
                                                                                                            GetCurrentCancellationToken());
                    // The upload counts as successful only with a non-null response that reports
                    // OperationSuccess.
                    result = cloudDocument != null && cloudDocument.OperationSuccess;
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    // This runs in the finally block so the busy flag is cleared on success,
                    // failure, cancellation and any other exception.
                    SaveCommand.RaiseCanExecuteChanged();
                    RemoveIsBusy();
                }
                // A cancelled upload leaves result false, so it also ends in the Error state with
                // an alert. Any other exception is not caught here and propagates after the
                // finally block.
                if (result)
                {
                    // The trimmed description is logged as the file name, with isDelete false.
                    await SetLogsForDocument(entity.MatchedId, Entity.DocumentDescription.Trim(), false);
                    UploadState = UploadStates.Complete;
                    // Listeners get a blank wrapper along with the navigation context ID, or an
                    // empty string when there is no context.
                    Messenger.Default.Send(new EntityChangedMessage<VesselSalesInvoicingCloudDocumentWrapper>(new VesselSalesInvoicingCloudDocumentWrapper(), ChangeTypes.Update, NavigationContext != null ? NavigationContext.ID : string.Empty));
                }
                else
                {
                    UploadState = UploadStates.Error;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save document.");
                }
            }
           
            return null;
        }

        /// <summary>
        /// Records an upload or deletion for the invoice. Any exception is caught and discarded, so
        /// a logging failure never changes the save or delete outcome.
        /// </summary>
        private async Task SetLogsForDocument(string invoiceId, string fileName, bool isDelete)
        {
            try
            {
                AddIsBusy();
                var request = new DocumentLoggerRequest();
                request.InvoiceId = invoiceId;
                request.FileName = new List<string> { fileName };
                request.IsDeleted = isDelete;
                // The current token is released and replaced, so the log call gets a fresh token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                var result = await VMService.DataService.AccountsServiceCoreAPI.SetDocumentLogsForSalesInvoice(request, token);
            }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The result replaces the cached extension details used to choose extDetail.
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000126", null, token);                
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
                        
        }

        protected override string GetSuccessCreateMessage(CloudDocumentSearchResponse entity)
        {
            return "Success! The document has been added.";
        }

        protected override string GetSuccessDeleteMessage(CloudDocumentSearchResponse entity)
        {
            return "Success! This document has been deleted.";
        }

        protected override async Task<UpdateResponse<CloudDocumentSearchResponse>> ExecuteDelete(CloudDocumentSearchResponse entity, CancellationToken token)
        {
            // The base delete runs on Entity, not on the entity parameter. The log and broadcast
            // happen only when the response reports success.
            var result = await base.ExecuteDelete(Entity, token);
            if (result != null && result.OperationSuccess)
            {
                await SetLogsForDocument(Entity.MatchedId, Entity.DocumentDescription.Trim(), true);
                Messenger.Default.Send(new EntityChangedMessage<VesselSalesInvoicingCloudDocumentWrapper>(new VesselSalesInvoicingCloudDocumentWrapper(), ChangeTypes.Update, NavigationContext != null ? NavigationContext.ID : string.Empty));
            }
            return result;
        }

        public static FileDialogParameters GetDialogParameters(bool canSelectMultiple)
        {
            var parameters = new FileDialogParameters(true)
            {
                Filter = $@"Pdf Files (*.pdf)|*.pdf",
                Title = "Open",
                Multiselect = canSelectMultiple
            };
            // The filter splits into "Pdf Files (*.pdf)" and "*.pdf", 2 parts, so 2 / 2 sets
            // FilterIndex to 1.
            parameters.FilterIndex = parameters.Filter.Split('|').Length / 2;
            return parameters;
        }

        /// <summary>
        /// Returns the names that pass every check. The reasons for all rejected files are
        /// collected into one error alert.
        /// </summary>
        public static List<string> CanUploadFiles(string[] fileNames)
        {
            FileDialogParameters fileDialogParameters = GetDialogParameters(true);
            fileDialogParameters.FileNames = fileNames;
            string message = string.Empty;
            List<string> files = new List<string>();
            foreach (string fileName in fileNames)
            {
                bool filterAdd = true;
                fileDialogParameters.FileName = fileName;
                // Files with no extension, or an extension the dialog filter rejects, are refused.
                if (string.IsNullOrEmpty(Path.GetExtension(fileDialogParameters.FileName)) || !fileDialogParameters.ValidateSelectedFileForExtension())
                {
                    message += String.Format("File {0} is not a acceptable type!", fileName);
                    filterAdd = false;
                }

                // The size check runs only when there is an extension, so a name without one gets
                // no size message.
                if (!string.IsNullOrEmpty(Path.GetExtension(fileDialogParameters.FileName)))
                {
                    // For example, 5242880 bytes / 1048576 = 5.0 MB, which passes. Anything over
                    // 10.0 is rejected.
                    var size = new FileInfo(fileName).Length / 1048576d;
                    if (size > 10d)
                    {
                        message += String.Format("File {0} is greater than 10 MB!", fileName);
                        filterAdd = false;
                    }
                    else if (size <= 0)
                    {
                        // A size of zero means the file has no content.
                        message += String.Format("File {0} is a 0 byte file!", fileName);
                        filterAdd = false;
                    }
                }

                if (filterAdd)
                {
                    files.Add(fileName);
                }
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Error, message);
            }

            return files;
        }
        public override void Cleanup()
        {
            // Clears the progress indicator and the cached extension list before the base cleanup.
            if (Progress != null)
            {
                Progress = null;
            }
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            base.Cleanup();
        }
    }
}
