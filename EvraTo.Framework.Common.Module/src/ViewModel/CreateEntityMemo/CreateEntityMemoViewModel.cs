/*
 * Drives a screen that records a memo against an order and can email it. Initialise starts loading
 * the recipient list and builds the user lookup. RefreshAsync then stores the navigation
 * parameter, wraps a new request in OrderNoteDetail, loads memo types and existing notes in
 * parallel, waits for the recipient list, applies any preselected recipient, category and title,
 * and only then registers the validation rules. The chosen recipient decides which path SaveAsync
 * takes: a role recipient sets IsPoLevelAuthorisation and mails the addresses in UserEmail, while
 * a user recipient fills SelectedRecipientDetails and mails that one address.
 * SaveOrderNoteDetailsAsync sends the request, broadcasts the order change and closes the view.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CreateEntityMemo
{
    public partial class CreateEntityMemoViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Regular expression to check for validation of email address
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
        /// <summary>
        /// To track of the save button clicked
        /// </summary>
        private bool _isSaveCommandClick;
        /// <summary>
        /// Supplier order id of the order the memo is created for
        /// </summary>
        private string _supplierOrderId;
        /// <summary>
        /// Navigation parameter kept from the last RefreshAsync call; its company, order number and
        /// other ids are read by the loaders, GetUserEmail and the save path, so those need
        /// RefreshAsync to have stored it first.
        /// </summary>
        private CreateEntityMemoNavigationParameter _parameter;
        /// <summary>
        /// Selected user name for user recipient
        /// </summary>
        private string _selectedUser;

        #region variables
        /// <summary>
        /// Wraps the EntityOrderNoteRequest being built; RefreshAsync replaces it and hooks
        /// OrderNoteDetailChanged to it, and SaveAsync writes the recipient and email fields into
        /// its Entity.
        /// </summary>
        private EntityOrderNoteRequestViewModel _orderNoteDetail;
        private RelayCommand _toItemAddedCommand;
        private RelayCommand _saveCommand;

        /// <summary>
        /// When false, the saved email parameters carry DisableNotes = true.
        /// </summary>
        private bool _includeOrderNotes;
        private string _ccEmail;
        /// <summary>
        /// Addresses added through ToItemAddedCommand; SaveAsync copies them into the email CC
        /// list.
        /// </summary>
        private ObservableCollection<string> _toCCRecipients;
        private SpecialisedObservableCollection<Lookup> _recipientList;
        private List<Lookup> _categories;
        /// <summary>
        /// Task started in Initialise and awaited in RefreshAsync, so RecipientList is filled
        /// before a preselected recipient is looked up in it.
        /// </summary>
        private Task _bindRecipientListTask;
        #endregion
        private string _orderNotes;
        private bool _isUserLookupVisible;
        private Lookup _selectedRecipient;
        private UserLookupControlViewModel _usersLookup;
        /// <summary>
        /// Holds the single user the memo goes to; it is filled from the user lookup or from the
        /// first Owner email lookup, and it is null for role recipients.
        /// </summary>
        private UserSearchResponse _selectedRecipientDetails;
        /// <summary>
        /// Comma-joined email text shown for a role recipient; it is built in GetUserEmail.
        /// </summary>
        private string _selectedRecipientDetailsUserEmail;
        private bool _isReplyPending;
        /// <summary>
        /// Email lookups returned for the selected recipient; each Description is used as an
        /// address, and the list is set to null when the service returns nothing.
        /// </summary>
        private List<Lookup> _userEmail;
        /// <summary>
        /// True when a role rather than a single user is the recipient; SaveAsync uses it to choose
        /// between the two save paths.
        /// </summary>
        private bool _isPoLevelAuthorisation;
        /// <summary>
        /// True only when the order has a supplier order id and the chosen category is
        /// PurchaseOrderRequestAuthorisation; it gates the budget fields on save and the
        /// justification rule.
        /// </summary>
        private bool _isAuthRequiredCategory;
        private bool _isBudgetExceed;
        private string _justification;


        #region Property

        /// <summary>
        /// Command to add the typed CC address to the CC recipients
        /// </summary>
        public RelayCommand ToItemAddedCommand
        {
            // Created on first access and reused after that. Cleanup nulls the field, so a later
            // access would build a new command.
            get { return _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients)); }
        }
        /// <summary>
        /// Save is allowed only while CanSave reports unsaved changes; RaiseCommandChanges tells
        /// the UI to query it again.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        public CreateEntityMemoViewModel()
            : base("Create Memo", "Create Memo")
        {
        }

        /// <summary>
        /// To initialise
        /// </summary>
        protected override void Initialise()
        {
            // BindRecipientList is async; RefreshAsync awaits its task before the SelectedMemoTo
            // lookup.
            _bindRecipientListTask = BindRecipientList(); //Bind Receipient List
            // Built synchronously, so UsersLookup exists before any recipient change or validation
            // reads it.
            InitialiseUserLookup(); //Intialise user look up
            // Created here so the CC add command always has a collection to add to.
            ToCCRecipients = new ObservableCollection<string>();
            base.Initialise();
        }

        /// <summary>
        /// Refreshing the data
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter of any other type, or null, leaves the previously stored _parameter in
            // place.
            if (parameter != null && parameter is CreateEntityMemoNavigationParameter)
            {
                this._parameter = (CreateEntityMemoNavigationParameter)parameter;
                IsReplyPending = this._parameter.IsReplyPending;
                _supplierOrderId = this._parameter.SupplierOrderId;
            }
            //Intialise order note detaile
            EntityOrderNoteRequest entity = new EntityOrderNoteRequest
                                            {
                                                AccountingCompanyId = this._parameter.AccountingCompanyId,
                                                OrderNo = this._parameter.OrderNo
                                            };
            // A fresh wrapper is created on each refresh. It must be assigned before the loaders
            // run, because GetMemoTypesAsync may set OrderNoteDetail.CategoryId.
            OrderNoteDetail = new EntityOrderNoteRequestViewModel(entity, base.NavigationContext);
            // Every property change on the detail refreshes the Save command, and a category
            // change also recomputes IsAuthRequiredCategory.
            OrderNoteDetail.PropertyChanged += OrderNoteDetailChanged;

            //To track the asyn calls, cancellation and cleanup when new request is invoked 
            CancellationToken token = GetCurrentCancellationToken();

            //Get all async call
            await Task.WhenAll(GetMemoTypesAsync(token), //Fetch order note types available
                               GetOrderNotesAsync(token) //Get order notes for the orderno
                              );

            // Null only if Initialise has not run.
            if (_bindRecipientListTask != null)
            {
                await _bindRecipientListTask;
            }

            // Matching is by Identifier. If no entry matches, SelectedRecipient becomes null,
            // which the recipient rule then reports.
            if (!string.IsNullOrWhiteSpace(this._parameter.SelectedMemoTo))
            {
                SelectedRecipient = RecipientList.FirstOrDefault(x => x.Identifier == this._parameter.SelectedMemoTo);
            }

            // This runs after GetMemoTypesAsync, so a preselected category overrides the
            // first-category default set for pending replies.
            if (!string.IsNullOrWhiteSpace(this._parameter.Selectedcategory))
            {
                OrderNoteDetail.CategoryId = this._parameter.Selectedcategory;
            }
            if (!string.IsNullOrWhiteSpace(this._parameter.Title))
            {
                Title = this._parameter.Title;
            }

            // Rules are registered only after the data and preselections are applied.
            AddValidationRules();//Add validation rule
        }

        /// <summary>
        /// Event handler on Order Detail changed
        /// </summary>
        /// <param name="sender">Current Object</param>
        /// <param name="e">Changed event argument</param>
        private void OrderNoteDetailChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a CategoryId change affects the authorisation flag; any other property still
            // falls through to refresh the command.
            if (e.PropertyName == GetPropertyName(() => OrderNoteDetail.CategoryId))
            {
                // For example, with a supplier order id present and the category set to the
                // authorisation memo type, the flag turns on; with no supplier order id it stays
                // off for every category.
                if(!string.IsNullOrWhiteSpace(_supplierOrderId) && (EnumsHelper.GetEnumById<OrderMemoType>(OrderNoteDetail.CategoryId) == OrderMemoType.PurchaseOrderRequestAuthorisation))
                {
                    IsAuthRequiredCategory = true;
                    // Re-announces IsBudgetExceed so bindings and the justification rule re-read
                    // it once the authorisation category appears.
                    RaisePropertyChanged(() => IsBudgetExceed);
                }
                else
                {
                    IsAuthRequiredCategory = false;
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// To check the child properties changed is completed
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so nothing is raised until the Save button has bound
            // to it.
            if(_saveCommand != null)
            _saveCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Get order note types from db
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetMemoTypesAsync(CancellationToken token)
        {
            // Stays null if the call is cancelled, which leaves Categories unchanged.
            List<Lookup> categories = null;
            // Each AddIsBusy here is paired with the RemoveIsBusy in the finally block, so the
            // busy count drops even when the call throws.
            AddIsBusy();
            try
            {
                // The pending-reply flag is sent with the request; the server decides which note
                // types to return for it. Exceptions other than cancellation escape to the caller.
                categories = await VMService.DataService
                                             .PurchasingDataserviceAPI
                                             .GetEntityOrderNoteTypes(new GetEntityOrderNoteTypesRequest
                                                                      {
                                                                          IsReplyPending = IsReplyPending
                                                                      }
                                                                      , token);
            }
            catch (OperationCanceledException)
            {
                //Nothing to do --Handle Cancellaion
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or null result keeps the previous categories and applies no default.
            if (categories != null && categories.Any())
            {
                Categories = categories;
                if (IsReplyPending)
                {
                    // For a pending reply the first returned category is preselected; the list is
                    // known to be non-empty here.
                    OrderNoteDetail.CategoryId = Categories.FirstOrDefault().Identifier;
                }
            }
        }

        /// <summary>
        /// To get order notes
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetOrderNotesAsync(CancellationToken token)
        {
            // Stays null on cancellation, so OrderNotes keeps its old text.
            EntityOrderHeaderDetail entityOrder = null;
            AddIsBusy();
            try
            {
                entityOrder = await VMService.DataService
                                             .PurchasingDataserviceAPI
                                             .GetEntityOrderNotes(new Framework.Common.Model.Purchasing.GetEntityOrderNotesRequest
                                                                  {
                                                                      AccountingCompayId = _parameter.AccountingCompanyId,
                                                                      OrderNumber = _parameter.OrderNo
                                                                  }
                                                                      , token);
            }
            catch (OperationCanceledException ex)
            {
                //Nothing to do --Handle Cancellaion
            }
            finally
            {
                RemoveIsBusy();
            }

            if (entityOrder != null)
            {
                OrderNotes = entityOrder.OrderNotes;
            }
        }

        /// <summary>
        /// To Bind Receipient List with value in enums
        /// </summary>
        private async Task BindRecipientList()
        {
            // The previous token is released and a new one is created for this fetch.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // Starts empty, so a cancelled fetch still gives a list that holds only the two fixed
            // entries added below.
            var recipientList = new List<Lookup>();

            AddIsBusy();
            try
            {
                recipientList = await VMService.DataService
                                               .PurchasingDataserviceAPI
                                               .GetRoleNameForEntityOrderAuthorization(cancelToken);
            }
            catch (OperationCanceledException ex)
            {
                //Nothing to do --Handle Cancellaion
            }
            finally
            {
                RemoveIsBusy();
            }

            // A new collection is assigned each time rather than cleared, so bindings pick it up
            // through the property change.
            RecipientList = new SpecialisedObservableCollection<Lookup>(base.NavigationContext);
            RecipientList.AddRange(recipientList);
            // The User and Owner entries come after the server roles, and both use the enum key
            // value as Description and Identifier. Other code tells them apart by comparing
            // Description with that key value.
            RecipientList.Add(new Lookup()
                              {
                                  Description = EnumsHelper.GetKeyValue(MemoRecipientType.User),
                                  Identifier = EnumsHelper.GetKeyValue(MemoRecipientType.User)
                              });
            RecipientList.Add(new Lookup()
                              {
                                  Description = EnumsHelper.GetKeyValue(MemoRecipientType.Owner),
                                  Identifier = EnumsHelper.GetKeyValue(MemoRecipientType.Owner)
                              });
        }

        /// <summary>
        /// To Get User Email
        /// </summary>
        private async Task GetUserEmail()
        {
            // The role is taken from SelectedRecipient.Identifier, so SelectedRecipient must be
            // non-null before this method runs.
            EntityOrderAuthorizationDetail authorizationDetail = new EntityOrderAuthorizationDetail()
                                                                {
                                                                    CoyId = _parameter.AccountingCompanyId,
                                                                    RoleIdentifier = SelectedRecipient.Identifier,
                                                                    EosId = _parameter.EosId,
                                                                    OrderNumber = _parameter.OrderNo,
                                                                    EIC_ID = _parameter.EIC_ID
                                                                 };

            ReleaseCurrentCancelationToken();
            // The shown text is cleared before the fetch, so results from an earlier recipient
            // never stay visible.
            SelectedRecipientDetailsUserEmail = string.Empty;
            var cancelToken = CreateCurrentCancelationToken();


            AddIsBusy();
            try
            {
                // The result replaces UserEmail directly; on cancellation UserEmail keeps its
                // previous value.
                UserEmail = await VMService.DataService
                                               .PurchasingDataserviceAPI
                                               .GetUserEmailForEntityOrderAuthorization(authorizationDetail, cancelToken);
            }
            catch (OperationCanceledException ex)
            {
                //Nothing to do --Handle Cancellaion
            }
            finally
            {
                RemoveIsBusy();
            }
            if (UserEmail != null && UserEmail.Any())
            {
                // For the Owner entry only the first lookup is used, and it is mapped to a single
                // user: Identifier becomes UserId, LongDescription becomes UserName and
                // Description becomes the email.
                if (SelectedRecipient.Description == EnumsHelper.GetKeyValue(MemoRecipientType.Owner))
                {
                    if (SelectedRecipientDetails == null)
                        SelectedRecipientDetails = new UserSearchResponse();
                    var lookup = UserEmail.FirstOrDefault();
                    SelectedRecipientDetails.UserId = lookup.Identifier;
                    SelectedRecipientDetails.UserName = lookup.LongDescription;
                    SelectedRecipientDetails.UserEmail = lookup.Description;
                    // Raised by hand because changing properties on the existing object does not
                    // go through the SelectedRecipientDetails setter.
                    RaisePropertyChanged(() => SelectedRecipientDetails);
                }
                else
                {
                    // For a role, all addresses are joined; two lookups with Descriptions "a@x"
                    // and "b@y" give "a@x,b@y". The text starts empty, so += yields just the
                    // joined text.
                    SelectedRecipientDetailsUserEmail += string.Join(",", UserEmail.Select(x => x.Description).ToList());
                }
            }
            else
            {
                // An empty list is turned into null, so the checks in SaveAsync see no addresses.
                UserEmail = null;
            }
                
        }

        /// <summary>
        /// On Recipient changed
        /// </summary>
        private async void OnRecipientChanged()
        {
            // This method is async void, so a caller cannot await it; the property changes and the
            // command refresh at the end run once the email fetch finishes.
            if (SelectedRecipient != null)
            {
                // Covers the User and Owner entries. Only User shows the lookup, and both clear
                // any earlier recipient and leave the role path.
                if (SelectedRecipient.Description == EnumsHelper.GetKeyValue(MemoRecipientType.User) || SelectedRecipient.Description ==
                                                     EnumsHelper.GetDescription(MemoRecipientType.Owner))
                {
                    IsUserLookupVisible = SelectedRecipient.Description == EnumsHelper.GetKeyValue(MemoRecipientType.User);
                    SelectedRecipientDetails = null;
                    UsersLookup.SelectedItem = null;
                    IsPoLevelAuthorisation = false;
                    if (SelectedRecipient.Description == EnumsHelper.GetKeyValue(MemoRecipientType.Owner))
                    {
                        // An Owner recipient resolves to one user through the email fetch, which
                        // fills SelectedRecipientDetails.
                        await GetUserEmail();
                    }
                    
                }
                else
                {
                    if(SelectedRecipient.Description != EnumsHelper.GetKeyValue(MemoRecipientType.User))
                    {
                        // Any other entry is a server role, so the memo goes to the role and its
                        // addresses are fetched into UserEmail.
                        IsPoLevelAuthorisation = true;
                        IsUserLookupVisible = false;
                        UsersLookup.SelectedItem = null;
                        SelectedRecipientDetails = null;
                    }
                    await GetUserEmail();
                }
            }
            RaisePropertyChanged(() => SelectedRecipient);
            RaiseCommandChanges();
        }

        #region User Lookup
        /// <summary>
        /// To Initialise user look up
        /// </summary>
        private void InitialiseUserLookup()
        {
            var departmentList = new List<UserDepartmentViewModel>();
            // Departments are sorted by their description text before they are wrapped for the
            // lookup.
            EnumsHelper.GetValues<Departments>().OrderBy(x => EnumsHelper.GetDescription(x)).ToList()
                        .ForEach(x => departmentList.Add(new UserDepartmentViewModel(x, base.NavigationContext)));

            // SelectedUserChanged is the callback the lookup invokes when its selection changes.
            UsersLookup = new UserLookupControlViewModel(base.NavigationContext, departmentList, null, SelectedUserChanged);
        }

        /// <summary>
        /// Selected user changed
        /// </summary>
        /// <param name="selectedItem">Selected item in lookup</param>
        private void SelectedUserChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                // The existing details object is reused when present, so all three fields are
                // overwritten in place.
                if (SelectedRecipientDetails == null)
                    SelectedRecipientDetails = new UserSearchResponse();
                SelectedRecipientDetails.UserId = selectedItem.Entity.UserId;
                SelectedRecipientDetails.UserName = selectedItem.Entity.UserName;
                SelectedRecipientDetails.UserEmail = selectedItem.Entity.UserEmail;
                RaisePropertyChanged(() => SelectedRecipientDetails);

                // The recipient is also copied into the detail, which marks it changed and so
                // refreshes the Save command.
                if (OrderNoteDetail != null)
                {
                    OrderNoteDetail.UserId = SelectedRecipientDetails.UserId;
                    OrderNoteDetail.MemoTo = SelectedRecipientDetails.UserName;
                }
            }
            else
            {
                // A cleared selection, or one with no entity, clears both the details and the
                // recipient on the detail.
                SelectedRecipientDetails = null;
                if (OrderNoteDetail != null)
                {
                    OrderNoteDetail.UserId = null;
                    OrderNoteDetail.MemoTo = null;
                }
            }
            // Drives the SelectedUser validation rule; an empty string there means no user is
            // chosen.
            SelectedUser = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.UserName : "";
        }
        #endregion

        #region Recipents (To & Cc) Operations
        /// <summary>
        /// To handle Text Box Text Changed Event For CC to add to search text as recipient list
        /// </summary>
        private void AddToSearchTextToToRecipients()
        {
            // Runs validation first so an invalid CcEmail shows its error even though it is not
            // added.
            Validate();
            if (!string.IsNullOrWhiteSpace(CcEmail))
            {
                string email = CcEmail.Trim();
                // Only the trimmed text is tested and stored. Nothing checks for duplicates, so
                // the same address can be added twice.
                if (_emailRegex.IsMatch(email))
                {
                    ToCCRecipients.Add(email);
                    // Clearing the input after a successful add gets it ready for the next
                    // address.
                    CcEmail = null;
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// To Add validation
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => CcEmail, () =>
                                                {
                                                    // An empty CcEmail is valid; only non-empty text
                                                    // must match the email pattern.
                                                    if (!string.IsNullOrEmpty(CcEmail) && !_emailRegex.IsMatch(CcEmail))
                                                    {
                                                        return "Entered email address is invalid.";
                                                    }
                                                    return null;
                                                });
            AddPropertyValidation(() => SelectedRecipient, () =>
            {
                if (SelectedRecipient == null)
                {
                    return "Recipient is mandatory.";
                }
                return null;
            });
            // Applies only when the User entry is the recipient. Text typed in the lookup without
            // a selection gives "Select valid user.", and no text at all gives "User is
            // mandatory.".
            AddPropertyValidation(() => SelectedUser, () =>
                                                      {
                                                          if (SelectedRecipient != null &&  SelectedRecipient.Description == EnumsHelper.GetKeyValue(MemoRecipientType.User))
                                                          {
                                                              if (string.IsNullOrWhiteSpace(SelectedUser) && UsersLookup != null && !string.IsNullOrWhiteSpace(UsersLookup.CurrentTextSearch))
                                                              {
                                                                  return "Select valid user.";
                                                              }
                                                              else if (string.IsNullOrWhiteSpace(SelectedUser) && UsersLookup != null)
                                                              {
                                                                  return "User is mandatory.";
                                                              }
                                                              return null;
                                                          }
                                                          return null;
                                                      });
            AddPropertyValidation(() => Justification, () =>
                                                       {
                                                           // Required only when all three hold: the
                                                           // justification is blank, the category needs
                                                           // authorisation and the budget is exceeded.
                                                           if (string.IsNullOrWhiteSpace(Justification) && IsAuthRequiredCategory && IsBudgetExceed)
                                                           {
                                                               return "Justification is mandatory.";
                                                           }
                                                           return null;
                                                       });

        }

        /// <summary>
        /// To check save option is valid
        /// </summary>
        private bool CanSave()
        {
            // True when either this view model or the order note detail has unsaved changes.
            return IsDirty || (OrderNoteDetail != null && OrderNoteDetail.IsDirty);
        }

        /// <summary>
        /// To Save action
        /// </summary>
        private void Save()
        {
            this._isSaveCommandClick = true;
            // The task is not awaited, so Save returns at once while SaveAsync runs.
            var task = SaveAsync();
        }

        /// <summary>
        /// To perform Save asyn call
        /// </summary>
        private async Task SaveAsync()
        {
            if (Validate())
            {
                // Either a single user or a role must be chosen; otherwise only an alert is shown
                // and nothing is saved.
                if(SelectedRecipientDetails != null || IsPoLevelAuthorisation)
                {
                    if(IsPoLevelAuthorisation)
                    {
                        // A role memo carries no UserId; its MemoTo is the role's Description and
                        // its RoleIdentifier is the role id.
                        OrderNoteDetail.UserId = null;
                        OrderNoteDetail.MemoTo = SelectedRecipient.Description;
                        OrderNoteDetail.RoleIdentifier = SelectedRecipient.Identifier;
                    }
                    else
                    {
                        // SelectedRecipientDetails is non-null here, because the role flag is
                        // false and the outer check passed.
                        OrderNoteDetail.UserId = SelectedRecipientDetails.UserId;
                        OrderNoteDetail.MemoTo = SelectedRecipientDetails.UserName;
                        OrderNoteDetail.RoleIdentifier = null;
                    }
                    OrderNoteDetail.SupplierOrderId = _parameter.SupplierOrderId;
                    OrderNoteDetail.RepliedToMemoId = _parameter.RepliedToMemoId;

                    MemoEmailParameters emailParams = null;

                    if(IsPoLevelAuthorisation)
                    {

                        // Email parameters are built only when there is at least one To or CC
                        // address; otherwise MemoEmailParameters is left as it was.
                        if ((UserEmail != null && UserEmail.Any()) || (ToCCRecipients != null && ToCCRecipients.Any()))
                        {
                            emailParams = new MemoEmailParameters();
                            if (emailParams.Recipients == null)
                            {
                                emailParams.Recipients = new List<string>();
                            }
                            if (emailParams.CcRecipients == null)
                            {
                                emailParams.CcRecipients = new List<string>();
                            }

                            if (UserEmail != null && UserEmail.Any())
                            {
                                // The To list holds every Description from UserEmail.
                                emailParams.Recipients.AddRange(UserEmail.Select(x => x.Description).ToList());
                            }

                            if (ToCCRecipients != null && ToCCRecipients.Any())
                            {
                                // Any CC entries replace the empty list with a copy of the
                                // collection.
                                emailParams.CcRecipients = ToCCRecipients.ToList();
                            }
                            emailParams.Office = "Glasgow";
                            emailParams.DisableNotes = !IncludeOrderNotes;
                            OrderNoteDetail.Entity.MemoEmailParameters = emailParams;
                        }
                    }
                    else
                    {
                        // For a user recipient, the To list holds at most that user's email.
                        if (!string.IsNullOrWhiteSpace(SelectedRecipientDetails.UserEmail) || (ToCCRecipients != null && ToCCRecipients.Any()))
                        {
                            emailParams = new MemoEmailParameters();
                            if (emailParams.Recipients == null)
                            {
                                emailParams.Recipients = new List<string>();
                            }
                            if (emailParams.CcRecipients == null)
                            {
                                emailParams.CcRecipients = new List<string>();
                            }

                            if (SelectedRecipientDetails != null &&  !string.IsNullOrWhiteSpace(SelectedRecipientDetails.UserEmail))
                            {
                                emailParams.Recipients.Add(SelectedRecipientDetails.UserEmail);
                            }

                            if (ToCCRecipients != null && ToCCRecipients.Any())
                            {
                                emailParams.CcRecipients = ToCCRecipients.ToList();
                            }
                            emailParams.Office = "Glasgow";
                            emailParams.DisableNotes = !IncludeOrderNotes;
                            OrderNoteDetail.Entity.MemoEmailParameters = emailParams;
                        }
                    }

                    OrderNoteDetail.Title.Trim();


                    CancellationToken token = GetCurrentCancellationToken();                    
                    // The email is sent straight away only when there is at least one To address.
                    // A memo with only CC addresses still goes through the confirmation below.
                    if (OrderNoteDetail.Entity != null && OrderNoteDetail.Entity.MemoEmailParameters != null
                        && OrderNoteDetail.Entity.MemoEmailParameters.Recipients != null
                        && OrderNoteDetail.Entity.MemoEmailParameters.Recipients.Any())
                    {
                        // The token is taken before the branch, so the confirmed path below uses
                        // the same token.
                        await SaveOrderNoteDetailsAsync(OrderNoteDetail.Entity, token);
                    }
                    else
                    {
                        //Confirm with user whether proceed or cancel
                        var dialogParameters = new DialogParameters
                        {
                            Content = "Selected recipient does not contain email address.\nAre you sure you want to continue?",
                            CancelButtonContent = "No",
                            OkButtonContent = "Yes",
                            Closed = value =>
                            {
                                // The save runs only on Yes, and its task is not awaited. On No
                                // nothing is saved and the view stays open.
                                if (value == true)
                                {
                                    var task = SaveOrderNoteDetailsAsync(OrderNoteDetail.Entity, token);
                                }
                            }
                        };
                        VMService.DialogService.Confirm(dialogParameters);
                    }

                }
                else
                {
                    // Reached when neither a user nor a role has been resolved, for example when
                    // the Owner lookup returned no email.
                    VMService.DialogService.Alert("Recipient details not found.");
                }
                
            }
        }

        /// <summary>
        /// to close page and send message notification
        /// </summary>
        private async Task SaveOrderNoteDetailsAsync(EntityOrderNoteRequest request, CancellationToken token)
        {


            // The budget fields are sent only for an authorisation category on an order with a
            // supplier order id; the justification is sent only when the budget is exceeded and is
            // null otherwise.
            if (!string.IsNullOrWhiteSpace(_supplierOrderId) && IsAuthRequiredCategory)
            {
                request.IsBudgetExceed = IsBudgetExceed;
                request.Justification = IsBudgetExceed ? Justification : null;

            }

            EvraTo.DataServices.Shared.Contracts.UpdateResponse<EntityOrderNoteResponse> response = null;
            AddIsBusy();
            try
            {
                // RefetchAfterSave is set to true on the save request.
                var saveEntityMemoOrderNoteRequest = new SaveEntityMemoOrderNoteRequest()
                                            {
                                                Item = request,
                                                RefetchAfterSave = true,
                                            };

                // A cancelled call leaves response null. Any other exception escapes here, after
                // the finally block, and skips the steps below.
                response = await VMService.DataService
                                          .PurchasingDataserviceAPI
                                          .SaveEntityMemoOrderNote(saveEntityMemoOrderNoteRequest, token);
            }
            catch (OperationCanceledException ex)
            {
                //Nothing to do --Handle Cancellaion
            }
            finally
            {
                RemoveIsBusy();
            }
            // Dirty flags are cleared whatever the outcome, so CanSave turns false even when
            // nothing was saved.
            ClearIsDirty();
            RemoveIsBusy();
            OrderNoteDetail.ClearIsDirty();
            // Success means RecordsAffected is greater than zero; a null response, a null count or
            // zero shows no message and sends no broadcast.
            if (response != null && response.RecordsAffected != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Memo created successfully.");
                // A second alert is shown when the saved request had no To addresses, so the user
                // knows no mail went out.
                if (request != null && (request.MemoEmailParameters == null || request.MemoEmailParameters.Recipients == null || !request.MemoEmailParameters.Recipients.Any()))
                {
                    VMService.DialogService.Alert("The memo has been recorded but not sent by mail.");
                }
                //To Notify UI with result of save if required
                Messenger.Default.Send(new EntityChangedMessage<EntityOrderHeaderDetail>(new EntityOrderHeaderDetail { AccountingCompanyId = this._parameter.AccountingCompanyId, OrderNumber = _parameter.OrderNo },
                    ChangeTypes.Amended, base.NavigationContext != null ? base.NavigationContext.ID : string.Empty));
            }
            // The view closes on every path that reaches here, including cancellation and zero
            // records affected.
            Close();
        }
        #endregion

        /// <summary>
        /// Clean up resource used by this memory
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up before their references are dropped.
            if (_orderNoteDetail != null)
            {
                _orderNoteDetail.Cleanup();
                _orderNoteDetail = null;
            }
            if (_toCCRecipients != null)
            {
                _toCCRecipients.Clear();
                _toCCRecipients = null;
            }
            if (this._usersLookup != null)
            {
                _usersLookup.Cleanup();
                _usersLookup = null;
            }
            if (_categories != null)
            {
                _categories.Clear();
                _categories = null;
            }
            if (SelectedRecipientDetails != null)
            {              
                // Set through the property, so bindings are told it was cleared.
                SelectedRecipientDetails = null;
            }
            if (_userEmail != null)
            {               
                _userEmail.Clear();
                _userEmail = null;
            }
            // Nulling the commands lets the lazy getters build new ones if they are read again.
            _toItemAddedCommand = null;
            _saveCommand = null;
            _parameter = null;
            base.Cleanup();
        }

        /// <summary>
        /// Username of the user picked in the lookup, or empty when none is picked; only the
        /// SelectedUser validation rule reads it.
        /// </summary>
        public string SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                _selectedUser = value;
                RaisePropertyChanged(() => SelectedUser);
            }
        }

        /// <summary>
        /// Every setter below raises its change notification even when the value is unchanged.
        /// </summary>
        public EntityOrderNoteRequestViewModel OrderNoteDetail
        {
            get { return _orderNoteDetail; }
            set
            {
                _orderNoteDetail = value;
                RaisePropertyChanged(() => OrderNoteDetail);
            }
        }

        public bool IncludeOrderNotes
        {
            get { return _includeOrderNotes; }
            set
            {
                _includeOrderNotes = value;
                RaisePropertyChanged(() => IncludeOrderNotes);
            }
        }

        public string CcEmail
        {
            get { return _ccEmail; }
            set
            {
                _ccEmail = value;
                RaisePropertyChanged(() => CcEmail);
            }
        }

        public ObservableCollection<string> ToCCRecipients
        {
            get { return _toCCRecipients; }
            set
            {
                _toCCRecipients = value;
                RaisePropertyChanged(() => ToCCRecipients);
            }
        }

        public SpecialisedObservableCollection<Lookup> RecipientList
        {
            get { return _recipientList; }
            set
            {
                _recipientList = value;
                RaisePropertyChanged(() => RecipientList);
            }
        }

        public List<Lookup> Categories
        {
            get { return _categories; }
            set
            {
                _categories = value;
                RaisePropertyChanged(() => Categories);
            }
        }

        public string OrderNotes
        {
            get { return _orderNotes; }
            set
            {
                _orderNotes = value;
                RaisePropertyChanged(() => OrderNotes);
            }
        }

        public bool IsUserLookupVisible
        {
            get { return _isUserLookupVisible; }
            set
            {
                _isUserLookupVisible = value;
                RaisePropertyChanged(() => IsUserLookupVisible);
            }
        }

        /// <summary>
        /// The setter only stores the value and raises the change; it does not itself fetch
        /// addresses or switch paths.
        /// </summary>
        public Lookup SelectedRecipient
        {
            get { return _selectedRecipient; }
            set
            {
                _selectedRecipient = value;
                RaisePropertyChanged(() => SelectedRecipient);
            }
        }

        public UserLookupControlViewModel UsersLookup
        {
            get { return _usersLookup; }
            set
            {
                _usersLookup = value;
                RaisePropertyChanged(() => UsersLookup);
            }
        }

        public UserSearchResponse SelectedRecipientDetails
        {
            get { return _selectedRecipientDetails; }
            set
            {
                _selectedRecipientDetails = value;
                RaisePropertyChanged(() => SelectedRecipientDetails);
            }
        }

        public string SelectedRecipientDetailsUserEmail
        {
            get { return _selectedRecipientDetailsUserEmail; }
            set
            {
                _selectedRecipientDetailsUserEmail = value;
                RaisePropertyChanged(() => SelectedRecipientDetailsUserEmail);
            }
        }

        public bool IsReplyPending
        {
            get { return _isReplyPending; }
            set
            {
                _isReplyPending = value;
                RaisePropertyChanged(() => IsReplyPending);
            }
        }

        public List<Lookup> UserEmail
        {
            get { return _userEmail; }
            set
            {
                _userEmail = value;
                RaisePropertyChanged(() => UserEmail);
            }
        }

        /// <summary>
        /// Set when a role is picked and cleared when User or Owner is picked; SaveAsync branches
        /// on it.
        /// </summary>
        public bool IsPoLevelAuthorisation
        {
            get { return _isPoLevelAuthorisation; }
            set
            {
                _isPoLevelAuthorisation = value;
                RaisePropertyChanged(() => IsPoLevelAuthorisation);
            }
        }

        public bool IsAuthRequiredCategory
        {
            get { return _isAuthRequiredCategory; }
            set
            {
                _isAuthRequiredCategory = value;
                RaisePropertyChanged(() => IsAuthRequiredCategory);
            }
        }

        /// <summary>
        /// Read by the justification rule and by SaveOrderNoteDetailsAsync, which sends it only for
        /// authorisation categories.
        /// </summary>
        public bool IsBudgetExceed
        {
            get { return _isBudgetExceed; }
            set
            {
                _isBudgetExceed = value;
                RaisePropertyChanged(() => IsBudgetExceed);
            }
        }

        /// <summary>
        /// Sent with the save request only while IsBudgetExceed is true.
        /// </summary>
        public string Justification
        {
            get { return _justification; }
            set
            {
                _justification = value;
                RaisePropertyChanged(() => Justification);
            }
        }
    }
}
