/*
 * View model for writing a memo about a vessel sales invoice. It offers a recipient list that
 * depends on the invoice status and a category list that depends on whether the memo is a reply. A
 * user-lookup control chooses the recipient user, and a typed-in CC address is moved into a list
 * when the add command runs. Property validation rules guard the form. The SelectedRecipient and
 * SelectedMemoNoteType setters write through to the inherited memo fields or notify the owner, and
 * Cleanup tears all of this down before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EvraTo.DataServices.Shared.Enumerations;
using System.Linq;
using System;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Collections.ObjectModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels
{
    public class CreateVesselSalesMemoViewModel : VesselInvoiceHeaderMemoMainViewModel
    {
        /// <summary>
        /// Holds the invoice status as a description string. It is compared with SalesInvoiceStatus
        /// descriptions, so it must be set before BindRecipientList runs.
        /// </summary>
        private string _invoiceStatus;
        private string _repliedToMemoId;
        private List<MemoRecipientType> _recipientList;
        private MemoRecipientType? _selectedRecipient;
        private UserSearchResponse _selectedRecipientDetails;
        private string _ccEmail;
        private ObservableCollection<string> _toCCRecepients;
        private UserLookupControlViewModel _usersLookup;
        private List<MemoNoteTypeEnum> _memoNoteTypeList;
        private MemoNoteTypeEnum? _selectedMemoNoteType;
        private bool _isMemoCreatedForInvoiceRejection;
        /// <summary>
        /// Owner callback, invoked with the new recipient type only when SelectedRecipient actually
        /// changes value.
        /// </summary>
        public Action<MemoRecipientType?> _onSelectedRecipientChanged;

        public string RepliedToMemoId
        {
            get { return _repliedToMemoId; }
            set { this.Set(() => this.RepliedToMemoId, ref _repliedToMemoId, value); }
        }
        public List<MemoRecipientType> RecipientList
        {
            get { return _recipientList; }
            set { this.Set(() => this.RecipientList, ref _recipientList, value); }
        }
        public MemoRecipientType? SelectedRecipient
        {
            get { return _selectedRecipient; }
            set
            {
                if (this.Set(() => this.SelectedRecipient, ref _selectedRecipient, value))
                {
                    OnRecipientChanged();
                }
            }
        }

        public UserSearchResponse SelectedRecipientDetails
        {
            get { return _selectedRecipientDetails; }
            // The empty branch means assigning this property raises change notification only; it
            // has no other side effect.
            set { if (this.Set(() => this.SelectedRecipientDetails, ref _selectedRecipientDetails, value)) { } }
        }
        public string CcEmail
        {
            get { return _ccEmail; }
            set { this.Set(() => this.CcEmail, ref _ccEmail, value); }
        }

        public ObservableCollection<string> ToCCRecipients
        {
            get { return _toCCRecepients; }
            set { this.Set(() => this.ToCCRecipients, ref _toCCRecepients, value); }
        }

        private RelayCommand _toItemAddedCommand;
        /// <summary>
        /// Created lazily on first access and reused afterwards; Cleanup drops the cached instance.
        /// </summary>
        public RelayCommand ToItemAddedCommand { get { return _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients)); } }

        public UserLookupControlViewModel UsersLookup
        {
            get { return _usersLookup; }
            set { this.Set(() => this.UsersLookup, ref _usersLookup, value); }
        }

        public List<MemoNoteTypeEnum> MemoNoteTypeList
        {
            get { return _memoNoteTypeList; }
            set { this.Set(() => this.MemoNoteTypeList, ref _memoNoteTypeList, value); }
        }

        public MemoNoteTypeEnum? SelectedMemoNoteType
        {
            get { return _selectedMemoNoteType; }
            // When the category changes, the inherited MntId is kept in step with it: null clears
            // MntId, and any other value stores the enum's key. VhmReplied is set to true only for
            // General and is left as it was when the value is null.
            set
            {
                if (this.Set(() => this.SelectedMemoNoteType, ref _selectedMemoNoteType, value))
                {
                    if (value == null)
                    {
                        MntId = null;
                    }
                    else
                    {
                        MntId = value.Value.GetKeyValue();
                        VhmReplied = value.Value.GetKeyValue() == MemoNoteTypeEnum.General.GetKeyValue();
                    }
                }
            }
        }

        /// <summary>
        /// Matched case-insensitively. It is used both by the CcEmail validation rule and by the
        /// add command, so both apply the same acceptance test.
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);

        /// <summary>
        /// The order is significant: status, reply id and rejection flag are stored first because
        /// the bind methods and validation rules read them.
        /// </summary>
        public CreateVesselSalesMemoViewModel(INavigationContext navigationContext, Action<MemoRecipientType?> onSelectedRecipientChanged, bool isMemoCreatedForInvoiceRejection, string repliedToMemoId, string invoiceStatus) : base(navigationContext)
        {
            _invoiceStatus = invoiceStatus;
            _repliedToMemoId = repliedToMemoId;
            _isMemoCreatedForInvoiceRejection = isMemoCreatedForInvoiceRejection;

            this._onSelectedRecipientChanged = onSelectedRecipientChanged;
            BindRecipientList();
            BindMemoNoteTypeList(repliedToMemoId);
            ToCCRecipients = new ObservableCollection<string>();
            AddValidationRules();
            // This runs after BindMemoNoteTypeList, so for a rejection memo it replaces a
            // ReplyMemo key set there with MinorIssue and gives the memo a fixed title.
            if (_isMemoCreatedForInvoiceRejection)
            {
                this.Entity.MntId = MemoNoteTypeEnum.MinorIssue.GetKeyValue();
                this.Entity.VhmTitle = "Invoice Rejected";
            }
            // Every Departments value, sorted by description, is wrapped for the user lookup,
            // whose selection is reported back through UserLookupControl_SelectedItemChanged.
            var informPeoples = EnumsHelper.GetValues<Departments>().OrderBy(x => x.GetDescription()).ToList();
            List<UserDepartmentViewModel> userDepartments = new List<UserDepartmentViewModel>();
            informPeoples.ForEach(x => userDepartments.Add(new UserDepartmentViewModel(x, NavigationContext)));
            this.UsersLookup = new UserLookupControlViewModel(NavigationContext, userDepartments, null, UserLookupControl_SelectedItemChanged);
        }
        /// <summary>
        /// Design-time constructor. It only fills sample values and registers no validation rules,
        /// user lookup or CC list.
        /// </summary>
        public CreateVesselSalesMemoViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            this.RecipientList = new List<MemoRecipientType> { MemoRecipientType.Vessel };
            this.SelectedRecipient = RecipientList.First();
            this.VhmTitle = "Testing Memo";
            this.VhmMessage = "This memo is only for the testing purpose.";
            this.CcEmail = "Team@sample-team.example";
        }

        /// <summary>
        /// Each rule returns an error message, or null when the property is valid.
        /// </summary>
        private void AddValidationRules()
        {
            // An empty CC address is allowed; only non-empty text is tested against the pattern.
            AddPropertyValidation(() => CcEmail, () =>
            {
                if (!string.IsNullOrEmpty(this.CcEmail) && !_emailRegex.IsMatch(CcEmail))
                {
                    return "Entered email address is invalid.";
                }
                return null;
            });
            AddPropertyValidation(() => VhmMessage, () =>
            {
                if (string.IsNullOrWhiteSpace(this.VhmMessage))
                {
                    return "Message is mandatory.";
                }
                return null;
            });
            AddPropertyValidation(() => VhmTitle, () =>
            {
                // Title and category are optional for rejection memos because the constructor
                // fills them in.
                if (string.IsNullOrEmpty(this.VhmTitle) && !_isMemoCreatedForInvoiceRejection)
                {
                    return "Title is mandatory.";
                }
                return null;
            });
            AddPropertyValidation(() => SelectedRecipient, () =>
            {
                if (SelectedRecipient == null)
                {
                    return "Recipient is mandatory.";
                }
                // The recipient type alone is not enough: a user must also have been picked in the
                // lookup, which sets SelectedRecipientDetails.
                if (SelectedRecipient != null && SelectedRecipientDetails == null)
                {
                    return "Recipient details not found.";
                }
                return null;
            });
            AddPropertyValidation(() => VhmToUserId, () =>
            {
                // As written, this returns the error whenever VhmToUserId is null, whatever
                // recipient is selected.
                if (this.VhmToUserId == null && (this.SelectedRecipient == MemoRecipientType.InternalUsers || this.VhmToUserId == null))
                {
                    return "User is mandatory.";
                }
                return null;
            });
            AddPropertyValidation(() => SelectedMemoNoteType, () =>
            {
                if (SelectedMemoNoteType == null && (!_isMemoCreatedForInvoiceRejection))
                {
                    return "Category is mandatory.";
                }
                return null;
            });
        }

        /// <summary>
        /// Trims the typed CC text and appends it only if it matches the pattern, then empties the
        /// input box. Non-matching text stays in the box. Duplicate addresses are not filtered.
        /// </summary>
        private void AddToSearchTextToToRecipients()
        {
            if (!string.IsNullOrWhiteSpace(this.CcEmail))
            {
                var email = this.CcEmail.Trim();
                if (_emailRegex.IsMatch(email))
                {
                    ToCCRecipients.Add(email);
                    this.CcEmail = null;
                }
            }
        }

        private void OnRecipientChanged()
        {
            if (_onSelectedRecipientChanged != null)
            {
                _onSelectedRecipientChanged.Invoke(SelectedRecipient);
            }
        }

        /// <summary>
        /// Fills the list only when it has not been set yet. For example, status Approved gives
        /// Vessel, InternalUsers, Accounts and SalesAgent. Hold or Rejected also adds PortAgent
        /// after SalesAgent. Any other status keeps only the first three.
        /// </summary>
        private void BindRecipientList()
        {
            if (RecipientList == null)
            {
                RecipientList = new List<MemoRecipientType>();
                RecipientList.Add(MemoRecipientType.Vessel);
                RecipientList.Add(MemoRecipientType.InternalUsers);
                RecipientList.Add(MemoRecipientType.Accounts);
                if (_invoiceStatus == SalesInvoiceStatus.Approved.GetDescription())
                {
                    RecipientList.Add(MemoRecipientType.SalesAgent);
                }
                else if (_invoiceStatus == SalesInvoiceStatus.Hold.GetDescription() || _invoiceStatus == SalesInvoiceStatus.Rejected.GetDescription())
                {
                    RecipientList.Add(MemoRecipientType.SalesAgent);
                    RecipientList.Add(MemoRecipientType.PortAgent);
                }
            }
        }

        /// <summary>
        /// A fresh UserSearchResponse is assigned before its fields are filled, so the setter's
        /// notification fires while the fields are still empty. The explicit RaisePropertyChanged
        /// afterwards lets bindings and the recipient validation see the copied values.
        /// </summary>
        private void UserLookupControl_SelectedItemChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem?.Entity != null)
            {
                SelectedRecipientDetails = new UserSearchResponse();
                this.VhmToUserId = selectedItem.Entity.UserId;
                SelectedRecipientDetails.UserId = selectedItem.Entity.UserId;
                SelectedRecipientDetails.UserName = selectedItem.Entity.UserName;
                SelectedRecipientDetails.UserEmail = selectedItem.Entity.UserEmail;
                RaisePropertyChanged(() => SelectedRecipientDetails);
            }
            else
            {
                SelectedRecipientDetails = null;
                this.VhmToUserId = null;
            }
        }

        /// <summary>
        /// A new memo may be MinorIssue or General and starts with none chosen. A reply is fixed to
        /// ReplyMemo and preselected.
        /// </summary>
        private void BindMemoNoteTypeList(string replyMemoId)
        {
            if (string.IsNullOrEmpty(replyMemoId))
            {
                MemoNoteTypeList = new List<MemoNoteTypeEnum>() { MemoNoteTypeEnum.MinorIssue, MemoNoteTypeEnum.General };
            }
            else
            {
                MemoNoteTypeList = new List<MemoNoteTypeEnum>() { MemoNoteTypeEnum.ReplyMemo };
                // The backing field is written directly, so the setter's side effects are skipped:
                // VhmReplied is not touched, and MntId is set on Entity here instead. The manual
                // notification then updates the bound selection.
                _selectedMemoNoteType = MemoNoteTypeList.FirstOrDefault();
                Entity.MntId = _selectedMemoNoteType.Value.GetKeyValue();
                this.RaisePropertyChanged(() => SelectedMemoNoteType);
            }
        }

        /// <summary>
        /// The users lookup is cleaned before it is released. The lists are cleared before their
        /// references are dropped, the callback is detached, and the base class cleans up last.
        /// </summary>
        public override void Cleanup()
        {
            if (_usersLookup != null)
            {
                _usersLookup.CleanupItems();
                _usersLookup.Cleanup();
                _usersLookup = null;
            }

            if (_recipientList != null)
            {
                _recipientList.Clear();
                _recipientList = null;
            }
            _toItemAddedCommand = null;

            if (_selectedRecipientDetails != null)
            {
                _selectedRecipientDetails = null;
            }
            if (_toCCRecepients != null)
            {
                _toCCRecepients.Clear();
                _toCCRecepients = null;
            }
            if (_onSelectedRecipientChanged != null)
            {
                _onSelectedRecipientChanged = null;
            }
            if (_selectedMemoNoteType != null)
            {
                _selectedMemoNoteType = null;
            }
            if (_memoNoteTypeList != null)
            {
                _memoNoteTypeList.Clear();
                _memoNoteTypeList = null;
            }
            base.Cleanup();
        }
    }
}
