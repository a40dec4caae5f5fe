/*
 * Drives a dialog that either disputes a non-PO invoice or resolves an existing dispute, then
 * sends that request to the accounts service. RefreshAsync reads a parameter dictionary and keeps
 * a reduced copy of the invoice. For an invoice already in dispute it fetches the stored
 * recipient; otherwise it loads the dispute reasons and the recipient choices. Picking a recipient
 * type fetches that recipient's details, while the Others type shows a user lookup whose selection
 * fills the same details object. Edits mark the model dirty, which enables SaveCommand, and Save
 * validates, builds the request and reports the outcome.
 */
#region Using
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
#endregion

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement.SubViewModels
{
    public class EntityDisputeNonPOInvoiceDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Set only once recipient details exist, so the view can hide the details panel while they
        /// are cleared or loading.
        /// </summary>
        private bool _showRecipientDetails;
        /// <summary>
        /// Pattern used for Cc addresses, both in the CcEmail validation rule and when an address
        /// is moved into ToCCRecipients, and also by ValidateEmail.
        /// </summary>
        private Regex _emailRegex;
        private UserLookupControlViewModel _usersLookup;
        private bool _isUserLookupVisible;
        private string _selectedUser;
        private bool _isDisputeResolved;
        /// <summary>
        /// Holds only the company id, header id and status copied in RefreshAsync; Save and the
        /// recipient lookup read their ids from here.
        /// </summary>
        EntityCostApprovalDetailsResult _invoiceToDispute;
        private string _comments;
        private List<MemoRecipientType> _recipientList;
        private MemoRecipientType? _selectedRecipient;
        private UserSearchResponse _selectedRecipientDetails;
        private string _ccEmail;
        private ObservableCollection<string> _toCCRecepients;
        private string _companyName;
        /// <summary>
        /// Callback passed in by the opener under the "Action" key; Save invokes it after a
        /// successful call so the caller can reload its items.
        /// </summary>
        private Action _refreshItems;
        private List<Lookup> _disputeReasonsList;
        private Lookup _selectedDisputedReason;

        #endregion

        #region Public Properties
        public bool ShowRecipientDetails
        {
            get
            {
                return _showRecipientDetails;
            }
            set
            {
                Set(() => ShowRecipientDetails, ref _showRecipientDetails, value);
            }
        }
        // Properties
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

        public bool IsUserLookupVisible
        {
            get
            {
                return _isUserLookupVisible;
            }
            set
            {
                Set(() => IsUserLookupVisible, ref _isUserLookupVisible, value);
            }
        }

        public string SelectedUser
        {
            get
            {
                return _selectedUser;
            }
            set
            {
                Set(() => SelectedUser, ref _selectedUser, value);
            }
        }

        public bool IsDisputeResolved
        {
            get
            {
                return _isDisputeResolved;
            }
            set
            {
                Set(() => IsDisputeResolved, ref _isDisputeResolved, value);
            }
        }

        public string Comments
        {
            get
            {
                return _comments;
            }
            set
            {
                Set(() => Comments, ref _comments, value);
                // Typing a comment makes the model dirty, and CanSave returns exactly IsDirty, so
                // this is what first enables the save button.
                if (!IsDirty)
                    AddIsDirty();
                RaiseCommandChanges();
            }
        }

        public List<MemoRecipientType> RecipientList
        {
            get
            {
                return _recipientList;
            }
            set
            {
                Set(() => RecipientList, ref _recipientList, value);
            }
        }
        public MemoRecipientType? SelectedRecipient
        {
            get
            {
                return _selectedRecipient;
            }
            set
            {
                // Assigned directly rather than through Set, so OnRecipientChanged runs and a new
                // lookup starts even when the same value is chosen again.
                _selectedRecipient = value;
                if (!IsDirty)
                    AddIsDirty();
                // Clears the previous recipient details before the property change is raised; for
                // a non-Others type it also starts an async fetch that fills
                // SelectedRecipientDetails later.
                OnRecipientChanged();
                RaiseCommandChanges();
                RaisePropertyChanged(() => SelectedRecipient);
            }
        }
        public UserSearchResponse SelectedRecipientDetails
        {
            get
            {
                return _selectedRecipientDetails;
            }
            set
            {
                // Set returns true only when the reference changes, so mutating the existing
                // object, as the lookup handler does, needs its own RaisePropertyChanged.
                if (Set(() => SelectedRecipientDetails, ref _selectedRecipientDetails, value))
                    RaiseCommandChanges();
            }
        }
        public string CcEmail
        {
            get
            {
                return _ccEmail;
            }
            set
            {
                Set(() => CcEmail, ref _ccEmail, value);
            }
        }
        public ObservableCollection<string> ToCCRecipients
        {
            get
            {
                return _toCCRecepients;
            }
            set
            {
                Set(() => ToCCRecipients, ref _toCCRecepients, value);
            }
        }

        /// <summary>
        /// Never assigned in this class; Cleanup still checks it and calls its Cleanup when it is
        /// set.
        /// </summary>
        public CalloutViewModel<string, CompanyEntityDetails> SupplierDetail { get; private set; }

        public List<Lookup> DisputeReasonsList
        {
            get
            {
                return _disputeReasonsList;
            }
            set
            {
                Set(() => DisputeReasonsList, ref _disputeReasonsList, value);
            }
        }
        public Lookup SelectedDisputedReason
        {
            get
            {
                return _selectedDisputedReason;
            }
            set
            {
                Set(() => SelectedDisputedReason, ref _selectedDisputedReason, value);
                if (!IsDirty)
                    AddIsDirty();
                RaiseCommandChanges();
            }
        }
       
        #endregion
        #region Commands

        private RelayCommand _toItemAddedCommand;
        public RelayCommand ToItemAddedCommand
        {
            get
            {
                // Created lazily on first binding; the command moves the typed Cc address into
                // ToCCRecipients.
                return _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients));
            }
        }
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Enabled only while IsDirty; RaiseCommandChanges re-queries it whenever a tracked
                // field changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Overrides
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // Created before anything else so AddToSearchTextToToRecipients has a collection
                // to add to.
                ToCCRecipients = new ObservableCollection<string>();

                // Expects a dictionary with the keys SelectedInvoiceDetail, EntityCompanyName,
                // IsDisputeResolved, Action and InvoiceTitle; a missing key or a wrong value type
                // throws from the indexer or the casts.
                Dictionary<string, object> input = parameter as Dictionary<string, object>;
                var invoiceApprovalDetail = (EntityCostApprovalDetailsResult)input["SelectedInvoiceDetail"];
                _companyName = (string)input["EntityCompanyName"];             
                IsDisputeResolved = (bool)input["IsDisputeResolved"];
                _refreshItems = (Action)input["Action"];

                // A fresh object holding just three fields, so later changes made by the caller to
                // its own detail object are not seen here.
                _invoiceToDispute = new EntityCostApprovalDetailsResult();
                _invoiceToDispute.AccountingCompanyId = invoiceApprovalDetail.AccountingCompanyId;
                _invoiceToDispute.InvoiceHeaderId = invoiceApprovalDetail.InvoiceHeaderId;
                _invoiceToDispute.InvoiceHeaderStatus = invoiceApprovalDetail.InvoiceHeaderStatus;
                if (invoiceApprovalDetail != null)
                {
                    Title = (string)input["InvoiceTitle"];
                    // An invoice already in dispute has a fixed recipient, fetched from the
                    // service; no reasons or recipient types are loaded for it.
                    if (invoiceApprovalDetail.InvoiceHeaderStatus == InvoiceStatus.DISPUTE)
                        await SetDisputeRecipient(invoiceApprovalDetail.InvoiceHeaderId);                        
                    else
                    {
                        await GetDisputeReasons();
                        BindRecipientList();
                    }
                }
                // Builds one lookup department per Departments value, sorted by description text,
                // for the Others user search.
                var departments = EnumsHelper.GetValues<Departments>().OrderBy(x => EnumsHelper.GetDescription(x)).ToList();
                var userDepartments = new List<UserDepartmentViewModel>();
                departments.ForEach(x => userDepartments.Add(new UserDepartmentViewModel(x, NavigationContext)));
                // UserLookupControl_SelectedItemChanged is passed as the selection callback, so
                // picks in the lookup flow into SelectedRecipientDetails.
                UsersLookup = new UserLookupControlViewModel(NavigationContext, userDepartments, null, UserLookupControl_SelectedItemChanged);

                // Runs last because the rules it adds depend on IsDisputeResolved and the invoice
                // status set above.
                AddValidationRules();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Null until SaveCommand is first read, so there may be no command to notify yet.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Blocks closing the dialog while any service call has the busy flag raised.
            return !IsBusy;
        }

        #endregion

        #region Methods
        private async void Save()
        {
            // Validate runs every registered rule; with no comments, for example, the Comments
            // rule returns "Comment is mandatory." and nothing is sent.
            if (CanSave() && Validate())
            {
                if (SelectedRecipientDetails == null)
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.ERROR, "Recipient Details Not Found.");
                    return;
                }
                // Save goes ahead only when the Cc box is empty; any text still in it, valid or
                // not, produces the error in the else branch. An address is added to the list only
                // through ToItemAddedCommand, which clears the box.
                if (string.IsNullOrWhiteSpace(CcEmail))
                {
                    AddIsBusy();
                    EntityDisputeInvoiceRequest disputeInvoiceRequest = new EntityDisputeInvoiceRequest();
                    // Disputing prefixes the chosen reason: reason "Wrong amount" with comments
                    // "see page 2" gives "Wrong amount - see page 2". Resolving sends the comments
                    // alone.
                    disputeInvoiceRequest.Reason = IsDisputeResolved ? Comments : SelectedDisputedReason.Description + " - " + Comments;
                    disputeInvoiceRequest.IsDisputeResolved = _isDisputeResolved;
                    disputeInvoiceRequest.CompanyName = _companyName;
                    disputeInvoiceRequest.InvoiceHeaderId = _invoiceToDispute.InvoiceHeaderId;
                    disputeInvoiceRequest.RecipientUserId = SelectedRecipientDetails != null ? SelectedRecipientDetails.UserId : null;
                    disputeInvoiceRequest.RecipientCompanyId = SelectedRecipientDetails != null ? SelectedRecipientDetails.ExternalUserId : null;
                    disputeInvoiceRequest.RecipientName = SelectedRecipientDetails != null ? SelectedRecipientDetails.UserName : null;
                    disputeInvoiceRequest.RecipientEmail = SelectedRecipientDetails != null ? SelectedRecipientDetails.UserEmail : null;
                    if (ToCCRecipients != null && ToCCRecipients.Any())
                    {
                        // Copies the observable collection into a plain list; an empty collection
                        // is sent as null rather than an empty list.
                        disputeInvoiceRequest.CCRecipients = ToCCRecipients.ToList<string>();
                    }
                    else
                    {
                        disputeInvoiceRequest.CCRecipients = null;
                    }
                    // Replaces the shared current token so this call gets its own token.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    bool result = false;
                    try
                    {
                        result = await VMService.DataService.AccountsServiceCoreAPI.EntityDisputeOrResolveDisputeInv(disputeInvoiceRequest, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    if (result)
                    {
                        // The dispute is saved even when the recipient has no email; the user is
                        // told that no mail went out, and the success message still follows.
                        if (string.IsNullOrEmpty(disputeInvoiceRequest.RecipientEmail))
                        {
                            VMService.DialogService.Alert("The memo has been recorded but not sent by mail.");
                        }
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.INFORMATION, disputeInvoiceRequest.IsDisputeResolved ? $"Invoice dispute resolved successfully." : $"Invoice disputed successfully.");
                        // The caller's list is refreshed before the dialog closes itself.
                        _refreshItems();
                        CloseAfterSave();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.ERROR, disputeInvoiceRequest.IsDisputeResolved ? $"Could not resolve dispute." : $"Could not dispute invoice.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.ERROR, $"Entered Cc Email '{CcEmail}' is invalid.");
                }
            }           
        }

        private bool CanSave()
        {
            // Only dirtiness is checked here; field rules are left to Validate in Save so the
            // button stays clickable and can show their messages.
            return IsDirty;
        }

        private void AddValidationRules()
        {
            // Each rule is added only if its key is absent, so a second RefreshAsync does not
            // register duplicates.
            if (!ValidationRules.ContainsKey(nameof(SelectedUser)))
            {
                ValidationRules.Add(nameof(SelectedUser), () =>
                {
                       // Applies only to the Others type. "Select valid user." means text was
                       // typed in the lookup but no user was picked; "User is mandatory." means
                       // nothing was picked and the search box is empty.
                       if (SelectedRecipient != null && SelectedRecipient == MemoRecipientType.Others)
                    {
                        if (string.IsNullOrWhiteSpace(SelectedUser) && UsersLookup != null && !string.IsNullOrWhiteSpace(UsersLookup.CurrentTextSearch))
                        {
                            return "Select valid user.";
                        }
                        else if (string.IsNullOrWhiteSpace(SelectedUser) && UsersLookup != null)
                        {
                            return "User is mandatory.";
                        }
                    }
                    return null;
                });
            }
            if (!IsDisputeResolved)
            {
                // An invoice already in dispute gets no recipient choice, so the recipient rule is
                // only added for other statuses.
                if (_invoiceToDispute != null && _invoiceToDispute.InvoiceHeaderStatus != InvoiceStatus.DISPUTE)
                {
                    if (!ValidationRules.ContainsKey(nameof(SelectedRecipient)))
                    {
                        ValidationRules.Add(nameof(SelectedRecipient), () =>
                        {
                            if (SelectedRecipient == null)
                            {
                                return "Recipient is mandatory.";
                            }
                            return null;
                        });
                    }
                }
            }
            if (!ValidationRules.ContainsKey(nameof(Comments)))
            {
                ValidationRules.Add(nameof(Comments), () =>
                {
                    // IsNullOrEmpty is used, so a comment of only spaces passes this rule.
                    if (string.IsNullOrEmpty(Comments))
                    {
                        return "Comment is mandatory.";
                    }
                    return null;
                });
            }
            if (!ValidationRules.ContainsKey(nameof(CcEmail)))
            {
                ValidationRules.Add(nameof(CcEmail), () =>
                {
                    // An empty box is valid; only a non-empty value that the pattern rejects
                    // fails.
                    if (!string.IsNullOrEmpty(CcEmail) && !_emailRegex.IsMatch(CcEmail))
                    {
                        return "Entered email address is invalid.";
                    }
                    return null;
                });
            }
            // Resolving a dispute needs no reason, so the reason rule is only added when
            // disputing.
            if (!IsDisputeResolved)
            {
                if (!ValidationRules.ContainsKey(GetPropertyName(() => SelectedDisputedReason)))
                {
                    ValidationRules.Add(GetPropertyName(() => SelectedDisputedReason), () =>
                    {
                        if (SelectedDisputedReason == null)
                        {
                            return "Reason is mandatory.";
                        }
                        return null;
                    });
                }
            }
           
        }

        private void UserLookupControl_SelectedItemChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            // The lookup's result is copied into a details object, reusing the current one if
            // present, so ExternalUserId is not set from the lookup.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                if (SelectedRecipientDetails == null)
                {
                    SelectedRecipientDetails = new UserSearchResponse();
                }
                SelectedRecipientDetails.UserId = selectedItem.Entity.UserId;
                SelectedRecipientDetails.UserName = selectedItem.Entity.UserName;
                SelectedRecipientDetails.UserEmail = selectedItem.Entity.UserEmail;
                RaisePropertyChanged(() => SelectedRecipientDetails);
                ShowRecipientDetails = true;
            }
            else
            {
                // Clearing the lookup also drops the recipient, which makes Save stop with
                // "Recipient Details Not Found."
                ShowRecipientDetails = false;
                SelectedRecipientDetails = null;
            }
            // Feeds the SelectedUser validation rule, with an empty string meaning that no user is
            // picked.
            SelectedUser = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.UserName : "";
        }

        private void AddToSearchTextToToRecipients()
        {
            // Runs first so an invalid address shows the CcEmail rule message in the view.
            Validate();
            if (!string.IsNullOrWhiteSpace(CcEmail))
            {
                // Marks dirty even when the address is then rejected by the pattern.
                AddIsDirty();
                RaiseCommandChanges();
                string ccEmail = CcEmail.Trim();
                if (_emailRegex.IsMatch(ccEmail))
                {
                    // The trimmed text is added without a duplicate check, and the box is cleared
                    // only on success so a rejected address stays for editing.
                    ToCCRecipients.Add(ccEmail);
                    CcEmail = null;
                }
            }
        }

        private async Task SetDisputeRecipient(string invoiceHeaderId)
        {
            ShowRecipientDetails = false;
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                SelectedRecipientDetails = await VMService.DataService.AccountsServiceCoreAPI
                    .GetEntityDisputeInvRecipient(invoiceHeaderId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
                // Checked in finally, so the details panel appears whenever a recipient came back,
                // and stays hidden if the call was cancelled.
                if (SelectedRecipientDetails != null)
                {
                    ShowRecipientDetails = true;
                }
            }
        }

        /// <summary>
        /// Async void, so callers such as the SelectedRecipient setter do not wait for the fetch
        /// and exceptions other than cancellation are not caught here.
        /// </summary>
        private async void OnRecipientChanged()
        {
            // Any earlier recipient is dropped first, so stale details never remain after the type
            // changes.
            if (SelectedRecipientDetails != null)
                SelectedRecipientDetails = null;
            if (UsersLookup != null)
            {
                UsersLookup.SelectedItem = null;
            }
            ShowRecipientDetails = false;
            // Others defers to the user lookup, and details then come from
            // UserLookupControl_SelectedItemChanged.
            if (SelectedRecipient != null && SelectedRecipient == MemoRecipientType.Others)
            {
                IsUserLookupVisible = true;
                UsersLookup.SelectedItem = null;
            }
            else if (SelectedRecipient != null)
            {

                try
                {
                    AddIsBusy();
                    IsUserLookupVisible = false;
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // The service resolves the recipient from the company, the invoice and the
                    // chosen type, such as BillAttentionTo or ofAccount.
                    InvoiceMemoRecipientRequest request = new InvoiceMemoRecipientRequest() { CoyId = _invoiceToDispute.AccountingCompanyId, InvoiceHeaderId = _invoiceToDispute.InvoiceHeaderId, Recipient = SelectedRecipient.Value };
                    SelectedRecipientDetails = await VMService.DataService.AccountsServiceCoreAPI
                        .GetEntityInvoiceMemoRecipientDetail(request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();

                }
                if (SelectedRecipientDetails != null)
                {
                    // A recipient without a usable email is still shown; the user is asked to add
                    // a Cc address instead.
                    if (!ValidateEmail(SelectedRecipientDetails.UserEmail))
                    {
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.ERROR, "Recipient email not found. Please enter Cc email.");
                    }
                    ShowRecipientDetails = true;
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.ERROR, "Recipient Details Not Found.");
                }
            }
        }

        /// <summary>
        /// Returns true only for a non-blank address of at least five characters that the pattern
        /// matches in full. A partial match gives a Value different from the input and fails.
        /// </summary>
        private bool ValidateEmail(string email)
        {
            if (!string.IsNullOrWhiteSpace(email))
            {
                Match match = _emailRegex.Match(email ?? "");
                if (match.Value != email || email.Length < 5)
                {
                    return false;
                }
                else
                { return true; }
            }
            else if (string.IsNullOrWhiteSpace(email))
            {
                return false;
            }
            else
            { return true; }
        }

        private void BindRecipientList()
        {
            // Fixed set of three recipient types offered when disputing; Others switches the view
            // to the user lookup.
            RecipientList = new List<MemoRecipientType>() { MemoRecipientType.BillAttentionTo, MemoRecipientType.ofAccount, MemoRecipientType.Others };
        }

        private async Task GetDisputeReasons()
        {
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                // Reads the current token after releasing it, unlike the other calls, which create
                // a new one.
                var token = GetCurrentCancellationToken();
                // The false argument is passed straight to the service; the result becomes the
                // source for the reason picker.
                DisputeReasonsList = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceDisputedReasons(false, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            // Drops references and cleans up the child lookup so the dialog holds no data or
            // callbacks after closing; base.Cleanup runs last.
            if (_invoiceToDispute != null)
                _invoiceToDispute = null;
            if (_usersLookup != null)
            {
                _usersLookup.Cleanup();
                _usersLookup = null;
            }
            if (_recipientList != null)
            {
                // Lists are cleared before being dropped, so anything else holding the same list
                // instance also sees it emptied.
                _recipientList.Clear();
                _recipientList = null;
            }
            if (_toCCRecepients != null)
                _toCCRecepients = null;
            _selectedRecipient = null;
            _selectedRecipientDetails = null;
            _toItemAddedCommand = null;
            _saveCommand = null;
            _emailRegex = null;
            if (_refreshItems != null)
                _refreshItems = null;
            if (_disputeReasonsList != null)
            {
                _disputeReasonsList.Clear();
                _disputeReasonsList = null;
            }
            if (_selectedDisputedReason != null)
                _selectedDisputedReason = null;
            if (SupplierDetail != null)
            {
                SupplierDetail.Cleanup();
                SupplierDetail = null;
            }
            base.Cleanup();
           
        }
        #endregion
    }
}
