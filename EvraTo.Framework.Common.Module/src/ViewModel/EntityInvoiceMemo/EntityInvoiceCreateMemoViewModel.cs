/*
 * Drives a form for writing a memo about an invoice. The constructor copies the invoice's company,
 * voucher, id and supplier contact into state, builds the recipient choices and memo categories,
 * and wires up a user lookup. Choosing a recipient fills the wrapped InvoiceMemo's ToUserId,
 * ToCompanyId and AlternateToUserName from one of three sources: the lookup for Broker, the
 * invoice's supplier fields for Customer, or a service call for the other types. Named validation
 * rules read these same fields, and edits mark the form dirty and call the owner's callback.
 * Cleanup unhooks the lookup event and releases the child view models.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.ObjectModel;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.DtoClasses;
using System.Threading;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using System.Text.RegularExpressions;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceMemo
{
    #region EntityInvoiceCreateMemoViewModel

    /// <summary>
    /// Wraps a new InvoiceMemo as Entity. Bound properties either forward straight to Entity or
    /// hold UI selections whose effect is written into Entity.
    /// </summary>
    public class EntityInvoiceCreateMemoViewModel : BaseWrapper<InvoiceMemo>
    {
        #region Variables

        /// <summary>
        /// Accounting company of the invoice, sent together with the invoice id when a recipient's
        /// details are fetched.
        /// </summary>
        private string _accountingCompanyId;
        /// <summary>
        /// Shared by the CcEmail validation rule and the add command. It is case-insensitive and
        /// anchored at both ends, so the whole text must match.
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
        private string _voucherNumber;
        /// <summary>
        /// Recipient details built from the invoice's supplier name, id and email. They are used as
        /// they are when Customer is picked, so no service call is made for that recipient.
        /// </summary>
        private UserSearchResponse _customerDetail;
        private bool _isValid;
        private string _repliedToMemoId;
        private UserLookupControlViewModel _usersLookup;
        private List<MemoRecipientType> _recipientList;
        private bool _isUserLookupVisible;
        /// <summary>
        /// Null until the user picks a recipient, which the SelectedRecipient rule reports as
        /// mandatory.
        /// </summary>
        private MemoRecipientType? _selectedRecipient;
        private SpecialisedObservableCollection<MemoNoteTypeResponse> _memoTypeList;
        private MemoNoteTypeResponse _selectedMemoNoteType;
        private string _selectedUser;
        /// <summary>
        /// Details of the chosen recipient. The lookup callback may change this object in place
        /// rather than replace it.
        /// </summary>
        private UserSearchResponse _selectedRecipientDetails;
        private string _ccEmail;
        private CompanyEntityDetailsViewModel _supplierDetail;
        /// <summary>
        /// Extra addresses collected by ToItemAddedCommand from the CcEmail box.
        /// </summary>
        private ObservableCollection<string> _toCCRecepients;
        /// <summary>
        /// Owner's callback, invoked through OnPropertyChanged after edits to the memo fields.
        /// </summary>
        private Action _onEntityChanged;
        private RelayCommand _toItemAddedCommand;
        private RelayCommand<string> _getSupplierDetailCommand;
        /// <summary>
        /// True when the invoice origin equals "R". It decides whether Customer or Supplier is
        /// offered in the recipient list.
        /// </summary>
        private bool _isSalesInvoiceMemo;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for runtime
        /// </summary>
        /// <param name="navigationContext"></param>
        public EntityInvoiceCreateMemoViewModel(INavigationContext navigationContext, Action onPropertyChangedAction, EntityInvoiceHeader invoiceDetail, string replyMemoId)
            : base(new InvoiceMemo(), navigationContext)
        {
            // With a null invoice, the ids and _customerDetail stay unset, so a Customer pick
            // later resolves to no details.
            if (invoiceDetail != null)
            {
                _accountingCompanyId = invoiceDetail.AccountingCompanyID;
                _voucherNumber = invoiceDetail.VoucherNumber;
                Entity.InvoiceId = invoiceDetail.InvoiceHeaderId;
                _customerDetail = new UserSearchResponse()
                {
                    CompanyName = invoiceDetail.SupplierName,
                    ExternalUserId = invoiceDetail.SupplierId,
                    UserEmail = invoiceDetail.SupplierEMail
                };
                // Must be set before BindRecipientList below, which reads it to choose between
                // Customer and Supplier.
                _isSalesInvoiceMemo = invoiceDetail.InvoiceOrigin == "R";
            }

            _onEntityChanged = onPropertyChangedAction;
            // Set before GetMemoNoteTypeList, which reads _repliedToMemoId to decide whether only
            // the reply category is offered. _onEntityChanged is assigned first, so this setter
            // already calls the owner here.
            RepliedToMemoId = replyMemoId;
            BindRecipientList();
            // async void: it returns at its first await, so the constructor carries on and the
            // categories arrive later.
            GetMemoNoteTypeList();
            ToCCRecipients = new ObservableCollection<string>();
            AddValidationRules();
            // Departments are ordered by their description text, not by declared enum order.
            List<Departments> departmentsTypes = EnumsHelper.GetValues<Departments>().OrderBy(x => EnumsHelper.GetDescription(x)).ToList();//Shift Departments to a seperate list so GetValues can sort properly
            List<UserDepartmentViewModel> departmentList = new List<UserDepartmentViewModel>();
            departmentsTypes.ForEach(x => departmentList.Add(new UserDepartmentViewModel(x, NavigationContext)));
            // UserLookupControl_SelectedItemChanged is the selection callback; no item starts
            // selected.
            UsersLookup = new UserLookupControlViewModel(NavigationContext, departmentList, null, UserLookupControl_SelectedItemChanged);
            // Unhooked in Cleanup before the lookup is cleaned up.
            UsersLookup.OnCurrentSearchTextChanged += OnLookupCurrentSearchTextChanged;
        }


        /// <summary>
        /// Constructor for IntelliSense
        /// </summary>
        public EntityInvoiceCreateMemoViewModel()
            : base(new InvoiceMemo(), Services.Default.NavigationContext.DesignContext())
        {

        }

        #endregion

        #region Private Method

        /// <summary>
        /// Handles typing in the user lookup. It marks the form dirty, and when the text becomes
        /// blank it raises SelectedUser so bindings re-read it. Until IsValid is true, typing does
        /// not trigger Validate.
        /// </summary>
        private void OnLookupCurrentSearchTextChanged(string searchText)
        {
            AddIsDirty();
            if (string.IsNullOrWhiteSpace(searchText))
            {
                RaisePropertyChanged(() => SelectedUser);
            }

            if (IsValid)
            {
                Validate();
            }
        }

        /// <summary>
        /// Copies the picked user's id, name and email into SelectedRecipientDetails and into the
        /// memo's ToUserId and AlternateToUserName. A null item or entity clears both. If a details
        /// object already exists it is changed in place, so the setter sees no change and the
        /// notification is raised by hand.
        /// </summary>
        private void UserLookupControl_SelectedItemChanged(BaseScrollItem<UserSearchResponse> selectedItem)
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

                if (Entity != null)
                {
                    Entity.ToUserId = SelectedRecipientDetails.UserId;
                    Entity.AlternateToUserName = SelectedRecipientDetails.UserName;
                }
            }
            else
            {
                SelectedRecipientDetails = null;
                if (Entity != null)
                {
                    Entity.ToUserId = null;
                    Entity.AlternateToUserName = null;
                }
            }
            // An empty string, not null, is stored on clear; the SelectedUser rule treats both as
            // blank.
            SelectedUser = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.UserName : "";
        }

        /// <summary>
        /// Registers rules keyed by property name; each rule returns an error message, or null when
        /// valid. The ContainsKey checks let this method run again without adding a rule twice.
        /// </summary>
        private void AddValidationRules()
        {
            //ValidationRules
            if (!ValidationRules.ContainsKey("CcEmail"))
            {
                ValidationRules.Add("CcEmail", () =>
                {
                    // An empty CcEmail passes; only non-empty text must match the pattern.
                    if (!string.IsNullOrEmpty(CcEmail) && !_emailRegex.IsMatch(CcEmail))
                        return "Entered email address is invalid.";

                    return null;
                });
            }
            if (!ValidationRules.ContainsKey("SelectedRecipient"))
            {
                ValidationRules.Add("SelectedRecipient", () =>
                {
                    if (SelectedRecipient == null)
                    {
                        return "Recipient is mandatory.";
                    }
                    // Broker and Client are exempt here; for Broker the SelectedUser rule checks
                    // the target instead. Example: Supplier is chosen, the fetch returns null,
                    // OnRecipientChanged clears both ids, and this returns "Recipient details not
                    // found."
                    if (string.IsNullOrEmpty(Entity.ToUserId) && string.IsNullOrEmpty(Entity.ToCompanyId) && SelectedRecipient != MemoRecipientType.Broker && SelectedRecipient != MemoRecipientType.Client)
                    {
                        return "Recipient details not found.";
                    }

                    return null;
                });
            }
            if (!ValidationRules.ContainsKey("SelectedUser"))
            {
                ValidationRules.Add("SelectedUser", () =>
                {
                    // Applies only to Broker, checked in order. A blank selection with typed
                    // search text gives "Select valid user."; a blank selection with no text gives
                    // "User is mandatory."; a name but no ids gives "Recipient details not found."
                    if (SelectedRecipient == MemoRecipientType.Broker)
                    {
                        if (string.IsNullOrWhiteSpace(SelectedUser) && UsersLookup != null && !string.IsNullOrWhiteSpace(UsersLookup.CurrentTextSearch))
                        {
                            return "Select valid user.";
                        }
                        if (string.IsNullOrWhiteSpace(SelectedUser) && UsersLookup != null)
                        {
                            return "User is mandatory.";
                        }
                        if (string.IsNullOrEmpty(Entity.ToUserId) && string.IsNullOrEmpty(Entity.ToCompanyId))
                        {
                            return "Recipient details not found.";
                        }
                    }
                    return null;
                });
            }
            if (!ValidationRules.ContainsKey("SelectedMemoNoteType"))
            {
                ValidationRules.Add("SelectedMemoNoteType", () =>
                {
                    if (SelectedMemoNoteType == null)
                    {
                        return "Category is mandatory.";
                    }

                    return null;
                });
            }
            if (!ValidationRules.ContainsKey("Title"))
            {
                ValidationRules.Add("Title", () =>
                {
                    // Reads Entity directly, so the Title property and Entity.Title are always the
                    // same value.
                    if (string.IsNullOrEmpty(Entity.Title))
                    {
                        return "Title is mandatory.";
                    }
                    return null;
                });
            }
            if (!ValidationRules.ContainsKey("Message"))
            {
                ValidationRules.Add("Message", () =>
                {
                    if (string.IsNullOrEmpty(Entity.Message))
                    {
                        return "Message is mandatory.";
                    }
                    return null;
                });
            }
        }
        private void AddToSearchTextToToRecipients()
        {
            Validate();
            if (!string.IsNullOrWhiteSpace(CcEmail))
            {
                string email = CcEmail.Trim();
                if (_emailRegex.IsMatch(email))
                {
                    ToCCRecipients.Add(email);
                    CcEmail = null;
                }
            }
        }

        /// <summary>
        /// Calls the owner's callback if one was given; after Cleanup it is null and calls do
        /// nothing.
        /// </summary>
        private void OnPropertyChanged()
        {
            if (_onEntityChanged != null)
            {
                _onEntityChanged();
            }
        }

        /// <summary>
        /// Builds the list only when it is null. Inserting at index 1 places the invoice party
        /// between IqaTeam and Broker: a sales invoice gives [IqaTeam, Customer, Broker], any other
        /// gives [IqaTeam, Supplier, Broker].
        /// </summary>
        private void BindRecipientList()
        {
            if (RecipientList == null)
            {
                RecipientList = new List<MemoRecipientType>
                {
                    MemoRecipientType.IqaTeam,
                    MemoRecipientType.Broker
                };
                if (_isSalesInvoiceMemo)
                {
                    RecipientList.Insert(1, MemoRecipientType.Customer);
                }
                else
                {
                    RecipientList.Insert(1, MemoRecipientType.Supplier);
                }
            }
        }

        /// <summary>
        /// Loads memo categories. An empty list is set first so bindings have a list during the
        /// fetch, and a null result leaves it empty. Cancellation is swallowed, and the busy count
        /// is always released in finally.
        /// </summary>
        private async void GetMemoNoteTypeList()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                MemoTypeList = new SpecialisedObservableCollection<MemoNoteTypeResponse>();
                List<MemoNoteTypeResponse> result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyMemoTypes(cancelToken);
                if (result != null)
                {
                    // Reply mode offers only the Reply category and preselects it through the
                    // field, bypassing the setter. So no dirty mark is made and IsResolved is not
                    // set; MemoNoteTypeId is written here instead and the change is raised by
                    // hand.
                    if (_repliedToMemoId != null)
                    {
                        MemoTypeList = new SpecialisedObservableCollection<MemoNoteTypeResponse>(result.Where(x => x.MntId == EnumsHelper.GetKeyValue(MemoNoteTypeEnum.Reply)));
                        _selectedMemoNoteType = MemoTypeList.FirstOrDefault();
                        if (_selectedMemoNoteType != null)
                        {
                            Entity.MemoNoteTypeId = _selectedMemoNoteType.MntId;
                        }
                        RaisePropertyChanged(() => SelectedMemoNoteType);
                    }
                    else
                    {
                        // Outside reply mode, every category except Reply is offered.
                        MemoTypeList = new SpecialisedObservableCollection<MemoNoteTypeResponse>(result.Where(x => x.MntId != EnumsHelper.GetKeyValue(MemoNoteTypeEnum.Reply)));
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Applies the chosen recipient to the memo. It runs only when a recipient is set and
        /// Entity exists. The final RaisePropertyChanged runs in every case, so validation re-reads
        /// SelectedRecipient after the memo fields are updated.
        /// </summary>
        private async Task OnRecipientChanged()
        {
            if (SelectedRecipient.HasValue && Entity != null)
            {
                // For Broker, the lookup is shown, and the previous details, company id and lookup
                // selection are cleared, so the user must pick a user again.
                if (SelectedRecipient == MemoRecipientType.Broker)
                {
                    IsUserLookupVisible = true;
                    SelectedRecipientDetails = null;
                    Entity.ToCompanyId = null;
                    UsersLookup.SelectedItem = null;
                }
                else
                {
                    // Customer uses the details built from the invoice; any other non-Broker type
                    // is fetched from the service.
                    if (SelectedRecipient.Value == MemoRecipientType.Customer)
                    {
                        SelectedRecipientDetails = _customerDetail;
                    }
                    else
                    {
                        // If the fetch is cancelled, the assignment below is skipped and
                        // SelectedRecipientDetails keeps its previous value.
                        AddIsBusy();
                        ReleaseCurrentCancelationToken();
                        CancellationToken token = CreateCurrentCancelationToken();
                        IsUserLookupVisible = false;
                        try
                        {
                            SelectedRecipientDetails = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceMemoRecipientDetail(new GetInvoiceMemoRecipientDetailRequest() { AccountingCompanyID = _accountingCompanyId, InvoiceHeaderId = Entity.InvoiceId, Recipient = SelectedRecipient.Value }, token);
                        }
                        catch (OperationCanceledException)
                        {

                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    }
                    // With no details, all three target fields are cleared and a warning is shown;
                    // the SelectedRecipient rule then reports the missing target.
                    if (SelectedRecipientDetails == null)
                    {
                        Entity.ToUserId = null;
                        Entity.ToCompanyId = null;
                        Entity.AlternateToUserName = null;
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Recipient details not found.");
                    }
                    else
                    {
                        // Supplier and Customer are companies: ToCompanyId takes ExternalUserId
                        // and the display name is CompanyName. Other types target a user through
                        // UserId and UserName.
                        if (SelectedRecipient.Value == MemoRecipientType.Supplier || SelectedRecipient.Value == MemoRecipientType.Customer)
                        {
                            Entity.ToCompanyId = SelectedRecipientDetails.ExternalUserId;
                            Entity.ToUserId = null;
                            Entity.AlternateToUserName = SelectedRecipientDetails.CompanyName;
                        }
                        else
                        {
                            Entity.ToUserId = SelectedRecipientDetails.UserId;
                            Entity.ToCompanyId = null;
                            Entity.AlternateToUserName = SelectedRecipientDetails.UserName;
                        }

                        // A recipient without an email is still accepted; the user is only told to
                        // add a Cc address.
                        if (string.IsNullOrWhiteSpace(SelectedRecipientDetails.UserEmail))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Recipient email not found. Please enter Cc email");
                        }
                    }
                }
            }
            RaisePropertyChanged(() => SelectedRecipient);
        }

        /// <summary>
        /// Bound to GetSupplierCommand. A null id does nothing. Otherwise the previous detail view
        /// model is cleaned up and the company details are fetched. On cancellation, result stays
        /// null and SupplierDetail is not reassigned.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                if (_supplierDetail != null)
                {
                    _supplierDetail.Cleanup();
                }
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                CompanyEntityDetails result = null;
                try
                {
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException)
                {

                }

                if (result != null)
                {
                    // When all nine contact fields are empty, SupplierDetail becomes null, so
                    // nothing is shown. If any one is filled, for example only CmpEmail, a view
                    // model is built.
                    if (string.IsNullOrEmpty(result.CmpAddr) &&
                        string.IsNullOrEmpty(result.CmpTown) &&
                        string.IsNullOrEmpty(result.CmpState) &&
                        string.IsNullOrEmpty(result.CmpPostCode) &&
                        string.IsNullOrEmpty(result.CmpTelephone) &&
                        string.IsNullOrEmpty(result.CmpMobile) &&
                        string.IsNullOrEmpty(result.CmpFax) &&
                        string.IsNullOrEmpty(result.CmpEmail) &&
                        string.IsNullOrEmpty(result.CmpWww))
                    {
                        SupplierDetail = null;
                    }
                    else
                    {
                        SupplierDetail = new CompanyEntityDetailsViewModel(result, NavigationContext);
                    }
                }

            }

        }

        #endregion

        #region Properties

        /// <summary>
        /// Gates re-validation in OnLookupCurrentSearchTextChanged.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                Set(() => IsValid, ref _isValid, value);
            }
        }
        /// <summary>
        /// A non-null value puts category loading into reply mode. The setter also calls the
        /// owner's callback.
        /// </summary>
        public string RepliedToMemoId
        {
            get
            {
                return _repliedToMemoId;
            }
            set
            {
                Set(() => RepliedToMemoId, ref _repliedToMemoId, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Forwards to Entity.Title, calls AddIsDirty only when not already dirty, and notifies the
        /// owner.
        /// </summary>
        public string Title
        {
            get { return Entity.Title; }
            set
            {
                Entity.Title = value;
                if (!IsDirty)
                {
                    AddIsDirty();
                }
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Same pattern as Title, for Entity.Message.
        /// </summary>
        public string Message
        {
            get { return Entity.Message; }
            set
            {
                Entity.Message = value;
                if (!IsDirty)
                {
                    AddIsDirty();
                }
                OnPropertyChanged();
            }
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

        /// <summary>
        /// Shown for Broker and hidden before a service fetch for other types; a Customer pick
        /// leaves it as it was.
        /// </summary>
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

        /// <summary>
        /// Set returns true only on a real change, so picking the same recipient again does
        /// nothing. Clearing to null marks the form dirty but leaves the memo untouched. The task
        /// from OnRecipientChanged is not awaited, so the setter returns, and the owner is called,
        /// before any fetch completes.
        /// </summary>
        public MemoRecipientType? SelectedRecipient
        {
            get
            {
                return _selectedRecipient;
            }
            set
            {
                if (Set(() => SelectedRecipient, ref _selectedRecipient, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                    if (value.HasValue)
                    {
                        Task.WhenAll(OnRecipientChanged());
                    }
                    OnPropertyChanged();
                }
            }
        }

        public SpecialisedObservableCollection<MemoNoteTypeResponse> MemoTypeList
        {
            get
            {
                return _memoTypeList;
            }
            set
            {
                Set(() => MemoTypeList, ref _memoTypeList, value);
            }
        }

        /// <summary>
        /// Writes the category id into the memo. IsResolved becomes true only for the Resolved
        /// category. A null value clears the id but leaves IsResolved as it was.
        /// </summary>
        public MemoNoteTypeResponse SelectedMemoNoteType
        {
            get
            {
                return _selectedMemoNoteType;
            }
            set
            {
                if (Set(() => SelectedMemoNoteType, ref _selectedMemoNoteType, value))
                {
                    if (value == null)
                    {
                        Entity.MemoNoteTypeId = null;
                    }
                    else
                    {
                        Entity.MemoNoteTypeId = value.MntId;
                        Entity.IsResolved = value.MntId == EnumsHelper.GetKeyValue(MemoNoteTypeEnum.Resolved);
                    }
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Display name of the lookup pick, read by the SelectedUser rule.
        /// </summary>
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

        /// <summary>
        /// Reassigning the same object is not a change here. In-place edits by the lookup callback
        /// raise the notification themselves.
        /// </summary>
        public UserSearchResponse SelectedRecipientDetails
        {
            get
            {
                return _selectedRecipientDetails;
            }
            set
            {
                if (Set(() => SelectedRecipientDetails, ref _selectedRecipientDetails, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Raw box text; it is trimmed only in the add command.
        /// </summary>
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

        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get
            {
                return _supplierDetail;
            }
            set
            {
                Set(() => SupplierDetail, ref _supplierDetail, value);
            }
        }

        /// <summary>
        /// Replaced with a new empty collection in the constructor and set to null in Cleanup.
        /// </summary>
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
        /// Created lazily once; Cleanup nulls the field, so a later get would create a new command.
        /// </summary>
        public RelayCommand ToItemAddedCommand
        {
            get
            {
                return _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients));
            }
        }

        public RelayCommand<string> GetSupplierCommand
        {
            get
            {
                return _getSupplierDetailCommand ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail));
            }
        }

        /// <summary>
        /// Set from the invoice in the constructor through the field. Changing it later does not
        /// rebuild RecipientList, because BindRecipientList runs only while the list is null.
        /// </summary>
        public bool IsSalesInvoiceMemo
        {
            get
            {
                return _isSalesInvoiceMemo;
            }
            set
            {
                Set(() => IsSalesInvoiceMemo, ref _isSalesInvoiceMemo, value);
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Unhooks the lookup event before cleaning the lookup, so it no longer holds this
        /// instance. Child collections and view models are cleaned and nulled, selections and
        /// commands are dropped, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_usersLookup != null)
            {
                _usersLookup.OnCurrentSearchTextChanged -= OnLookupCurrentSearchTextChanged;
                _usersLookup.Cleanup();
                _usersLookup = null;
            }
            if (RecipientList != null)
            {
                // Cleared before being nulled through the property, so bindings are notified of
                // the null.
                RecipientList.Clear();
                RecipientList = null;
            }
            if (ToCCRecipients != null)
            {
                ToCCRecipients = null;
            }
            if (MemoTypeList != null)
            {
                // Items are cleaned before the collection itself.
                MemoTypeList.CleanupItems();
                MemoTypeList.Cleanup();
                MemoTypeList = null;
            }
            if (_supplierDetail != null)
            {
                _supplierDetail.Cleanup();
                _supplierDetail = null;
            }

            _selectedMemoNoteType = null;
            _selectedRecipient = null;
            _selectedRecipientDetails = null;
            _toItemAddedCommand = null;
            _onEntityChanged = null;
            _getSupplierDetailCommand = null;
            _customerDetail = null;
            base.Cleanup();
        }

        #endregion
    }
    #endregion
}
