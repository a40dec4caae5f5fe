/*
 * Drives the confirmation dialog that submits, approves, posts or rejects a general ledger
 * voucher. RefreshAsync must run first: it takes the details object and two callbacks from a
 * parameter dictionary, adds the rejection validation rule, and loads approval questions for
 * OwnedManaged companies. The Save command checks whether documents are required and whether every
 * approval question is ticked. It then either sends the voucher directly or, for large
 * OwnedManaged vouchers, sends a compressed JSON batch. It reports back through the callbacks, and
 * Cleanup releases the callbacks, the command and the question list.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Security.Policy;
using System.Text;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using System.IO;
using System.IO.Compression;
using Newtonsoft.Json;
using System.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Ledger.Model;
using EvraTo.DataServices.Shared.Enumerations.Accounts;


namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public class SaveDataEntryDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback supplied by RefreshAsync under "ClosedAction". It receives the saved voucher
        /// number, the export flag and whether the batch path was taken.
        /// </summary>
        private Action<string,bool, bool> _saveClosed;

        /// <summary>
        /// Callback supplied under "ExportAction". Save calls it with IsExport after a direct save
        /// that returns a result, and with false when the direct save returns none.
        /// </summary>
        private Action<Boolean> _exportData;
        private bool _isExport;

        /// <summary>
        /// Bound export choice. Save passes it to the close callback and uses it to choose the
        /// argument for the export callback.
        /// </summary>
        public bool IsExport
        {
            get
            {
                return _isExport;
            }

            set
            {
                this.Set(() => IsExport, ref _isExport, value);
            }
        }


        /// <summary>
        /// Set to an empty instance by the constructor and replaced by the "Summary" entry in
        /// RefreshAsync. Most derived properties below read from it and raise no change events of
        /// their own, which is why RefreshAsync raises them explicitly.
        /// </summary>
        public SaveDataEntryDialogDetailsViewModel SaveDataEntryDetails { get; private set; }

        public decimal NetBalance
        {
            get
            {
                // A missing total counts as zero: debit 150 with no credit gives 150, and credit
                // 40 with no debit gives -40.
                return ((SaveDataEntryDetails.DebitTotal ?? 0) - (SaveDataEntryDetails.CreditTotal ?? 0));
            }
        }

        public string DocumentsAttachedMessage
        {
            get
            {
                return Model.Messages.DocumentsAttachedOnSaveMessage(SaveDataEntryDetails.VoucherDocumentCount, SaveDataEntryDetails.LineDocumentCount);
            }
        }

        public KPI DocumentsAttachedKPI
        {
            get
            {
                return DocumentsAttachedKPIOnSave(SaveDataEntryDetails.VoucherDocumentCount, SaveDataEntryDetails.LineDocumentCount);
            }
        }

        public string PostingMessage
        {
            get
            {
                // Submitted or Approved vouchers get the posting message. Otherwise Rejected gets
                // the rejected message and every other status gets the draft message.
                return (SaveDataEntryDetails.EditedVoucher.Status == GLVoucherStatus.Submitted || SaveDataEntryDetails.EditedVoucher.Status == GLVoucherStatus.Approved)
                        ? Model.Messages.EntryToBePostedToGLTransactionMessage
                        : (SaveDataEntryDetails.EditedVoucher.Status == GLVoucherStatus.Rejected ? Model.Messages.EntryToBeSavedAsRejectedMessage : Model.Messages.EntryToBeSavedAsDraftMessage);
            }
        }
        public string SaveCommandContent
        {
            get
            {
                // Shares the Submitted/Approved test with PostingMessage, so the button label
                // matches the posting message shown.
                return (SaveDataEntryDetails.EditedVoucher.Status == GLVoucherStatus.Submitted || SaveDataEntryDetails.EditedVoucher.Status == GLVoucherStatus.Approved) ? "Approve and Post" : "Submit";
            }
        }
        public bool IsReject
        {
            get
            {
                return SaveDataEntryDetails.EditedVoucher.Status == GLVoucherStatus.Rejected;
            }
        }

        private string _reasonForRejection;
        public string ReasonForRejection
        {
            get
            {
                return _reasonForRejection;
            }

            set
            {
                // Set returns true only when the value actually changes, so the dirty flag is not
                // raised by assigning the same text again.
                if (Set(() => ReasonForRejection, ref _reasonForRejection, value))
                {
                    AddIsDirty();
                }
            }
        }

        /// <summary>
        /// Holds only the question items returned by the service. Each item calls
        /// RaiseCommandChanges when ticked, so CanSave is re-evaluated.
        /// </summary>
        private SpecialisedObservableCollection<JournalApprovalQuestionDetailViewModel> _journalApprovalQuestion;
        public SpecialisedObservableCollection<JournalApprovalQuestionDetailViewModel> JournalApprovalQuestion
        {
            get
            {
                return _journalApprovalQuestion;
            }

            set
            {
                Set(() => JournalApprovalQuestion, ref _journalApprovalQuestion, value);
            }
        }

        /// <summary>
        /// Holds the description of the first text-type item returned with the approval questions,
        /// or null when there is none.
        /// </summary>
        private string _journalApprovalText;


        /// <summary>
        /// Sets and gets the JournalApprovalText property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string JournalApprovalText
        {
            get
            {
                return _journalApprovalText;
            }

            set
            {
                Set(() => JournalApprovalText, ref _journalApprovalText, value);
            }
        }

        public bool IsShowJournalQuestions
        {
            get
            {
                // Questions appear only for OwnedManaged companies, only when the voucher is
                // Submitted or Approved, and never for bank vouchers.
                return SaveDataEntryDetails != null && (SaveDataEntryDetails.AccountingCompanyType == AccountingCompanyType.OwnedManaged && (SaveDataEntryDetails.EditedVoucher.Status == GLVoucherStatus.Submitted || SaveDataEntryDetails.EditedVoucher.Status == GLVoucherStatus.Approved) && !IsBankVoucher);
            }
        }

        public bool IsBankVoucher
        {
            get
            {
                return SaveDataEntryDetails != null && SaveDataEntryDetails.EditedVoucher != null &&
                    SaveDataEntryDetails.EditedVoucher.VoucherType == JournalType.Bank;
            }
        }

        public string ParentOrCoyIVMessage
        {
            get
            {
                // Non-inter-vessel vouchers, or a missing details object or voucher, give an empty
                // string. The text always ends with InterVesselChildCoyId, whichever branch is
                // taken.
                if (SaveDataEntryDetails != null && SaveDataEntryDetails.EditedVoucher != null && SaveDataEntryDetails.EditedVoucher.VoucherType == JournalType.InterVessel)
                {
                    if (SaveDataEntryDetails.InterVesselIsChildVoucher)
                    {
                        return $"Parent Inter Vessel - {SaveDataEntryDetails.InterVesselChildCoyId}";
                    }
                    else
                    {
                        return $"Child Inter Vessel - {SaveDataEntryDetails.InterVesselChildCoyId}";
                    }
                }
                else
                {
                    return "";
                }
            }
        }
        public bool IsInterVesselVoucher
        {
            get
            {
                return SaveDataEntryDetails != null && 
                    SaveDataEntryDetails.EditedVoucher != null &&
                    SaveDataEntryDetails.EditedVoucher.VoucherType == JournalType.InterVessel;
            }
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first read. Cleanup nulls the field, so a later read builds a
                // new command, and RaiseCommandChanges skips the refresh while it is null.
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(
                                          async () => await Save(),
                                          () => CanSave()));
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SaveDataEntryDialogViewModel() : base("", "")
        {
            // Gives the getters a details object to read before RefreshAsync supplies the real
            // one.
            SaveDataEntryDetails = new SaveDataEntryDialogDetailsViewModel();
        }

        protected async Task Save()
        {
            // The busy flag is set before the document check, so that early-return branch has to
            // clear it itself.
            AddIsBusy();

            // When documents are missing, Save warns and returns without calling Close. The dialog
            // stays open so documents can be attached.
            if (IsDocumentRequired())
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, Model.Messages.NoDocumentsAttached);

                RemoveIsBusy();
                return;
            }

            try
            {
                // CanSave is checked again here because Save may be reached without going through
                // the command's can-execute check.
                if ((CanSave() && Validate()))
                {
                    // Comparing through ?. on an enum yields a plain bool, so this nullable always
                    // holds a value. A missing details object gives false.
                    bool? isEntityAccountingCompany = SaveDataEntryDetails?.AccountingCompanyType == AccountingCompanyType.OwnedManaged;
                    // The rejection text is copied onto the voucher on every save, not only for
                    // rejections.
                    SaveDataEntryDetails.EditedVoucher.RejectionReason = ReasonForRejection;
                    // For inter-vessel vouchers, the counterpart company id and the child flag are
                    // copied from the details onto the entity before sending.
                    if (SaveDataEntryDetails.EditedVoucher.VoucherType == JournalType.InterVessel)
                    {
                        SaveDataEntryDetails.EditedVoucher.Entity.CoyIdInterVessel = SaveDataEntryDetails.InterVesselChildCoyId;
                        SaveDataEntryDetails.EditedVoucher.Entity.IsChildVoucher = SaveDataEntryDetails.InterVesselIsChildVoucher;
                    }
                    // Marks a first approval when the voucher is now Submitted or Approved and did
                    // not start out Approved. Original Submitted and now Approved sets it;
                    // original Approved leaves it untouched.
                    if ((SaveDataEntryDetails.EditedVoucher.Status == GLVoucherStatus.Approved || SaveDataEntryDetails.EditedVoucher.Status == GLVoucherStatus.Submitted) && SaveDataEntryDetails.EditedVoucher.OriginalStatus != GLVoucherStatus.Approved)
                    {
                        SaveDataEntryDetails.EditedVoucher.Entity.IsFirstApproval = true;
                    }

                    ReleaseCurrentCancelationToken();
                    UpdateResponse<GeneralLedgerVoucher> result = null;
                    string response = null;

                    // The direct path applies unless the company is OwnedManaged with more than
                    // 500 detail lines. For example, OwnedManaged with 500 lines saves directly,
                    // while 501 lines goes to the batch branch below.
                    if (!(!isEntityAccountingCompany.HasValue ||
                        isEntityAccountingCompany.Value) || (SaveDataEntryDetails.EditedVoucher.Entity.Details == null || !SaveDataEntryDetails.EditedVoucher.Entity.Details.Any()) || (SaveDataEntryDetails.EditedVoucher.Entity.Details.Any() && SaveDataEntryDetails.EditedVoucher.Entity.Details.Count <= 500))
                    {
                        try
                        {
                            // OwnedManaged cash and journal vouchers go to the entity save
                            // endpoint. All other vouchers use the general save endpoint.
                            if (isEntityAccountingCompany.HasValue && isEntityAccountingCompany.Value &&
                                (SaveDataEntryDetails.EditedVoucher.Entity.VoucherType == JournalType.Cash || SaveDataEntryDetails.EditedVoucher.Entity.VoucherType == JournalType.Journal))
                            {

                                if (SaveDataEntryDetails != null && SaveDataEntryDetails.EditedVoucher != null && SaveDataEntryDetails.EditedVoucher.Entity != null && SaveDataEntryDetails.EditedVoucher.Entity.Details != null && SaveDataEntryDetails.EditedVoucher.Entity.Details.Any())
                                {
                                    // Line-level open is switched off on both the debit and the
                                    // credit account of every line before the entity save.
                                    foreach (var item in SaveDataEntryDetails.EditedVoucher.Entity.Details)
                                    {
                                        if (item.DebitAccount != null)
                                        {
                                            item.DebitAccount.UseLineLevelOpen = false;
                                        }
                                        if (item.CreditAccount != null)
                                        {
                                            item.CreditAccount.UseLineLevelOpen = false;
                                        }
                                    }
                                }
                                result = await VMService.DataService.AccountsServiceCoreAPI.SaveEntityGeneralLedgerVoucher(SaveDataEntryDetails.EditedVoucher.Entity, CreateCurrentCancelationToken());
                            }
                            else
                            {

                                result = await VMService.DataService.AccountsServiceCoreAPI.SaveGeneralLedgerVoucher(SaveDataEntryDetails.EditedVoucher.Entity, CreateCurrentCancelationToken());

                                // Fund request vouchers also get a mapping record, which links the
                                // number returned by the save to the number the voucher was edited
                                // under.
                                if (SaveDataEntryDetails.EditedVoucher.VoucherType == JournalType.FundRequest)
                                {
                                    await VMService.DataService.SSFinanceAPI.SaveFRVoucherMapping(new FRVoucherMappingRequest
                                    {
                                        CoyId = SaveDataEntryDetails.EditedVoucher.AccountingCompanyId,
                                        FrmId = SaveDataEntryDetails.FundRequestDetail != null ? SaveDataEntryDetails.FundRequestDetail.FrmId : string.Empty,
                                        VoucherNo = result.Result.VoucherNumber,
                                        TempVoucher = SaveDataEntryDetails.EditedVoucher.VoucherNumber
                                    }, GetCurrentCancellationToken());

                                    // An empty edited voucher number means the voucher was new.
                                    // Only then is the fund request document attached, and its
                                    // request id is kept in response.
                                    if (string.IsNullOrEmpty(SaveDataEntryDetails.EditedVoucher.VoucherNumber))
                                    {
                                        response = await VMService.DataService.SSFinanceAPI.AttachFRDocumentToVoucher(new AttachVoucherDocumentRequest
                                        {
                                            CoyId = SaveDataEntryDetails.EditedVoucher.AccountingCompanyId,
                                            FrdId = SaveDataEntryDetails.FundRequestDetail != null ? SaveDataEntryDetails.FundRequestDetail.FrdId : string.Empty,
                                            VoucherNo = result.Result.VoucherNumber,
                                        }, GetCurrentCancellationToken());
                                    }
                                }
                            }
                        }
                        catch (OperationCanceledException) { }

                        // A non-empty id from the attach call is passed to the download queue so
                        // the queued document request can be tracked.
                        if (!string.IsNullOrWhiteSpace(response))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Info, "Document request has been queued for processing.");
                            SendRequestMessenger(response);
                        }

                        if (result != null && result.Result != null)
                        {
                            // A validation message from the service is shown as a warning. Saving
                            // still carries on to the close callback, after a refresh message is
                            // sent.
                            if (!String.IsNullOrEmpty(result.Result.ValidationMessage))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning, result.Result.ValidationMessage);
                                // OwnedManaged lists listen for the "RefreshEntity" token. Other
                                // lists are refreshed through the "Refresh" token.
                                if (SaveDataEntryDetails.AccountingCompanyType == AccountingCompanyType.OwnedManaged)
                                {
                                    Messenger.Default.Send(true, "RefreshEntity");
                                }
                                else
                                {
                                    Messenger.Default.Send(true, "Refresh");
                                    Messenger.Default.Send(true, "Refresh");
                                }

                            }
                            RemoveIsBusy();
                            // The voucher number comes from the service result, not from the
                            // edited voucher, so new vouchers report their assigned number.
                            _saveClosed(result.Result.VoucherNumber,IsExport, false);

                            if (IsExport)
                            {
                                _exportData(true);
                            }
                            else
                            {
                                _exportData(false);
                            }
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Voucher save cannot be initiated.");
                            _exportData(false);
                        }
                    }
                    else
                    {
                        // The batch path sends the whole entity as indented JSON, with null
                        // members left out, then deflated and Base64-encoded.
                        if (SaveDataEntryDetails.EditedVoucher != null && SaveDataEntryDetails.EditedVoucher.Entity != null)
                        {
                            List<LedgerUploadDocRequest> docList = new List<LedgerUploadDocRequest>();
                            string serializeJSON = JsonConvert.SerializeObject(SaveDataEntryDetails.EditedVoucher.Entity, Newtonsoft.Json.Formatting.Indented,
                                                new JsonSerializerSettings
                                                {
                                                    NullValueHandling = NullValueHandling.Ignore
                                                });

                            String compressString = CompressToMemoryStream(serializeJSON);
                            string batchResult = null;
                            try
                            {
                                batchResult = await VMService.DataService.AccountsServiceCoreAPI.SaveLedgerVoucherBatch(new SaveLedgerVoucherBatchRequest
                                {
                                    VoucherToSave = compressString,
                                    DocsToUpload = docList
                                }, CreateCurrentCancelationToken());
                            }
                            catch (OperationCanceledException) { }

                            // An empty reply means nothing was started. Either way the dialog
                            // reports back with no voucher number and the batch flag set, and the
                            // export callback is not called.
                            if (!string.IsNullOrEmpty(batchResult))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Info, "Voucher creation started.");
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning, "Voucher save cannot be initiated.");
                            }

                            RemoveIsBusy();
                            _saveClosed(null,false,true);
                        }
                    }
                }
            }
            finally
            {
                // Clears the busy flag on every path out of the try, including exceptions.
                RemoveIsBusy();
            }
            // Reached after any path through the try that does not throw, including when CanSave
            // or Validate fail.
            Close();
        }

        /// <summary>
        /// Returns a raw Deflate stream, without gzip or zlib headers, of the UTF-8 text, encoded
        /// as Base64. A reader must inflate with a Deflate decoder after decoding the Base64.
        /// </summary>
        public static String CompressToMemoryStream(string uncompressedString)
        {
            byte[] data = Encoding.UTF8.GetBytes(uncompressedString);
            byte[] compressedBytes;

            using (var uncompressedStream = new MemoryStream(data))
            {
                using (var compressedStream = new MemoryStream())
                {                   
                    // leaveOpen is true so compressedStream can still be read once the compressor
                    // is disposed. Disposing it first is what flushes the final compressed block.
                    using (var compressorStream = new DeflateStream(compressedStream, CompressionLevel.Fastest, true))
                    {                        
                        uncompressedStream.CopyTo(compressorStream);
                    }                    
                    // ToArray runs after the compressor's using block ends. Reading inside that
                    // block would miss the flushed final block.
                    compressedBytes = compressedStream.ToArray();
                }
            }                       
            
            return Convert.ToBase64String(compressedBytes);
        }

        private bool CanSave()
        {
            // When questions are shown, there must be at least one question and all must be
            // checked. An empty or missing list keeps Save disabled. In every other case Save is
            // allowed.
            if (IsShowJournalQuestions)
            {
                return JournalApprovalQuestion != null && JournalApprovalQuestion.Where(x => x.JaqIsQuestion).Any() && JournalApprovalQuestion.Where(x => x.JaqIsQuestion).All(x => x.IsChecked);
            }
            return true;
        }

        private bool IsDocumentRequired()
        {
            // For OwnedManaged companies, rejections and bank vouchers never need documents. A
            // voucher that shows questions needs at least one document regardless of
            // DocForVoucherSubmitRequired; otherwise that flag decides.
            if (SaveDataEntryDetails != null
                && SaveDataEntryDetails.AccountingCompanyType == AccountingCompanyType.OwnedManaged
                && !IsReject && !IsBankVoucher)
            {
                if (IsShowJournalQuestions)
                {
                    return SaveDataEntryDetails.VoucherDocumentCount <= 0 && SaveDataEntryDetails.LineDocumentCount <= 0;
                }
                else
                {
                    return
                      SaveDataEntryDetails.VoucherDocumentCount <= 0 &&
                      SaveDataEntryDetails.LineDocumentCount <= 0 &&
                      SaveDataEntryDetails.DocForVoucherSubmitRequired;
                }
            }
            else if (SaveDataEntryDetails != null
                    && SaveDataEntryDetails.AccountingCompanyType == AccountingCompanyType.Managed
                    && !IsReject)
                return SaveDataEntryDetails.VoucherDocumentCount <= 0
                    && SaveDataEntryDetails.LineDocumentCount <= 0
                    && SaveDataEntryDetails.DocForVoucherSubmitRequired;

            return false;
        }

        /// <summary>
        /// The event that will be called when setting the navigation ViewModel property.
        /// Loads the required data for the view to function.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Expects a dictionary with optional "Summary", "ClosedAction" and "ExportAction"
            // entries. A null parameter leaves everything unchanged.
            if (parameter != null)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                if (parameters.ContainsKey("Summary"))
                {
                    SaveDataEntryDetails = (SaveDataEntryDialogDetailsViewModel)parameters["Summary"];
                    // The derived properties read SaveDataEntryDetails directly, so each one is
                    // raised here after the details object is replaced.
                    RaisePropertyChanged(() => SaveDataEntryDetails);
                    RaisePropertyChanged(() => IsReject);
                    RaisePropertyChanged(() => ReasonForRejection);
                    RaisePropertyChanged(() => PostingMessage);
                    RaisePropertyChanged(() => DocumentsAttachedMessage);
                    RaisePropertyChanged(() => DocumentsAttachedKPI);
                    RaisePropertyChanged(() => NetBalance);
                    RaisePropertyChanged(() => IsShowJournalQuestions);
                    RaisePropertyChanged(() => ParentOrCoyIVMessage);
                    RaisePropertyChanged(() => IsInterVesselVoucher);
                }
                // Only Managed companies show the accounting company id in the title.
                if (SaveDataEntryDetails != null && SaveDataEntryDetails.AccountingCompanyType == AccountingCompanyType.Managed)
                {
                    Title = $"General Ledger Transaction - {SaveDataEntryDetails.EditedVoucher?.AccountingCompanyId}";
                }
                else
                {
                    Title = $"General Ledger Transaction";
                }

                if (parameters.ContainsKey("ClosedAction"))
                {
                    _saveClosed = (Action<string,bool,bool >)parameters["ClosedAction"];
                }

                if (parameters.ContainsKey("ExportAction"))
                {
                    _exportData = (Action<Boolean>)parameters["ExportAction"];
                }
                // The reason rule is added only for rejected vouchers, so Validate in Save checks
                // it only then.
                if (IsReject)
                {
                    AddValidationRules();
                }
                // Questions are loaded only for OwnedManaged companies. This must finish before
                // the final command refresh so CanSave sees the list.
                if (SaveDataEntryDetails != null && SaveDataEntryDetails.AccountingCompanyType == AccountingCompanyType.OwnedManaged)
                {
                    await GetJournalApprovalQuestion();
                }
                // Raised here because the label depends on the voucher status carried by the new
                // details object.
                RaisePropertyChanged(() => SaveCommandContent);
                RaiseCommandChanges();
            }
        }

        public void AddValidationRules()
        {
            if (IsReject)
            {
                // The validator returns an empty string when valid and a message when the reason
                // is blank or whitespace.
                AddPropertyValidation(() => ReasonForRejection, () =>
                {
                    return string.IsNullOrWhiteSpace(ReasonForRejection) ? "Reason for rejection is missing" : string.Empty;
                });
            }
        }

        private async Task GetJournalApprovalQuestion()
        {
            // Any earlier request is released before a new token is created, so only the latest
            // question load stays active.
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            List<JournalApprovalQuestionDetail> result = null;
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetJournalApprovalQuestion(CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result keeps the existing text and questions.
            if (result != null && result.Any())
            {
                JournalApprovalText = result.Where(x => x.JaqIsText).FirstOrDefault()?.JaqDescription;
                JournalApprovalQuestion = new SpecialisedObservableCollection<JournalApprovalQuestionDetailViewModel>(result.Where(x => x.JaqIsQuestion)
                    .Select(x => new JournalApprovalQuestionDetailViewModel(x, NavigationContext)
                    {
                        OnIsCheckedChanged = RaiseCommandChanges
                    }));
            }
        }

        /// <summary>
        /// Uses the same company and bank-voucher tests as IsDocumentRequired, but ignores
        /// DocForVoucherSubmitRequired and the reject status. The alert can therefore show while
        /// saving is still allowed.
        /// </summary>
        public KPI DocumentsAttachedKPIOnSave(int voucherDocumentCount, int lineDocumentCount)
        {
            if (SaveDataEntryDetails != null
                && SaveDataEntryDetails.AccountingCompanyType == AccountingCompanyType.OwnedManaged
                && voucherDocumentCount <= 0
                && lineDocumentCount <= 0 && !IsBankVoucher)
            {
                return KPI.Alert;
            }
            else if (SaveDataEntryDetails != null
                    && SaveDataEntryDetails.AccountingCompanyType == AccountingCompanyType.Managed
                    && voucherDocumentCount <= 0
                    && lineDocumentCount <= 0)
            {
                return KPI.Alert;
            }

            return KPI.Okay;
        }

        /// <summary>
        /// Refreshes the Save command's can-execute state when it exists, then lets the base class
        /// refresh its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void SendRequestMessenger(string _reportRequestId)
        {
            // The queue request opens the file once it is downloaded and shows the given success
            // message. It is tagged with this navigation context's id.
            var request = new CustomQueueRequest();
            request.RequestId = _reportRequestId;
            request.OpenDownloadedFile = true;
            request.ShowFileDownloadedMessage = true;
            request.SuccessMessage = "Auto attach FR document(s) successfully.";
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(request, ChangeTypes.Add, NavigationContext.ID));
        }

        /// <summary>
        /// Cleanup on view leave
        /// </summary>
        public override void Cleanup()
        {
            // The details object, question list, callbacks and command are all dropped so the
            // dialog keeps no references to its caller. The command is rebuilt if read again.
            if (SaveDataEntryDetails != null)
            {
                SaveDataEntryDetails = null;
            }

            if (_journalApprovalQuestion != null)
            {
                _journalApprovalQuestion.Cleanup();
                _journalApprovalQuestion = null;
            }

            _saveClosed = null;
            _saveCommand = null;
            _exportData = null;
            base.Cleanup();
        }

    }
}
