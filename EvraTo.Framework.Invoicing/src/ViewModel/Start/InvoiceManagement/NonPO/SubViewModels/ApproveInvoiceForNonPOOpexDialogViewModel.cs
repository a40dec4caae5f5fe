/*
 * Drives a dialog for approving one non-PO operating-expense invoice. Refresh reads the invoice
 * header from its parameter and loads several things at once: company status, reasons, allowed
 * upload extensions and the rate flag. It then loads the account lines, which need that data. Save
 * validates the flagged lines and starts approval, asking about pre-coding for master-coded
 * invoices. Only after a successful approval are the dirty line edits saved and their attached
 * documents uploaded. The outcome is broadcast through the MVVM Light Messenger so list views can
 * refresh. All service calls share the cancellation token held by the base class, and Refresh
 * replaces that token.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crewing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels
{
    public class ApproveInvoiceForNonPOOpexDialogViewModel : BaseNavigationViewModel
    {


        #region "Private properties"

        /// <summary>
        /// Allowed upload extensions. Each line view model gets this list, and UploadDocument uses
        /// it to match a file's extension. It stays null if the load was cancelled.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        /// <summary>
        /// Invoice date taken in Refresh. It is sent only with the account-limit request.
        /// </summary>
        private DateTime? _invoiceDate;

        /// <summary>
        /// Raw reason lookups loaded by GetReasons. GetDetails filters them into a separate reason
        /// list for each line. The list is never null once GetReasons has finished.
        /// </summary>
        private List<Lookup> _budgetReasons;
        private SpecialisedObservableCollection<AccountDetailsForApproveResponseViewModel> _accountDetailsList;
        private string _accountingCompanyDisplay;
        private string _accountingCompanyTitle;
        /// <summary>
        /// Accounts-payable company record from GetVesselManagemenetDetailsForSelectedMenu. It is
        /// the source of the status, title and display fields.
        /// </summary>
        private AccountsPayableAccountingCompanyPreview _baseParameter;
        private string _statusId;
        private KPI _accountingCompanyManagement;
        /// <summary>
        /// Status the dialog was opened for. ApproveHeaderInvoice acts only when this is
        /// ForApproval.
        /// </summary>
        private InvoiceStatus _requestedInvoiceStatus;
        private ApproveInvoiceViewModel _headerDetails;
        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        private bool _isStatusNull;
        private SpecialisedObservableCollection<LookupViewModel> _reasons;
        private ApproveNonPOAccountLimitDetailsResponseViewModel _accountLimitDetail;
        private int _totalInvoicesCount;
        private int _successfullyPostedInvoicesCount;
        private int _faildPostingInvoicesCount;
        private bool _isReadOnly;
        private bool _overBudget;

        #endregion "Private properties"

        #region "Public properties"

        public SpecialisedObservableCollection<AccountDetailsForApproveResponseViewModel> AccountDetailsList
        {
            get
            {
                return _accountDetailsList;
            }
            set
            {
                Set(() => AccountDetailsList, ref _accountDetailsList, value);
            }
        }

        public string AccountingCompanyDisplay
        {
            get
            {
                return _accountingCompanyDisplay;
            }
            set
            {
                Set(() => AccountingCompanyDisplay, ref _accountingCompanyDisplay, value);
            }
        }

        public string AccountingCompanyTitle
        {
            get
            {
                return _accountingCompanyTitle;
            }
            set
            {
                Set(() => AccountingCompanyTitle, ref _accountingCompanyTitle, value);
            }
        }

        public string AccountingCompanyStatusDescription { get; set; }

        public string StatusId
        {
            get
            {
                return _statusId;
            }
            set
            {
                Set(() => StatusId, ref _statusId, value);
            }
        }

        public KPI AccountingCompanyManagement
        {
            get
            {
                return _accountingCompanyManagement;
            }
            set
            {
                Set(() => AccountingCompanyManagement, ref _accountingCompanyManagement, value);
            }
        }

        public ApproveInvoiceViewModel HeaderDetails
        {
            get
            {
                return _headerDetails;
            }
            set
            {
                Set(() => HeaderDetails, ref _headerDetails, value);
            }
        }

        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get
            {
                return _accountingCompanyDetail;
            }
            set
            {
                Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value);
            }
        }

        public bool IsStatusNull
        {
            get
            {
                return _isStatusNull;
            }
            set
            {
                Set(() => IsStatusNull, ref _isStatusNull, value);
            }
        }

        /// <summary>
        /// Rate-applicability flag set by CheckIsAccCompanyRateApplicable and sent in the
        /// GetDetails request. It keeps its odd field-style name, and only this class can set it.
        /// </summary>
        public bool _isAccCompanyRateApplicable { get; private set; }

        public SpecialisedObservableCollection<LookupViewModel> Reasons
        {
            get
            {
                return _reasons;
            }
            set
            {
                Set(() => Reasons, ref _reasons, value);
            }
        }

        public ApproveNonPOAccountLimitDetailsResponseViewModel AccountLimitDetail
        {
            get
            {
                return _accountLimitDetail;
            }
            set
            {
                Set(() => AccountLimitDetail, ref _accountLimitDetail, value);
            }
        }

        public int TotalInvoicesCount
        {
            get
            {
                return _totalInvoicesCount;
            }
            set
            {
                Set(() => TotalInvoicesCount, ref _totalInvoicesCount, value);
            }
        }

        public int SuccessfullyPostedInvoicesCount
        {
            get
            {
                return _successfullyPostedInvoicesCount;
            }
            set
            {
                Set(() => SuccessfullyPostedInvoicesCount, ref _successfullyPostedInvoicesCount, value);
            }
        }

        public int FaildPostingInvoicesCount
        {
            get
            {
                return _faildPostingInvoicesCount;
            }
            set
            {
                Set(() => FaildPostingInvoicesCount, ref _faildPostingInvoicesCount, value);
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                Set(() => IsReadOnly, ref _isReadOnly, value);
            }
        }

        /// <summary>
        /// True when at least one account line's status is "Over Budget", as worked out in
        /// GetDetails.
        /// </summary>
        public bool IsOverBudget
        {
            get
            {
                return _overBudget;
            }
            set
            {
                Set(() => IsOverBudget, ref _overBudget, value);
            }
        }

        #endregion "Public properties"

        #region "Commands"

        private RelayCommand _saveCommand;
        /// <summary>
        /// Created on first access. Its can-execute check is CanSave, which always returns true, so
        /// RaiseCommandChanges only updates the binding.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand<AccountDetailsForApproveResponseViewModel> _accountLimitDetailCommand;


        /// <summary>
        /// Invoked from a line, with that line as the parameter. It loads that account's limit
        /// details into AccountLimitDetail.
        /// </summary>
        public RelayCommand<AccountDetailsForApproveResponseViewModel> AccountLimitDetailCommand
        {
            get
            {
                return _accountLimitDetailCommand ?? (_accountLimitDetailCommand = new RelayCommand<AccountDetailsForApproveResponseViewModel>(RequestAccountLimitDetail));
            }
        }

        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        private RelayCommand<AccountDetailsForApproveResponseViewModel> _viewDocumentCommand;
        /// <summary>
        /// Opens the document attached to the line passed as parameter. Lines without an EttId are
        /// ignored.
        /// </summary>
        public RelayCommand<AccountDetailsForApproveResponseViewModel> ViewDocumentCommand
        {
            get
            {
                return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<AccountDetailsForApproveResponseViewModel>(ViewDocument));
            }
        }
        #endregion

        #region Initialising
        public ApproveInvoiceForNonPOOpexDialogViewModel()
            : base(title: "Approve", description: "Approve", icon: null)
        {
        }

        protected override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// Expects a Dictionary with "Status" (an InvoiceStatus) and "Invoices" (a
        /// NonPOInvoiceForApprovalViewModel) entries. HeaderDetails is rebuilt on every refresh and
        /// gets CheckForSelectedAll as its callback. This is async void, so callers cannot await
        /// the load.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            Dictionary<string, object> input = parameter as Dictionary<string, object>;
            _requestedInvoiceStatus = (InvoiceStatus)input["Status"];
            NonPOInvoiceForApprovalViewModel invoiceListToApprove = input["Invoices"] as NonPOInvoiceForApprovalViewModel;
            HeaderDetails = new ApproveInvoiceViewModel(NavigationContext, CheckForSelectedAll);

            if (parameter != null)
            {
                HeaderDetails.AccountingCompanyId = invoiceListToApprove.AccountingCompanyId;
                HeaderDetails.InvoiceHeaderId = invoiceListToApprove.InvoiceHeaderId;
                HeaderDetails.Supplier = invoiceListToApprove.SupplierName;
                HeaderDetails.Currency = invoiceListToApprove.InvoiceCurrency;
                HeaderDetails.Amount = invoiceListToApprove.InvoiceAmount;
                HeaderDetails.VoucherNumber = invoiceListToApprove.InvoiceVoucherNumber;
                HeaderDetails.InvoiceNumber = invoiceListToApprove.InvoiceNumber;
                HeaderDetails.ApprovalStatus = invoiceListToApprove.ApprovalStatus;
                _invoiceDate = invoiceListToApprove.InvoiceDate;
                HeaderDetails.InvoiceAuthLevel = invoiceListToApprove.InvoiceAuthorisationLevel;

                // Lines are editable only while the invoice has no authorisation level. For
                // example, a null or 0 level gives IsReadOnly false, and a level of 2 gives true.
                // The flag is passed to every line and also stops SaveAsync from sending changes.
                if (invoiceListToApprove.InvoiceAuthorisationLevel == null || 
                    invoiceListToApprove.InvoiceAuthorisationLevel == 0)
                {
                    IsReadOnly = false;
                }
                else
                {
                    IsReadOnly = true;
                }

                AddIsBusy();

                try
                {
                    // Replaces the shared cancellation token. Any requests still running from an
                    // earlier refresh are cut off, and all the calls below, plus later commands,
                    // use the new token.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    // These five loads are independent of each other, so they run in parallel. A
                    // cancellation is swallowed, and whatever finished before it is kept.
                    await Task.WhenAll(GetAccountCompanyAdditionalInfo(invoiceListToApprove.AccountingCompanyId, token),
                                       GetVesselManagemenetDetailsForSelectedMenu(invoiceListToApprove.AccountingCompanyId, token),
                                       GetReasons(token),
                                       GetCloudEntityExtensionDetails(token),
                                       CheckIsAccCompanyRateApplicable(invoiceListToApprove.AccountingCompanyId, token));
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Runs only after the parallel loads. It needs _budgetReasons,
                // _cloudEntityExtensionDetails and _isAccCompanyRateApplicable to be filled first.
                await GetDetails(invoiceListToApprove.AccountingCompanyId, invoiceListToApprove.InvoiceVoucherNumber, GetCurrentCancellationToken());
                RaiseCommandChanges();
                base.Refresh(parameter);
            }
        }
        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Re-evaluates SaveCommand only if it already exists, so that raising changes never
        /// creates the command.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Loads extra company details. AccountingCompanyDetail is replaced only when a record
        /// comes back, so a cancelled or empty call leaves the previous value.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId, CancellationToken token)
        {

            AccountingCompanyDetail entity = null;
            AddIsBusy();

            try
            {
                entity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (entity != null)
            {
                AccountingCompanyDetail = new AccountingCompanyDetailViewModel(entity, NavigationContext);
            }
        }

        private async Task GetVesselManagemenetDetailsForSelectedMenu(string accountingCompanyId, CancellationToken token)
        {
            // Cleared first so a cancelled request leaves no stale record, and the block below is
            // skipped.
            _baseParameter = null;

            AddIsBusy();

            try
            {
                _baseParameter = await VMService.DataService.AccountsServiceCoreAPI.GetAccountsPayableAccCompany(new GetAccountsPayableAccCompanyRequest { AccountingCompanyId = accountingCompanyId }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (_baseParameter != null)
            {
                AccountingCompanyStatusDescription = _baseParameter.AccountingCompanyStatusDescription;

                // Maps the company status key to a KPI colour: hard management is Red, temporary
                // is Amber, no management is Green, and anything else is None.
                AccountingCompanyManagement = (_baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.HardManagement))
                                                   ? KPI.Red : (_baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.TempManagement))
                                                            ? KPI.Amber : (_baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.NoManagement))
                                                                    ? KPI.Green : KPI.None;

                // For example, company "C1" with a single vessel "V" shows "C1 - V", and a
                // multi-vessel company shows "C1 - Multi vessel". If the title is empty, only the
                // id is shown.
                AccountingCompanyTitle = _baseParameter.IsMultiVesselCompany ? "Multi vessel" : _baseParameter.VesselName;
                AccountingCompanyDisplay = _baseParameter.AccountingCompanyId != null && !string.IsNullOrEmpty(AccountingCompanyTitle) ? string.Format("{0} - {1}", _baseParameter.AccountingCompanyId, AccountingCompanyTitle) : _baseParameter.AccountingCompanyId;
                // Turns the stored status key into the matching AccountingCompanyDisplayStatus
                // member and shows its description. A missing key gives an empty string.
                StatusId = !string.IsNullOrEmpty(_baseParameter.AccountingCompanyStatusId) ? EnumsHelper.GetDescription((AccountingCompanyDisplayStatus)Enum.Parse(typeof(AccountingCompanyDisplayStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountingCompanyDisplayStatus), _baseParameter.AccountingCompanyStatusId))) : "";
            }
        }

        /// <summary>
        /// Loads the account lines for one invoice voucher. It works out each line's budget status
        /// and wraps each line in a view model with its own reason list.
        /// </summary>
        private async Task GetDetails(string coyId, string invoiceId, CancellationToken token)
        {
            List<AccountDetailsForApproveResponse> result = null;
            // Reset before the call, so the grid is emptied even when the request fails, is
            // cancelled or returns nothing.
            AccountDetailsList = new SpecialisedObservableCollection<AccountDetailsForApproveResponseViewModel>();
            AccountDetailsForApproveRequest request = new AccountDetailsForApproveRequest()
            {
                CoyId = coyId,
                InvoiceId = invoiceId,
                IsAccountingCompanyRateApplicable = _isAccCompanyRateApplicable
            };

            AddIsBusy();

            try
            {
                result = await VMService.DataService.SSFinanceAPI.GetAccounCodeDetailOfDetailLines(request, token);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                foreach (AccountDetailsForApproveResponse item in result)
                {
                    // A line with no allocated budget is marked "No Budget". Otherwise it is "Over
                    // Budget" only when the budget is below the projected accrual. For example,
                    // budget 100 with accrual 120 gives "Over Budget", while 120 with 100 gives
                    // null.
                    if(item.AllocatedBudget == null)
                    {
                        item.Status = "No Budget";
                    }
                    else if (item.AllocatedBudget != null)
                    {
                        item.Status = item.AllocatedBudget.Value < item.ProjectedAccrual.Value ? "Over Budget" : null;
                    }
                }

                IsOverBudget = result.Any(x => !string.IsNullOrWhiteSpace(x.Status) && x.Status == "Over Budget");

                // Each line gets a fresh collection of reasons whose ShortCode matches the
                // exclude-from-opex key. It also gets the shared extension list,
                // RaiseCommandChanges as its change callback, and the dialog's read-only flag.
                AccountDetailsList = new SpecialisedObservableCollection<AccountDetailsForApproveResponseViewModel>(result.Select(x => new AccountDetailsForApproveResponseViewModel(x, NavigationContext, new SpecialisedObservableCollection<LookupViewModel>(_budgetReasons
                                    .Where(y => y.ShortCode == EnumsHelper.GetKeyValue(ReasonType.ExcludeFromOpexNonPOReason))
                                    .Select(y => new LookupViewModel(y, NavigationContext)).OrderBy(y => x.Description)),
                                    _cloudEntityExtensionDetails,
                                    RaiseCommandChanges,
                                    IsReadOnly,
                                    true)));
            }
        }

        /// <summary>
        /// Fetches company rejection reasons for the exclude-from-opex reason type. It falls back
        /// to an empty list so the filtering in GetDetails always has a list to work on.
        /// </summary>
        public async Task GetReasons(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _budgetReasons = await VMService.DataService.ShipsureMaintainerService.GetCompanyRejectionReasons(new List<string> { EnumsHelper.GetKeyValue(ReasonType.ExcludeFromOpexNonPOReason), EnumsHelper.GetKeyValue(ReasonType.ExcludeFromOpexNonPOReason) }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (_budgetReasons == null)
            {
                _budgetReasons = new List<Lookup>();
            }
        }

        /// <summary>
        /// Builds the limit request from the header company, the selected line's account number and
        /// the invoice date. The load runs without being awaited, and a null selection does
        /// nothing.
        /// </summary>
        private void RequestAccountLimitDetail(AccountDetailsForApproveResponseViewModel selectedItem)
        {
            ApproveNonPOAccountLimitDetailsRequest request = new ApproveNonPOAccountLimitDetailsRequest()
            {
                CoyId = HeaderDetails.AccountingCompanyId,
                AccountId = selectedItem?.AccountNo,
                InvoiceDate = _invoiceDate
            };

            if (selectedItem != null && request != null)
            {
                Task task = GetAccountLimitDetail(request);
            }
        }

        /// <summary>
        /// A fresh, empty AccountLimitDetail is assigned first so the view can show its busy state
        /// during the call. It is replaced by a filled one only when a response arrives, and
        /// otherwise stays empty.
        /// </summary>
        private async Task GetAccountLimitDetail(ApproveNonPOAccountLimitDetailsRequest request)
        {
            ApproveNonPOAccountLimitDetailsResponse result = null;
            AccountLimitDetail = new ApproveNonPOAccountLimitDetailsResponseViewModel(NavigationContext);

            AccountLimitDetail.AddIsBusy();

            try
            {
                // Uses the shared token, so a later Refresh or approval can cancel this request.
                result = await VMService.DataService.SSFinanceAPI.GetApproveNonPOAccountLimitDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                AccountLimitDetail.RemoveIsBusy();
            }

            if (result != null)
            {
                AccountLimitDetail = new ApproveNonPOAccountLimitDetailsResponseViewModel(result, NavigationContext);
            }
        }

        private async Task GetCloudEntityExtensionDetails(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // The entity-type code passed here is the same one DownloadDoc uses, so uploads
                // and downloads refer to the same document category.
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000207", null, token);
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
        /// Opens the vessel screen for the company's first managed vessel. Nothing happens if no
        /// vessel id is found.
        /// </summary>
        private async void NavigateVessel()
        {
            string ves_id = await GetVesselId();
            if (!string.IsNullOrWhiteSpace(ves_id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(ves_id, false, false);
            }
        }

        /// <summary>
        /// Returns the VesId of the first management record for the header company, or null if none
        /// come back or the call is cancelled.
        /// </summary>
        private async Task<string> GetVesselId()
        {
            string ves_id = null;

            AddIsBusy();
            try
            {
                List<AccountVesselManagementDetail> result = await VMService.DataService.AccountsServiceCoreAPI.GetVesselManagementByAccId(HeaderDetails.AccountingCompanyId, GetCurrentCancellationToken());
                if (result != null && result.Any())
                {
                    ves_id = result.First().VesId;
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            return ves_id;

        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Passed to HeaderDetails as its callback so header changes re-evaluate command states.
        /// </summary>
        public void CheckForSelectedAll()
        {
            RaiseCommandChanges();
        }


        #region "Save"



        private bool CanSave()
        {
            return true;
        }

        private void Save()
        {
            bool isValidated = true;

            foreach (AccountDetailsForApproveResponseViewModel item in AccountDetailsList.Where(x => x.ExcludeFromOpexNonPO == true || x.Status == "Over Budget"))
            {
                isValidated = item.Validate() & isValidated;
            }
            if (isValidated)
            {
                ApproveHeaderInvoice();
            }
        }

        /// <summary>
        /// Sends the edited lines' opex-exclusion data, then uploads documents for the lines the
        /// response maps. It is called only from the success path of ApproveInvoices.
        /// </summary>
        private async Task SaveAsync()
        {
            List<InvoiceExcludeOpexDetailsRequest> request = new List<InvoiceExcludeOpexDetailsRequest>();
            List<InvExclNOSaveResponse> response = null;
            foreach (AccountDetailsForApproveResponseViewModel item in AccountDetailsList.Where(y => y.IsDirty))
            {
                int reasonId = 0;
                InvoiceExcludeOpexDetailsRequest dirtyItem = new InvoiceExcludeOpexDetailsRequest
                {
                    IndId = item.Entity.IndId,
                    Description = item.Entity.Comment,
                    AccountNo = item.AccountNo,
                    CoyId = HeaderDetails.AccountingCompanyId,
                    VoucherId = HeaderDetails.VoucherNumber,
                    IsExcluded = item.Entity.ExcludeFromOpexNonPO,
                };
                // The reason id is set only when a reason is selected and its Identifier parses as
                // an integer. Otherwise the request keeps the default reasonId.
                if (item.SelectedReason != null && int.TryParse(item.SelectedReason.Identifier, out reasonId))
                {
                    dirtyItem.ReasonId = reasonId;
                }

                request.Add(dirtyItem);
            }

            // Nothing is sent when no line is dirty or the dialog is read-only. In that case
            // response stays null and no uploads happen.
            if (request.Any() && !IsReadOnly)
            {
                AddIsBusy();

                try
                {
                    response = await VMService.DataService.SSFinanceAPI.SaveInvoiceExcludeOpexDetails(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (response != null && response.Any())
            {
                List<Task> tasks = UploadDocumentTaskCreation(response);

                if (tasks != null && tasks.Any())
                {
                    await Task.WhenAll(tasks);
                }
            }
            
        }
        #endregion

        #region "Approve"

        /// <summary>
        /// Acts only for invoices opened with ForApproval status. A master-coded invoice with no
        /// authorisation level first asks whether to pre-code, and every other case is approved
        /// without pre-coding.
        /// </summary>
        private void ApproveHeaderInvoice()
        {
            if (_requestedInvoiceStatus == InvoiceStatus.ForApproval)
            {
                if (HeaderDetails.ApprovalStatus == InvoiceApprovalStatus.Master &&
                    (HeaderDetails.InvoiceAuthLevel == null ||
                     HeaderDetails.InvoiceAuthLevel == 0))
                {
                    VMService.DialogService.Confirm(new DialogParameters
                    {
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Content = "Some selected invoices are Master Coded.\nDo you want to pre-code all invoices?",
                        Closed = ApproveInvoiceDialogViewModel_Closed,
                    });
                }
                else
                {
                    ApproveInvoices(false);
                }
            }
        }

        /// <summary>
        /// Yes approves with pre-coding and No approves without it. A null choice, when the dialog
        /// is dismissed, approves nothing.
        /// </summary>
        private void ApproveInvoiceDialogViewModel_Closed(bool? userChoice)
        {
            if (userChoice != null)
            {
                ApproveInvoices(userChoice.Value);
            }
        }

        /// <summary>
        /// Sends a single-invoice approval request. If any result reports IsInvoiceApproved false,
        /// the failure branch updates the header and counters. Otherwise the line edits are saved,
        /// the dialog closes and listeners are notified.
        /// </summary>
        private async void ApproveInvoices(bool isPrecodeEnable)
        {
            if (HeaderDetails != null)
            {
                List<InvoiceApprovalRequest> invoiceApproval = new List<InvoiceApprovalRequest>();

                invoiceApproval.Add(new InvoiceApprovalRequest()
                {
                    InvoiceHeaderId = HeaderDetails.InvoiceHeaderId,
                    ApprovalStatus = HeaderDetails.ApprovalStatus,
                    AuthorisationLevel = HeaderDetails.InvoiceAuthLevel
                });

                // A new token replaces the shared one, cancelling any load or limit request still
                // running from this dialog.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                List<InvoiceApprovalResult> result = new List<InvoiceApprovalResult>();

                try
                {
                    AddIsBusy();
                    result = await VMService.DataService.AccountsServiceCoreAPI.ApproveInvoices(new ApproveInvoicesRequest() { InvoiceRequests = invoiceApproval, IsPreCodingRequired = isPrecodeEnable }, token);
                }
                catch (OperationCanceledException)
                {

                }

                RemoveIsBusy();

                if (result != null && result.Any(x => x.IsInvoiceApproved == false))
                {
                    List<InvoiceApprovalResult> output = new List<InvoiceApprovalResult>();
                    // Only the result for this header's invoice id is copied onto HeaderDetails
                    // and counted. For example, one unapproved matching result gives Success 0,
                    // Failed 1 and Total 1.
                    foreach (InvoiceApprovalResult invoice in result)
                    {
                        if (HeaderDetails.InvoiceHeaderId == invoice.InvoiceHeaderId)
                        {
                            HeaderDetails.IsInvoiceApproved = invoice.IsInvoiceApproved;
                            if (!invoice.IsInvoiceApproved)
                            {
                                HeaderDetails.Errors = invoice.ValidationErrors;
                            }
                            output.Add(invoice);
                        }
                    }
                    SuccessfullyPostedInvoicesCount = output.Count(x => x.IsInvoiceApproved == true);
                    FaildPostingInvoicesCount = output.Count(x => x.IsInvoiceApproved == false);
                    TotalInvoicesCount = output.Count;
                    if (FaildPostingInvoicesCount > 0)
                    {
                        RefreshNonPOInvoiceListByMessenger(new List<ApproveInvoiceViewModel>() { new ApproveInvoiceViewModel(NavigationContext, null) });
                    }
                }
                else
                {
                    // Awaited before closing, so line saves and document uploads finish before the
                    // dialog closes.
                    await SaveAsync();
                    CloseAfterSave();
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice approved successfully.");

                    RefreshNonPOInvoiceListByMessenger(new List<ApproveInvoiceViewModel>() { new ApproveInvoiceViewModel(NavigationContext, null) });
                    // Sent with the "ApproveFromNonPO" token so any recipient registered for it
                    // learns that an approval went through.
                    Messenger.Default.Send<bool>(true, "ApproveFromNonPO");
                }
            }
        }

        /// <summary>
        /// Sends the list under the "Refresh Selected" token. The callers here pass a list holding
        /// a single blank ApproveInvoiceViewModel.
        /// </summary>
        private void RefreshNonPOInvoiceListByMessenger(List<ApproveInvoiceViewModel> failedInvoice)
        {
            Messenger.Default.Send<List<ApproveInvoiceViewModel>>(failedInvoice, "Refresh Selected");
        }

        /// <summary>
        /// Each line with an added document is matched by IndId to the IeoId returned by the save.
        /// Lines with no matching id are skipped. The returned list may be empty.
        /// </summary>
        private List<Task> UploadDocumentTaskCreation(List<InvExclNOSaveResponse> docLineMapping)
        {
            List<Task> tasks = new List<Task>();
            foreach (AccountDetailsForApproveResponseViewModel item in AccountDetailsList.Where(x => x.IsDocAdded))
            {
                string ieoId = docLineMapping.Where(x => x.IndId == item.IndId).Select(x => x.IeoId).FirstOrDefault();
                if (!string.IsNullOrWhiteSpace(ieoId))
                {
                    tasks.Add(UploadDocument(HeaderDetails.AccountingCompanyId, item.GetDocToUpload(), ieoId));
                }
            }
            return tasks;
        }

        /// <summary>
        /// The Lookup carries the local file path in LongDescription and the file name in
        /// Description. Nothing is uploaded when the document is null or the file no longer exists.
        /// </summary>
        private async Task UploadDocument(string coyId, Lookup documentDetail, string ieoId)
        {

            Lookup document = documentDetail;
            AddIsBusy();
            try
            {
                if (document != null)
                {
                    if (File.Exists(document.LongDescription))
                    {
                        CloudEntityExtensionDetail extDetail = null;
                        // Extensions are compared without regard to case. If none match, extDetail
                        // stays null and the upload is made without it.
                        if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(document.LongDescription).Extension.ToLower()))
                        {
                            extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(document.LongDescription).Extension.ToLower());
                        }
                        ApiCloudDocumentUploadResponse res = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew() { CoyId = coyId }, ieoId, document.LongDescription, document.Description, false, extDetail, GetCurrentCancellationToken());
                        if (res != null && res.OperationSuccess)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice document uploaded successfully.");
                        }

                        // The error alert is raised only for a null response.
                        if (res == null)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to upload the invoice document.");
                        }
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
        /// Downloads the document for this EttId and opens the returned local path with the shell's
        /// default application. An alert is shown if a path comes back but no file exists there.
        /// </summary>
        private async Task DownloadDoc(string EttId)
        {
            if (!string.IsNullOrWhiteSpace(EttId))
            {
                string documentPath = null;

                AddIsBusy();
                try
                {
                    documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest() { EttId = EttId, EtxId = "GLAS00000207" }, null, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {

                    RemoveIsBusy();
                }
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                    }
                }
            }
        }

        /// <summary>
        /// Starts the download without awaiting it. Lines without an EttId are ignored.
        /// </summary>
        private void ViewDocument(AccountDetailsForApproveResponseViewModel selectedItem)
        {
            if (selectedItem != null && (!string.IsNullOrEmpty(selectedItem.EttId)))
            {
                Task task = DownloadDoc(selectedItem.EttId);
            }
        }

        #endregion

        private bool CanViewDocument()
        {
            return true;
        }

        /// <summary>
        /// The flag is reset to false first, so a blank company id, a cancelled call or a missing
        /// entry leaves it false.
        /// </summary>
        private async Task CheckIsAccCompanyRateApplicable(string accountingCompanyId, CancellationToken token)
        {
            _isAccCompanyRateApplicable = false;

            if (!string.IsNullOrWhiteSpace(accountingCompanyId))
            {
                List<AccCompanyApplicableRateRes> accCompanyApplicableRates = null;

                AddIsBusy();
                try
                {
                    accCompanyApplicableRates = await VMService.DataService.AccountsServiceCoreAPI.IsAccountingCompanyRateApplicable(new List<string> { accountingCompanyId }, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Only the entry whose CoyId matches the requested company is used. A null value
                // for its flag counts as false.
                if (accCompanyApplicableRates != null && accCompanyApplicableRates.Any(x => x.CoyId == accountingCompanyId))
                {
                    AccCompanyApplicableRateRes accCompanyApplicableRate = accCompanyApplicableRates.FirstOrDefault(x => x.CoyId == accountingCompanyId);
                    _isAccCompanyRateApplicable = accCompanyApplicableRate?.IsAccCompanyRateApplicable ?? false;
                }
            }
        }

        /// <summary>
        /// Cleans up and drops the line collection, the save command, the cached company record and
        /// the header. The save command will be recreated on next access. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountDetailsList != null)
            {
                _accountDetailsList.Cleanup();
                _accountDetailsList = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            _baseParameter = null;
            _headerDetails = null;
            _accountingCompanyDetail = null;

            base.Cleanup();
        }



        #endregion "Methods"


    } 
}
