/*
 * A view model for a form that composes a sales memo for one or more invoices, built on
 * InvoiceTemporaryMemoMainViewModel. It fills the recipient and category pickers and registers
 * validation rules for the form. A user lookup control feeds the chosen user into ToUserId,
 * ToUserName and SelectedRecipientDetails. Property changes are reported back to the owner through
 * two callbacks given to the constructor: one for any memo edit and one for a change of recipient
 * type. Cleanup releases the lookup, lists and callbacks.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Constants;
using System.Collections.ObjectModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using System.Text.RegularExpressions;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{

    /// <summary>
    /// Title and Message come from the base class; MemoTitle and MemoMessage wrap them so that each
    /// assignment also notifies the owner.
    /// </summary>
    public class CreateEntitySalesMemoViewModel : InvoiceTemporaryMemoMainViewModel
    {

        #region Fields

        /// <summary>
        /// Set when this memo answers another memo; a non-empty value limits the category list to
        /// Reply.
        /// </summary>
        private string _repliedToMemoId;
        private List<MemoRecipientType> _recipientList;
        private MemoRecipientType? _selectedRecipient;
        private List<MemoNoteTypeEnum> _memoNoteTypeList;
        private MemoNoteTypeEnum? _selectedMemoNoteType;
        private UserSearchResponse _selectedRecipientDetails;
        private string _ccEmail;
        private ObservableCollection<string> _toCCRecepients;
        private UserLookupControlViewModel _usersLookup;
        /// <summary>
        /// When true, the title and category rules are skipped and the constructor presets a Normal
        /// category and a fixed title.
        /// </summary>
        private bool _isMemoCreatedForInvoiceRejection;
        /// <summary>
        /// When true, leaving the recipient type empty passes validation.
        /// </summary>
        private bool _ismultiInvoice;

        /// <summary>
        /// Case-insensitive email pattern used by both the CC validation rule and the add command,
        /// so both accept the same addresses.
        /// </summary>
        private readonly Regex _emailRegex = new Regex("^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);

        // parent status changed action
        Action _onEntityChanged;

        /// <summary>
        /// Receives the new recipient type from OnRecipientChanged; cleared in Cleanup.
        /// </summary>
        public Action<MemoRecipientType?> _onSelectedRecipientChanged;

        #endregion

        #region Public Properties

        public string RepliedToMemoId
        {
            get
            {
                return _repliedToMemoId;
            }
            set
            {
                // The owner is notified even when Set reports no change, because OnPropertyChanged
                // is called unconditionally after it.
                Set(() => RepliedToMemoId, ref _repliedToMemoId, value);
                OnPropertyChanged();
            }
        }

        public string MemoTitle
        {
            get { return Title; }
            set
            {
                Title = value;
                OnPropertyChanged();
            }
        }

        public string MemoMessage
        {
            get
            {
                return Message;
            }
            set
            {
                Message = value;
                OnPropertyChanged();
            }
        }

        public List<MemoRecipientType> RecipientList
        {
            get { return _recipientList; }
            set
            {
                Set(() => RecipientList, ref _recipientList, value);
            }
        }

        public MemoRecipientType? SelectedRecipient
        {
            get { return _selectedRecipient; }
            set
            {
                // The recipient callback and the owner notification run only when the value really
                // changes, so setting the same type twice raises nothing.
                if (Set(() => SelectedRecipient, ref _selectedRecipient, value))
                {
                    OnRecipientChanged();
                    OnPropertyChanged();
                }
            }
        }

        public List<MemoNoteTypeEnum> MemoNoteTypeList
        {
            get { return _memoNoteTypeList; }
            set
            {
                Set(() => MemoNoteTypeList, ref _memoNoteTypeList, value);

            }
        }

        public MemoNoteTypeEnum? SelectedMemoNoteType
        {
            get { return _selectedMemoNoteType; }
            set
            {
                // Maps the enum to the base MemoNoteTypeId key, and clearing the selection clears
                // the key. For example, choosing Urgent sets IsReplied to true and choosing Normal
                // sets it back to false; clearing leaves IsReplied unchanged.
                if (Set(() => SelectedMemoNoteType, ref _selectedMemoNoteType, value))
                {
                    if (!value.HasValue)
                    {
                        MemoNoteTypeId = null;
                    }
                    else
                    {
                        MemoNoteTypeId = value.Value.GetKeyValue();
                        IsReplied = value.Value.GetKeyValue() == MemoNoteTypeEnum.Urgent.GetKeyValue();
                    }

                    OnPropertyChanged();
                }
            }
        }

        public UserSearchResponse SelectedRecipientDetails
        {
            get { return _selectedRecipientDetails; }
            set
            {
                // Only an actual change of reference notifies the owner.
                if (Set(() => SelectedRecipientDetails, ref _selectedRecipientDetails, value))
                {
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Text typed for a CC address; it is checked by a validation rule and moved into
        /// ToCCRecipients by ToItemAddedCommand.
        /// </summary>
        public string CcEmail
        {
            get { return _ccEmail; }
            set { Set(() => CcEmail, ref _ccEmail, value); }
        }

        public ObservableCollection<string> ToCCRecipients
        {
            get { return _toCCRecepients; }
            set { Set(() => ToCCRecipients, ref _toCCRecepients, value); }
        }

        public UserLookupControlViewModel UsersLookup
        {
            get
            {
                return _usersLookup;
            }
            set
            {
                Set(() => UsersLookup, ref _usersLookup, value);
            }
        }

        #endregion

        #region Commands
        private RelayCommand _toItemAddedCommand;
        public RelayCommand ToItemAddedCommand
        {
            get
            {
                // Created lazily on first access and reused afterwards; Cleanup drops it so a
                // later access would build a new one.
                return _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The recipient and category lists are bound before validation rules are added, and
        /// ToCCRecipients is created here because the add command appends to it. In the rejection
        /// case MemoNoteTypeId is set directly rather than through SelectedMemoNoteType, so the
        /// picker stays empty and the category rule is skipped by its own flag check.
        /// </summary>
        public CreateEntitySalesMemoViewModel(INavigationContext navigationContext, Action onPropertyChangedAction, bool isMultiInvoice, string replyMemoId, Action<MemoRecipientType?> onSelectedRecipientChanged, bool isMemoCreatedForInvoiceRejection) : base(navigationContext)
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            _isMemoCreatedForInvoiceRejection = isMemoCreatedForInvoiceRejection;

            _ismultiInvoice = isMultiInvoice;

            _repliedToMemoId = replyMemoId;
            _onEntityChanged = onPropertyChangedAction;
            _onSelectedRecipientChanged = onSelectedRecipientChanged;

            BindRecipientList();

            BindMemoNoteTypeList(_repliedToMemoId);

            ToCCRecipients = new ObservableCollection<string>();

            AddValidationRules();

            if (_isMemoCreatedForInvoiceRejection)
            {
                MemoNoteTypeId = MemoNoteTypeEnum.Normal.GetKeyValue();
                Entity.Title = "Invoice Rejected";
            }

            var userDepartments = new List<UserDepartmentViewModel>();
            // Each department value is wrapped in a UserDepartmentViewModel, ordered by its
            // description, so the lookup lists departments alphabetically.
            EnumsHelper.GetValues<Departments>().OrderBy(x => x.GetDescription()).ToList().ForEach(x => userDepartments.Add(new UserDepartmentViewModel(x, NavigationContext)));

            // The lookup reports the user picked through UserLookupControl_SelectedItemChanged,
            // which fills the recipient fields.
            UsersLookup = new UserLookupControlViewModel(NavigationContext, userDepartments, null, UserLookupControl_SelectedItemChanged);

        }

        /// <summary>
        /// this is for designer view
        /// </summary>
        public CreateEntitySalesMemoViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Fills every picker with a single value so the form shows sample content when there
            // is no real navigation context.
            RecipientList = new List<MemoRecipientType> { MemoRecipientType.EntityUsers };
            SelectedRecipient = RecipientList.First();
            MemoNoteTypeList = new List<MemoNoteTypeEnum> { MemoNoteTypeEnum.Normal };
            SelectedMemoNoteType = MemoNoteTypeList.First();

            Title = "Testing Memo";
            Message = "This memo is only for the testing purpose.";

            CcEmail = "Team@company.example";
        }

        #endregion   

        #region Methods
        /// <summary>
        /// Add Required validation rules 
        /// </summary>

        private void AddValidationRules()
        {

            // Each rule is added only if its key is not yet registered, so an existing rule with
            // the same name is kept. The rules are lambdas, so they read the current property
            // values and flags each time they run, not when they are added.
            if (!ValidationRules.ContainsKey(nameof(CcEmail)))
            {
                ValidationRules.Add(nameof(CcEmail), () =>
                {
                    // An empty CC box is valid; only non-empty text must match the pattern.
                    if (!string.IsNullOrEmpty(CcEmail))
                    {
                        if (!_emailRegex.IsMatch(CcEmail))
                            return "Entered email address is invalid.";
                    }
                    return null;
                });
            }

            if (!ValidationRules.ContainsKey(nameof(MemoMessage)))
            {
                ValidationRules.Add(nameof(MemoMessage), () =>
                {
                    // Whitespace-only text counts as missing here, while the title rule below
                    // accepts whitespace.
                    if (string.IsNullOrWhiteSpace(MemoMessage))
                    {
                        return "Message is mandatory.";
                    }
                    return null;
                });
            }

            if (!ValidationRules.ContainsKey(nameof(MemoTitle)))
            {
                ValidationRules.Add(nameof(MemoTitle), () =>
                {
                    if (string.IsNullOrEmpty(MemoTitle) && !_isMemoCreatedForInvoiceRejection)
                    {
                        return "Title is mandatory.";
                    }
                    return null;
                });
            }

            if (!ValidationRules.ContainsKey(nameof(SelectedRecipient)))
            {
                ValidationRules.Add(nameof(SelectedRecipient), () =>
                {
                    // Example: on a multi-invoice memo with no type chosen this passes; once any
                    // type is chosen but no user has been picked in the lookup,
                    // SelectedRecipientDetails is null and "Recipient details not found." is
                    // returned.
                    if (!SelectedRecipient.HasValue && !_ismultiInvoice)
                    {
                        return "Recipient is mandatory.";
                    }
                    else if (SelectedRecipient.HasValue && SelectedRecipientDetails == null)
                    {
                        return "Recipient details not found.";
                    }

                    return null;
                });
            }

            if (!ValidationRules.ContainsKey(nameof(SelectedMemoNoteType)))
            {
                ValidationRules.Add(nameof(SelectedMemoNoteType), () =>
                {
                    if (!SelectedMemoNoteType.HasValue && !_isMemoCreatedForInvoiceRejection)
                    {
                        return "Category is mandatory.";
                    }
                    return null;
                });
            }

            if (!ValidationRules.ContainsKey(nameof(ToUserId)))
            {
                ValidationRules.Add(nameof(ToUserId), () =>
                {
                    if (ToUserId == null && SelectedRecipient == MemoRecipientType.EmailOnly || ToUserId == null)
                    {
                        return "User is mandatory.";
                    }
                    return null;
                });
            }
        }

        /// <summary>
        /// Property change notification
        /// </summary>
        private void OnPropertyChanged()
        {
            // Shared by the property setters so each edit is forwarded to the owner.
            _onEntityChanged?.Invoke();
        }

        /// <summary>
        /// Add to search text to to recipients
        /// </summary>
        private void AddToSearchTextToToRecipients()
        {
            // Trims the text before matching. Text that does not match stays in the box for
            // correction, while a valid address is moved into the list and the box is cleared. The
            // list accepts the same address more than once.
            if (!string.IsNullOrWhiteSpace(CcEmail))
            {
                var email = CcEmail.Trim();
                if (_emailRegex.IsMatch(email))
                {
                    ToCCRecipients.Add(email);
                    CcEmail = null;
                }
            }
        }

        /// <summary>
        /// On selected recipient changed
        /// </summary>
        private void OnRecipientChanged()
        {
            _onSelectedRecipientChanged?.Invoke(SelectedRecipient);
        }

        /// <summary>
        /// Bind Memo Note Type list based on the Reply Memo Id
        /// </summary>
        private void BindMemoNoteTypeList(string replyMemoId)
        {
            // With no reply id the user chooses Normal or Urgent. A reply gets only the Reply
            // category, which is preselected.
            if (string.IsNullOrEmpty(replyMemoId))
            {
                MemoNoteTypeList = new List<MemoNoteTypeEnum> { MemoNoteTypeEnum.Normal, MemoNoteTypeEnum.Urgent };
            }
            else
            {
                MemoNoteTypeList = new List<MemoNoteTypeEnum> { MemoNoteTypeEnum.Reply };
                // Writes the backing field and the entity key directly rather than using the
                // SelectedMemoNoteType setter, so IsReplied is not recalculated and the owner is
                // not notified; the explicit RaisePropertyChanged then updates the binding.
                _selectedMemoNoteType = MemoNoteTypeList.FirstOrDefault();
                Entity.MemoNoteTypeId = _selectedMemoNoteType.Value.GetKeyValue();
                RaisePropertyChanged(() => SelectedMemoNoteType);
            }
        }

        /// <summary>
        /// Bind recipientList
        /// </summary>
        private void BindRecipientList()
        {
            // The list is built only once, so a list that already exists is left as it is.
            if (RecipientList == null)
            {
                RecipientList = new List<MemoRecipientType>();
                RecipientList.Add(MemoRecipientType.Both);
                RecipientList.Add(MemoRecipientType.EntityUsers);
                RecipientList.Add(MemoRecipientType.Vendor);
                RecipientList.Add(MemoRecipientType.JobContact);
                RecipientList.Add(MemoRecipientType.EmailOnly);
            }

        }

        /// <summary>
        /// Selected item changed
        /// </summary>
        /// <param name="selectedItem"></param>
        private void UserLookupControl_SelectedItemChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            // A fresh UserSearchResponse is assigned first and then filled, so the first change
            // notification sees empty fields; the explicit RaisePropertyChanged afterwards lets
            // bindings read the copied id, name and email.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                SelectedRecipientDetails = new UserSearchResponse();
                ToUserId = selectedItem.Entity.UserId;
                ToUserName = selectedItem.Entity.UserName;
                SelectedRecipientDetails.UserId = selectedItem.Entity.UserId;
                SelectedRecipientDetails.UserName = selectedItem.Entity.UserName;
                SelectedRecipientDetails.UserEmail = selectedItem.Entity.UserEmail;
                RaisePropertyChanged(() => SelectedRecipientDetails);
            }
            else
            {
                // Clearing the selection empties all three recipient values, so both recipient
                // rules report a missing user again.
                SelectedRecipientDetails = null;
                ToUserId = null;
                ToUserName = null;
            }
        }

        /// <summary>
        /// Cleanup method
        /// </summary>
        public override void Cleanup()
        {
            // The lookup's items are cleaned before the lookup itself. Then the lists are emptied
            // and every reference and callback is dropped so the owner is no longer called back.
            // The base cleanup runs last.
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
            if (_memoNoteTypeList != null)
            {
                _memoNoteTypeList.Clear();
                _memoNoteTypeList = null;
            }
            if (_selectedRecipientDetails != null)
            {
                _selectedRecipientDetails = null;
            }
            if (_toCCRecepients != null)
            {
                _toCCRecepients.Clear();
                _toCCRecepients = null;
            }
            if (_onEntityChanged != null)
            {
                _onEntityChanged = null;
            }
            if(_onSelectedRecipientChanged!= null)
            {
                _onSelectedRecipientChanged = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
