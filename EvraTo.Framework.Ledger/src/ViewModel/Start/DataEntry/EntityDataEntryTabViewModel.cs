/*
 * Drives a ledger data-entry tab: it holds the voucher being edited, exposes the save, draft,
 * cancel, export, document and auxiliary-lookup commands, and reports back to its host through
 * four callbacks given to the constructor. On construction it registers with the messenger for
 * line-document busy changes, notification request ids, and the header documents picked for a new
 * voucher, and it subscribes to the notification service's queue responses. SaveHeaderDocument
 * takes the pending header-document list, uploads up to ten files against a voucher number, and
 * writes one audit-log entry per file through GetLogsOnDocument only when every upload succeeded.
 * It then discards the list whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Unity;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Resource.Properties;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class EntityDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region Definitions
        private bool _isDrVesselAux;
        private bool _isDrDepartmentAux;
        private bool _isDrHFMC1Aux;
        private bool _isDrEmployeeAux;
        private bool _isDrProjectAux;
        private bool _isDrGroupAux;
        private bool _isDrExpenseAux;
        private bool _isDrAuxiliary7;
        private bool _isDrAuxiliary8;
        private bool _isDrAuxiliary9;
        private bool _isDrHFMC3Aux;

        private bool _isCrVesselAux;
        private bool _isCrDepartmentAux;
        private bool _isCrHFMC1Aux;
        private bool _isCrEmployeeAux;
        private bool _isCrProjectAux;
        private bool _isCrGroupAux;
        private bool _isCrExpenseAux;
        private bool _isCrAuxiliary7;
        private bool _isCrAuxiliary8;
        private bool _isCrAuxiliary9;
        private bool _isCrHFMC3Aux;

        string _newVoucherNo;
        LedgerCloudDocumentData _attachment;
        EntityGeneralLedgerAddEditCollectionViewModel _dataEntry;
        private bool _isSaveAsDraftVisible;
        GeneralLedgerVoucherHeaderViewModel _voucher;
        private bool _summaryVisible;
        private bool _savingAsDraft;
        private bool _savingAsApproved;
        private bool _savingAsRejected;
        GLVoucherStatus? _oldStatus;
        GLVoucherStatus? _currentStatus;
        /// <summary>
        /// Host callback that toggles the busy state of a voucher; every shown call checks it for
        /// null first.
        /// </summary>
        Action<GeneralLedgerVoucherHeaderViewModel, bool> _isBusyStatusChanged;
        Action _commandStatusChanges;
        Action<LedgerCustomEntity> _refreshAfterSave;
        Action _changeTabsVisibility;
        /// <summary>
        /// While true, CanGetAuxiliariesDescriptions returns false, so the debit and credit
        /// auxiliary commands are both disabled at once.
        /// </summary>
        bool _isGettingAuxiliaryValues;
        string  _saveCommandContent;
        private bool _isApproveAndPostVisible;
        /// <summary>
        /// Header documents queued for a voucher that has no number yet; SetDocumentForNewVoucher
        /// fills it, and SaveHeaderDocument consumes it and resets it to null.
        /// </summary>
        SpecialisedObservableCollection<LedgerCloudDocumentWrapper> _newVoucherDocList;
        string _apsSupportingDocumentForDelete;
        private bool _showAddVoucherDocument;
        private bool _cutoffIsRefreshed;
        private GeneralLedgerVoucherDetailCollectionViewModel _gLTransactionLines;
        private string _chequeNumber;
        private AccCompanyDetail _acccompanyEntity;
        private GLVoucherMappingResponse _mappingResponse;
        private bool _isExport;
        private bool _IsExportFromDialog;
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        private int _userMaxAuthLimit;
        private AcccompanyextraInfoResponse _authLimitsForCoy;
        private string _coyCur;

        #endregion
        #region Properties
        public LedgerCloudDocumentData Attachment
        {
            get { return _attachment; }

            set
            {
                Set(() => Attachment, ref _attachment, value);
            }
        }
        public EntityGeneralLedgerAddEditCollectionViewModel DataEntry
        {
            get { return _dataEntry; }

            set
            {
                Set(() => DataEntry, ref _dataEntry, value);
            }
        }        
        public bool IsSaveAsDraftVisible
        {
            get { return _isSaveAsDraftVisible; }
            set
            {
                Set(() => IsSaveAsDraftVisible, ref _isSaveAsDraftVisible, value);
            }
        }

        public bool SummaryVisible
        {
            get { return _summaryVisible; }
            set
            {
                Set(() => SummaryVisible, ref _summaryVisible, value);
            }
        }

        public string SaveCommandContent
        {
            get { return _saveCommandContent; }
            set
            {
                Set(() => SaveCommandContent, ref _saveCommandContent, value);
            }
        }
        public bool IsApproveAndPostVisible
        {
            get { return _isApproveAndPostVisible; }
            set
            {
                Set(() => IsApproveAndPostVisible, ref _isApproveAndPostVisible, value);
            }
        }
        /// <summary>
        /// True only when Parameter and its Entity exist and EnableEdit is false; a missing
        /// Parameter or Entity gives false. Because IsApproveAndSaveVisible needs EnableEdit to be
        /// true, the two are never true together.
        /// </summary>
        public bool IsSaveVisible
        {
            get {
                return !(Parameter == null || Parameter.Entity == null || Parameter.Entity.EnableEdit);
            }
        }
        public bool ShowAddVoucherDocument
        {
            get
            {
                return _showAddVoucherDocument;
            }
            set
            {
                Set(() => ShowAddVoucherDocument, ref _showAddVoucherDocument, value);
            }
        }
        public string VoucherCreateRequestId { get; set; }
        public GeneralLedgerVoucherDetailCollectionViewModel GLTransactionLines { get => _gLTransactionLines; set => Set(() => GLTransactionLines, ref _gLTransactionLines, value); }

        public string ChequeNumber
        {
            get { return _chequeNumber; }
            // AddIsDirty and RaiseCommandChanges run on every assignment, even when Set finds the
            // value unchanged, so writing the same cheque number still marks the tab dirty.
            set
            {
                Set(() => ChequeNumber, ref _chequeNumber, value);
                AddIsDirty();
                RaiseCommandChanges();
            }
        }
        public AccCompanyDetail AcccompanyEntity
        {
            get => _acccompanyEntity;
            set => Set(() => AcccompanyEntity, ref _acccompanyEntity, value);
        }

        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails { get => _cloudEntityExtensionDetails; set => Set(() => CloudEntityExtensionDetails, ref _cloudEntityExtensionDetails, value); }

        /// <summary>
        /// True only for an editable entity with no bank-file reference details; without Parameter
        /// or Entity it is false.
        /// </summary>
        public bool IsApproveAndSaveVisible
        {
            get {
                if(Parameter != null && Parameter.Entity != null)
                {
                    return Parameter.Entity.APSBankFileReferenceDetails == null && Parameter.Entity.EnableEdit;
                }
                return false;
            }
        }

        #endregion
        #region Commands
        private RelayCommand _saveAsDraftCommand;

        /// <summary>
        /// Built once on first access. The async lambda is not awaited by RelayCommand, so
        /// execution returns before SaveAsDraft completes; CanSaveAsDraft decides availability.
        /// </summary>
        public RelayCommand SaveAsDraftCommand
        {
            get
            {
                return _saveAsDraftCommand ?? (_saveAsDraftCommand = new RelayCommand(async () => await SaveAsDraft(), CanSaveAsDraft));
            }
        }
        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Same pattern as the draft command: Save runs asynchronously and CanSave gates
                // it.
                return _saveCommand ?? (_saveCommand = new RelayCommand(async () => await Save(), CanSave));
            }
        }

        private RelayCommand _cancelCommand;

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        public bool CanCancel()
        {
            return true;
        }

        //Supporting Document Command
        private RelayCommand _addVoucherDocumentCommand;
        public RelayCommand AddVoucherDocumentCommand
        {
            get
            {
                return _addVoucherDocumentCommand
                    ?? (_addVoucherDocumentCommand = new RelayCommand(AddVoucherDocument, CanAddVoucherDocument));
            }
        }

        //Get Debit Auxiliaries       
        RelayCommand<GeneralLedgerVoucherAccount> _getDebitAuxiliariesCommand;
        public RelayCommand<GeneralLedgerVoucherAccount> GetDebitAuxiliariesCommand
        {
            get
            {
                return _getDebitAuxiliariesCommand
                    ?? (_getDebitAuxiliariesCommand = new RelayCommand<GeneralLedgerVoucherAccount>(GetDebitAuxiliaryDescriptions, CanGetAuxiliariesDescriptions));
            }
        }

        /// <summary>
        /// Shared by the debit and credit commands; the account argument is ignored and only the
        /// in-progress flag matters.
        /// </summary>
        private bool CanGetAuxiliariesDescriptions(GeneralLedgerVoucherAccount argument)
        {
            return !_isGettingAuxiliaryValues;
        }

        //Get Credit Auxiliaries       
        RelayCommand<GeneralLedgerVoucherAccount> _getCreditAuxiliariesCommand;
        public RelayCommand<GeneralLedgerVoucherAccount> GetCreditAuxiliariesCommand
        {
            get
            {
                return _getCreditAuxiliariesCommand
                    ?? (_getCreditAuxiliariesCommand = new RelayCommand<GeneralLedgerVoucherAccount>(GetCreditAuxiliaryDescriptions, CanGetAuxiliariesDescriptions));
            }
        }

        //Navigates to the entity of the amount clicked.
        RelayCommand<GeneralLedgerAddEditViewModel> _navigateTransactionCommand;
        public RelayCommand<GeneralLedgerAddEditViewModel> NavigateTransactionCommand
        {
            get
            {
                // No CanExecute delegate is given, so this command is always enabled.
                return _navigateTransactionCommand
                    ?? (_navigateTransactionCommand = new RelayCommand<GeneralLedgerAddEditViewModel>(NavigateToLedger));
            }
        }

        private RelayCommand _isSummaryVisible;

        public RelayCommand IsSummaryVisible
        {
            get
            {
                return _isSummaryVisible ?? (_isSummaryVisible = new RelayCommand(UpdateSummaryVisibility));
            }
        }

        private RelayCommand _exportCommand;

        public RelayCommand ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand(ExportDataEntryList, CanExportDataEntry));
            }
        }

        #endregion

        /// <summary>
        /// The recipient is this instance and the token strings must match the senders' tokens
        /// exactly, or the handlers never fire. The notification-service event keeps a reference to
        /// this view model for as long as the subscription lasts.
        /// </summary>
        public EntityDataEntryTabViewModel(INavigationContext context, Action<GeneralLedgerVoucherHeaderViewModel, bool> isBusyChanged, Action commandStatusChanged, Action<LedgerCustomEntity> refreshAfterSave, Action changeTabsVisibility) : base(context, "DATA ENTRY", true, true)
        {
            _commandStatusChanges = commandStatusChanged;
            _isBusyStatusChanged = isBusyChanged;
            _refreshAfterSave = refreshAfterSave;
            _changeTabsVisibility = changeTabsVisibility;                       
            _showAddVoucherDocument = false;
            
            Messenger.Default.Register<LedgerCloudDocumentWrapper>(this, "LineLevelDocumentBusyIndicator", VoucherDocumentBusyStatusChanged);
            Messenger.Default.Register<string>(this, "SendRequestId", SendRequestIdForNotification);
            Messenger.Default.Register<SpecialisedObservableCollection<LedgerCloudDocumentWrapper>>(this, "HeaderDocumentToken", SetDocumentForNewVoucher);
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += AfterVoucherSaved;
        }
        /// <summary>
        /// Design-time constructor: the sample line is built only when IsInDesignMode is true,
        /// using 100 as both Amount and AmountBase and 70 as AlternateRate.
        /// </summary>
        public EntityDataEntryTabViewModel():base(NavigationContext.DesignContext(),"DATA ENTRY",false)
        {
            var value1 = 100;
            var value2 = 70;
            if (IsInDesignMode)
            {
                List < GeneralLedgerAddEditViewModel > gs = new List<GeneralLedgerAddEditViewModel>();
                gs.Add(new GeneralLedgerAddEditViewModel(NavigationContext.DesignContext(), null, "160005ID", JournalType.AP, GLVoucherStatus.Active, null, null, null, new GeneralLedgerVoucherDetailViewModel() { TransactionDate = DateTime.Now, Amount = value1, AmountBase = value1, Remarks = "Test Data", Reference = "Test",LinkVoucher = "112956", AlternateRate = value2, DebitAccount = new GeneralLedgerVoucherAccountViewModel() { AccountId = "6547755", IsDebit = true }, CreditAccount = new GeneralLedgerVoucherAccountViewModel() { AccountId = "7685888" } }, Parameter.Entity.EnableEdit, null, null, null, false )
                { DebitAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext.DesignContext(), null, "DEBIT") { SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse() { AccountId = "160031ID" }, NavigationContext) }, CreditAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext.DesignContext(), null, "CREDIT") { SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse() { AccountId = "160031ID" }, NavigationContext) }, DebitAuxiliaryCount = 3, CreditAuxiliaryCount = 2, CurrencyId = "USD", Enable = true });
                
                DataEntry = new EntityGeneralLedgerAddEditCollectionViewModel(NavigationContext.DesignContext(), gs, new AccCompanyDetail(), null, null, null, true);
                SummaryVisible = true;
            }
        }
        #region Methods
        /// <summary>
        /// The first message keeps the sender's collection by reference; later messages clear and
        /// refill that same instance instead of replacing it. Once SaveHeaderDocument has set the
        /// field to null, the next message adopts the new collection again.
        /// </summary>
        void SetDocumentForNewVoucher(SpecialisedObservableCollection<LedgerCloudDocumentWrapper> docList)
        {
            if (_newVoucherDocList == null)
            {
                _newVoucherDocList = docList;
            }
            else
            {
                _newVoucherDocList.Clear();
                _newVoucherDocList.AddRange(docList);
            }
        }
        /// <summary>
        /// Does nothing for a null or empty list. More than ten files only raises a warning and
        /// leaves the list in place for a later call.
        /// </summary>
        async Task SaveHeaderDocument(string accountingCompanyId, string voucherNumber)
        {

            if (_newVoucherDocList != null && _newVoucherDocList.Any())
            {
                if (_newVoucherDocList.Count <= 10)
                {
                    int documentsSavedSuccessfully = 0;
                    // Any previous operation's token is released before a new one is created; each
                    // upload below reads the current token, so cancelling it stops the loop.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    // Busy is raised only when both the callback and a current voucher exist; the
                    // finally block clears it under the same condition.
                    if (_isBusyStatusChanged != null && _voucher != null) _isBusyStatusChanged(_voucher, true);
                    try
                    {
                        foreach (var headerDocument in _newVoucherDocList)
                        {
                            CloudEntityExtensionDetail extDetail = null;
                            // Matching ignores case, and FileInfo.Extension includes the dot: for
                            // "Scan.PDF" the compared value is ".pdf", so DetExtension must carry
                            // the dot to match. The first matching entry is used; with no match
                            // the upload gets null.
                            if (CloudEntityExtensionDetails != null && CloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(headerDocument.FileName).Extension.ToLower()))
                            {
                                extDetail = CloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(headerDocument.FileName).Extension.ToLower());
                            }
                            ApiCloudDocumentUploadResponse response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew { CoyId = accountingCompanyId }, voucherNumber, headerDocument.FileName, headerDocument.DocumentDescription, false, extDetail, GetCurrentCancellationToken());
                            // A failed or null response is only left out of the count; the loop
                            // goes on with the next file.
                            if (response != null && response.OperationSuccess)
                            {
                                documentsSavedSuccessfully += 1;
                            }
                            extDetail = null;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // ignored
                    }
                    finally
                    {
                        // Busy is cleared whether the uploads finish, are cancelled or throw.
                        // Cancellation is swallowed, so the files not reached are reported below
                        // as unsaved, while any other exception leaves the method here.
                        if (_isBusyStatusChanged != null && _voucher != null) _isBusyStatusChanged(_voucher, false);
                    }
                    SaveCommand.RaiseCanExecuteChanged();
                    // Example: three of five uploads succeed, giving "Could not save 2 out of 5
                    // document(s)." In that case no audit entries are written for the three saved
                    // files.
                    if (_newVoucherDocList != null && documentsSavedSuccessfully != _newVoucherDocList.Count)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Message, "Could not save " + (_newVoucherDocList.Count - documentsSavedSuccessfully) + " out of " + _newVoucherDocList.Count + " document(s).");
                    }
                    else if (_newVoucherDocList != null && documentsSavedSuccessfully == _newVoucherDocList.Count)
                    {
                        // Runs only when every document uploaded. Each audit-log call is awaited
                        // in turn, so its failure reaches this method; each call also releases the
                        // token of the one before it.
                        foreach (var x in _newVoucherDocList.ToList())
                        {
                            // ToList takes a snapshot, so a change to the shared collection during
                            // the awaits cannot break the enumeration.
                            await GetLogsOnDocument(accountingCompanyId, voucherNumber, null, x.DocumentDescriptionTrimWrapper, false);
                        }
                    }

                    if (_newVoucherDocList != null)
                    {
                        // The list is cleaned up and dropped after success or partial failure
                        // alike, so failed files are not retried on the next call.
                        _newVoucherDocList.Cleanup();
                        _newVoucherDocList = null;
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot upload more than " + 10 + " files.");
                }
            }
        }
        /// <summary>
        /// Writes one audit-log entry for a document on a voucher or, when gltId is given, on a
        /// line; isDeleted marks it as a removal. A successful call broadcasts a refresh for any
        /// audit-log views.
        /// </summary>
        public async Task GetLogsOnDocument(string coyId, string voucherId, string gltId, string documentDescription, bool isDeleted)
        {
            bool isSuccessful = false;
            try
            {
                // AddIsBusy here is paired with RemoveIsBusy in the finally block, so the busy
                // count returns to its old value even on cancellation or error.
                AddIsBusy();
                // Releasing the previous token here means a new call ends any pending use of the
                // old token, including the one SaveHeaderDocument created.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                GetLedgerDocumentAuditLogRequest request = new GetLedgerDocumentAuditLogRequest
                {
                    CoyId = coyId,
                    VoucherId = voucherId,
                    GltId = gltId,
                    DocumentDescription = documentDescription.Length >= 62 ? documentDescription.Substring(0, 62) : documentDescription,
                    IsDelete = isDeleted
                };
                isSuccessful = await VMService.DataService.AccountsServiceCoreAPI.GetLedgerDocumentAuditLog(request, cancelToken);

            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }
            // Cancellation leaves isSuccessful false, so no refresh is sent for a cancelled
            // request.
            if (isSuccessful)
            {
                // The wrapper is empty; only the token tells receivers to reload audit logs.
                Messenger.Default.Send<LedgerCloudDocumentWrapper>(new LedgerCloudDocumentWrapper(), "RefreshLedgerAuditLogs");
            }
        }
        void VoucherDocumentBusyStatusChanged(LedgerCloudDocumentWrapper message)
        {
            // Messages from other tabs are ignored by comparing ContextId with this tab's context
            // id. The current _voucher is passed as it is, which may be null when no voucher has
            // been loaded.
            if (message != null && NavigationContext != null && message.ContextId == NavigationContext.ID && _isBusyStatusChanged != null)
            {
                _isBusyStatusChanged(_voucher, message.MarkIsBusy);
            }
        }

        #endregion
    }
}
