/*
 * Shows a ledger voucher's notes, its voucher-level attachments and its line-level documents in
 * one tab, and lets the user save or revert the notes. Refresh loads the notes from the accounts
 * service, or builds an empty notes record when none exist. It then rebuilds the attachment
 * collection and starts a separate, unawaited load of line-level documents. The callback
 * constructor subscribes to document-change messages, which reload the line-level documents for
 * this navigation context. Save is enabled only while the notes are dirty, and Cleanup releases
 * the callbacks, child view models and messenger registration.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.TypedListClass;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes {
    public class AttachmentsAndNotesTabViewModel : TabItemViewModel<LedgerViewModel> {
        #region PrivateVariables
        private GeneralLedgerNotesMainViewModel _voucherNotes;
        /// <summary>
        /// Owner callback used as a busy indicator around the notes load: invoked with a null
        /// header and true before the request, then with false afterwards.
        /// </summary>
        private Action<GeneralLedgerVoucherHeaderViewModel, Boolean> _isBusyStatusChanged;
        /// <summary>
        /// Owner callback invoked with the current entity after every save attempt that had a
        /// company id and voucher number, whether or not the service reported success.
        /// </summary>
        private Action<LedgerCustomEntity> _refreshAfterSave;
        private LedgerDocumentCollectionViewModel _voucherDocumentList;
        private SpecialisedObservableCollection<GltransactionLineLevelDocumentWrapperViewModel> _lineLevelDocumentList;
        #endregion

        #region PublicVariables
        public GeneralLedgerNotesMainViewModel VoucherNotes
        {
            get { return _voucherNotes; }
            set
            {
                Set(() => VoucherNotes, ref _voucherNotes, value);
            }
        }
        public LedgerDocumentCollectionViewModel VoucherDocumentList {
            get {
                return _voucherDocumentList;
            }
            set {
                Set(() => VoucherDocumentList, ref _voucherDocumentList, value);
            }
        }
        public SpecialisedObservableCollection<GltransactionLineLevelDocumentWrapperViewModel> LineLevelDocumentList {
            get {
                return _lineLevelDocumentList;
            }
            set {
                Set(() => LineLevelDocumentList, ref _lineLevelDocumentList, value);
            }
        }
        /// <summary>
        /// False when there is no parameter or entity. Otherwise true if the entity is editable,
        /// allows adding attachments, or is a suspense recovery voucher.
        /// </summary>
        public Boolean EnableEditAttachment {
            get {
                return Parameter != null && Parameter.Entity != null && ((Parameter.Entity.EnableEdit || Parameter.Entity.ShowAddAttachment) || Parameter.Entity.IsSuspenseRecoveryVoucher);
            }
        }
        #endregion

        #region Properties

        private RelayCommand _saveCommand;
        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        public RelayCommand SaveCommand {
            // Created lazily on first read and then reused. RaiseCommandChanges skips commands
            // that have not been read yet.
            get {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(
                        new Action(Save), new Func<Boolean>(CanSave)));
            }
        }

        private RelayCommand _cancelCommand;
        /// <summary>
        /// Gets the CancelCommand.
        /// </summary>
        public RelayCommand CancelCommand {
            get {
                return _cancelCommand
                    ?? (_cancelCommand = new RelayCommand(
                        new Action(Cancel), new Func<Boolean>(CanCancel)));
            }
        }
        #endregion

        #region Construction and Initialization

        /// <summary>
        /// This constructor takes no callbacks and does not register for document-change messages,
        /// so line-level documents reload only through Refresh.
        /// </summary>
        public AttachmentsAndNotesTabViewModel(INavigationContext context) : base(context, "NOTES & ATTACHMENTS", false) {
           
        }
        public AttachmentsAndNotesTabViewModel(INavigationContext context, Action<GeneralLedgerVoucherHeaderViewModel, Boolean> isBusyStatusChanged, Action<LedgerCustomEntity> refreshAfterSave)
            : base(context, "NOTES & ATTACHMENTS", true, false) {
            this._isBusyStatusChanged = isBusyStatusChanged;
            this._refreshAfterSave = refreshAfterSave;
            // Registration is tied to this instance; Cleanup unregisters the same handler.
            Messenger.Default.Register<EntityChangedMessage<LedgerCloudDocumentWrapper>>(this, LineLevelDocumentUpdated);
        }

        public AttachmentsAndNotesTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "", false) {
            // Sample data is built only for the designer; at run time this constructor leaves
            // every list and the notes null.
            if (IsInDesignMode) {
                this.VoucherNotes = new GeneralLedgerNotesMainViewModel() {
                    Notes = "Testing Notes"
                };
                this.VoucherDocumentList = new LedgerDocumentCollectionViewModel(null, "KAT", "V00034GL", null,
                   true, false, null, false, AccountingCompanyType.Vessel, true, null);
                this.VoucherDocumentList.Add(new LedgerCloudDocumentWrapper() {
                    FileTitle = "Purchasing PHEO-Eng",
                    FileDateAdded = DateTime.Parse("216/04/20"),
                    FileName = "Purchasing-10112012.pdf"
                });
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Async void, so callers cannot await it. The notes part runs only when the entity has
        /// company details. The attachment list is always rebuilt, with null ids and the Office
        /// type when no entity is present.
        /// </summary>
        public override async void Refresh(LedgerViewModel parameter) {
            // Clears dirty flags on the notes, each attachment and the attachment collection
            // before they are replaced.
            CleanupIsDirty();
            AccountingCompanyType coyType = AccountingCompanyType.Office;//Default
            if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null) {
                coyType = parameter.Entity.AccoutingCompanyDetails.CoyCoyType;//Only if there is an entity present
                // Replaces the current cancellation token for this load; a cancelled request is
                // swallowed, leaving the previous notes in place.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                if (_isBusyStatusChanged != null) {
                    _isBusyStatusChanged.Invoke(null, true);
                }
                try {
                    var ledger = await VMService.DataService.AccountsServiceCoreAPI.GetLedgerNotes(
                        new GetLedgerNotesRequest { AccountingCompanyId = parameter.Entity.AccoutingCompanyDetails.CoyId, VoucherNumber = parameter.VoucherNumber }, token);
                    if (ledger != null) {
                        this.VoucherNotes = new GeneralLedgerNotesMainViewModel(ledger, NavigationContext);
                    } else {
                        // When the service returns nothing, an empty notes record keyed by company
                        // id and voucher number is created, so Save still has an entity to post.
                        this.VoucherNotes = new GeneralLedgerNotesMainViewModel(new GeneralLedgerNotesMain {
                            AccountingCompanyId = parameter.Entity.AccoutingCompanyDetails.CoyId,
                            VoucherNumber = parameter.Entity.VoucherNo
                        }, NavigationContext);
                    }
                } catch (OperationCanceledException) { }
                // Runs only after a normal completion or a cancellation; any other exception from
                // the request skips this and the lines below.
                if (_isBusyStatusChanged != null) {
                    _isBusyStatusChanged.Invoke(null, false);
                }
                if (VoucherNotes != null) {
                    // Edits to the notes re-evaluate Save and Cancel, since CanSave depends on
                    // VoucherNotes.IsDirty.
                    VoucherNotes.ActionOnNotesChanged(RaiseCommandChanges);
                }
                this.RaisePropertyChanged(() => VoucherNotes);
                RaiseCommandChanges();
            }
            //Bind Attachments
            this.VoucherDocumentList = new LedgerDocumentCollectionViewModel(NavigationContext, parameter?.Entity?.AccoutingCompanyDetails?.CoyId, parameter?.Entity?.VoucherNo, null,
                parameter?.Entity?.EnableEdit ?? false, false, null, false, coyType, false, null);
            this.VoucherDocumentList.Refresh();
            // Line-level documents are requested only for a voucher with a non-empty number.
            if (parameter!=null && parameter.Entity!=null && !string.IsNullOrEmpty(parameter.Entity.VoucherNo)) {
                RefreshLineLevelDocument(parameter.Entity.AccoutingCompanyDetails?.CoyId, parameter.Entity.VoucherNo, parameter.Entity.TransactionDate, parameter.Entity.EntryType);
            }
            base.Refresh(parameter);
        }

        private void CleanupIsDirty() {
            if (_voucherNotes != null) {
                _voucherNotes.ClearIsDirty();
            }
            if (VoucherDocumentList != null) {
                if (VoucherDocumentList.Any()) {
                    VoucherDocumentList.ToList().ForEach((x) => x.ClearIsDirty());
                }
                VoucherDocumentList.ClearIsDirty();
            }
        }

        /// <summary>
        /// Async void, started without awaiting from Refresh and the message handler. A voucher
        /// number of "Auto", compared after trimming and ignoring case (" auto " matches), is
        /// looked up by transaction date and journal type. This path is taken only when both values
        /// are present; otherwise the lookup is by voucher number.
        /// </summary>
        async void RefreshLineLevelDocument(string accoutingCompanyId, string voucherNumber, DateTime? transactionDate, JournalType? journalType) {
            List<GltransactionLineLevelDocument> lineLevelDocuments = new List<GltransactionLineLevelDocument>();
            try {
                if (voucherNumber!=null && voucherNumber.Trim().ToUpper() == "Auto".ToUpper() && transactionDate.HasValue && journalType.HasValue) {
                    lineLevelDocuments = await VMService.DataService.AccountsServiceCoreAPI.GetGltransactionAutoVoucherLineLevelDocs(accoutingCompanyId, transactionDate, journalType, CreateCurrentCancelationToken());
                } else {
                    lineLevelDocuments = await VMService.DataService.AccountsServiceCoreAPI.GetGltransactionLineLevelDoc(accoutingCompanyId, voucherNumber, CreateCurrentCancelationToken());
                }
            } catch (OperationCanceledException) { }
            // After a cancellation the list is still the empty one created above, so the
            // collection is replaced with an empty one. A null from the service keeps the previous
            // collection.
            if (lineLevelDocuments != null) {
                LineLevelDocumentList = new SpecialisedObservableCollection<GltransactionLineLevelDocumentWrapperViewModel>(lineLevelDocuments.Select(x => new GltransactionLineLevelDocumentWrapperViewModel(x, NavigationContext)).ToList());
            }
        }

        void LineLevelDocumentUpdated(EntityChangedMessage<LedgerCloudDocumentWrapper> message) {
            // Only messages raised in this tab's navigation context and about line-level documents
            // trigger a reload.
            if (message != null && NavigationContext!=null && message.ContextId == NavigationContext.ID) {
                if (Parameter != null && message.Entity.IsLineLevelDocument && Parameter != null) {
                    // Uses the parameter's AccountingCompanyID and VoucherNumber rather than the
                    // entity's company details and VoucherNo used by Refresh.
                    RefreshLineLevelDocument(Parameter.AccountingCompanyID, Parameter.VoucherNumber, Parameter.Entity?.TransactionDate, Parameter.Entity?.EntryType);
                }
            }
        }
        private void RaiseCommandChanges() {
            if (_saveCommand != null) {
                _saveCommand.RaiseCanExecuteChanged();
            }
            if (_cancelCommand != null) {
                _cancelCommand.RaiseCanExecuteChanged();
            }
        }

        #region Save and Cancel
        private Boolean CanSave() {
            return VoucherNotes != null && VoucherNotes.IsDirty;
        }
        /// <summary>
        /// Without a company id and voucher number on the notes, the user gets an alert and nothing
        /// is sent. Otherwise the notes text is trimmed before saving.
        /// </summary>
        private async void Save() {
            if (VoucherNotes != null && !String.IsNullOrEmpty(VoucherNotes.AccountingCompanyId) && !String.IsNullOrEmpty(VoucherNotes.VoucherNumber)) {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                Boolean isSaved = false;
                // Paired with RemoveIsBusy after the try block; a cancellation still reaches it.
                AddIsBusy();
                try {
                    if (!String.IsNullOrEmpty(VoucherNotes.Entity.Notes)) {
                        VoucherNotes.Entity.Notes = VoucherNotes.Entity.Notes.Trim();
                    }
                    isSaved = await VMService.DataService.AccountsServiceCoreAPI.SaveLedgerNotes(VoucherNotes.Entity, token);
                    if (isSaved) {
                        VMService.DialogService.AlertOnUI(MessageType.Success, Messages.UpdateLedgerNotesSuccessMessage);
                    }
                } catch (OperationCanceledException) { }
                RemoveIsBusy();
                // Dirty and busy state on the navigation context are cleared even when the service
                // returned false or the save was cancelled.
                ManageIsDirty();
                if (_refreshAfterSave != null && Parameter != null) {
                    _refreshAfterSave.Invoke(Parameter.Entity);
                }      
            } else {
                VMService.DialogService.Alert(Messages.VoucherNotPresentMessage);
            }
        }
        private Boolean CanCancel() {
            return true;
        }
        /// <summary>
        /// Reverts by reloading from the service. Because Refresh is async void, ManageIsDirty runs
        /// before the reload completes.
        /// </summary>
        private void Cancel() {
            Refresh(Parameter);
            ManageIsDirty();
        }
        private void ManageIsDirty () {
            if (NavigationContext != null) {
                NavigationContext.ClearIsDirty();
                NavigationContext.ClearIsBusy();
            }
        }
        #endregion 
        #endregion

        #region Cleanup
        /// <summary>
        /// Nulls the commands and callbacks so later RaiseCommandChanges calls and owner
        /// notifications do nothing.
        /// </summary>
        public override void Cleanup() {
            if (_voucherNotes != null) {
                _voucherNotes.Cleanup();
                _voucherNotes = null;
            }
            _saveCommand = null;
            _cancelCommand = null;
            _isBusyStatusChanged = null;
            _refreshAfterSave = null;
            if (VoucherDocumentList != null) {
                // The document list is emptied before its own cleanup. The LineLevelDocumentList
                // collection is not touched here.
                VoucherDocumentList.Clear();
                VoucherDocumentList.Cleanup();
            }
            Messenger.Default.Unregister<EntityChangedMessage<LedgerCloudDocumentWrapper>>(this, LineLevelDocumentUpdated);
            base.Cleanup();
        }
        #endregion
    }
}
