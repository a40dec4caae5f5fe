/*
 * Lets a user compose a memo from the invoice screens, with recipient, category, title, message,
 * CC addresses and a target user picked from a lookup. The constructor stores the caller's
 * callbacks and flags, fills the recipient and category choices, registers validation rules and
 * builds a user lookup over every department. Property setters write into the memo fields
 * inherited from the base view model and then call the owner's change callback. The lookup's
 * selection handler fills the target user fields that the recipient and user rules check. Cleanup
 * drops the lookup, the lists and both callbacks before base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class CreateSalesMemoViewModel : InvoiceTemporaryMemoMainViewModel
    {
        #region Private Fields
        /// <summary>
        /// Used both by the CcEmail validation rule and by the add command, so an address that
        /// fails the rule is also never added to the CC list.
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
        private string _repliedToMemoId;
        private List<MemoRecipientType> _recipientList;
        private MemoRecipientType? _selectedRecipient;
        private List<MemoNoteTypeEnum> _memoNoteTypeList;
        private MemoNoteTypeEnum? _selectedMemoNoteType;
        private UserSearchResponse _selectedRecipientDetails;
        private string _ccEmail;
        private ObservableCollection<string> _toCCRecepients;
        private Common.Module.ViewModel.Lookups.UserLookupControlViewModel _usersLookup;
        private bool _isMemoCreatedForInvoiceRejection;
        private readonly bool _ismultiInvoice;

        private Action _onEntityChanged;
        /// <summary>
        /// Called with the new value each time SelectedRecipient actually changes; cleared in
        /// Cleanup.
        /// </summary>
        public Action<MemoRecipientType?> _onSelectedRecipientChanged;
        #endregion

        #region Public Properties
        public string RepliedToMemoId
        {
            get { return _repliedToMemoId; }
            set
            {
                // The owner's callback runs even when the value is unchanged, because its result
                // from Set is not checked.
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
            get { return Message; }
            set
            {
                Message = value;
                OnPropertyChanged();
            }
        }
        public List<MemoRecipientType> RecipientList
        {
            get { return _recipientList; }
            set { Set(() => RecipientList, ref _recipientList, value); }
        }
        public MemoRecipientType? SelectedRecipient
        {
            get { return _selectedRecipient; }
            set
            {
                if (Set(() => SelectedRecipient, ref _selectedRecipient, value))
                {
                    // Runs only when Set reports a real change, so picking the same recipient
                    // again does not notify the owner.
                    OnRecipientChanged();
                    OnPropertyChanged();
                }
            }
        }
        public List<MemoNoteTypeEnum> MemoNoteTypeList
        {
            get { return _memoNoteTypeList; }
            set { Set(() => MemoNoteTypeList, ref _memoNoteTypeList, value); }
        }
        public MemoNoteTypeEnum? SelectedMemoNoteType
        {
            get { return _selectedMemoNoteType; }

            set
            {
                if (Set(() => SelectedMemoNoteType, ref _selectedMemoNoteType, value))
                {
                    // Clearing the category clears the id but leaves IsReplied at its last value.
                    if (value == null)
                        MemoNoteTypeId = null;
                    else
                    {
                        MemoNoteTypeId = value.Value.GetKeyValue();
                        // IsReplied follows the category: Important gives true, Normal or Reply
                        // gives false.
                        IsReplied = value.Value.GetKeyValue() == MemoNoteTypeEnum.Important.GetKeyValue();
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
                if (Set(() => SelectedRecipientDetails, ref _selectedRecipientDetails, value))
                {
                    OnPropertyChanged();
                }
            }
        }
        public string CcEmail { get { return _ccEmail; } set { Set(() => CcEmail, ref _ccEmail, value); } }
        public ObservableCollection<string> ToCCRecipients
        {
            get { return _toCCRecepients; }
            set { Set(() => ToCCRecipients, ref _toCCRecepients, value); }
        }
        public Common.Module.ViewModel.Lookups.UserLookupControlViewModel UsersLookup
        {
            get { return _usersLookup; }
            set { Set(() => UsersLookup, ref _usersLookup, value); }
        }
        private RelayCommand _toItemAddedCommand;
        public RelayCommand ToItemAddedCommand
        {
            get { return _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients)); }
        }
        #endregion

        #region Contructors
        public CreateSalesMemoViewModel(INavigationContext navigationContext, Action onPropertyChangedAction, bool isMultiInvoice, string replyMemoId,
            Action<MemoRecipientType?> onSelectedRecipientChanged, bool isMemoCreatedForInvoiceRejection) : base(navigationContext)
        {
            // Drops any token left from before, then creates a fresh one for this instance.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            #region Initialize
            _isMemoCreatedForInvoiceRejection = isMemoCreatedForInvoiceRejection;
            _ismultiInvoice = isMultiInvoice;
            _repliedToMemoId = replyMemoId;
            _onEntityChanged = onPropertyChangedAction;
            _onSelectedRecipientChanged = onSelectedRecipientChanged;
            // Must run before the validation rules and the lookup are set up, since the recipient
            // rule reads SelectedRecipient against this list.
            BindRecipientList();
            // With a reply id this also preselects Reply, so the category rule passes without user
            // input.
            BindMemoNoteTypeList(_repliedToMemoId);
            ToCCRecipients = new ObservableCollection<string>();
            AddValidationRules();
            if (_isMemoCreatedForInvoiceRejection)
            {
                // For a rejection memo the category id and title are set on the model directly;
                // SelectedMemoNoteType stays null unless a reply id preselected it, which is why
                // the title and category rules skip this case.
                MemoNoteTypeId = MemoNoteTypeEnum.Normal.GetKeyValue();
                Entity.Title = "Invoice Rejected";
            }
            #endregion

            #region Lookup Control Definition
            #region Department Lookup
            var userDepartments = new List<UserDepartmentViewModel>();
            // Every Departments value, ordered by its description, becomes one selectable
            // department in the user lookup.
            var interestedDepartmentList = EnumsHelper.GetValues<Departments>().OrderBy(x => x.GetDescription()).ToList();
            interestedDepartmentList.ForEach(x => userDepartments.Add(new UserDepartmentViewModel(x, NavigationContext)));
            #endregion
            #region Lookup Control
            // The handler passed here is the only place that sets ToUserId and
            // SelectedRecipientDetails.
            UsersLookup = new Common.Module.ViewModel.Lookups.UserLookupControlViewModel(NavigationContext, userDepartments, null, UserLookupControl_SelectedItemChanged);
            #endregion
            #endregion
        }



        /// <summary>
        /// Design-time constructor with sample data; no validation rules, callbacks or lookup are
        /// created.
        /// </summary>
        public CreateSalesMemoViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            RecipientList = new List<MemoRecipientType>
            {
                MemoRecipientType.Master
            };
            SelectedRecipient = RecipientList.First();

            MemoNoteTypeList = new List<MemoNoteTypeEnum>
            {
                MemoNoteTypeEnum.Normal
            };
            SelectedMemoNoteType = MemoNoteTypeList.First();
            Title = "Testing Memo";
            Message = "This memo is only for the testing purpose.";
            CcEmail = "Team@mail.example";
        }
        #endregion

        #region Private Methods
        private void AddValidationRules()
        {
            // Each rule is added only if no rule for that property name exists yet.
            if (!ValidationRules.ContainsKey(nameof(CcEmail)))
            {
                ValidationRules.Add(nameof(CcEmail), () =>
                {
                    // Empty CC text is valid, since addresses are optional; only non-empty text
                    // must match the pattern.
                    if (!string.IsNullOrEmpty(CcEmail) && !_emailRegex.IsMatch(CcEmail))
                        return "Entered email address is invalid.";
                    return null;
                });
            }

            if (!ValidationRules.ContainsKey(nameof(MemoMessage)))
            {
                ValidationRules.Add(nameof(MemoMessage), () =>
                {
                    if (string.IsNullOrWhiteSpace(MemoMessage))
                        return "Message is mandatory.";
                    return null;
                });
            }

            if (!ValidationRules.ContainsKey(nameof(MemoTitle)))
            {
                ValidationRules.Add(nameof(MemoTitle), () =>
                {
                    // A rejection memo gets its title preset, so an empty title is accepted in
                    // that case.
                    if (string.IsNullOrEmpty(MemoTitle) && !_isMemoCreatedForInvoiceRejection)
                        return "Title is mandatory.";
                    return null;
                });
            }

            if (!ValidationRules.ContainsKey(nameof(SelectedRecipient)))
            {
                ValidationRules.Add(nameof(SelectedRecipient), () =>
                {
                    // Multi-invoice memos may have no recipient, but any chosen recipient also
                    // needs details, which come only from the lookup selection.
                    if (SelectedRecipient == null && !_ismultiInvoice)
                        return "Recipient is mandatory.";
                    if(SelectedRecipient !=null && SelectedRecipientDetails == null)
                        return "Recipient details not found.";
                    return null;
                });
            }

            if (!ValidationRules.ContainsKey(nameof(SelectedMemoNoteType)))
            {
                ValidationRules.Add(nameof(SelectedMemoNoteType), () =>
                {
                    if (SelectedMemoNoteType == null && !_isMemoCreatedForInvoiceRejection)
                        return "Category is mandatory.";
                    return null;
                });
            }
            if (!ValidationRules.ContainsKey(nameof(ToUserId)))
            {
                ValidationRules.Add(nameof(ToUserId), () =>
                {
                    // ToUserId == null alone already triggers the message, so a user must be
                    // picked whatever recipient type is chosen.
                    if (ToUserId == null && SelectedRecipient == MemoRecipientType.Custom || ToUserId == null)
                        return "User is mandatory.";
                    return null;
                });
            }

        }
        /// <summary>
        /// On Any Property Changed Trigger Associated Action
        /// </summary>
        private void OnPropertyChanged()
        {
            if (_onEntityChanged != null)
            {
                _onEntityChanged();
            }
        }



        /// <summary>
        /// Runs from ToItemAddedCommand: the trimmed text is added only if it matches the email
        /// pattern, and then CcEmail is cleared for the next entry; invalid text stays in the box
        /// and is not added.
        /// </summary>
        private void AddToSearchTextToToRecipients()
        {
            if (!string.IsNullOrWhiteSpace(CcEmail))
            {
                var ccEmailID = CcEmail.Trim();
                if (_emailRegex.IsMatch(ccEmailID))
                {
                    ToCCRecipients.Add(ccEmailID);
                    CcEmail = null;
                }
            }
        }
        private void OnRecipientChanged()
        {
            if (_onSelectedRecipientChanged != null)
            {
                _onSelectedRecipientChanged(SelectedRecipient);
            }
        }

        /// <summary>
        /// Without a reply id the user chooses between Normal and Important; with one, only Reply
        /// is offered and preselected.
        /// </summary>
        private void BindMemoNoteTypeList(string replyMemoId)
        {
            if (string.IsNullOrEmpty(replyMemoId))
            {
                MemoNoteTypeList = new List<MemoNoteTypeEnum>
                {
                     MemoNoteTypeEnum.Normal,
                     MemoNoteTypeEnum.Important,
                };
            }
            else
            {
                MemoNoteTypeList = new List<MemoNoteTypeEnum>
                {
                    MemoNoteTypeEnum.Reply
                };
                // Writes the backing field instead of the property, so the setter's IsReplied
                // update and the owner's callback do not run; the raise below still refreshes the
                // binding.
                _selectedMemoNoteType = MemoNoteTypeList.FirstOrDefault();
                Entity.MemoNoteTypeId = _selectedMemoNoteType.Value.GetKeyValue();
                RaisePropertyChanged(() => SelectedMemoNoteType);

            }
        }

        private void BindRecipientList()
        {
            // Fills the list only on first call, so an existing list is kept.
            if (RecipientList == null)
            {
                RecipientList = new List<MemoRecipientType>();

                RecipientList.Add(MemoRecipientType.Agent);
                RecipientList.Add(MemoRecipientType.Master);
                RecipientList.Add(MemoRecipientType.Supplier);
                RecipientList.Add(MemoRecipientType.Office);
                RecipientList.Add(MemoRecipientType.Custom);
            }
        }

        /// <summary>
        /// UserProfile which is selected from People Lookup
        /// </summary>
        /// <param name="selectedItem">Selected Item from the lookup <see cref="BaseScrollItem{UserSearchResponse}"/></param>
        private void UserLookupControl_SelectedItemChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            // A selection copies id, name and email into a new details object and the memo's
            // target user; clearing the lookup clears all three, so the recipient and user rules
            // fail again.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                SelectedRecipientDetails = new UserSearchResponse();
                ToUserId = selectedItem.Entity.UserId;
                ToUserName = selectedItem.Entity.UserName;
                SelectedRecipientDetails.UserId = selectedItem.Entity.UserId;
                SelectedRecipientDetails.UserName = selectedItem.Entity.UserName;
                SelectedRecipientDetails.UserEmail = selectedItem.Entity.UserEmail;
                // The setter raised its notice before the fields were filled in, so this raise
                // lets bindings read the filled values.
                RaisePropertyChanged(() => SelectedRecipientDetails);
            }
            else
            {
                SelectedRecipientDetails = null;
                ToUserId = null;
                ToUserName = null;
            }

        }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// Releases the lookup first, then empties and drops the lists and command, and finally
        /// clears both callbacks so the owner is no longer called back from this view model.
        /// </summary>
        public override void Cleanup()
        {
            #region Dispose Lookups
            if (_usersLookup != null)
            {
                // Items are cleaned before the lookup itself, then the reference is dropped so it
                // is not cleaned twice.
                _usersLookup.CleanupItems();
                _usersLookup.Cleanup();
                _usersLookup = null;
            }
            #endregion

            #region Cleanup Lists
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
            #endregion

            #region Cleanup Events
            if (_onEntityChanged != null)
                _onEntityChanged = null;
            if (_onSelectedRecipientChanged != null)
                _onSelectedRecipientChanged = null;
            #endregion
            base.Cleanup();
        }
        #endregion
    }
}
