/*
 * Drives the add, edit and view dialog for one company bank account, which holds the current bank
 * details and, while a vetting request is open, a second record of requested changes. RefreshAsync
 * loads the country, currency and validation-status lookups in parallel, reads the navigation
 * parameters, then either fetches the stored account or builds empty entities for a new one. Edits
 * to either record recompare fields and re-evaluate the commands. Saving validates, checks the
 * company's other accounts for the default-bank-per-currency rule, and requires a validated or
 * blank IBAN before posting. IBAN validation opens an IBAN view whose callback copies bank data
 * into the record chosen by the shared _isCopyDetailsOfRequestedChanges flag.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.ShipCoreSetup;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.DataServices.Shared.Contracts;





namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class BankDetailsCommonAddEditNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Taken from the optional "Action" parameter and invoked after a successful save or
        /// cancellation, just before this view closes.
        /// </summary>
        private Action _closeAction;
        /// <summary>
        /// A non-blank value in any of these three ids makes RefreshAsync load an existing account
        /// instead of starting an add.
        /// </summary>
        private string _companyId;
        private string _bankAccountId;
        private string _vixBankDetailId;
        /// <summary>
        /// Last successful IBAN validation results, one for the current details and one for the
        /// requested changes.
        /// </summary>
        private IBANValidateResponse _validatedIbanDetails;
        private IBANValidateResponse _validatedRequestedIbanDetails;
        /// <summary>
        /// Selects which record IBAN data is copied into: false means BankDetails, true means
        /// RequestedChanges. OpenIbanView and ValidateIban set it before navigating, because the
        /// IBAN view's callback reads it later.
        /// </summary>
        private bool _isCopyDetailsOfRequestedChanges = false;
        /// <summary>
        /// The intermediary bank that was selected when the account was loaded. Save compares the
        /// current selection against it to refuse removing one that has no short code.
        /// </summary>
        private Lookup _mainChildBank;
        private ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel _companyBankDetail;
        private VixBankDetailViewModel _bankDetails;
        private VixBankDetailViewModel _requestedChanges;
        private List<Lookup> _countryList;
        private List<Lookup> _currencyList;
        /// <summary>
        /// The company's full account list. GetCurrentbankList refreshes it on every save attempt,
        /// and ValidateDefaultBank reads it.
        /// </summary>
        private List<VixAccountDetails> _currentbankList;
        private bool _isView;
        private bool _isEdit;
        private bool _isIbanCopyDetails;
        private bool _isIbanCopyDetailsRequestedChange;
        private string _vettingRequestId;
        private bool _isVettingRequestCreated;
        private bool _isExistingEntryLocked;
        /// <summary>
        /// While true, ValidateDefaultBank skips the default-bank-per-currency check and saves
        /// directly.
        /// </summary>
        private bool _isDefaultCurrencyLocked;
        private bool _isEditLocked;
        private bool _isAddHidden;
        private List<TableAttribute> _bankValidationStatusList;
        private TableAttribute _selectedBankValidationStatus;
        private bool _isAdd;
        private SpecialisedObservableCollection<Lookup> _childBankList;
        private List<PurposeCodeResponse> _purposeCodeDetails;
        private RelayCommand _saveCommand;
        private RelayCommand<string> _validateCommand;
        private RelayCommand<string> _openIbanHistoryCommand;
        private RelayCommand _cancelRequestCommand;

        #endregion Fields

        #region Constructor
        /// <summary>
        /// The base receives empty title strings; RefreshAsync sets Title later from the mode it
        /// detects.
        /// </summary>
        public BankDetailsCommonAddEditNavigationViewModel()
            : base("", "", new ResourceIcon("InvoiceGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Command
         /// <summary>
         /// Enabled only while something is dirty, see CanSave. RaiseCommandChanges re-evaluates it
         /// after each edit.
         /// </summary>
         public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        /// <summary>
        /// The string parameter "ExistingDetails" targets BankDetails; any other value targets
        /// RequestedChanges.
        /// </summary>
        public RelayCommand<string> ValidateCommand
        {
            get
            {
                return _validateCommand
                    ?? (_validateCommand = new RelayCommand<string>(ValidateIban, CanValidateIban));
            }
        }
        /// <summary>
        /// Uses the same parameter convention as ValidateCommand and opens the stored IBAN history
        /// for the chosen record.
        /// </summary>
        public RelayCommand<string> OpenIbanHistoryCommand
        {
            get
            {
                return _openIbanHistoryCommand
                    ?? (_openIbanHistoryCommand = new RelayCommand<string>(OpenIbanView));
            }
        }
        /// <summary>
        /// Executable only when a requested-changes record exists outside view mode. RefreshAsync
        /// raises CanExecuteChanged once it creates that record.
        /// </summary>
        public RelayCommand CancelRequestCommand
        {
            get
            {
                return _cancelRequestCommand
                    ?? (_cancelRequestCommand = new RelayCommand(CancelRequest, CanCancelRequest));
            }
        }

        #endregion

        #region RefreshAsync

        /// <summary>
        /// Loads the lookups first, then interprets the parameter dictionary to pick add, edit or
        /// view mode. The account is fetched only after the lookups, because the validation-status
        /// lookup is read when the bank details are built.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            AddIsBusy();
            // Replacing the token cancels lookups still pending from an earlier refresh. The three
            // loads then share the new token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // A cancellation is swallowed here, so any list can stay null and execution still
                // continues into the parameter handling.
                await Task.WhenAll(
                   GetCountryList(token),
                   GetCurrencyList(token),
                   GetBankValidationStatusList(token)
                );
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // With a null parameter nothing is loaded beyond the lookups; only the IBAN command is
            // refreshed at the end.
            if (parameter != null)
            {
                // The dictionary must contain View, CompanyBankDetailId, CompanyId,
                // VettingRequestId and VixBankDetailId, because the indexer throws on a missing
                // key. Only "Action" is checked with ContainsKey, and View must hold a bool.
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                IsView = (bool)parameters["View"];
                _bankAccountId = parameters["CompanyBankDetailId"] != null ? parameters["CompanyBankDetailId"].ToString() : null;
                _companyId = parameters["CompanyId"] != null ? parameters["CompanyId"].ToString() : null;
                _closeAction = (parameters.ContainsKey("Action") && parameters["Action"] != null) ? parameters["Action"] as Action : null;

                _vettingRequestId = parameters["VettingRequestId"] != null ? parameters["VettingRequestId"].ToString() : null;
                _vixBankDetailId = parameters["VixBankDetailId"] != null ? parameters["VixBankDetailId"].ToString() : null;
                // Runs after the ids are read, because its request uses _bankAccountId and
                // _companyId.
                await GetChildBankList();

                if ((!String.IsNullOrWhiteSpace(_bankAccountId) || !String.IsNullOrWhiteSpace(_vettingRequestId)) || !string.IsNullOrWhiteSpace(_vixBankDetailId))
                {                   
                    // View mode locks both the current entry and the requested edit. Edit mode
                    // leaves the locks to the vetting checks below, and IsEdit is set in both
                    // modes.
                    if (IsView)
                    {
                        Title = "View Bank Details";
                        IsEditLocked= true;
                        IsExistingEntryLocked= true;
                    }
                    else
                    {
                        Title = "Edit Bank Details";
                    }
                    IsEdit = true;
                    AddIsBusy();
                    BankAccountRequest request = new BankAccountRequest()
                    {
                        BankAccountId = _bankAccountId,
                        VettingRequestId = _vettingRequestId,
                        CompanyId=  _companyId,
                        VixBankDetailId = _vixBankDetailId
                        
                    };
                    VixAccountDetails companyDetails = null;
                    try
                    {
                        // If this call is cancelled, companyDetails stays null and none of the
                        // view models below are created.
                        companyDetails = await VMService.DataService.ShipsureMaintainerService.GetBankDetailsByBadIdAndVRId(request);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    RemoveIsBusy();

    

                    if (companyDetails != null)
                    {
                        CompanyBankDetail = new ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel(companyDetails, NavigationContext);
                       // The company id from the parameters overwrites whatever the loaded entity
                       // carried.
                       CompanyBankDetail.Entity.CompanyId = _companyId;
                       

                        // Child-bank accounts lock the default currency, so ValidateDefaultBank
                        // skips its check for them.
                        IsDefaultCurrencyLocked = companyDetails.IsChildBank;
                        // Preselects the stored intermediary bank and remembers it as the
                        // original. The handler is subscribed only afterwards, so this assignment
                        // never reaches ChildBankList_propertyChanged.
                        if (ChildBankList != null && ChildBankList.Any())
                        {
                            if (!string.IsNullOrWhiteSpace(CompanyBankDetail.CmbIdChildBank))
                            {
                                ChildBankList.SelectedItem = ChildBankList.FirstOrDefault(x => x.Identifier == CompanyBankDetail.CmbIdChildBank);

                                _mainChildBank = ChildBankList.SelectedItem;
                            }
                            ChildBankList.OnSelectedItemChanged += ChildBankList_propertyChanged;

                        }

                        if (CompanyBankDetail.BankDetail != null)
                        {
                            // The edit overload with true is used here; add mode uses the overload
                            // without it. Both receive RaiseIbanValidateCommand and
                            // GetPurposeCodes as callbacks.
                            BankDetails = new VixBankDetailViewModel(CompanyBankDetail.BankDetail, NavigationContext, true, RaiseIbanValidateCommand,GetPurposeCodes);
                            BankDetails.PropertyChanged += BankDetailsPropertyChanged;

                            // A missing CmbValidateStatus falls back to bit value 1. For example,
                            // a null status selects the lookup entry whose BitValue is 1, or null
                            // if none matches. The backing field is set directly, so the change is
                            // raised by hand.
                            int bitValue = BankDetails.Entity.CmbValidateStatus.HasValue ? BankDetails.Entity.CmbValidateStatus.Value : 1;

                            // Find the corresponding status in BankValidationStatusList using BitValue
                            _selectedBankValidationStatus = BankValidationStatusList.FirstOrDefault(x => x.BitValue == bitValue);

                            // Ensure UI refreshes when SelectedBankValidationStatus is set
                            RaisePropertyChanged(() => SelectedBankValidationStatus);
                        }
                        else
                        {
                            // An account loaded without current bank details sets IsAddHidden.
                            IsAddHidden = true;
                        }

                        // A requested-changes record means a vetting request exists. The current
                        // entry is locked, and the second record shares the same change handler,
                        // so edits in either one recompare fields.
                        if (CompanyBankDetail.RequestedChanges != null)
                        {
                            IsVettingRequestCreated = true;
                            IsExistingEntryLocked = true;
                            RequestedChanges = new VixBankDetailViewModel(CompanyBankDetail.RequestedChanges, NavigationContext, true, RaiseIbanValidateCommand,GetPurposeCodes);
                            RequestedChanges.PropertyChanged += BankDetailsPropertyChanged;
                            if (_cancelRequestCommand != null)
                            {
                                _cancelRequestCommand.RaiseCanExecuteChanged();
                            }

                            // Editing of the requested changes stays open only for these two
                            // vetting status ids; any other status locks it.
                            if (CompanyBankDetail.Entity.VettingStatusId != "GLAS00000023" && CompanyBankDetail.Entity.VettingStatusId != "GLAS00000008")
                            {
                                IsEditLocked = true;
                            }
                        }
                        // Runs once both records exist, so differences are marked as soon as the
                        // view opens.
                        CompanyBankDetail.CompareAllFields();
                    }
                }
                else 
                {
                    // Add mode starts from empty entities, sets the validation status to 0 and
                    // sets IsAdd. ChildBankList_propertyChanged and ValidateDefaultBank behave
                    // differently while IsAdd is set.
                    Title = "Add Bank Details";
                    CompanyBankDetail = new ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel(new VixAccountDetails(), NavigationContext)
                    {
                        CompanyId = _companyId
                    };

                    BankDetails = new VixBankDetailViewModel(new VixBankDetail(), NavigationContext, RaiseIbanValidateCommand,GetPurposeCodes);
                    BankDetails.PropertyChanged += BankDetailsPropertyChanged;
                    BankDetails.Entity.CmbValidateStatus = 0;
                    if (ChildBankList != null)
                    {
                        ChildBankList.OnSelectedItemChanged += ChildBankList_propertyChanged;
                    }
                    IsAdd = true;
                }
            }
            // Runs on every path so ValidateCommand reflects whether the new records carry an
            // IBAN.
            RaiseIbanValidateCommand();

        }
        #endregion

        #region RaiseCommandChanges
        public override void RaiseCommandChanges()
        {
            // Re-evaluates SaveCommand before the base refreshes its own commands.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region ChildBankList_propertyChanged
        /// <summary>
        /// Mirrors the chosen intermediary bank into CmbIdChildBank. In add mode, choosing one
        /// locks the default currency and clears DefaultBank; in edit mode DefaultBank is kept and
        /// the lock is set false. Clearing the selection nulls the id and unlocks.
        /// </summary>
        private void ChildBankList_propertyChanged(Lookup selectedItem)
        {
            if (selectedItem != null)
            {
                CompanyBankDetail.CmbIdChildBank = selectedItem.Identifier;
                IsDefaultCurrencyLocked = IsAdd;
                BankDetails.DefaultBank = (!IsAdd ? BankDetails.DefaultBank : false);
            }
            else
            {
                CompanyBankDetail.CmbIdChildBank = null;
                IsDefaultCurrencyLocked = false;
            }
            RaiseCommandChanges();
        }
        #endregion


        #region BankValidationStatusList
        /// <summary>
        /// Looks up the attribute table named "BankValidationStatus". The list is replaced only
        /// when a result arrives, so a cancelled load keeps the previous one.
        /// </summary>
        private async Task GetBankValidationStatusList(CancellationToken token)
        {
            AddIsBusy();
            List<TableAttribute> statusList = null;
            try
            {             
                statusList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("BankValidationStatus", token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (statusList != null)
            {
                BankValidationStatusList = statusList;
            }
        }
        #endregion

        #region CountryList
        /// <summary>
        /// FillAllDetails matches IBAN country names against the descriptions in this list.
        /// </summary>
        private async Task GetCountryList(CancellationToken token)
        {
            try
            {
                CountryList = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, token);
            }
            catch (OperationCanceledException)
            {
            }
        }
        #endregion

        #region GetChildBankList
        /// <summary>
        /// Uses no cancellation token. An empty or failed result leaves ChildBankList unchanged, so
        /// the child-bank wiring in RefreshAsync is skipped when no list was ever loaded.
        /// </summary>
        private async Task GetChildBankList()
        {
            List<Lookup> childBankDetails = null;
            AddIsBusy();
            try
            {
                childBankDetails = await VMService.DataService.ShipsureMaintainerService.GetBankDetailForChildBankList(new BankAccountRequest()
                {
                    BankAccountId = _bankAccountId,
                    CompanyId = _companyId
                });
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (childBankDetails != null && childBankDetails.Any())
            {
                ChildBankList = new SpecialisedObservableCollection<Lookup>(childBankDetails);
            }
        }
        #endregion

        #region CurrencyList
        private async Task GetCurrencyList(CancellationToken token)
        {
            try
            {
                List<Lookup> currencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
                if (currencyList != null)
                {
                    // Descriptions are rebuilt as "identifier - description"; for example, "EUR"
                    // with "Euro" becomes "EUR - Euro". The identifier is kept unchanged for
                    // binding.
                    CurrencyList = currencyList.Select(l => new Lookup { Identifier = l.Identifier, Description = $"{l.Identifier} - {l.Description}" }).ToList();

                }
            }
            catch (OperationCanceledException)
            {
            }
        }
        #endregion

        #region Get Current bank list
        /// <summary>
        /// A blank company id skips the call, leaving _currentbankList as it was.
        /// </summary>
        private async Task GetCurrentbankList(CancellationToken token, string companyId)
        {
            if (!string.IsNullOrWhiteSpace(companyId))
            {

                AddIsBusy();

                try
                {
                    BankAccountRequest request = new BankAccountRequest()
                    {
                        CompanyId = companyId
                    };
                    _currentbankList = await VMService.DataService.ShipsureMaintainerService.GetBankDetailsByCompanyId(request);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

        }
        #endregion

        #region Save
        /// <summary>
        /// True as soon as either record, the account wrapper or this view model reports a change.
        /// </summary>
        private bool CanSave()
        {
            if (((RequestedChanges != null && RequestedChanges.IsDirty) || (BankDetails != null && BankDetails.IsDirty) || (CompanyBankDetail != null && CompanyBankDetail.IsDirty) ||
               IsDirty))
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Checks the intermediary-bank rules, validates the wrapper and both records, then runs
        /// the currency check for each record that is not locked. The actual save happens later in
        /// SaveBankDetails.
        /// </summary>
        private void Save()
        {
            // A selected intermediary bank whose IsAccessible is set blocks the save with an
            // alert.
            if (ChildBankList != null && ChildBankList.SelectedItem != null && ChildBankList.SelectedItem.IsAccessible)
            {
                VMService.DialogService.Alert("The intermediary bank selected is marked as a default bank, please select a different bank or remove the intermediary bank selected as default bank.");
                return;
            }
            // Changing or clearing the originally loaded intermediary bank is refused when that
            // bank had no short code.
            if (_mainChildBank != null && string.IsNullOrWhiteSpace(_mainChildBank.ShortCode) && ChildBankList!=null && ChildBankList.SelectedItem != _mainChildBank)
            {
                VMService.DialogService.Alert("You cannot remove this intermediary bank because it does not have an account code.");
                return;
            }
            bool isValid = true;
            if (BankDetails != null)
            {

                if (CompanyBankDetail != null)
                {
                    // The wrapper gets the current entity before it validates. Because of the &&,
                    // later Validate calls are skipped once an earlier one fails.
                    CompanyBankDetail.BankDetail = BankDetails.Entity;
                    isValid = CompanyBankDetail.Validate();
                }
                isValid = isValid && BankDetails.Validate();
            }
            if (RequestedChanges != null)
            {
                isValid = isValid && RequestedChanges.Validate();
            }
            if (isValid)
            {
                // Only unlocked records are copied back into the wrapper, and each one triggers
                // its own currency check with its own currency code.
                if (BankDetails != null && !IsExistingEntryLocked)
                {
                    CompanyBankDetail.BankDetail = BankDetails.Entity;
                    ValidateDefaultBank(CompanyBankDetail.BankDetail.CurrencyCode);
                }
                if (RequestedChanges != null && !IsEditLocked)
                {
                    CompanyBankDetail.RequestedChanges = RequestedChanges.Entity;
                    ValidateDefaultBank(CompanyBankDetail.RequestedChanges.CurrencyCode);
                }
            }
        }
        /// <summary>
        /// Refetches the company's accounts and keeps the others, excluding deleted ones and this
        /// BankDetailId, that use the same currency. With no others, or with the currency lock set,
        /// it saves straight away. Example: two EUR accounts exist, neither is default, and the
        /// record being saved is not default, so an alert appears and nothing is saved.
        /// </summary>
        private async void ValidateDefaultBank(string identifier)
        {
            // Replacing the token cancels any earlier pending fetch that used the shared current
            // token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await GetCurrentbankList(token, _companyId);
            List<VixBankDetail> result = new List<VixBankDetail>();
            if (_currentbankList != null && CompanyBankDetail.BankDetail != null)
                result = _currentbankList.Where(x => x.IsDeleted != true && x.BankDetail != null && x.BankDetail.CurrencyCode == identifier && x.BankDetail.BankDetailId != CompanyBankDetail.BankDetail.BankDetailId).Select(x => x.BankDetail).ToList();
            if (result != null && result.Any() && !IsDefaultCurrencyLocked)
            {
                // If another account is already default and this record is marked default too, the
                // user must confirm before saving; otherwise it saves directly.
                if (result.Any(x => x.DefaultBank == true))
                {
                    if ((BankDetails != null && BankDetails.DefaultBank) || (RequestedChanges != null && RequestedChanges.DefaultBank))
                    {

                        VMService.DialogService.Confirm($"Please note that current bank account will be set as default for currency {identifier}.\nAre you sure you want to continue ?", delegate (bool? confirmed)
                        {
                            if (confirmed != null && confirmed.Value)
                            {
                                SaveBankDetails();
                            }
                        });
                    }
                    else
                    {
                        SaveBankDetails();
                    }
                }
                else
                {  
                    // RequestedChanges takes precedence over BankDetails when deciding whether
                    // this record carries the default flag that the currency needs.
                    if ((RequestedChanges ?? BankDetails) != null && !(RequestedChanges ?? BankDetails).DefaultBank)
                    {
                        VMService.DialogService.Alert($"As there are already bank account(s) with currency {identifier},\none should be marked as 'Default bank currency'.");

                    }
                    else
                    {
                     
                        SaveBankDetails();
                    }
                    return;
                }

            }
            else
            {
                SaveBankDetails();
            }

        }
        /// <summary>
        /// Proceeds when either record has a validated IBAN or an empty one, then posts the whole
        /// wrapper entity. On success it clears every dirty flag, drops the wrapper, runs the close
        /// callback and closes. A failure shows the server's Result text, or a generic message when
        /// that text is blank.
        /// </summary>
        private async void SaveBankDetails()
        {
            if ((BankDetails != null && (BankDetails.IsIbanValidated || string.IsNullOrWhiteSpace(BankDetails.Iban)))
               || (RequestedChanges != null && (RequestedChanges.IsIbanValidated || string.IsNullOrWhiteSpace(RequestedChanges.Iban))))
            {
                UpdateResponse<string> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.ShipsureMaintainerService.SaveCompanyBankDetails(CompanyBankDetail.Entity);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (response != null && response.OperationSuccess)
                {
    
                    VMService.DialogService.AlertOnUI(MessageType.Success, String.Format("{0} saved successfully", "Company Bank Detail"));
                    if (BankDetails != null)
                    {
                        BankDetails.ClearIsDirty();
                    }
                    if (RequestedChanges != null)
                    {
                        RequestedChanges.ClearIsDirty();
                    }
                    if (CompanyBankDetail != null)
                    {
                        CompanyBankDetail.ClearIsDirty();
                        // CompanyBankDetail is nulled only after its dirty flag is cleared, and
                        // only on a successful save.
                        CompanyBankDetail = null;
                    }
                    if (NavigationContext != null)
                    {
                        NavigationContext.ClearIsDirty();
                    }

                    if (_closeAction != null)
                    {
                        _closeAction();
                    }
                    CloseAfterSave();
                }
                else if (response != null && !string.IsNullOrWhiteSpace(response.Result))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, response.Result);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, String.Format("{0} save failed", "Company Bank Detail"));
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, String.Format("Please Validate IBAN before saving"));
            }
        }

        #endregion

        #region _cancelRequestCommand
        private bool CanCancelRequest()
        {
            // View mode never allows cancelling, even when a request exists.
            return RequestedChanges != null && !IsView;
        }

        /// <summary>
        /// After confirmation, copies both records into the wrapper so the service receives the
        /// current entities, then closes on success. A null result or a failed operation shows an
        /// error and keeps the view open.
        /// </summary>
        private async void CancelRequest()
        {
            VMService.DialogService.Confirm("Are you sure you want to cancel the vetting request", async delegate (bool? confirmed)
            {
                if (confirmed != null && confirmed.Value)
                {
                    AddIsBusy();
                    UpdateResponse<bool> result = null;
                    if (BankDetails != null)
                    {
                        CompanyBankDetail.BankDetail = BankDetails.Entity;
                    }
                    if (RequestedChanges != null)
                    {
                        CompanyBankDetail.RequestedChanges = RequestedChanges.Entity;
                    }
                    try
                    {
                        result = await VMService.DataService.ShipsureMaintainerService.CancelBankDetailsVettingRequest(CompanyBankDetail.Entity);

                    }
                    catch (ArgumentException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (result != null && result.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Bank request canceled successfully.");

                        if (_closeAction != null)
                        {
                            _closeAction();
                        }
                        Close();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Bank request cacellation failed");
                    }
                }
            });
        }
        #endregion
        #region GetIbanHistoryDetails
        /// <summary>
        /// Fetches the IBAN details for a history id and stores them in the response field chosen
        /// by _isCopyDetailsOfRequestedChanges.
        /// </summary>
        private async Task GetIbanHistoryDetails(string history)
        {
            IBANValidateResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.ShipsureMaintainerService.GetIBANDetails(history);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_isCopyDetailsOfRequestedChanges)
            {
                _validatedRequestedIbanDetails = response;
            }
            else
            {
                _validatedIbanDetails = response;
            }

            FillAllDetails(_validatedIbanDetails);
        }
        #endregion
        #region OpenIbanView
        /// <summary>
        /// Sets the target flag and reads that record's IBAN history id; without an id nothing
        /// opens. CopyDetailsFromValidateIban is passed as the callback that receives the IBAN
        /// data.
        /// </summary>
        private void OpenIbanView(string validate)
        {
            string ibanHistory = null;
            bool disableValidate = false;
            if (validate == "ExistingDetails")
            {
                _isCopyDetailsOfRequestedChanges = false;
                ibanHistory = BankDetails != null && BankDetails.Entity != null ? BankDetails.Entity.IBANRequestHistoryId : null;
                // For current details the final navigation argument is true only outside view mode
                // and with no vetting request. For requested changes it is true only outside view
                // mode while edit is unlocked.
                disableValidate = !IsView && !IsVettingRequestCreated;
            }
            else
            {
                _isCopyDetailsOfRequestedChanges = true;
                ibanHistory = RequestedChanges != null && RequestedChanges.Entity != null ? RequestedChanges.Entity.IBANRequestHistoryId : null;
                disableValidate = !IsView && !IsEditLocked;
            }
            if (!string.IsNullOrWhiteSpace(ibanHistory))
            {

                VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateBankDetailsIbanView(NavigationContext, ibanHistory, CopyDetailsFromValidateIban, disableValidate);

            }
        }
        #endregion
        #region ValidateIban
        /// <summary>
        /// Only a record that exists and carries a non-blank IBAN can be validated.
        /// </summary>
        private bool CanValidateIban(string validate)
        {
            if (validate == "ExistingDetails")
            {
                return BankDetails != null && !string.IsNullOrWhiteSpace(BankDetails.Iban);
            }
            else
            {
                return RequestedChanges != null && !string.IsNullOrWhiteSpace(RequestedChanges.Iban);
            }
        }
        /// <summary>
        /// Sends the record's IBAN with source table "BANKDET" and its bank detail id. A response
        /// without failure messages marks the record validated, stores the history id and status,
        /// and opens the IBAN view. A null response, for example after cancellation, does nothing.
        /// </summary>
        private async void ValidateIban(string validate)
        {
            if (validate == "ExistingDetails")
            {
                if (BankDetails != null && BankDetails.Entity != null && !string.IsNullOrWhiteSpace(BankDetails.Iban))
                {
                    IBANNoValidateRequest request = new IBANNoValidateRequest()
                    {
                        IBANNo = BankDetails.Iban,
                        RequestSourceTable = "BANKDET",
                        RequestSourceMatchedId = BankDetails.BankDetailId
                    };
                    IBANValidateResponse result = null;
                    AddIsBusy();
                    try
                    {
                        result = await VMService.DataService.ShipsureMaintainerService.ValidateIBANNumber(request);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    if (result != null)
                    {
                        if (result.IBANReqFailedMessage == null || !result.IBANReqFailedMessage.Any())
                        {
                            _validatedIbanDetails = result;
                            BankDetails.IBANValidationStatusName = result.IBANValidationStatus;
                            // Keeps the IBAN as it was at validation time next to IsIbanValidated,
                            // which SaveBankDetails checks before posting.
                            BankDetails._validatedIban =  BankDetails.Iban;
                            BankDetails.IsIbanValidated = true;
                            BankDetails.Entity.IBANRequestHistoryId = result.IBANRequestHistoryId;
                            BankDetails.IBANValidationStatusID = result.IBANValidationStatusID;
                            _isCopyDetailsOfRequestedChanges = false;
                            VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateBankDetailsIbanView(NavigationContext, result.IBANRequestHistoryId, CopyDetailsFromValidateIban, true);
                        }
                        else
                        {
                            // Only the first failure message is shown.
                            VMService.DialogService.AlertOnUI(MessageType.Error, result.IBANReqFailedMessage.FirstOrDefault().Message);
                        }
                    }
                }
            }
            else
            {
                // Same flow as above for the requested-changes record, writing to its own result
                // field and setting the flag to true.
                if (RequestedChanges != null && RequestedChanges.Entity != null && !string.IsNullOrWhiteSpace(RequestedChanges.Iban))
                {
                    IBANNoValidateRequest request = new IBANNoValidateRequest()
                    {
                        IBANNo = RequestedChanges.Iban,
                        RequestSourceTable = "BANKDET",
                        RequestSourceMatchedId = RequestedChanges.BankDetailId
                    };
                    IBANValidateResponse result = null;
                    AddIsBusy();
                    try
                    {
                        result = await VMService.DataService.ShipsureMaintainerService.ValidateIBANNumber(request);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    if (result != null)
                    {
                        if (result.IBANReqFailedMessage == null || !result.IBANReqFailedMessage.Any())
                        {
                            _validatedRequestedIbanDetails = result;
                            RequestedChanges.IBANValidationStatusName = result.IBANValidationStatus;
                            RequestedChanges._validatedIban = RequestedChanges.Iban;
                            RequestedChanges.IsIbanValidated = true;
                            RequestedChanges.Entity.IBANRequestHistoryId = result.IBANRequestHistoryId;
                            RequestedChanges.IBANValidationStatusID = result.IBANValidationStatusID;
                            _isCopyDetailsOfRequestedChanges = true;
                            VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateBankDetailsIbanView(NavigationContext, result.IBANRequestHistoryId, CopyDetailsFromValidateIban, true);
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, result.IBANReqFailedMessage.FirstOrDefault().Message);
                        }
                    }
                }
            }
        }
        #endregion

        #region CopyDetailsFromValidateIban
        /// <summary>
        /// The IBAN view's callback. It makes exactly one of the two copy flags true, matching the
        /// target record, then copies the data.
        /// </summary>
        private void CopyDetailsFromValidateIban(IBANValidateResponse response)
        {
            IsIbanCopyDetails = _isCopyDetailsOfRequestedChanges ? false : true;
            IsIbanCopyDetailsRequestedChange = _isCopyDetailsOfRequestedChanges ? true : false;
            FillAllDetails(response);
        }
        #endregion
        #region FillAllDetails
        /// <summary>
        /// Copies bank name, address, city to Town, zip to PostCode, and the account number into
        /// the one record selected by the flag. A null response changes nothing.
        /// </summary>
        private void FillAllDetails(IBANValidateResponse details)
        {
            if (details != null && BankDetails != null && !_isCopyDetailsOfRequestedChanges)
            {
                BankDetails.BankName = details.BankName;
                BankDetails.Address = details.Address;
                BankDetails.Town = details.City;
                BankDetails.PostCode = details.Zip;
                // The country code comes from a case-insensitive name match; for example,
                // "GERMANY" matches the description "Germany" and takes that lookup's identifier.
                // Without a match the code becomes null.
                BankDetails.CountryCode = CountryList.Any(x => details.CountryOnly != null && x.Description != null && x.Description.ToLower() == details.CountryOnly.ToLower()) ? CountryList.FirstOrDefault(x => x.Description.ToLower() == details.CountryOnly.ToLower()).Identifier : null;
                BankDetails.AccountNumber = details.AccountNo;
            }
            else if (details != null && RequestedChanges != null && _isCopyDetailsOfRequestedChanges)
            {
                RequestedChanges.BankName = details.BankName;
                RequestedChanges.Address = details.Address;
                RequestedChanges.Town = details.City;
                RequestedChanges.PostCode = details.Zip;
                RequestedChanges.CountryCode = CountryList.Any(x => details.CountryOnly != null && x.Description != null && x.Description.ToLower() == details.CountryOnly.ToLower()) ? CountryList.FirstOrDefault(x => x.Description.ToLower() == details.CountryOnly.ToLower()).Identifier : null;
                RequestedChanges.AccountNumber = details.AccountNo;
            }
        }
        #endregion

        #region RaiseIbanValidateCommand
        /// <summary>
        /// Passed to both VixBankDetailViewModel instances as a callback, and also called at the
        /// end of RefreshAsync.
        /// </summary>
        private void RaiseIbanValidateCommand()
        {
            if (_validateCommand != null)
            {
                _validateCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion
        #region GetPurposeCodes
        /// <summary>
        /// Passed as a callback to both records. It loads purpose codes for a country; if the
        /// currently selected id is not among them, that id is fetched again with inactive codes
        /// included and appended. Example: the country returns A and B, the selected id is C, so
        /// the list becomes A, B, C. A blank country clears the list.
        /// </summary>
        private async void GetPurposeCodes(string countryCode, string selectedId) 
        {
            if (!string.IsNullOrWhiteSpace(countryCode))
            {
                // A new token cancels any earlier pending purpose-code load and any other load
                // that shares the current token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                AddIsBusy();
                PurposeCodeRequest request = new PurposeCodeRequest()
                {
                    CountryId = new List<string>()
                    {
                        countryCode
                    },
                };
                List <PurposeCodeResponse> response = new List<PurposeCodeResponse>();
                try
                {
                    response = await VMService.DataService.CompanyAPI.GetPurposeCodes(request, token);
                    if(!string.IsNullOrWhiteSpace(selectedId) && !response.Any(x => x.PurposeCodeId == selectedId))
                    {
                        PurposeCodeRequest deletedRequest = new PurposeCodeRequest()
                        {
                            PurposeCodeId = new List<string>()
                            {
                                selectedId
                            },
                            IncludeInActive = true
                        };
                        List<PurposeCodeResponse> deletedCodes = await VMService.DataService.CompanyAPI.GetPurposeCodes(deletedRequest, token);
                        response.AddRange(deletedCodes);
                    }
                    // The availability flag is written to BankDetails in every branch of this
                    // method.
                    if (response != null && response.Any())
                    {
                        PurposeCodeDetails = response;
                        BankDetails.IsPurposeCodeAvailable = true;
                    }
                    else
                    {
                        PurposeCodeDetails = null;
                        BankDetails.IsPurposeCodeAvailable =false;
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
            else
            {
                PurposeCodeDetails = null;
                BankDetails.IsPurposeCodeAvailable = false;

            }
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Cleans up the child view models, empties and drops every list, and unsubscribes the
        /// child-bank handler before dropping the collection. Then it releases the commands, IBAN
        /// results and close callback before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_companyBankDetail != null)
            {
                _companyBankDetail.Cleanup();
                _companyBankDetail = null;
            }
            if (_bankDetails != null)
            {
                _bankDetails.Cleanup();
                _bankDetails = null;
            }
            if (_requestedChanges != null)
            {
                _requestedChanges.Cleanup();
                _requestedChanges = null;
            }
            if (_countryList != null)
            {
                _countryList.Clear();
                _countryList = null;
            }
            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }
            if (_currentbankList != null)
            {
                _currentbankList.Clear();
                _currentbankList = null;
            }
            if (_bankValidationStatusList != null)
            {
                _bankValidationStatusList.Clear();
                _bankValidationStatusList = null;
            }
            if (_childBankList != null)
            {
                _childBankList.OnSelectedItemChanged -= ChildBankList_propertyChanged;
                _childBankList.Clear();
                _childBankList = null;
            }
            if (_purposeCodeDetails != null)
            {
                _purposeCodeDetails.Clear();
                _purposeCodeDetails = null;
            }
            if (_selectedBankValidationStatus != null)
            {
                _selectedBankValidationStatus = null;
            }
            _saveCommand = null;
            _validateCommand = null;
            _cancelRequestCommand = null;
            _openIbanHistoryCommand = null;
            _validatedIbanDetails = null;
            _validatedRequestedIbanDetails = null;
            _validatedRequestedIbanDetails = null;
            _closeAction = null;
            base.Cleanup();
        }   
        #endregion

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public string BankAccountId
        {
            get { return _bankAccountId; }
            set
            {
                _bankAccountId = value;
                RaisePropertyChanged(() => BankAccountId);
            }
        }

        public string VixBankDetailId
        {
            get { return _vixBankDetailId; }
            set
            {
                _vixBankDetailId = value;
                RaisePropertyChanged(() => VixBankDetailId);
            }
        }

        /// <summary>
        /// Wraps the whole account. Save and CancelRequest copy the records' entities into it
        /// before calling the service, and it is set to null after a successful save.
        /// </summary>
        public ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel CompanyBankDetail
        {
            get { return _companyBankDetail; }
            set
            {
                _companyBankDetail = value;
                RaisePropertyChanged(() => CompanyBankDetail);
            }
        }

        public VixBankDetailViewModel BankDetails
        {
            get { return _bankDetails; }
            set
            {
                _bankDetails = value;
                RaisePropertyChanged(() => BankDetails);
            }
        }

        /// <summary>
        /// Null unless a vetting request exists. Its presence drives CanCancelRequest, the edit
        /// locks and the IBAN flag target.
        /// </summary>
        public VixBankDetailViewModel RequestedChanges
        {
            get { return _requestedChanges; }
            set
            {
                _requestedChanges = value;
                RaisePropertyChanged(() => RequestedChanges);
            }
        }

        public bool IsView
        {
            get { return _isView; }
            set
            {
                _isView = value;
                RaisePropertyChanged(() => IsView);
            }
        }

        public bool IsEdit
        {
            get { return _isEdit; }
            set
            {
                _isEdit = value;
                RaisePropertyChanged(() => IsEdit);
            }
        }

        public bool IsIbanCopyDetails
        {
            get { return _isIbanCopyDetails; }
            set
            {
                _isIbanCopyDetails = value;
                RaisePropertyChanged(() => IsIbanCopyDetails);
            }
        }

        public bool IsIbanCopyDetailsRequestedChange
        {
            get { return _isIbanCopyDetailsRequestedChange; }
            set
            {
                _isIbanCopyDetailsRequestedChange = value;
                RaisePropertyChanged(() => IsIbanCopyDetailsRequestedChange);
            }
        }

        public string VettingRequestId
        {
            get { return _vettingRequestId; }
            set
            {
                _vettingRequestId = value;
                RaisePropertyChanged(() => VettingRequestId);
            }
        }

        public bool IsVettingRequestCreated
        {
            get { return _isVettingRequestCreated; }
            set
            {
                _isVettingRequestCreated = value;
                RaisePropertyChanged(() => IsVettingRequestCreated);
            }
        }

        public bool IsExistingEntryLocked
        {
            get { return _isExistingEntryLocked; }
            set
            {
                _isExistingEntryLocked = value;
                RaisePropertyChanged(() => IsExistingEntryLocked);
            }
        }

        public bool IsDefaultCurrencyLocked
        {
            get { return _isDefaultCurrencyLocked; }
            set
            {
                _isDefaultCurrencyLocked = value;
                RaisePropertyChanged(() => IsDefaultCurrencyLocked);
            }
        }

        public bool IsEditLocked
        {
            get { return _isEditLocked; }
            set
            {
                _isEditLocked = value;
                RaisePropertyChanged(() => IsEditLocked);
            }
        }

        public bool IsAddHidden
        {
            get { return _isAddHidden; }
            set
            {
                _isAddHidden = value;
                RaisePropertyChanged(() => IsAddHidden);
            }
        }

        /// <summary>
        /// RefreshAsync bypasses this setter and raises the change itself after setting the backing
        /// field.
        /// </summary>
        public TableAttribute SelectedBankValidationStatus
        {
            get { return _selectedBankValidationStatus; }
            set
            {
                _selectedBankValidationStatus = value;
                RaisePropertyChanged(() => SelectedBankValidationStatus);
            }
        }

        public bool IsAdd
        {
            get { return _isAdd; }
            set
            {
                _isAdd = value;
                RaisePropertyChanged(() => IsAdd);
            }
        }

        /// <summary>
        /// Stays null when the service returns no intermediary banks. Save and RefreshAsync check
        /// for null before using it.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> ChildBankList
        {
            get { return _childBankList; }
            set
            {
                _childBankList = value;
                RaisePropertyChanged(() => ChildBankList);
            }
        }

        public List<PurposeCodeResponse> PurposeCodeDetails
        {
            get { return _purposeCodeDetails; }
            set
            {
                _purposeCodeDetails = value;
                RaisePropertyChanged(() => PurposeCodeDetails);
            }
        }

        public List<TableAttribute> BankValidationStatusList
        {
            get { return _bankValidationStatusList; }
            set
            {
                _bankValidationStatusList = value;
                RaisePropertyChanged(() => BankValidationStatusList);
            }
        }

        public List<Lookup> CountryList
        {
            get { return _countryList; }
            set
            {
                _countryList = value;
                RaisePropertyChanged(() => CountryList);
            }
        }

        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set
            {
                _currencyList = value;
                RaisePropertyChanged(() => CurrencyList);
            }
        }

        /// <summary>
        /// An edit of the current or requested details marks what differs and re-evaluates the commands.
        /// </summary>
        private void BankDetailsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (CompanyBankDetail != null)
            {
                CompanyBankDetail.CompareAllFields();
            }
            // The change may have made a record dirty, so CanSave is re-evaluated here.
            RaiseCommandChanges();
        }
    }
}
