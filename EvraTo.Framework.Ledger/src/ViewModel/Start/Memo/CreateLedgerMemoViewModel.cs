/*
 * Holds the editable state of a memo for a ledger voucher and exposes it to a dialog for binding.
 * Changes to title, message, recipient type and category are written into the wrapped entity, mark
 * the context dirty and notify the dialog through a callback. Choosing a recipient type calls a
 * second callback. The owning code is expected to set SelectedRecipientDetails and then ToUserId,
 * which the recipient validation rule reads. Memo categories load asynchronously at construction.
 * CC addresses are checked against one shared case-insensitive pattern before they are added to
 * the CC collection.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using MemoRecipientType = EvraTo.DataServices.Shared.Enumerations.Accounts.MemoRecipientType;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Memo
{
    /// <summary>
    /// The memo being written on a ledger voucher: recipient, category, title, message and CC
    /// addresses. The owning dialog looks up the recipient's details and saves the memo.
    /// </summary>
    public class CreateLedgerMemoViewModel : BaseWrapper<GeneralLedgerMemoMain>
    {
        #region Fields
        /// <summary>
        /// Shared by the CcEmail validation rule and AddCcEmailToRecipients, so a typed address is
        /// judged the same way in both places.
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Invoked on every entity edit, not only the first, so the dialog can re-evaluate its
        /// commands each time.
        /// </summary>
        private Action _onEntityChanged;
        private Action<MemoRecipientType?> _onSelectedRecipient;
        private bool _showApproverOption;
        private bool _isVessel;
        private string _repliedToMemoId;
        private List<MemoRecipientType> _recipientList;
        private MemoRecipientType? _selectedRecipient;
        private UserSearchResponse _selectedRecipientDetails;
        private SpecialisedObservableCollection<MemoNoteTypeResponse> _ledgerNoteTypeList;
        private MemoNoteTypeResponse _selectedLedgerNoteType;
        private string _ccEmail;
        private ObservableCollection<string> _toCCRecipients;
        private RelayCommand _toItemAddedCommand;
        #endregion

        #region Constructors
        /// <summary>
        /// The recipient list depends on the voucher's company kind and on whether approvers may
        /// be written to; the categories load in the background.
        /// </summary>
        public CreateLedgerMemoViewModel(INavigationContext context, Action onEntityChanged, string accountingCompanyId, string voucherId, string replyMemoId, bool showApproverOption, Action<MemoRecipientType?> onSelectedRecipient, bool isVessel)
            : base(new GeneralLedgerMemoMain(), context)
        {
            // The callbacks are stored before BindRecipientList and the rules are set up. The
            // later setters assume they are already in place.
            _onEntityChanged = onEntityChanged;
            _onSelectedRecipient = onSelectedRecipient;
            _showApproverOption = showApproverOption;
            _isVessel = isVessel;
            Entity.AccoutingCompanyId = accountingCompanyId;
            Entity.VoucherNumber = voucherId;
            Entity.Date = DateTime.Now;
            // A reply is marked before the categories load, so the list can follow it.
            RepliedToMemoId = replyMemoId;
            ToCCRecipients = new ObservableCollection<string>();
            BindRecipientList();
            // The async load runs synchronously up to its first await. That call sets the busy
            // state and an empty category list before AddValidationRules runs.
            ReleaseCurrentCancelationToken();
            GetLedgerNoteTypeList(CreateCurrentCancelationToken());
            AddValidationRules();
        }

        /// <summary>
        /// Design-time constructor only; the dialog fills the sample values.
        /// </summary>
        public CreateLedgerMemoViewModel() : base(new GeneralLedgerMemoMain(), EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Only the CC collection is created here. RecipientList and LedgerNoteTypeList stay
            // null, and no validation rules exist.
            ToCCRecipients = new ObservableCollection<string>();
        }
        #endregion

        #region Properties
        public string Title
        {
            get { return Entity.Title; }
            set
            {
                Entity.Title = value;
                // Every edit goes through OnEntityChanged, so typing marks the context dirty and
                // re-notifies the dialog.
                OnEntityChanged();
                RaisePropertyChanged(() => Title);
            }
        }

        public string Message
        {
            get { return Entity.Message; }
            set
            {
                Entity.Message = value;
                OnEntityChanged();
                RaisePropertyChanged(() => Message);
            }
        }

        /// <summary>
        /// The user the memo goes to, from the recipient lookup; null when none was found.
        /// </summary>
        public string ToUserId
        {
            get { return Entity.ToUserId; }
            set
            {
                Entity.ToUserId = value;
                // The user name is copied only when both an id and looked-up details exist. Set
                // SelectedRecipientDetails first, or the name is stored as null. Setting this does
                // not mark the context dirty.
                Entity.ToUserName = value != null && SelectedRecipientDetails != null ? SelectedRecipientDetails.UserName : null;
                RaisePropertyChanged(() => ToUserId);
            }
        }

        public string RepliedToMemoId
        {
            get { return _repliedToMemoId; }
            set { Set(() => RepliedToMemoId, ref _repliedToMemoId, value); }
        }

        public List<MemoRecipientType> RecipientList
        {
            get { return _recipientList; }
            set { Set(() => RecipientList, ref _recipientList, value); }
        }

        /// <summary>
        /// Each new choice is handed to the dialog, which looks up that recipient's details.
        /// </summary>
        public MemoRecipientType? SelectedRecipient
        {
            get { return _selectedRecipient; }
            set
            {
                // Set returns false for an unchanged value, so choosing the same type again
                // triggers no new lookup.
                if (Set(() => SelectedRecipient, ref _selectedRecipient, value))
                {
                    OnEntityChanged();
                    // Clearing to null still marks the context dirty but skips the lookup
                    // callback.
                    if (value.HasValue && _onSelectedRecipient != null)
                    {
                        _onSelectedRecipient(value);
                    }
                }
            }
        }

        public UserSearchResponse SelectedRecipientDetails
        {
            get { return _selectedRecipientDetails; }
            set { Set(() => SelectedRecipientDetails, ref _selectedRecipientDetails, value); }
        }

        public SpecialisedObservableCollection<MemoNoteTypeResponse> LedgerNoteTypeList
        {
            get { return _ledgerNoteTypeList; }
            set { Set(() => LedgerNoteTypeList, ref _ledgerNoteTypeList, value); }
        }

        public MemoNoteTypeResponse SelectedLedgerNoteType
        {
            get { return _selectedLedgerNoteType; }
            set
            {
                if (Set(() => SelectedLedgerNoteType, ref _selectedLedgerNoteType, value))
                {
                    // A null category clears both the id and the name, so the entity never keeps a
                    // stale category.
                    Entity.MemoNoteTypeId = value != null ? value.MntId : null;
                    Entity.MemoNoteTypeName = value != null ? value.MntName : null;
                    OnEntityChanged();
                }
            }
        }

        public string CcEmail
        {
            get { return _ccEmail; }
            // Editing this field does not mark the context dirty. Only the addresses that are
            // added count as memo content.
            set { Set(() => CcEmail, ref _ccEmail, value); }
        }

        public ObservableCollection<string> ToCCRecipients
        {
            get { return _toCCRecipients; }
            set { Set(() => ToCCRecipients, ref _toCCRecipients, value); }
        }

        /// <summary>
        /// Created on first access. Cleanup drops it, so a later access would build a new command.
        /// </summary>
        public RelayCommand ToItemAddedCommand => _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddCcEmailToRecipients));
        #endregion

        #region Methods
        /// <summary>
        /// Marks the context dirty and lets the dialog re-check its Save command.
        /// </summary>
        private void OnEntityChanged()
        {
            // The dirty flag is raised once; later edits only repeat the callback.
            if (!IsDirty)
            {
                AddIsDirty();
            }
            _onEntityChanged?.Invoke();
        }

        private void BindRecipientList()
        {
            // The order here is the display order: Creator, Updater, then optional Approver, then
            // the three vessel types, with Team always last. For example, with approvers shown and
            // a non-vessel company, the list is Creator, Updater, Approver, Team (four entries).
            // With both flags set, it has seven.
            var recipients = new List<MemoRecipientType>
            {
                MemoRecipientType.Creator,
                MemoRecipientType.Updater
            };
            if (_showApproverOption)
            {
                recipients.Add(MemoRecipientType.Approver);
            }
            if (_isVessel)
            {
                recipients.Add(MemoRecipientType.Superintendent);
                recipients.Add(MemoRecipientType.Vessel);
                recipients.Add(MemoRecipientType.Office);
            }
            recipients.Add(MemoRecipientType.Team);
            RecipientList = recipients;
        }

        /// <summary>
        /// Fire-and-forget load of the memo categories; a cancelled load leaves the list empty.
        /// </summary>
        private async void GetLedgerNoteTypeList(CancellationToken token)
        {
            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy count is released on
            // success, on cancellation and on any other exception.
            AddIsBusy();
            try
            {
                // The list is replaced with an empty one before the await, so bindings never show
                // categories from an earlier load while this one is pending.
                LedgerNoteTypeList = new SpecialisedObservableCollection<MemoNoteTypeResponse>();
                var result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyMemoTypes(token);
                // A null result keeps the empty list instead of leaving the property null.
                if (result != null)
                {
                    LedgerNoteTypeList = new SpecialisedObservableCollection<MemoNoteTypeResponse>(result);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void AddValidationRules()
        {
            // This rule distinguishes two failures. No type chosen gives the first message. A type
            // chosen but no user id resolved for it gives the second.
            AddPropertyValidation(() => SelectedRecipient, () =>
            {
                if (SelectedRecipient == null)
                    return "Recipient is mandatory.";
                if (string.IsNullOrEmpty(Entity.ToUserId))
                    return "Recipient details not found.";
                return null;
            });
            AddPropertyValidation(() => SelectedLedgerNoteType, () => SelectedLedgerNoteType == null ? "Category is mandatory." : null);
            // The raw entity values are checked, so a title or message of only spaces fails.
            AddPropertyValidation(() => Title, () => string.IsNullOrWhiteSpace(Entity.Title) ? "Title is mandatory." : null);
            AddPropertyValidation(() => Message, () => string.IsNullOrWhiteSpace(Entity.Message) ? "Message is mandatory." : null);
            // An empty field is valid, so the CC box may stay blank. Surrounding spaces are
            // trimmed before matching, the same way AddCcEmailToRecipients trims.
            AddPropertyValidation(() => CcEmail, () => !string.IsNullOrEmpty(CcEmail) && !_emailRegex.IsMatch(CcEmail.Trim()) ? "Entered email address is invalid." : null);
        }

        /// <summary>
        /// Adds the typed CC address when it is a valid address and clears the field.
        /// </summary>
        private void AddCcEmailToRecipients()
        {
            // Validating first shows the invalid-address message when the add is attempted, even
            // though the add itself re-checks the pattern.
            Validate();
            if (!string.IsNullOrWhiteSpace(CcEmail))
            {
                var emailAddress = CcEmail.Trim();
                if (_emailRegex.IsMatch(emailAddress) && !ToCCRecipients.Contains(emailAddress))
                {
                    ToCCRecipients.Add(emailAddress);
                    // The field is cleared only after a successful add, ready for the next
                    // address.
                    CcEmail = null;
                }
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_ledgerNoteTypeList != null)
            {
                // The collection's own Cleanup runs before the reference is dropped, so its
                // internal handlers are released, not just abandoned.
                _ledgerNoteTypeList.Cleanup();
                _ledgerNoteTypeList = null;
            }
            _recipientList = null;
            _toCCRecipients = null;
            _selectedRecipientDetails = null;
            _selectedLedgerNoteType = null;
            // Dropping both callbacks stops later property sets from reaching the dialog after
            // cleanup.
            _onEntityChanged = null;
            _onSelectedRecipient = null;
            _toItemAddedCommand = null;
            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion
    }
}
