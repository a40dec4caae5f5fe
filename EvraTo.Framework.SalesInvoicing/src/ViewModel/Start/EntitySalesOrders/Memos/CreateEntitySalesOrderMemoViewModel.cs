/*
 * Builds a memo on a sales order, saves it and then emails it. RefreshAsync reads the company,
 * order and memo ids from a navigation dictionary. It then loads four things at once: the order
 * notes, the memo categories, the roles that hold sales-order authorisation rights, and the
 * current user's email address. Picking a recipient decides how the addressee is found: Supervisor
 * needs a user picked in the lookup, the sales order creator is resolved from the order, and any
 * other role gathers the emails of the company's users in that role. Save validates and stores the
 * memo; on success it sends the email with the returned memo id, broadcasts refresh messages and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Approval;
using EvraTo.Contracts.Custom.Common;
using System.Text.RegularExpressions;
using EvraTo.Framework.Common.Model.SalesOrder;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using EvraTo.Contracts.Custom.General;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;


namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Memos
{
    public class CreateEntitySalesOrderMemoViewModel : BaseNavigationViewModel
    {
        #region local fields

        /// <summary>
        /// Set from the RefreshAsync parameter dictionary. When a key is missing the field becomes
        /// null, yet later service calls still receive it.
        /// </summary>
        string _coyId;
        string _orderNo;
        /// <summary>
        /// Identifier of the memo being replied to; SaveAsync sends it as RepliedToMemoId.
        /// </summary>
        string _somId;
        string _sloId;
        /// <summary>
        /// _userId, _memoTo and _roleIdentifier are filled by SaveAsync just before the request is
        /// built. Either the user pair or the role identifier is set, never both.
        /// </summary>
        string _userId;
        string _roleIdentifier;
        string _memoTo;
        /// <summary>
        /// Sender address loaded by GetUserEmail and used as FromEmailAddress in Send. It stays
        /// null if the current user or their details cannot be loaded.
        /// </summary>
        string _userEmailId;
        /// <summary>
        /// Identifier returned by a successful save; Send passes it with the email so the mail is
        /// linked to the stored memo.
        /// </summary>
        string _memoId;
        /// <summary>
        /// Result of the latest completed GetUserEmailDetails call. In role-based mode Send uses
        /// its addresses as the To list.
        /// </summary>
        List<UserEmailDetailResponse> _userEmail;
        /// <summary>
        /// Case-insensitive email pattern shared by the CcEmail validation rule and by
        /// AddToSearchTextToToRecipients.
        /// </summary>
        readonly Regex _emailRegex = new Regex(@"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);

        #endregion

        #region observable raisers

        /// <summary>
        /// Filled by GetRoleDetails with the authorised roles, followed by the Supervisor and
        /// SalesOrderCreator entries.
        /// </summary>
        SpecialisedObservableCollection<RoleDetailResponse> _recipientList;
        public SpecialisedObservableCollection<EvraTo.Framework.Common.Model.Security.RoleDetailResponse> RecipientList
        {
            get { return _recipientList; }
            set { Set(() => RecipientList, ref _recipientList, value); }
        }

        RoleDetailResponse _selectedRecipient;
        public RoleDetailResponse SelectedRecipient
        {
            get { return _selectedRecipient; }
            set
            {
                // Set returns true only when the value really changes, so choosing the same role
                // again triggers no lookups. Clearing to null marks the view dirty but starts no
                // lookup.
                if (Set(() => SelectedRecipient, ref _selectedRecipient, value))
                {
                    if (!IsDirty)
                        AddIsDirty();

                    if (value != null)
                        OnRecipientChanged();
                }
            }
        }

        /// <summary>
        /// Created in Initialise with SelectedUserChanged as its selection callback; it is the
        /// source of the Supervisor recipient.
        /// </summary>
        UserLookupControlViewModel _usersLookup;
        public UserLookupControlViewModel UsersLookup
        {
            get { return _usersLookup; }
            set { Set(() => UsersLookup, ref _usersLookup, value); }
        }

        bool _isUserLookupVisible;
        public bool IsUserLookupVisible
        {
            get { return _isUserLookupVisible; }
            set { Set(() => IsUserLookupVisible, ref _isUserLookupVisible, value); }
        }

        string _selectedUser;
        /// <summary>
        /// Display name of the user picked in the lookup. Its validation rule applies only when the
        /// recipient is Supervisor.
        /// </summary>
        public string SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                Set(() => SelectedUser, ref _selectedUser, value);
            }
        }

        List<Lookup> _categories;
        public List<Lookup> Categories
        {
            get { return _categories; }
            set { Set(() => Categories, ref _categories, value); }
        }

        string _categoryId;
        /// <summary>
        /// Preset to the first category when replying to a pending memo; otherwise the user must
        /// choose one.
        /// </summary>
        public string CategoryId
        {
            get { return _categoryId; }
            set { Set(() => CategoryId, ref _categoryId, value); }
        }

        bool _isReplyPending;
        public bool IsReplyPending
        {
            get { return _isReplyPending; }
            set { Set(() => IsReplyPending, ref _isReplyPending, value); }
        }

        string _memoTitle;
        public string MemoTitle
        {
            get { return _memoTitle; }
            set { Set(() => MemoTitle, ref _memoTitle, value); }
        }

        string _memoMessage;
        public string MemoMessage
        {
            get { return _memoMessage; }
            set { Set(() => MemoMessage, ref _memoMessage, value); }
        }

        UserSearchResponse _selectedRecipientDetails;
        /// <summary>
        /// Single-user addressee used when IsSalesInvoiceAuthorisation is false. It is filled from
        /// the lookup for Supervisor or from the order for the creator.
        /// </summary>
        public UserSearchResponse SelectedRecipientDetails
        {
            get { return _selectedRecipientDetails; }
            set
            {
                if (Set(() => SelectedRecipientDetails, ref _selectedRecipientDetails, value))
                {
                    if (!IsDirty)
                        AddIsDirty();
                }
            }
        }

        string _ccEmail;
        /// <summary>
        /// Text typed for a CC address; ToItemAddedCommand moves it into ToCCRecipients once it
        /// matches the email pattern.
        /// </summary>
        public string CcEmail
        {
            get { return _ccEmail; }
            set
            {
                Set(() => CcEmail, ref _ccEmail, value);
            }
        }

        bool _isSalesInvoiceAuthorisation;
        /// <summary>
        /// True when a real authorisation role is chosen, as opposed to the two extra entries. It
        /// switches SaveAsync and Send from single-user to role-based addressing.
        /// </summary>
        public bool IsSalesInvoiceAuthorisation
        {
            get { return _isSalesInvoiceAuthorisation; }
            set { Set(() => IsSalesInvoiceAuthorisation, ref _isSalesInvoiceAuthorisation, value); }
        }

        string _selectedRecipientDetailsUserEmail;
        /// <summary>
        /// Comma-separated display of every address in the chosen role. OnRecipientChanged resets
        /// it to null before each lookup.
        /// </summary>
        public string SelectedRecipientDetailsUserEmail
        {
            get { return _selectedRecipientDetailsUserEmail; }
            set { Set(() => SelectedRecipientDetailsUserEmail, ref _selectedRecipientDetailsUserEmail, value); }
        }

        ObservableCollection<string> _toCCRecipients;
        public ObservableCollection<string> ToCCRecipients
        {
            get { return _toCCRecipients; }
            set { Set(() => ToCCRecipients, ref _toCCRecipients, value); }
        }

        string _orderNotes;
        public string OrderNotes
        {
            get { return _orderNotes; }
            set { Set(() => OrderNotes, ref _orderNotes, value); }
        }

        bool _includeOrderNotes;
        public bool IncludeOrderNotes
        {
            get { return _includeOrderNotes; }
            set
            {
                // Any change marks the view dirty and refreshes SaveCommand, because CanSave
                // depends only on IsDirty. Toggling the option is enough to enable saving.
                if (Set(() => IncludeOrderNotes, ref _includeOrderNotes, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        #endregion

        #region commands

        RelayCommand _toItemAddedCommand;
        public RelayCommand ToItemAddedCommand
        {
            // Created on first access and reused until Cleanup clears it.
            get { return _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients)); }
        }

        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // The CanSave predicate keeps the command disabled until something has changed.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #region constructors

        public CreateEntitySalesOrderMemoViewModel() : base("Create Memo", "Create Memo", null)
        {
        }

        #endregion

        #region base overrides

        protected override void Initialise()
        {
            // Starts empty; GetRoleDetails adds to it after the authorisation lookup.
            RecipientList = new SpecialisedObservableCollection<RoleDetailResponse>();      

            // The departments are ordered by their description text, so the lookup shows them
            // alphabetically by display name rather than by enum value.
            var departments = EnumsHelper.GetValues<Departments>().OrderBy(x => EnumsHelper.GetDescription(x)).ToList();
            List<UserDepartmentViewModel> departmentList = new List<UserDepartmentViewModel>();
            departments.ForEach(x => departmentList.Add(new UserDepartmentViewModel(x, NavigationContext)));

            UsersLookup = new UserLookupControlViewModel(NavigationContext, departmentList, null, SelectedUserChanged);
            ToCCRecipients = new ObservableCollection<string>();
        }

        public override async Task RefreshAsync(object parameter)
        {
            var param = parameter as Dictionary<string, object>;
            // A parameter that is not a dictionary leaves the ids and IsReplyPending as they were.
            if (param != null)
            {
                _coyId = param.ContainsKey("CoyId") ? Convert.ToString(param["CoyId"]) : null;
                _orderNo = param.ContainsKey("OrderNumber") ? Convert.ToString(param["OrderNumber"]) : null;
                _somId = param.ContainsKey("SomId") ? Convert.ToString(param["SomId"]) : null;
                _sloId = param.ContainsKey("SloId") ? Convert.ToString(param["SloId"]) : null;
                // Must be set before the loads start, because GetMemoTypesAsync sends this flag in
                // its request.
                IsReplyPending = param.ContainsKey("IsReplyPending") ? Convert.ToBoolean(param["IsReplyPending"]) : false;
            }

            ReleaseCurrentCancelationToken();
            // One token is shared by the four loads below.
            var token = GetCurrentCancellationToken();

            // The four loads run concurrently. Each one catches OperationCanceledException itself,
            // so a cancelled load leaves its target unset instead of faulting WhenAll.
            await Task.WhenAll(
                GetOrderNotesAsync(token),
                GetMemoTypesAsync(token),
                GetRoleForAuthorisation(token),
                GetCurrentUser(token));

            // Rules are registered only after the loads have finished and the recipient and
            // category lists are in place.
            AddValidationRules();
        }

        public override void RaiseCommandChanges()
        {
            // SaveCommand is the only command with a CanExecute predicate, so it is the only one
            // refreshed.
            _saveCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Asks for authorisation rights on Sales Orders in the Sales Invoicing module. When there
        /// are none, or the call is cancelled, no role details are requested and RecipientList
        /// stays empty, without even the Supervisor and creator entries.
        /// </summary>
        async Task GetRoleForAuthorisation(CancellationToken token)
        {
            List<AuthorizationRightsResponse> orderAuthorisationRights = null;

            AddIsBusy();

            try
            {
                orderAuthorisationRights = await VMService.DataService.SSSharedAPI.GetAuthorizationRights(new Framework.Common.Model.SharedAPI.GetMaxAuthLevelOfUserByWorkRequest
                {
                    Module = ModuleEnum.Sales_Invoicing,
                    Functionality = WorkFlowFunctionalityEnum.Sales_Orders
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (orderAuthorisationRights != null && orderAuthorisationRights.Any())
            {
                await GetRoleDetails(orderAuthorisationRights, token);
            }
        }

        async Task GetRoleDetails(List<AuthorizationRightsResponse> orderAuthorisationRights, CancellationToken token)
        {
            // Null role identifiers are dropped and duplicates merged; for example, rights with
            // roles R1, R1, null and R2 give the request [R1, R2].
            var roleIds = orderAuthorisationRights.Where(x => x.RoleIdentifier != null).Select(x => x.RoleIdentifier).Distinct().ToList();

            var request = new RoleDetailRequest
            {
                roleIdentifiers = roleIds,
            };

            List<RoleDetailResponse> response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VSSSecurityAPI.GetRoleDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The two extra entries are added only when some role details come back. Their
            // roleName and roleIdentifier are both the enum key, and OnRecipientChanged and
            // GetUserEmailDetails compare roleName against that key.
            if(response!=null && response.Any() && RecipientList!=null)
            {
                RecipientList.AddRange(response);
                RecipientList.Add(new RoleDetailResponse
                {
                    roleName = EnumsHelper.GetKeyValue(MemoRecipientType.Supervisor),
                    roleIdentifier = EnumsHelper.GetKeyValue(MemoRecipientType.Supervisor)
                });
                RecipientList.Add(new RoleDetailResponse
                {
                    roleName = EnumsHelper.GetKeyValue(MemoRecipientType.SalesOrderCreator),
                    roleIdentifier = EnumsHelper.GetKeyValue(MemoRecipientType.SalesOrderCreator)
                });
            }
        }

        /// <summary>
        /// Loads the memo categories. The IsReplyPending flag is passed to the service, so the list
        /// can differ when replying.
        /// </summary>
        async Task GetMemoTypesAsync(CancellationToken token)
        {
            List<Lookup> categories = null;

            AddIsBusy();

            try
            {
                categories = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderMemoType(new GetSalesOrderNoteTypesRequest
                {
                    IsReplyPending = this.IsReplyPending
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (categories != null && categories.Any())
            {
                Categories = categories;
                // When replying, the first returned category is preselected so the category rule
                // passes without user input.
                if (IsReplyPending)
                {
                    CategoryId = Categories.FirstOrDefault().Identifier;
                }
            }
        }

        /// <summary>
        /// Loads the order's general details only to show its note; the note is sent by mail only
        /// when IncludeOrderNotes is set.
        /// </summary>
        async Task GetOrderNotesAsync(CancellationToken token)
        {
            SalesOrderGeneralDetail salesOrderDetail = null;
            AddIsBusy();

            try
            {
                salesOrderDetail = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderGeneralDetail(_coyId, _orderNo, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if(salesOrderDetail!=null)
            {
                OrderNotes = salesOrderDetail.Note;
            }
        }

        /// <summary>
        /// Runs from the SelectedRecipient setter and routes the chosen role to one of three
        /// addressing modes: the order creator, a Supervisor picked by hand, or every user of an
        /// authorised role.
        /// </summary>
        async void OnRecipientChanged()
        {
            if (SelectedRecipient != null)
            {
                SelectedRecipientDetailsUserEmail = null;
                
                if(SelectedRecipient.roleName == EnumsHelper.GetKeyValue(MemoRecipientType.Supervisor) || SelectedRecipient.roleName == EnumsHelper.GetDescription(MemoRecipientType.SalesOrderCreator))
                {
                    if (SelectedRecipient.roleName == EnumsHelper.GetKeyValue(MemoRecipientType.SalesOrderCreator))
                    {
                        // Creator mode: the lookup is hidden and cleared, and the creator's user
                        // id is resolved from the order to fill SelectedRecipientDetails.
                        IsUserLookupVisible = false;
                        IsSalesInvoiceAuthorisation = false;
                        UsersLookup.SelectedItem = null;
                        await GetUserIdForSalesOrderCreator();
                    }
                    else if (SelectedRecipient.roleName == EnumsHelper.GetKeyValue(MemoRecipientType.Supervisor))
                    {
                        // Supervisor mode: the lookup is shown, and the previous addressee is
                        // cleared so that only a user picked in the lookup can satisfy Save.
                        IsUserLookupVisible = true;
                        IsSalesInvoiceAuthorisation = false;
                        SelectedRecipientDetails = null;
                    }                
                }

                else
                {
                    if (SelectedRecipient.roleName != EnumsHelper.GetKeyValue(MemoRecipientType.Supervisor))
                    {
                        // Role mode: single-user state is cleared. Save then needs no addressee
                        // because IsSalesInvoiceAuthorisation is true.
                        IsSalesInvoiceAuthorisation = true;
                        IsUserLookupVisible = false;
                        UsersLookup.SelectedItem = null;
                        SelectedRecipientDetails = null;
                    }                        

                    // Collects the addresses of every company user in the selected role into
                    // SelectedRecipientDetailsUserEmail and _userEmail.
                    await GetUserIdsFromUserAccountingCompanyByCoyId();

                }              
            }
            
            // Raised again after the async lookups so the view and validation see the final state,
            // then the Save button state is refreshed.
            RaisePropertyChanged(() => SelectedRecipient);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets all user ids linked to the company and then narrows them to the selected role. The
        /// role filter is applied by GetUserEmailDetails through roleIdentifiers rather than here.
        /// </summary>
        async Task GetUserIdsFromUserAccountingCompanyByCoyId()
        {
            List<string> selectedRoleUserIds = null; 
            
            AddIsBusy();

            try
            {
                // Uses the current view token, not the one from RefreshAsync, because this runs
                // later in response to a selection.
                selectedRoleUserIds = await VMService.DataService.AccountsServiceCoreAPI.GetUserIdsFromUserAccountingCompanyByCoyId(_coyId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (selectedRoleUserIds != null && selectedRoleUserIds.Any())
            {
                var roleIds = new List<string>();
                if (SelectedRecipient != null && !string.IsNullOrWhiteSpace(SelectedRecipient.roleIdentifier))
                {
                    roleIds.Add(SelectedRecipient.roleIdentifier);
                }
                await GetUserEmailDetails(selectedRoleUserIds, roleIds);
            }
        }

        /// <summary>
        /// Resolves the user who created the order. An empty or blank id leaves
        /// SelectedRecipientDetails unfilled, so Save reports that no recipient was found.
        /// </summary>
        async Task GetUserIdForSalesOrderCreator()
        {
            var usrId = string.Empty;

            var request = new SalesOrderRequest
            {
                AccountingCompanyId = _coyId,
                OrderNumber = _orderNo
            };

            AddIsBusy();

            try
            {
                usrId = await VMService.DataService.SalesOrderServiceCoreAPI.GetUserIdForSalesOrderCreator(request , GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if(!string.IsNullOrWhiteSpace(usrId))
            {
                // No role filter is passed, so the creator's details come back whatever role they
                // hold.
                await GetUserEmailDetails(new List<string> {usrId }, null);
            }

        }

        /// <summary>
        /// Fetches email details for the given users, excluding deleted users. roleIdentifiers is
        /// set only for a non-empty list, so a null or empty list means no role filter.
        /// </summary>
        async Task GetUserEmailDetails(List<string> userIds, List<string> roleIds)
        {
            var request = new UserEmailDetailRequest
            {
                userIds = userIds,
                excludeDelete = true
            };
            if (roleIds != null && roleIds.Any())
            {
                request.roleIdentifiers = roleIds;
            }

            AddIsBusy();

            try
            {
                _userEmail = await VMService.DataService.VSSSecurityAPI.GetUserEmailDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (_userEmail != null && _userEmail.Any())
            {
                // Creator mode copies the first returned row into SelectedRecipientDetails. A
                // fresh object is made if the field was cleared, and the change is raised by hand
                // because the properties are set directly on it.
                if (SelectedRecipient.roleName == EnumsHelper.GetKeyValue(MemoRecipientType.SalesOrderCreator))
                {
                    if (SelectedRecipientDetails == null)
                    {
                        SelectedRecipientDetails = new UserSearchResponse();
                    }

                    var lookup = _userEmail.FirstOrDefault();
                    SelectedRecipientDetails.UserId = lookup.userId;
                    SelectedRecipientDetails.UserName = lookup.userName;
                    SelectedRecipientDetails.UserEmail = lookup.loginUserEmail;
                    RaisePropertyChanged(() => SelectedRecipientDetails);
                }
                else
                {
                    // Keeps one row per user id, taking the first. For example, rows (U1, a@x),
                    // (U1, b@x) and (U2, c@x) become (U1, a@x) and (U2, c@x); rows with a null
                    // user id are dropped.
                    _userEmail = _userEmail.Where(c => c.userId != null).
                        GroupBy(c => c.userId).
                        Select(g => g.First()).
                        Select(u => new UserEmailDetailResponse
                        {
                            userId = u.userId,
                            loginUserEmail = u.loginUserEmail,
                            userName = u.userName
                        }).
                        ToList();

                    // The field was reset to null in OnRecipientChanged, and null plus a string is
                    // that string, so two users give "a@x,c@x".
                    SelectedRecipientDetailsUserEmail += string.Join(",", _userEmail.Select(x => x.loginUserEmail).ToList());
                }
            }
        }

        /// <summary>
        /// Selection callback from UsersLookup. A real selection copies the user into
        /// SelectedRecipientDetails; clearing the lookup clears the addressee and the cached user
        /// and name.
        /// </summary>
        void SelectedUserChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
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
            }
            else
            {
                SelectedRecipientDetails = null;
                _userId = null;
                _memoTo = null;
            }

            // An empty string on clearing makes the Supervisor rule report either "User is
            // mandatory." or "Select valid user.", depending on whether search text remains.
            SelectedUser = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.UserName : "";
        }

        void AddToSearchTextToToRecipients()
        {
            // Runs validation first so an invalid CcEmail shows its error message.
            Validate();

            if (!string.IsNullOrWhiteSpace(CcEmail))
            {
                var ccEmail = CcEmail.Trim();

                // The trimmed text is tested. On a match it is added and the box cleared;
                // otherwise the text stays for the user to correct. The same address can be added
                // more than once.
                if (_emailRegex.IsMatch(ccEmail))
                {
                    ToCCRecipients.Add(ccEmail);
                    CcEmail = null;
                }
            }
        }

        void AddValidationRules()
        {
            AddPropertyValidation(() => CcEmail, () =>
            {
                // Empty CC text is valid; only text that fails the pattern gives an error.
                return !string.IsNullOrEmpty(CcEmail)
                && !_emailRegex.IsMatch(CcEmail) ? "Entered email address is invalid." : null;
            });

            AddPropertyValidation(() => SelectedRecipient, () =>
            {
                return SelectedRecipient == null ? "Recipient is mandatory." : null;
            });

            AddPropertyValidation(() => SelectedUser, () =>
            {
                // The user rule applies only to Supervisor. Leftover search text with no pick
                // means the typed name matched no user.
                if (SelectedRecipient != null && SelectedRecipient.roleName == EnumsHelper.GetKeyValue(MemoRecipientType.Supervisor))
                {
                    if (string.IsNullOrWhiteSpace(SelectedUser) && UsersLookup != null)
                    {
                        return !string.IsNullOrWhiteSpace(UsersLookup.CurrentTextSearch) ? "Select valid user." : "User is mandatory.";
                    }
                }

                return null;
            });

            AddPropertyValidation(() => MemoTitle, () =>
            {
                return string.IsNullOrWhiteSpace(MemoTitle) ? "Title is mandatory." : null;
            });

            AddPropertyValidation(() => MemoMessage, () =>
            {
                return string.IsNullOrWhiteSpace(MemoMessage) ? "Message is mandatory." : null;
            });

            AddPropertyValidation(() => CategoryId, () =>
            {
                return string.IsNullOrWhiteSpace(CategoryId) ? "Category is mandatory." : null;
            });
        }

        bool CanSave()
        {
            // Any property change that marks the view dirty enables saving; the content itself is
            // checked by Validate in Save.
            return IsDirty;
        }

        void Save()
        {
            if (Validate())
            {
                // Role mode needs no single addressee. Every other mode requires
                // SelectedRecipientDetails, which the creator lookup or the user lookup fills.
                if (SelectedRecipientDetails != null || IsSalesInvoiceAuthorisation)
                {
                    // Started without awaiting, so the command returns at once while the save and
                    // mail run in the background.
                    _ = SaveAsync();
                }
                else
                {
                    VMService.DialogService.Alert("Recipient details not found.");
                }                
            }
        }

        async Task SaveAsync()
        {

            // Role mode addresses the memo to the role's name and identifier with no user.
            // Otherwise it goes to the chosen user by id and name.
            if (IsSalesInvoiceAuthorisation)
            {
                _userId = null;
                _memoTo = SelectedRecipient.roleName;
                _roleIdentifier = SelectedRecipient.roleIdentifier;
            }

            else
            {
                _userId = SelectedRecipientDetails.UserId;
                _memoTo = SelectedRecipientDetails.UserName;
                _roleIdentifier = null;
            }
            
            MemoTitle.Trim();

            var request = new SaveSalesOrderMemoRequest
            {
                CoyId = _coyId,
                OrderNo = _orderNo,
                MemoTo = _memoTo,
                MemoTitle = MemoTitle,
                MemoMessage = MemoMessage,
                MemoTypeId = CategoryId,
                RoleIdentifier = _roleIdentifier,
                ToUserId=_userId,
                Justification=null,
                RepliedToMemoId=_somId
            };

            // Replaced by the service result; if the call is cancelled this instance is what gets
            // checked below.
            var response = new UpdateResponse<string>();

            AddIsBusy();

            try
            {
                response = await VMService.DataService.SalesOrderServiceCoreAPI.SaveSalesOrderMemo(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Success needs both OperationSuccess and a non-blank Result, which carries the new
            // memo id that Send attaches to the email.
            if (response != null && response.OperationSuccess && (!string.IsNullOrWhiteSpace(response.Result)))
            {
               VMService.DialogService.AlertOnUI(MessageType.Success, "Memo created successfully.");
                _memoId = response.Result; 
                // Awaited before closing. A mail failure only shows an alert inside Send, and the
                // view still closes because the memo is already stored.
                await Send();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Memo creation failed.");
                return;
            }

            // Runs only after the memo was saved; on failure the view stays open with its text.
            RemoveIsDirty();
            // Notifies other views through these message tokens so their memo lists and order
            // lists reload.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RefreshEntityMemo");
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RefreshList");
            CloseAfterSave();
        }

        /// <summary>
        /// Emails the saved memo. Validation runs again, and when it fails no mail is sent and no
        /// message is shown.
        /// </summary>
        public async Task Send()
        {
            if (Validate())
            {
                string result = string.Empty;

                var request = new SalesOrderSendEmailRequest
                {
                    Subject = MemoTitle,
                    EmailBody = MemoMessage,
                    FromEmailAddress = _userEmailId,
                    CoyId = _coyId,
                    OrderNumber = _orderNo,
                    IsSalesOrderMemoEmail = true,
                    MemoId = _memoId,
                    IsIncludeNotes = IncludeOrderNotes,
                    ToRecipients = new List<string>(),
                    CcRecipients = new List<string>()
                };

                // Role mode sends to every deduplicated address in _userEmail; single-user mode
                // sends to the addressee's email if one is known. CC recipients are copied in both
                // modes.
                if (IsSalesInvoiceAuthorisation)
                {
                    if (_userEmail != null && _userEmail.Any())
                    {
                        request.ToRecipients.AddRange(_userEmail.Select(x => x.loginUserEmail).ToList());
                    }

                    if (ToCCRecipients != null && ToCCRecipients.Any())
                    {
                        request.CcRecipients = ToCCRecipients.ToList();
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(SelectedRecipientDetails.UserEmail))
                    {
                        request.ToRecipients.Add(SelectedRecipientDetails.UserEmail);
                    }

                    if (ToCCRecipients != null && ToCCRecipients.Any())
                    {
                        request.CcRecipients = ToCCRecipients.ToList();
                    }
                }

                AddIsBusy();

                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.SalesQuoteAndOrderSendEmail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A blank result is treated as not sent, as it is after a cancelled call, because
                // result keeps its empty starting value.
                if (string.IsNullOrWhiteSpace(result))
                {
                    VMService.DialogService.Alert("The memo has been recorded but not sent by mail.");
                }
            }
        }

        /// <summary>
        /// Loads the session user, then their details, to find the sender address. A missing user
        /// leaves _userEmailId null.
        /// </summary>
        async Task GetCurrentUser(CancellationToken token)
        {
            User user = null;

            AddIsBusy();

            try
            {
                user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (user != null)
            {
                await GetUserEmail(user.UserId, token);
            }

        }

        async Task GetUserEmail(string usrId, CancellationToken token)
        {
            UserDetailMain user = null;

            AddIsBusy();

            try
            {
                user = await VMService.DataService.SSSharedAPI.GetUserDetailById(usrId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (user != null)
            {
                _userEmailId = user.EmailId;             
            }
        }

        /// <summary>
        /// Clears the collections and the lookup, and drops the cached commands so that any later
        /// access builds new ones before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_toCCRecipients != null)
            {
                _toCCRecipients.Clear();
                _toCCRecipients = null;
            }

            if (_usersLookup != null)
            {
                _usersLookup.Cleanup();
                _usersLookup = null;
            }

            if (_categories != null)
            {
                _categories.Clear();
                _categories = null;
            }

            if (_selectedRecipientDetails != null)
                _selectedRecipientDetails = null;

            _toItemAddedCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
