/*
 * Wraps one ledger cloud-document search result so the user can view, upload or delete a document
 * attached either to a whole voucher or to the first line of a voucher. One constructor wraps a
 * result that already exists. The other prepares a new upload from a local file path and sets the
 * company, category and target voucher. Saving goes through ExecuteSave, which picks the
 * voucher-level or the line-level upload; a line-level upload also re-saves the voucher and marks
 * the line's account as having a document. After a successful upload or delete, GetLogsOnDocument
 * writes an audit entry and the MVVM Light messenger tells listeners to refresh. The
 * allowed-extension list and the dialog Filters are static, so every instance and the static
 * upload checks share them, and Cleanup on any instance empties that shared list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes
{
    /// <summary>
    /// Inherits from the search-response view model, so Entity is the wrapped
    /// CloudDocumentSearchResponse and the Save, delete and busy plumbing comes from the base
    /// class.
    /// </summary>
    public class LedgerCloudDocumentWrapper : CloudDocumentSearchResponseViewModel, IDocumentUpload
    {
        #region Fields

        /// <summary>
        /// Selects the line-level upload path in ExecuteSave and the busy-indicator messages in
        /// ExecuteDelete; as a readonly field it can only be set by the constructors.
        /// </summary>
        public readonly bool IsLineLevelDocument;
        /// <summary>
        /// Assigned in the same constructor branches that set IsLineLevelDocument; the line-level
        /// save and delete read the voucher's first line through it.
        /// </summary>
        private readonly GeneralLedgerVoucherHeaderViewModel _voucherHeader;
        private string _fileTitle;
        private DateTime _fileDateAdded;
        /// <summary>
        /// Only the file constructor sets this: the file name without folder or extension, so
        /// "C:\docs\inv 12.pdf" gives "inv 12".
        /// </summary>
        private readonly string _shortFilename;
        private ProgressIndicator _progress;
        private UploadStates _uploadState;
        private bool _isCloudDocument;
        private AccountingCompanyType _accountingCompanyType;
        /// <summary>
        /// Shared by all instances: allowed extensions with their upload size limits.
        /// GetAllowedExtension fills it and CanUploadFiles and both save paths read it. Cleanup on
        /// any instance clears it, and each save path fetches it again when it finds null.
        /// </summary>
        public static List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        /// <summary>
        /// When not blank, GetDialogParameters uses this filter string instead of its built-in list
        /// of file types.
        /// </summary>
        public static string Filters = null;
        /// <summary>
        /// Set by whoever opens the dialog; CloseCommand invokes it and does nothing when it is
        /// null.
        /// </summary>
        public Action CloseDialog;
        /// <summary>
        /// Both save paths upload only while this equals ChangeTypes.Add. After a successful upload
        /// it becomes Update, so later saves of the same wrapper return without uploading again.
        /// </summary>
        private ChangeTypes _changeType;

        #endregion

        #region Properties

        public string FileTitle
        {
            get { return _fileTitle; }
            // Set raises property-changed notification only when the value differs.
            set { Set(() => FileTitle, ref _fileTitle, value); }
        }

        public DateTime FileDateAdded
        {
            get { return _fileDateAdded; }
            // Plain setter: unlike the other properties, it does not call Set and raises no change
            // notification.
            set { _fileDateAdded = value; }
        }

        public string ShortFileName
        {
            get { return _shortFilename; }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public UploadStates UploadState
        {
            get { return _uploadState; }
            set { Set(() => UploadState, ref _uploadState, value); }
        }

        public bool IsCloudDocument
        {
            get { return _isCloudDocument; }
            set { Set(() => IsCloudDocument, ref _isCloudDocument, value); }
        }

        /// <summary>
        /// Gives the trimmed description, or null when the description is null, empty or only
        /// whitespace.
        /// </summary>
        public string DocDescription
        {
            get
            {
                return !string.IsNullOrWhiteSpace(DocumentDescription) ? DocumentDescription.Trim() : null;
            }
        }

        /// <summary>
        /// A one-line preview of the description for display. The text is cut before the first '\n'
        /// and "..." is appended.
        /// </summary>
        public string DocumentDescriptionTrimWrapper
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(DocDescription))
                {
                    string retDocDescTrimmed = null;
                    int indxOfNewLine = DocDescription.IndexOf('\n');
                    // Substring(0, index - 1) also drops the character just before '\n', which is
                    // the '\r' in CRLF text: "Paid\r\nRef" has '\n' at 5 and gives "Paid...". A
                    // newline at index 1 or earlier leaves the text whole.
                    if (indxOfNewLine > 1)
                    {
                        retDocDescTrimmed = DocDescription.Substring(0, indxOfNewLine - 1) + "...";
                    }

                    return retDocDescTrimmed ?? DocDescription;
                }

                return null;
            }
        }

        /// <summary>
        /// ContextId and MarkIsBusy are only filled on short-lived instances sent as messenger
        /// payloads. They carry the navigation context ID and the busy flag to listeners of the
        /// "LineLevelDocumentBusyIndicator" and "RefreshLedgerAuditLogs" tokens.
        /// </summary>
        public string ContextId { get; set; }

        public bool MarkIsBusy { get; set; }

        /// <summary>
        /// Static property over the same shared field as _cloudEntityExtensionDetails; the setter
        /// replaces the list for every instance.
        /// </summary>
        public static List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get { return _cloudEntityExtensionDetails; }
            set
            {
                _cloudEntityExtensionDetails = value;
            }
        }

        #endregion

        #region Commands

        private RelayCommand<LedgerCloudDocumentWrapper> _viewCommand;

        public RelayCommand<LedgerCloudDocumentWrapper> ViewCommand
        {
            get
            {
                // Created on first access and then reused; CanView controls whether the bound
                // control is enabled.
                return _viewCommand ?? (_viewCommand =
                    new RelayCommand<LedgerCloudDocumentWrapper>(ViewAttachedFile, CanView));
            }
        }

        private RelayCommand _closeCommand;

        public RelayCommand CloseCommand
        {
            get
            {
                // Created on first access; running it only invokes CloseDialog.
                return _closeCommand ?? (_closeCommand = new RelayCommand(Close));
            }
        }

        #endregion

        #region Constructors

        public LedgerCloudDocumentWrapper()
        {

        }

        /// <summary>
        /// Wraps an existing search result. A non-null voucherHeader marks the document as
        /// line-level. FileName is copied from the result's DocumentFilename so CanSave and the
        /// view path have a name to work with.
        /// </summary>
        public LedgerCloudDocumentWrapper(INavigationContext navigationContext, CloudDocumentSearchResponseViewModel entity, GeneralLedgerVoucherHeaderViewModel voucherHeader, bool isCloudDocument, AccountingCompanyType accountingCompanyType, bool loadThumbnail = true)
            : base(entity.Entity, navigationContext, false, loadThumbnail)
        {
            if (voucherHeader != null)
            {
                IsLineLevelDocument = true;
                _voucherHeader = voucherHeader;
            }

            _accountingCompanyType = accountingCompanyType;
            IsCloudDocument = isCloudDocument;

            AddValidationRules();

            FileName = entity.DocumentFilename;
        }

        /// <summary>
        /// Builds a wrapper for a new upload from a local file. A blank voucherNo makes it
        /// line-level, so the upload later targets the first line's account GLTId. Otherwise
        /// MatchedId is set to voucherNo and the upload is matched to that voucher.
        /// </summary>
        public LedgerCloudDocumentWrapper(INavigationContext NavigationContext, string accountingCompanyId, string voucherNo,
            GeneralLedgerVoucherHeaderViewModel voucherHeader, string fileName)
            : base(NavigationContext)
        {
            AddValidationRules();

            // The returned task is not awaited, so the extension list loads in the background
            // while construction continues. Both save paths fetch it again if it is still null.
            GetAllowedExtension(CreateCurrentCancelationToken());

            FileName = fileName;
            // LoadThumbnailFromFile reads FileName, so FileName must be set on the line above
            // before this call.
            Thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnailFromFile());

            // Path.GetFileNameWithoutExtension keeps only the bare name; a path ending in a
            // separator gives an empty string.
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);

            Entity.CoyId = accountingCompanyId;
            Entity.DocumentCategory = DataServices.Shared.Enumerations.Document.DocumentCategory.Ledgers;

            if (string.IsNullOrWhiteSpace(voucherNo))
            {
                IsLineLevelDocument = true;
                _voucherHeader = voucherHeader;
            }
            else
            {
                Entity.MatchedId = voucherNo;
            }

            // Runs before the description default below, which is written straight onto Entity and
            // not through a view-model property.
            ClearIsDirty();

            // Defaulting to the bare file name means the "Description is missing." rule passes
            // unless the user clears the text.
            Entity.DocumentDescription = _shortFilename;
        }

        private void Close()
        {
            CloseDialog?.Invoke();
        }

        /// <summary>
        /// Registers the rule only once. Because of the ContainsKey guard, calling it again from a
        /// second constructor path adds nothing.
        /// </summary>
        private void AddValidationRules()
        {
            if (!ValidationRules.ContainsKey("DocumentDescription"))
            {
                ValidationRules.Add("DocumentDescription",
                    () =>
                    {
                        // A null result means valid; null, empty or whitespace-only descriptions
                        // produce the message.
                        return string.IsNullOrWhiteSpace(DocumentDescription) ? "Description is missing." : null;
                    });
            }
        }

        #endregion

        #region Methods

        #region View

        /// <summary>
        /// The parameter is ignored: the check uses this instance's Entity, which must exist and
        /// carry a cloud identifier.
        /// </summary>
        public bool CanView(LedgerCloudDocumentWrapper selectedItem)
        {
            return Entity != null && !string.IsNullOrWhiteSpace(Entity.CloudDocumentIdentifier);
        }

        /// <summary>
        /// async void because it is a command handler. Cloud documents are downloaded through
        /// ViewCloudFile. Any other document is downloaded as an invoice document, using its
        /// CloudDocumentIdentifier as the invoice id.
        /// </summary>
        private async void ViewAttachedFile(LedgerCloudDocumentWrapper selectedItem)
        {
            if (CanView(selectedItem))
            {
                if (selectedItem != null && selectedItem.IsCloudDocument)
                {
                    await ViewCloudFile();
                }
                else
                {
                    await GetInvoiceDocument(selectedItem.CloudDocumentIdentifier);
                }
            }
        }

        public async Task ViewCloudFile()
        {
            // Only names with exactly one dot continue; "scan.v2.pdf" splits into three parts and
            // the method returns without any message.
            string[] splitfileName = DocumentFilename.Split('.');

            if (splitfileName.Length != 2)
                return;


            var uppercaseIdentifier = $"{splitfileName[0]}.{splitfileName[1].ToUpper()}";
            var lowercaseIdentifier = $"{splitfileName[0]}.{splitfileName[1].ToLower()}";

            try
            {
                AddIsBusy();
                // Drops the current token before creating a new one for this download.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                var documentRequest = new DownloadDocumentRequest()
                {
                    EttId = CloudDocumentIdentifier,
                    EtxId = "GLAS00000031"
                };

                // The API returns a local file path. Process.Start opens it with the shell's
                // default application for its type. A blank path ends the method without any
                // message.
                var documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(documentRequest, null, cancelToken);

                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                    }
                }
            }
            catch (OperationCanceledException)
            {
                //Do Nothing, don't care.
            }
            catch (Exception ex)
            {
                VMService.DialogService.Alert(string.Format("Could not view document.", ex.Message));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A null or empty id does nothing. The downloaded path is opened the same way as a cloud
        /// file. Every exception is caught, so a failure only removes the busy state.
        /// </summary>
        public async Task GetInvoiceDocument(string invoiceDocumentId)
        {
            if (!string.IsNullOrEmpty(invoiceDocumentId))
            {
                AddIsBusy();
                try
                {
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    var documentRequest = new DownloadInvoiceDocumentRequest()
                    {
                        IndId = invoiceDocumentId
                    };

                    var path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(documentRequest, null, cancelToken);

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException)
                {
                    //Do Nothing, don't care.
                }
                catch (Exception)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

            }
        }


        #endregion

        #region Save

        /// <summary>
        /// Needs a file name and an upload that has not started. Once a save sets UploadState to
        /// Successful or Failed, this stays false unless something sets it back to NotStarted.
        /// </summary>
        public override bool CanSave()
        {
            return !string.IsNullOrWhiteSpace(FileName) && UploadState == UploadStates.NotStarted;
        }

        /// <summary>
        /// res starts as null, so a failed validation or CanSave check returns a null response and
        /// nothing is uploaded.
        /// </summary>
        protected override async Task<UpdateResponse<CloudDocumentSearchResponse>> ExecuteSave(CloudDocumentSearchResponse entity, CancellationToken token)
        {
            var res = await Task.FromResult<UpdateResponse<CloudDocumentSearchResponse>>(null);
            if (Validate() && CanSave())
            {
                // IsLineLevelDocument, fixed at construction, decides which account or voucher the
                // file is matched to.
                if (IsLineLevelDocument)
                {
                    res = await SaveExecuteLineLevel(entity, token);
                }
                else
                {
                    res = await SaveExecuteVoucherLevel(entity, token);
                }
            }

            return res;
        }

        /// <summary>
        /// Uploads the file matched to entity.MatchedId, the voucher number set by the file
        /// constructor. It then logs the upload and announces the change.
        /// </summary>
        private async Task<UpdateResponse<CloudDocumentSearchResponse>> SaveExecuteVoucherLevel(CloudDocumentSearchResponse entity, CancellationToken token)
        {

            if (_changeType == ChangeTypes.Add)
            {
                if(CloudEntityExtensionDetails == null)
                {
                    await GetAllowedExtension(token);
                }

                bool result = false;
                AddIsBusy();
                try
                {

                    CloudEntityExtensionDetail extDetail = null;
                    // FileInfo.Extension includes the dot and is compared in lower case, so
                    // "a.PDF" matches a DetExtension of ".pdf" but not "pdf". When nothing
                    // matches, extDetail stays null and the upload is sent without one.
                    if (CloudEntityExtensionDetails != null &&
                        CloudEntityExtensionDetails.Any(
                            x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(FileName).Extension.ToLower()))
                    {
                        extDetail = CloudEntityExtensionDetails.FirstOrDefault(
                            x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(FileName).Extension.ToLower());
                    }

                    var cloudrequest = new CloudFileRequestNew()
                    {
                        CoyId = entity.CoyId
                    };

                    var response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(
                        cloudrequest,
                        entity.MatchedId,
                        FileName,
                        DocumentDescription,
                        false,
                        extDetail, GetCurrentCancellationToken());

                    // Counts as success only when a response came back and reports
                    // OperationSuccess. A cancellation leaves result false, so the upload is
                    // marked Failed.
                    result = response != null && response.OperationSuccess;
                }
                catch (OperationCanceledException)
                {
                    //Do Nothing, don't care.
                }

                SaveCommand.RaiseCanExecuteChanged();

                RemoveIsBusy();

                if (result)
                {
                    UploadState = UploadStates.Successful;

                    _changeType = ChangeTypes.Update; //if add, change to edit. Because the user can still make further changes

                    // Passing null as the gltId logs the entry against the voucher rather than
                    // against a line account.
                    await GetLogsOnDocument(entity.CoyId, entity.MatchedId, null, Entity.DocumentDescription.Trim(), false);
                    // The message carries a new, empty wrapper, not this one. Its ID is the parent
                    // navigation context's ID, or an empty string when there is no parent.
                    Messenger.Default.Send(new EntityChangedMessage<LedgerCloudDocumentWrapper>(new LedgerCloudDocumentWrapper(), _changeType, NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext.ID : string.Empty));
                }
                else
                {
                    UploadState = UploadStates.Failed;

                    VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save document.");
                }
            }

            return new UpdateResponse<CloudDocumentSearchResponse> { Result = entity };
        }

        /// <summary>
        /// Uploads the file against the first line of the voucher. The debit account's GLTId is
        /// used when set, otherwise the credit account's. If neither is set, nothing is uploaded
        /// and the save ends as Failed. On success the voucher is saved again.
        /// </summary>
        private async Task<UpdateResponse<CloudDocumentSearchResponse>> SaveExecuteLineLevel(CloudDocumentSearchResponse entity, CancellationToken token)
        {

            if (_changeType == ChangeTypes.Add)
            {
                if (CloudEntityExtensionDetails == null)
                {
                    await GetAllowedExtension(token);
                }

                bool uploadResult = false;

                AddIsBusy();

                // Check if Debit Account Line Part is set
                if (_voucherHeader.LineDetail.FirstOrDefault().DebitAccount != null &&
                    !string.IsNullOrWhiteSpace(_voucherHeader.LineDetail.FirstOrDefault().DebitAccount.GLTId))
                {
                    try
                    {
                        CloudEntityExtensionDetail extDetail = null;
                        if (CloudEntityExtensionDetails != null &&
                            CloudEntityExtensionDetails.Any(
                                x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(FileName).Extension.ToLower()))
                        {
                            extDetail = CloudEntityExtensionDetails.FirstOrDefault(
                                x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(FileName).Extension.ToLower());
                        }

                        var cloudrequest = new CloudFileRequestNew()
                        {
                            CoyId = _voucherHeader.AccountingCompanyId
                        };

                        var response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(
                            cloudrequest,
                            _voucherHeader.LineDetail.FirstOrDefault().DebitAccount.GLTId,
                            FileName,
                            DocumentDescription,
                            false,
                            extDetail,
                            GetCurrentCancellationToken());

                        uploadResult = response != null && response.OperationSuccess;
                    }
                    catch (OperationCanceledException)
                    {
                        //Do Nothing, don't care.
                    }

                    // The chosen account's attached flag follows the upload outcome, so a failed
                    // or cancelled upload sets it to false.
                    _voucherHeader.LineDetail.FirstOrDefault().DebitAccount.IsDocumentAttached = uploadResult;
                }
                else if (_voucherHeader.LineDetail.FirstOrDefault().CreditAccount != null &&
                         !string.IsNullOrWhiteSpace(_voucherHeader.LineDetail.FirstOrDefault().CreditAccount.GLTId))
                {
                    try
                    {
                        CloudEntityExtensionDetail extDetail = null;
                        if (CloudEntityExtensionDetails != null &&
                            CloudEntityExtensionDetails.Any(
                                x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(FileName).Extension.ToLower()))
                        {
                            extDetail = CloudEntityExtensionDetails.FirstOrDefault(
                                x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(FileName).Extension.ToLower());
                        }

                        var cloudrequest = new CloudFileRequestNew()
                        {
                            CoyId = _voucherHeader.AccountingCompanyId
                        };

                        var response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(
                            cloudrequest,
                            _voucherHeader.LineDetail.FirstOrDefault().CreditAccount.GLTId,
                            FileName,
                            DocumentDescription,
                            false,
                            extDetail,
                            GetCurrentCancellationToken());

                        uploadResult = response != null && response.OperationSuccess;
                    }
                    catch (OperationCanceledException)
                    {
                        //Do Nothing, don't care.
                    }

                    _voucherHeader.LineDetail.FirstOrDefault().CreditAccount.IsDocumentAttached = uploadResult;
                }

                RemoveIsBusy();

                if (uploadResult)
                {
                    // A voucher now Rejected or Cancelled, whose original status was not Rejected,
                    // gets IsFirstApproval set before it is saved again.
                    if ((_voucherHeader.Status == GLVoucherStatus.Rejected || _voucherHeader.Status == GLVoucherStatus.Cancelled) && _voucherHeader.OriginalStatus != GLVoucherStatus.Rejected)
                    {
                        _voucherHeader.Entity.IsFirstApproval = true;
                    }

                    UpdateResponse<GeneralLedgerVoucher> result = null;

                    AddIsBusy();

                    try
                    {
                        // For Manning companies, every detail account that has an AccountId gets
                        // UseLineLevelOpen before the entity-specific save call. Other company
                        // types use the plain voucher save.
                        if (_accountingCompanyType == AccountingCompanyType.Manning)
                        {
                            if (_voucherHeader != null && _voucherHeader.Entity != null && _voucherHeader.Entity.Details != null && _voucherHeader.Entity.Details.Any())
                            {
                                foreach (var item in _voucherHeader.Entity.Details)
                                {
                                    if (item.DebitAccount != null && !string.IsNullOrWhiteSpace(item.DebitAccount.AccountId))
                                    {
                                        item.DebitAccount.UseLineLevelOpen = true;
                                    }

                                    if (item.CreditAccount != null && !string.IsNullOrWhiteSpace(item.CreditAccount.AccountId))
                                    {
                                        item.CreditAccount.UseLineLevelOpen = true;
                                    }
                                }
                            }

                            result = await VMService.DataService.AccountsServiceCoreAPI.SaveEntityGeneralLedgerVoucher(_voucherHeader.Entity, CreateCurrentCancelationToken());
                        }
                        else
                        {
                            result = await VMService.DataService.AccountsServiceCoreAPI.SaveGeneralLedgerVoucher(_voucherHeader.Entity, CreateCurrentCancelationToken());
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        //Do Nothing, don't care.
                    }

                    RemoveIsBusy();

                    // UploadState depends only on the upload result, not on the voucher save
                    // above.
                    UploadState = UploadStates.Successful;

                    _changeType = ChangeTypes.Update; //if add, change to edit. Because the user can still make further changes

                    // Picks the GLTId with the same debit-first rule as the upload, so the audit
                    // entry names the account the file was matched to.
                    await GetLogsOnDocument(entity.CoyId, entity.MatchedId, _voucherHeader.LineDetail.FirstOrDefault().DebitAccount != null && !string.IsNullOrWhiteSpace(_voucherHeader.LineDetail.FirstOrDefault().DebitAccount.GLTId) ? _voucherHeader.LineDetail.FirstOrDefault().DebitAccount.GLTId : _voucherHeader.LineDetail.FirstOrDefault().CreditAccount.GLTId, Entity.DocumentDescription.Trim(), false);
                    // Unlike the voucher-level path, this sends the wrapper itself, keyed to the
                    // parent navigation context's ID.
                    Messenger.Default.Send(new EntityChangedMessage<LedgerCloudDocumentWrapper>(this, _changeType, NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext.ID : string.Empty));
                }
                else
                {
                    UploadState = UploadStates.Failed;

                    VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save document.");
                }

                // Runs whatever the outcome: both accounts' dirty flags are cleared and the line
                // refreshes its document-attached state from the flags set above.
                _voucherHeader.LineDetail.FirstOrDefault().DebitAccount?.ClearIsDirty();
                _voucherHeader.LineDetail.FirstOrDefault().CreditAccount?.ClearIsDirty();

                _voucherHeader.LineDetail.FirstOrDefault().RefreshIsDocumentAttached();

                SaveCommand.RaiseCanExecuteChanged();
            }

            return new UpdateResponse<CloudDocumentSearchResponse> { Result = entity };
        }

        #endregion

        #region Delete

        /// <summary>
        /// Adds to the base rules: the document must have a cloud identifier and be a cloud
        /// document, so invoice documents cannot be deleted here.
        /// </summary>
        public override bool CanDelete()
        {
            return base.CanDelete() && !string.IsNullOrWhiteSpace(Entity.CloudDocumentIdentifier) && IsCloudDocument;
        }

        /// <summary>
        /// Asks for confirmation first; the dialog result is a nullable bool, and only true starts
        /// the delete, so No or a dismissed dialog does nothing.
        /// </summary>
        public void Delete()
        {
            if (CanDelete())
            {
                var dialogParameters = new DialogParameters
                {
                    Content = "Are you sure you want to delete this attachment?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = b =>
                    {
                        if (b == true)
                        {
                            ExecuteDelete();
                        }
                    }
                };

                VMService.DialogService.Confirm(dialogParameters);
            }
        }

        /// <summary>
        /// async void because it runs from the dialog callback. For line-level documents,
        /// busy-indicator messages keyed to this context's ID go out before and after the delete.
        /// The first line's account whose GLTId matches MatchedId is cleared before the result is
        /// checked, checking the debit account first.
        /// </summary>
        private async void ExecuteDelete()
        {
            if (IsLineLevelDocument)
            {
                Messenger.Default.Send(new LedgerCloudDocumentWrapper{ContextId = NavigationContext != null ? NavigationContext.ID : string.Empty, MarkIsBusy = true}, "LineLevelDocumentBusyIndicator");
            }

            try
            {
                AddIsBusy();

                var token = CreateCurrentCancelationToken();

                // Calls the base class's delete for the wrapped entity; its response decides
                // whether the voucher is saved again and the audit entry is written.
                var result = await ExecuteDelete(Entity, token);

                if (_voucherHeader != null)
                {
                    if (_voucherHeader.LineDetail.FirstOrDefault().DebitAccount != null && _voucherHeader.LineDetail.FirstOrDefault().DebitAccount.IsDocumentAttached && _voucherHeader.LineDetail.FirstOrDefault().DebitAccount.GLTId == Entity.MatchedId)
                    {
                        _voucherHeader.LineDetail.FirstOrDefault().DebitAccount.IsDocumentAttached = false;
                    }
                    else if (_voucherHeader.LineDetail.FirstOrDefault().CreditAccount != null && _voucherHeader.LineDetail.FirstOrDefault().CreditAccount.IsDocumentAttached && _voucherHeader.LineDetail.FirstOrDefault().CreditAccount.GLTId == Entity.MatchedId)
                    {
                        _voucherHeader.LineDetail.FirstOrDefault().CreditAccount.IsDocumentAttached = false;
                    }
                }


                // Success requires a response with OperationSuccess. The voucher is then saved
                // with the same Manning rule as the line-level upload, the deletion is logged, and
                // listeners on this context's ID are told.
                if (result != null && result.OperationSuccess)
                {
                    if (_voucherHeader != null)
                    {
                        if (_accountingCompanyType == AccountingCompanyType.Manning)
                        {
                            if (_voucherHeader != null && _voucherHeader.Entity != null && _voucherHeader.Entity.Details != null && _voucherHeader.Entity.Details.Any())
                            {
                                foreach (var item in _voucherHeader.Entity.Details)
                                {
                                    if (item.DebitAccount != null && !string.IsNullOrWhiteSpace(item.DebitAccount.AccountId))
                                    {
                                        item.DebitAccount.UseLineLevelOpen = true;
                                    }

                                    if (item.CreditAccount != null && !string.IsNullOrWhiteSpace(item.CreditAccount.AccountId))
                                    {
                                        item.CreditAccount.UseLineLevelOpen = true;
                                    }
                                }
                            }

                            var saveResult = await VMService.DataService.AccountsServiceCoreAPI.SaveEntityGeneralLedgerVoucher(_voucherHeader.Entity, CreateCurrentCancelationToken());
                        }
                        else
                        {
                            var saveResult = await VMService.DataService.AccountsServiceCoreAPI.SaveGeneralLedgerVoucher(_voucherHeader.Entity, CreateCurrentCancelationToken());
                        }
                    }

                    if (IsLineLevelDocument)
                    {
                        // result.Result supplies the company, voucher and description; the GLTId
                        // follows the same debit-first rule as the upload.
                        await GetLogsOnDocument(result.Result.CoyId, result.Result.MatchedId, _voucherHeader.LineDetail.FirstOrDefault().DebitAccount != null && !string.IsNullOrWhiteSpace(_voucherHeader.LineDetail.FirstOrDefault().DebitAccount.GLTId) ? _voucherHeader.LineDetail.FirstOrDefault().DebitAccount.GLTId : _voucherHeader.LineDetail.FirstOrDefault().CreditAccount.GLTId, result.Result.DocumentDescription.Trim(), true);
                    }
                    else
                    {
                        await GetLogsOnDocument(result.Result.CoyId, result.Result.MatchedId, null, result.Result.DocumentDescription.Trim(), true);
                    }

                    // The delete message is keyed to this context's own ID, while save messages
                    // use the parent's ID.
                    Messenger.Default.Send(new EntityChangedMessage<LedgerCloudDocumentWrapper>(this, ChangeTypes.Delete, NavigationContext != null ? NavigationContext.ID : string.Empty));
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Document deleted successfully.");
                }
                else
                {
                    VMService.DialogService.Alert("Could not delete document.");
                }
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();

                if (_voucherHeader != null)
                {
                    // These run in finally, so the line's dirty flags and attached indicator are
                    // reset even when the delete was cancelled.
                    _voucherHeader.LineDetail.FirstOrDefault().DebitAccount?.ClearIsDirty();
                    _voucherHeader.LineDetail.FirstOrDefault().CreditAccount?.ClearIsDirty();

                    _voucherHeader.LineDetail.FirstOrDefault().RefreshIsDocumentAttached();
                    _voucherHeader.LineDetail.FirstOrDefault().ClearIsDirty();
                }
            }

            if (IsLineLevelDocument)
            {
                Messenger.Default.Send(new LedgerCloudDocumentWrapper { ContextId = NavigationContext != null ? NavigationContext.ID : string.Empty, MarkIsBusy = false }, "LineLevelDocumentBusyIndicator");
            }

        }

        #endregion

        /// <summary>
        /// Writes an audit entry for an upload or delete. On success it asks listeners to reload
        /// their audit logs.
        /// </summary>
        public async Task GetLogsOnDocument(string coyId, string voucherId, string gltId, string documentDescription, bool isDeleted)
        {
            var isSuccessful = false;

            try
            {
                AddIsBusy();

                ReleaseCurrentCancelationToken();

                var cancelToken = CreateCurrentCancelationToken();

                var request = new GetLedgerDocumentAuditLogRequest
                {
                    CoyId = coyId,
                    VoucherId = voucherId,
                    GltId = gltId,
                    DocumentDescription = documentDescription.Length >= 62 ? documentDescription.Substring(0, 62) : documentDescription,
                    IsDelete = isDeleted
                };
                

                isSuccessful = await VMService.DataService.AccountsServiceCoreAPI.GetLedgerDocumentAuditLog(request, cancelToken);

                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }

            if (isSuccessful)
            {
                // Deletes refresh the view keyed by this context's ID and uploads the one keyed by
                // the parent's ID, matching the IDs used by the change messages.
                Messenger.Default.Send(new LedgerCloudDocumentWrapper{ ContextId = isDeleted ? NavigationContext != null ? NavigationContext.ID : string.Empty : NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext.ID : string.Empty }, "RefreshLedgerAuditLogs");
            }
        }
       
        /// <summary>
        /// Base class hook for the text shown after a successful create.
        /// </summary>
        protected override string GetSuccessCreateMessage(CloudDocumentSearchResponse entity)
        {
            return "Document saved successfully.";
        }

        private async Task<object> LoadThumbnail()
        {
            ImageSource source = null;

            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.ThumbnailIdentifier))
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                try
                {
                    var response = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(new ThumbnailDownloadRequestNew { ThumbnailId = Entity.ThumbnailIdentifier }, token);

                    if (response != null && response.DocumentBytes != null)
                    {
                        source = StreamHelper.GetImageAndDisposeStream(new MemoryStream(response.DocumentBytes));
                    }
                }
                catch (OperationCanceledException)
                {
                    //Cancelled do nothing.
                }
            }

            return source;
        }

        /// <summary>
        /// Returns a Task for the thumbnail view model. A blank FileName gives null, so no
        /// thumbnail is made.
        /// </summary>
        private async Task<object> LoadThumbnailFromFile()
        {
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }

            return null;
        }

        #endregion
        /// <summary>
        /// Builds open-file dialog settings, using the shared Filters when set and otherwise the
        /// built-in list of document and image types.
        /// </summary>
        public static FileDialogParameters GetDialogParameters(bool canSelectMultiple)
        {
            FileDialogParameters dialogParameters;

            //This is a case where we share this vm with someone else so might be a different file type
            if (!string.IsNullOrWhiteSpace(Filters))
            {             

                dialogParameters = new FileDialogParameters(true)
               {
                   Filter = Filters,
                   Title = "Open",
                   Multiselect = canSelectMultiple
               };
            }
            else
            {
                dialogParameters = new FileDialogParameters(true)
                {
                    Filter = "Text Files (.txt)|*.txt|" +
                             "Pdf Files (*.pdf)|*.pdf|" +
                             "bmp files (.bmp)|*.bmp|" +
                             "png files (.png)|*.png|" +
                             "CSV Files (.csv)|*.csv|" +
                             "GIF Files (.gif)|*.gif|" +
                             "JPEG Files (.jpeg)|*.jpeg|" +
                             "JPG Files (.jpg)|*.jpg|" +
                             "Excel Files (.xlsx)|*.xlsx|" +
                             "Word Document Files (.docx)|*.docx|" +
                             "Word Document Files (.doc)|*.doc|" +
                             "Excel Files (.xls)|*.xls|" +
                             "Mail Message Files (.msg)|*.msg|" +
                             "All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png;*.msg",
                    Title = "Open",
                    Multiselect = canSelectMultiple
                };
            }
          
            // Each filter entry is a "description|pattern" pair, so half the split count is the
            // number of entries. The built-in string has 14 entries and 28 parts, giving 14, which
            // counting from one is the last entry, All Files.
            dialogParameters.FilterIndex = (dialogParameters.Filter.Split('|').Length / 2);

            return dialogParameters;
        }

        /// <summary>
        /// Checks a batch of chosen files before upload and returns only those that pass. A file
        /// needs an extension accepted by the dialog filter and must be between 0 and the size
        /// limit. All problems are collected and shown in one alert.
        /// </summary>
        public static List<string> CanUploadFiles(string[] fileNames)
        {
            var dialogParameters = GetDialogParameters(true);
            dialogParameters.FileNames = fileNames;

            string errorMsgs = string.Empty;
            List<string> filesToUpload = new List<string>();

            foreach (var fileName in fileNames)
            {
                var bCanUpload = true;

                dialogParameters.FileName = fileName;

                //B) Check for ext
                if (string.IsNullOrEmpty(Path.GetExtension(dialogParameters.FileName)) || !dialogParameters.ValidateSelectedFileForExtension())
                {
                    errorMsgs += string.Format("File {0} is not a acceptable type!", fileName);
                    bCanUpload = false;
                }

                // Files without an extension were already rejected above and skip the size check
                // entirely.
                if (!string.IsNullOrEmpty(Path.GetExtension(dialogParameters.FileName)))
                {
                    //C) Check for file size
                    double fileSize = new System.IO.FileInfo(fileName).Length / 1024.0 / 1024.0;

                    // Default limit in megabytes, used when the shared extension list is null or
                    // has no entry for this extension.
                    double fileMaxUploadSize = 10;

                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(fileName).Extension.ToLower()))
                    {
                        var extension = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(fileName).Extension.ToLower());

                        if (extension != null)
                        {
                            // CteMaxUploadSize is read as bytes: 20971520 becomes 20 MB, so a 21
                            // MB file is rejected and the message shows the limit rounded to two
                            // places.
                            fileMaxUploadSize = (extension.CteMaxUploadSize / 1024.0 / 1024.0);
                        }
                    }

                    if (fileSize > fileMaxUploadSize)
                    {
                        errorMsgs += string.Format("File {0} is greater than {1} MB!", fileName, Math.Round(fileMaxUploadSize, 2)) + Environment.NewLine;
                        bCanUpload = false;
                    }
                    else if (fileSize <= 0)
                    {
                        errorMsgs += string.Format("File {0} is a 0 byte file!", fileName);
                        bCanUpload = false;
                    }
                }

                if (bCanUpload)
                {
                    filesToUpload.Add(fileName);
                }
            }

            if (!string.IsNullOrWhiteSpace(errorMsgs))
            {
                // The method is static and has no VMService, so it resolves the view-model service
                // from the service locator to show the alert.
                EvraTo.Framework.Common.Services.IViewModelService viewModelService = CommonServiceLocator.ServiceLocator.Current.GetInstance<EvraTo.Framework.Common.Services.IViewModelService>();
                viewModelService.DialogService.AlertOnUI(MessageType.Error, errorMsgs);
            }

            return filesToUpload;
        }

        /// <summary>
        /// Replaces the shared extension list for every instance. On cancellation the previous
        /// list, possibly null, stays in place.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Uses the same fixed identifier as the EtxId in ViewCloudFile's download request.
                CloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension(
                    "GLAS00000031", null, token);
            }
            catch (OperationCanceledException)
            {
                //Do Nothing, don't care.
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #region Cleanup

        /// <summary>
        /// Also cleans up the voucher header this wrapper was given and drops the cached commands.
        /// Clearing the static extension list affects every instance: CanUploadFiles falls back to
        /// the 10 MB limit until a save or the file constructor loads the list again.
        /// </summary>
        public override void Cleanup()
        {
            if (_voucherHeader != null)
            {
                _voucherHeader.Cleanup();
            }

            if (Progress != null)
            {
                Progress = null;
            }

            _viewCommand = null;
            _closeCommand = null;

            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            } 

            base.Cleanup();
        }

        #endregion

        #region IDocumentUpload

        /// <summary>
        /// Explicit interface members expose the base class's FileName and Save to code that only
        /// knows IDocumentUpload.
        /// </summary>
        string IDocumentUpload.FileName
        {
            get { return FileName; }
        }

        Task IDocumentUpload.Save()
        {
            return Save();
        }
        #endregion
    }
}
