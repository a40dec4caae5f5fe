/*
 * Backs the form for writing a memo against an invoice. It holds an InvoiceMemo entity, offers
 * recipient and category choices, and writes the chosen recipient's ids and name onto that entity.
 * The constructor records the invoice and vessel context, builds the recipient list, starts
 * loading memo categories and wires up a user lookup. Picking a recipient either shows that lookup
 * (entity directors) or asks the accounts service for the recipient's details, and a lookup pick
 * fills the same entity fields. Named validation rules cover recipient, user, category, title,
 * message and Cc email, and edits to title, message, recipient or category mark the memo dirty and
 * invoke the caller's change callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.CreateInvoiceMemo
{
    public partial class CreateInvoiceMemoViewModel : BaseWrapper<InvoiceMemo>
    {
        /// <summary>
        /// Backing field for IsReply; nothing else in this class reads it.
        /// </summary>
        private bool _isReply;

        /// <summary>
        /// Backing field for ToCCRecipients, the Cc addresses accepted by
        /// AddToSearchTextToToRecipients.
        /// </summary>
        private ObservableCollection<string> _toCCRecipients;

        #region Private fields 
        /// <summary>
        /// Set once by the constructor before BindRecipientList runs, because that method reads it
        /// to choose the vessel recipient entries.
        /// </summary>
        private bool _isForCrewAccountsPayable = false;
        /// <summary>
        /// Chooses between the office and vessel recipient lists. It must be assigned before
        /// BindRecipientList is called.
        /// </summary>
        private bool _isVessel = false;
        /// <summary>
        /// Shared by the CcEmail validation rule and AddToSearchTextToToRecipients, so an address
        /// is judged the same way when it is checked and when it is added. It is case-insensitive.
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Sent with every recipient-detail request in OnRecipientChanged. It stays null when the
        /// constructor receives no invoice.
        /// </summary>
        private string _accountingCompanyId;
        private string _voucherNumber;
        private bool _isValid;
        /// <summary>
        /// Read by GetMemoNoteTypeList to decide which categories a reply may use, so the
        /// constructor sets it before that load starts.
        /// </summary>
        private string _repliedToMemoId;
        private RelayCommand _toItemAddedCommand;
        private UserLookupControlViewModel _usersLookup;
        private List<MemoRecipientType> _recipientList;
        private bool _isUserLookupVisible;
        /// <summary>
        /// Null until the user picks a recipient. A null value fails the SelectedRecipient
        /// validation rule.
        /// </summary>
        private MemoRecipientType? _selectedRecipient;
        private SpecialisedObservableCollection<MemoNoteTypeResponse> _memoTypeList;
        private MemoNoteTypeResponse _selectedMemoNoteType;
        private string _selectedUser;
        /// <summary>
        /// Filled either by the accounts service (OnRecipientChanged) or by the user lookup
        /// callback. Its ids are then copied onto the entity.
        /// </summary>
        private UserSearchResponse _selectedRecipientDetails;
        private string _ccEmail;
        private CompanyEntityDetailsViewModel _supplierDetail;
        private ObservableCollection<string> _toCCRecepients;
        /// <summary>
        /// Caller-supplied callback, invoked by the private OnPropertyChanged after each user edit.
        /// Cleanup drops it.
        /// </summary>
        private Action _onEntityChanged;
        private RelayCommand<string> _getSupplierDetailCommand;

        #endregion

        #region Public Property 

        /// <summary>
        /// Reads and writes straight through to the entity, so the entity always holds the current
        /// title with no separate copy.
        /// </summary>
        public string Title
        {
            get
            {
                return Entity.Title;
            }
            set
            {
                Entity.Title = value;
                // The IsDirty check makes only the first edit call AddIsDirty, so repeated typing
                // does not add the flag again.
                if (!IsDirty)
                    AddIsDirty();
                // This is the private method that invokes the caller's callback. It is not a
                // change notification for Title.
                OnPropertyChanged();
            }
        }

        public string Message
        {
            get
            {
                return Entity.Message;
            }
            set
            {
                Entity.Message = value;
                if (!IsDirty)
                    AddIsDirty();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Created lazily on first access. Cleanup nulls the field, so a later access would build a
        /// new command.
        /// </summary>
        public RelayCommand ToItemAddedCommand => _toItemAddedCommand ?? (_toItemAddedCommand = new RelayCommand(AddToSearchTextToToRecipients));

        public RelayCommand<string> GetSupplierCommand => _getSupplierDetailCommand ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail));

        #endregion
        #region Constructor
        /// <summary>
        /// The order here matters. Invoice context and _isVessel must be set before
        /// BindRecipientList, and RepliedToMemoId before GetMemoNoteTypeList, because both methods
        /// read those fields. If invoiceDetail is null, no company id or InvoiceId is recorded and
        /// the crew flag stays false.
        /// </summary>
        public CreateInvoiceMemoViewModel(INavigationContext navigationContext, Action onPropertyChangedAction, InvoiceHeader invoiceDetail, string replyMemoId, bool isVessel) : base(new InvoiceMemo(), navigationContext)
        {
            if (invoiceDetail != null)
            {
                _accountingCompanyId = invoiceDetail.AccountingCompanyID;
                _voucherNumber = invoiceDetail.VoucherNumber;
                Entity.InvoiceId = invoiceDetail.InvoiceHeaderId;
                // Crew accounts payable is recognised by comparing the invoice's journal type
                // description text with the enum's description. It is not compared by enum value.
                if (invoiceDetail.JournalTypeDescription == EnumsHelper.GetDescription(JournalType.CrewAccountsPayable))
                    _isForCrewAccountsPayable = true;
            }

            _onEntityChanged = onPropertyChangedAction;
            _isVessel = isVessel;
            RepliedToMemoId = replyMemoId;
            // Releases any current token and creates a fresh one for the category load.
            // OnRecipientChanged and GetSupplierDetail use the same current-token calls.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            BindRecipientList();
            // The method is async void and is not awaited, so the constructor returns while
            // categories are still loading. MemoTypeList fills in later.
            GetMemoNoteTypeList(cancelToken);

            ToCCRecipients = new ObservableCollection<string>();
            AddValidationRules();

            // Every Departments value is offered to the lookup, ordered by its description text
            // rather than by enum value.
            var departmentsList = EnumsHelper.GetValues<EvraTo.DataServices.Shared.Enumerations.Common.Departments>().OrderBy(x => EnumsHelper.GetDescription(x)).ToList();

            var departmentList = new List<UserDepartmentViewModel>();
            departmentsList.ForEach(x => departmentList.Add(new UserDepartmentViewModel(x, NavigationContext)));

            // UserLookupControl_SelectedItemChanged is passed as the selection callback, so a user
            // picked in the lookup flows back into SelectedRecipientDetails and the entity ids.
            UsersLookup = new UserLookupControlViewModel(NavigationContext, departmentList, null, UserLookupControl_SelectedItemChanged);
            // Cleanup removes this subscription before cleaning up the lookup.
            UsersLookup.OnCurrentSearchTextChanged += OnLookupCurrentSearchTextChanged;

        }

        /// <summary>
        /// Parameterless constructor for the designer. It uses a design navigation context and sets
        /// up no lookup, lists, validation rules or callback.
        /// </summary>
        public CreateInvoiceMemoViewModel() : base(new InvoiceMemo(), EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()) {
        }
        #endregion
        #region Event handler 
        /// <summary>
        /// Any change of lookup text marks the memo dirty. When the text is cleared, SelectedUser
        /// is raised so bindings re-read it. Validation is rerun only while IsValid is true.
        /// </summary>
        private void OnLookupCurrentSearchTextChanged(string searchText)
        {
            AddIsDirty();
            if (string.IsNullOrWhiteSpace(searchText))
            {
                RaisePropertyChanged(() => SelectedUser);
            }
            if (IsValid)
                Validate();
        }

        /// <summary>
        /// Copies the picked user's id, name and email into the existing details object, or into a
        /// new one when there is none. Because the object is changed in place rather than through
        /// the setter, SelectedRecipientDetails is raised by hand. Only ToUserId and the display
        /// name are written to the entity; ToCompanyId is left as it was.
        /// </summary>
        private void UserLookupControl_SelectedItemChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                if (SelectedRecipientDetails == null)
                    SelectedRecipientDetails = new UserSearchResponse();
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
                // Clearing the selection also clears the entity's user id and name. With no
                // company id set, the SelectedUser rule then reports "Recipient details not found"
                // for entity directors.
                SelectedRecipientDetails = null;
                if (Entity != null)
                {
                    Entity.ToUserId = null;
                    Entity.AlternateToUserName = null;
                }
            }
            // An empty string rather than null is stored when nothing is picked. The SelectedUser
            // rule treats both as missing.
            SelectedUser = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.UserName : "";
        }

        /// <summary>
        /// Each rule is stored under its property name and returns an error message or null when
        /// valid. The ContainsKey checks keep any rule name from being added a second time.
        /// </summary>
        private void AddValidationRules()
        {
            if (!ValidationRules.ContainsKey(nameof(CcEmail)))
                ValidationRules.Add(nameof(CcEmail), () =>
                {
                    // An empty Cc email passes, because the field is optional. Only non-empty text
                    // must match _emailRegex.
                    if ((!string.IsNullOrEmpty(CcEmail)) && !_emailRegex.IsMatch(CcEmail))
                    {
                        return $"Entered email address is invalid.";
                    }
                    return null;
                });

            if (!ValidationRules.ContainsKey(nameof(SelectedRecipient)))
                ValidationRules.Add(nameof(SelectedRecipient), () =>
                {
                    // For example, with Supplier selected and neither ToUserId nor ToCompanyId
                    // set, this rule gives "Recipient details not found". EntityDirectors and
                    // DocumentManagement are exempt from that check here; entity directors are
                    // checked by the SelectedUser rule instead.
                    if (SelectedRecipient == null)
                        return $"Recipient is mandatory.";
                    else if ((string.IsNullOrEmpty(Entity.ToUserId) && string.IsNullOrEmpty(Entity.ToCompanyId))
                                                    && (SelectedRecipient != MemoRecipientType.EntityDirectors && SelectedRecipient != MemoRecipientType.DocumentManagement))
                        return $"Recipient details not found.";

                    return null;
                });

            if (!ValidationRules.ContainsKey(nameof(SelectedUser)))
                ValidationRules.Add(nameof(SelectedUser), () =>
                {
                    // Applies only to entity directors. Typed text with no picked user gives
                    // "Select valid user", no text gives "User is mandatory", and a picked user
                    // whose ids are empty gives "Recipient details not found".
                    if (SelectedRecipient == MemoRecipientType.EntityDirectors)
                    {
                        if (string.IsNullOrWhiteSpace(SelectedUser) && (UsersLookup != null && !string.IsNullOrWhiteSpace(UsersLookup.CurrentTextSearch)))
                            return $"Select valid user.";
                        else if (string.IsNullOrWhiteSpace(SelectedUser) && (UsersLookup != null))
                            return $"User is mandatory.";
                        else if ((string.IsNullOrEmpty(Entity.ToUserId) && string.IsNullOrEmpty(Entity.ToCompanyId)))
                            return $"Recipient details not found.";
                    }

                    return null;
                });

            if (!ValidationRules.ContainsKey(nameof(SelectedMemoNoteType)))
                ValidationRules.Add(nameof(SelectedMemoNoteType), () =>
                {
                    if (SelectedMemoNoteType == null)
                        return $"Category is mandatory.";

                    return null;

                });

            if (!ValidationRules.ContainsKey(nameof(Title)))
                ValidationRules.Add(nameof(Title), () =>
                {
                    // Checks the entity's value rather than a local copy, because Title writes
                    // straight through to Entity.
                    if (string.IsNullOrEmpty(Entity.Title))
                        return $"Title is mandatory.";

                    return null;

                });

            if (!ValidationRules.ContainsKey(nameof(Message)))
                ValidationRules.Add(nameof(Message), () =>
                {
                    if (string.IsNullOrEmpty(Entity.Message))
                        return $"Message is mandatory.";

                    return null;
                });

        }

        /// <summary>
        /// Validate runs first so an invalid address shows its error. A non-blank address is
        /// trimmed, added to the Cc list only if it matches, and the input box is then cleared.
        /// Text that does not match stays in the box.
        /// </summary>
        private void AddToSearchTextToToRecipients()
        {
            Validate();
            if (!string.IsNullOrWhiteSpace(CcEmail))
            {
                string emailAddress = CcEmail.Trim();
                if (_emailRegex.IsMatch(emailAddress))
                {
                    ToCCRecipients.Add(emailAddress);
                    CcEmail = null;
                }
            }
        }

        private void OnPropertyChanged()
        {
            _onEntityChanged?.Invoke();
        }
        #endregion  

        #region Load Methods 

        /// <summary>
        /// Builds the list only when none exists, so a second call keeps the first result. Office
        /// memos get three choices. Vessel memos get eight base choices plus three more, making
        /// eleven in total. The crew accounts payable case swaps Supplier for DocumentManagement.
        /// </summary>
        private void BindRecipientList()
        {
            if (RecipientList == null)
            {
                if (!_isVessel) //Case Office
                {
                    RecipientList = new List<MemoRecipientType>()
                    {
                    MemoRecipientType.Customer,
                    MemoRecipientType.Supplier,
                    MemoRecipientType.EntityDirectors
                    };
                }
                else //Case Vessel
                {
                    RecipientList = new List<MemoRecipientType>()
                    {
                    MemoRecipientType.Customer,
                    MemoRecipientType.Superintendent,
                    MemoRecipientType.Master,
                    MemoRecipientType.CE,
                    MemoRecipientType.CDA,
                    MemoRecipientType.ACT,
                    MemoRecipientType.Vessel,
                    MemoRecipientType.Office
                    };

                    if (!_isForCrewAccountsPayable)
                    {
                        RecipientList.Add(MemoRecipientType.Supplier);
                        RecipientList.Add(MemoRecipientType.Branch);
                        RecipientList.Add(MemoRecipientType.EntityDirectors);
                    }
                    else
                    {
                        RecipientList.Add(MemoRecipientType.Branch);
                        RecipientList.Add(MemoRecipientType.EntityDirectors);
                        RecipientList.Add(MemoRecipientType.DocumentManagement);
                    }
                }
            }
        }

        /// <summary>
        /// Assigns an empty collection before the await so the view has a list while loading. If
        /// the service returns null, that empty list stays. A cancelled load is swallowed, and the
        /// finally block pairs RemoveIsBusy with the earlier AddIsBusy.
        /// </summary>
        private async void GetMemoNoteTypeList(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                MemoTypeList = new SpecialisedObservableCollection<MemoNoteTypeResponse>();
                List<MemoNoteTypeResponse> result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyMemoTypes(cancelToken);
                if (result != null)
                {
                    // A reply may only use the Invoice category, and that category is preselected.
                    // A new memo is offered every category except Invoice.
                    if (_repliedToMemoId != null)
                    {
                        MemoTypeList = new SpecialisedObservableCollection<MemoNoteTypeResponse>(result.Where(x => x.MntId == EnumsHelper.GetKeyValue(MemoNoteTypeEnum.Invoice)));
                        // If the service returns no Invoice type, FirstOrDefault gives null and
                        // no category is preselected.
                        _selectedMemoNoteType = MemoTypeList.FirstOrDefault();
                        if (_selectedMemoNoteType != null)
                            Entity.MemoNoteTypeId = _selectedMemoNoteType.MntId;
                        RaisePropertyChanged(() => SelectedMemoNoteType);
                    }
                    else
                    {
                        MemoTypeList = new SpecialisedObservableCollection<MemoNoteTypeResponse>(result.Where(x => x.MntId != EnumsHelper.GetKeyValue(MemoNoteTypeEnum.Invoice)));
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Does nothing to the entity when no recipient is set or Entity is null. It still raises
        /// SelectedRecipient at the end in every case.
        /// </summary>
        private async Task OnRecipientChanged()
        {
            if (SelectedRecipient.HasValue && Entity != null)
            {
                // Entity directors are chosen through the user lookup rather than looked up by
                // service. The lookup is shown, and any earlier details and lookup selection are
                // cleared.
                if (SelectedRecipient == MemoRecipientType.EntityDirectors)
                {
                    IsUserLookupVisible = true;

                    SelectedRecipientDetails = null;
                    UsersLookup.SelectedItem = null;
                }
                else
                {
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    IsUserLookupVisible = false;
                    try
                    {
                        // The request carries the company id, the invoice id and the chosen
                        // recipient type. A cancellation is swallowed, and busy state is released
                        // in finally either way.
                        SelectedRecipientDetails = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceMemoRecipientDetail(new GetInvoiceMemoRecipientDetailRequest { AccountingCompanyID = _accountingCompanyId, InvoiceHeaderId = Entity.InvoiceId, Recipient = SelectedRecipient.Value }, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // When no details come back, all three recipient fields on the entity are
                    // cleared and a warning is shown. The SelectedRecipient rule then fails with
                    // "Recipient details not found".
                    if (SelectedRecipientDetails == null)
                    {
                        Entity.ToUserId = null;
                        Entity.ToCompanyId = null;
                        Entity.AlternateToUserName = null;
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Recipient details not found.");
                    }
                    else
                    {
                        // A supplier is addressed by company: ToCompanyId takes ExternalUserId and
                        // the display name takes CompanyName. Every other recipient type is
                        // addressed by user id and user name.
                        if (SelectedRecipient.Value == MemoRecipientType.Supplier)
                        {
                            Entity.ToCompanyId = SelectedRecipientDetails.ExternalUserId;
                            Entity.AlternateToUserName = SelectedRecipientDetails.CompanyName;
                        }
                        else
                        {
                            Entity.ToUserId = SelectedRecipientDetails.UserId;
                            Entity.AlternateToUserName = SelectedRecipientDetails.UserName;
                        }

                        // A recipient found without an email is still accepted. The user is only
                        // asked to add a Cc address instead.
                        if (string.IsNullOrWhiteSpace(SelectedRecipientDetails.UserEmail))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Info, "Recipient email not found. Please enter Cc email");
                        }
                    }
                }
            }
            RaisePropertyChanged(() => SelectedRecipient);
        }

        /// <summary>
        /// A null id does nothing. Any earlier supplier view model is cleaned up before the new
        /// fetch, and a cancelled fetch is swallowed, leaving result null so SupplierDetail is not
        /// reassigned.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                if (_supplierDetail != null)
                    _supplierDetail.Cleanup();

                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                CompanyEntityDetails result = null;
                try
                {
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, cancelToken);
                }
                catch (OperationCanceledException) { }
                if (result != null)
                {
                    // If all nine contact fields (address, town, state, post code, telephone,
                    // mobile, fax, email, web) are empty, SupplierDetail is set to null so no
                    // empty contact card is built.
                    if (string.IsNullOrEmpty(result.CmpAddr) && string.IsNullOrEmpty(result.CmpTown) && string.IsNullOrEmpty(result.CmpState) && string.IsNullOrEmpty(result.CmpPostCode) && string.IsNullOrEmpty(result.CmpTelephone)
                        && string.IsNullOrEmpty(result.CmpMobile) && string.IsNullOrEmpty(result.CmpFax) && string.IsNullOrEmpty(result.CmpEmail) && string.IsNullOrEmpty(result.CmpWww))
                        SupplierDetail = null;
                    else
                        SupplierDetail = new CompanyEntityDetailsViewModel(result, NavigationContext);
                }
            }
        }
        #endregion
        #region Cleanup 
        /// <summary>
        /// The lookup handler is removed before the lookup is cleaned up, so the lookup no longer
        /// holds a reference back to this view model. Owned view models are cleaned up and fields
        /// are nulled, and base.Cleanup runs last.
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
                RecipientList.Clear();
                RecipientList = null;
            }
            if (ToCCRecipients != null)
            {
                ToCCRecipients = null;
            }
            if (MemoTypeList != null)
            {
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
            base.Cleanup();
        }
        #endregion

        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                // Set stores the value and raises the change notification only when the value
                // actually differs.
                Set(() => IsValid, ref _isValid, value);
            }
        }

        /// <summary>
        /// The memo being written.
        /// </summary>
        public InvoiceMemo InvoiceMemo
        {
            get { return Entity; }
        }

        public string RepliedToMemoId
        {
            get { return _repliedToMemoId; }
            set
            {
                _repliedToMemoId = value;
                RaisePropertyChanged(() => RepliedToMemoId);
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

        public List<MemoRecipientType> RecipientList
        {
            get { return _recipientList; }
            set
            {
                _recipientList = value;
                RaisePropertyChanged(() => RecipientList);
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

        public MemoRecipientType? SelectedRecipient
        {
            get { return _selectedRecipient; }
            set
            {
                // Set returns true only on a real change, so re-selecting the same recipient
                // neither marks the memo dirty nor starts a new lookup. Setting null marks the
                // memo dirty and invokes the callback but fetches nothing.
                if (Set(() => SelectedRecipient, ref _selectedRecipient, value))
                {
                    if (!IsDirty)
                        AddIsDirty();
                    // The recipient's details are looked up without waiting; OnRecipientChanged
                    // raises SelectedRecipient again once they arrive.
                    if (value.HasValue)
                        Task.WhenAll(OnRecipientChanged());
                    OnPropertyChanged();
                }
            }
        }

        public SpecialisedObservableCollection<MemoNoteTypeResponse> MemoTypeList
        {
            get { return _memoTypeList; }
            set
            {
                _memoTypeList = value;
                RaisePropertyChanged(() => MemoTypeList);
            }
        }

        public MemoNoteTypeResponse SelectedMemoNoteType
        {
            get { return _selectedMemoNoteType; }
            set
            {
                if (Set(() => SelectedMemoNoteType, ref _selectedMemoNoteType, value))
                {
                    // Keeps the entity's category id in step with the selection. A null selection
                    // clears the id, which the Category rule then reports.
                    Entity.MemoNoteTypeId = value?.MntId;
                    if (!IsDirty)
                        AddIsDirty();
                    OnPropertyChanged();
                }
            }
        }

        public string SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                _selectedUser = value;
                RaisePropertyChanged(() => SelectedUser);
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

        /// <summary>
        /// Unlike title and message, editing the Cc email neither marks the memo dirty nor invokes
        /// the caller's callback.
        /// </summary>
        public string CcEmail
        {
            get { return _ccEmail; }
            set
            {
                _ccEmail = value;
                RaisePropertyChanged(() => CcEmail);
            }
        }

        /// <summary>
        /// Set to null by GetSupplierDetail when the supplier has no contact data. The previous
        /// instance is cleaned up before each new fetch.
        /// </summary>
        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get { return _supplierDetail; }
            set
            {
                _supplierDetail = value;
                RaisePropertyChanged(() => SupplierDetail);
            }
        }

        /// <summary>
        /// Assigned a new empty collection by the constructor. Cleanup sets it to null without
        /// clearing its items.
        /// </summary>
        public ObservableCollection<string> ToCCRecipients
        {
            get { return _toCCRecipients; }
            set
            {
                _toCCRecipients = value;
                RaisePropertyChanged(() => ToCCRecipients);
            }
        }

        /// <summary>
        /// Set by the memo dialog: true when the memo answers an earlier one.
        /// </summary>
        public bool IsReply
        {
            get { return _isReply; }
            set
            {
                _isReply = value;
                RaisePropertyChanged(() => IsReply);
            }
        }
    }
}
