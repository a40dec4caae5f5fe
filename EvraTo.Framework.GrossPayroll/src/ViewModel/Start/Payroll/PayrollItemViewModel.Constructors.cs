/*
 * Runs the payroll detail screen and its multi-type bulk adjustment import. The constructor
 * subscribes to Messenger messages and builds the crew child view model. Refresh loads the
 * selected client's data and consumes any navigation parameters. The import runs in stages. Server
 * validation plus rows rejected from the sheet remove invalid rows from the pending request and
 * show them in a dialog. A server duplicate check then removes duplicates and shows them.
 * BulkAdjustmentFinalList runs last. Each dialog is handed the next stage as its continuation, and
 * every stage works on the shared _importBulkAdjustmentMultiTypeRequest, _validTransactionsInSheet
 * and _invalidTransactionsInSheet fields.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using DataServicesShared = EvraTo.DataServices.Shared;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {

        #region Variables
        #endregion

        #region Command
        /// <summary>
        /// Lazily created on first read and cached, so every later read returns the same
        /// RelayCommand instance.
        /// </summary>
        public RelayCommand ImportExternalBulkAdjustmentExcelCommand
        {
            get
            {
                return _importExternalBulkAdjustmentExcelCommand
                    ?? (_importExternalBulkAdjustmentExcelCommand = new RelayCommand(ImportExternalBulkAdjustmentExcel));
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the PayrollItemViewModel class.
        /// </summary>
        /// <param name="context"></param>
        public PayrollItemViewModel(INavigationContext context)
            : base(context)
        {
            // Registrations keyed by NavigationContext.ID only receive messages sent with this
            // screen's context ID, while the named string tokens reach every registered instance.
            // MVVM Light routes by message type and token together, so on the context ID a bool
            // goes to RefreshPayrollAfterEditInputs and a string goes to
            // RefreshPayrollAfterAddingExtraCrew.
            Messenger.Default.Register<PayrollItemViewModel>(this, NavigationContext.ID, (item) => RefreshList(item));
            Messenger.Default.Register<string>(this, "SetSyncRequestIdToken", (syncRequestId) => SetSyncRequestId(syncRequestId));
            Messenger.Default.Register<PayrollItemViewModel>(this, "RefreshAfterCrewSummaryChangeToken", (item) => RefreshList(item));
            Messenger.Default.Register<OpenPayrollRequest>(this, NavigationContext.ID, (item) => RefreshPayrollTrackerDetails(item));
            Messenger.Default.Register<PostToAccountRequest>(this, NavigationContext.ID, (item) => RefreshPayrollAfterPostToAccount(item));
            // Edit-input refreshes arrive either scoped to this context or through the shared
            // EditInputsToken; both paths call the same handler.
            Messenger.Default.Register<bool>(this, NavigationContext.ID, (item) => RefreshPayrollAfterEditInputs(item));
            Messenger.Default.Register<bool>(this, "EditInputsToken", (item) => RefreshPayrollAfterEditInputs(item));
            Messenger.Default.Register<string>(this, NavigationContext.ID, (item) => RefreshPayrollAfterAddingExtraCrew(item));
            Messenger.Default.Register<bool>(this, "RefreshPayrollCrewListToken", (item) => RefreshCrewList(item));
            Messenger.Default.Register<bool>(this, "ResetPayPeriodToken", (item) => ResetPayPeriod(item));
            Messenger.Default.Register<string>(this, "SendAllotmentToken", (item) => SendValidAllotments(item));
            Messenger.Default.Register<string>(this, "ImportAllotmentToken", (item) => ImportValidAllotments(item));
            Messenger.Default.Register<string>(this, "ImportAdjustmentToken", (item) => ImportValidAdjustments(item));

            ActionsVisibility = new PayrollActionVisibilityViewModel();
            // The child is created before its events are attached, and the three handlers are
            // attached in the constructor, so its refresh and selection notifications reach this
            // view model from the first Refresh onward.
            CrewViewModel = new CrewOnBoardDetailsViewModel(NavigationContext, VesselCurrency);
            CrewViewModel.OnRefreshComplete += CrewViewModelRefreshComplete;
            CrewViewModel.OnSelectedItemsChanged += OnCrewViewModelSelectedItemsChanged;
            CrewViewModel.OnSelectedItemChanged += OnCrewViewModelSelectedItemChanged;
            SelectedPeriod = "4";
            AddValidationRules();
            // One wrapper per CrewOnboardAdditionalColumn enum value, each starting unselected.
            AdditionalColumnsWrapper = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper>(EnumsHelper.GetValues<Enumerations.CrewOnboardAdditionalColumn>()
                .Select(x => new GrossPayrollAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).ToList());
            // Queue responses from the notification service resolved through the service locator
            // trigger RefreshAfterQueuingProcessCompleted on this instance.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
        }

        /// Used for design time only!!!

        public PayrollItemViewModel()
            : base(DefaultNavigationContext.DesignContext())
        {
            // Outside design mode this constructor does nothing beyond the base call.
            if (IsInDesignMode)
            {
                PayrollYear = DateTime.Now;
                PayrollProcessTrackerList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>();
            }
        }

        #region Overrides
        /// <summary>
        /// Reset runs for every parameter, but loading happens only when the parameter is a
        /// ClientSetUpResponseViewModel; base.Refresh runs last, after all the awaited loads in
        /// this method have finished.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            Reset();
            if (parameter is ClientSetUpResponseViewModel)
            {
                ActionsVisibility.Reset();
                ActionsVisibility.SetToolBarVisibility();
                // The Open Payroll action is shown only when the security permission check for
                // this identifier passes.
                ActionsVisibility.IsOpenPayrollVisible = EvraTo.Framework.GrossPayroll.ViewModel.Data.CommonFunctions.GetSecurityAccessPermission("3021F74D-8C35-4F2C-9E7A-FF427E46997F");
                PayRollActions = GetPayrollActions();
                // Cleared so a status from an earlier navigation is not kept; it is set again
                // below only when the navigation parameters carry a non-blank Status.
                _status = null;
                _tempobj = parameter as ClientSetUpResponseViewModel;
                if (_tempobj != null)
                {
                    _clientId = _tempobj.Entity.ClientIdentifier;
                    // Vessel details and then the client header are awaited in turn before the
                    // client name and flags are copied from _tempobj.
                    await _tempobj.GetVesselDetails(parameter as ClientSetUpResponseViewModel);
                    await GetClientHeaderDetail(_clientId);
                    ClientName = _tempobj.ClientName;
                    SeniorityRateEnabled = "Seniority Rate Enabled";
                    ActiveStatus = _tempobj.IsActive ? "True" : "False";
                    if (_tempobj.NavigationParameter != null)
                    {
                        // Only the year comes from the navigated period start. Month and day are
                        // today's, the day capped at that month's length in the navigated year, so
                        // 29 February becomes the 28th in a non-leap year. A missing start date
                        // throws at .Value.
                        var navigatedYear = (_tempobj.NavigationParameter["PayRollPeriodStartDate"] as DateTime?).Value.Year;
                        var today = DateTime.Now;
                        _navigatedPeriodYear = Convert.ToDateTime(new DateTime(navigatedYear, today.Month, Math.Min(today.Day, DateTime.DaysInMonth(navigatedYear, today.Month))));
                        // The as-cast yields null for a missing or differently typed entry, and
                        // reading PayId then throws.
                        _navigatedPayId = (_tempobj.NavigationParameter["EarningDeductionItem"] as EvraTo.Framework.Common.Module.ViewModelBase.PayrollSummaryResponseViewModel).PayId;
                        var statusId = (_tempobj.NavigationParameter["Status"]) as string;
                        if (!string.IsNullOrWhiteSpace(statusId))
                        {
                            // The key value is mapped to an enum item name through EnumsHelper,
                            // and Enum.Parse throws if that name is null or not a PayrollStatus
                            // member.
                            _status = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), statusId));
                        }
                        // Clearing and dropping the parameters means a later Refresh with the same
                        // client object does not apply this navigation again.
                        _tempobj.NavigationParameter.Clear();
                        _tempobj.NavigationParameter = null;
                    }
                    // True only when ClientIsFirstSetupTemplate is set and true; null counts as
                    // false.
                    _isInitialRolloverAlreadyImported = _tempobj.ClientIsFirstSetupTemplate.HasValue && _tempobj.ClientIsFirstSetupTemplate.Value ? true : false;
                    // Field initialisation completes before the static payscales are fetched.
                    await InitialiseFields();
                    await GetStaticPayscales();
                    if (CrewViewModel != null)
                    {
                        CrewViewModel.ClientName = _tempobj.ClientName;
                    }
                }
                RaiseCommandChanges();
            }
            base.Refresh(parameter);
        }
        #endregion
        #region Methods
        #region validations
        /// <summary>
        /// Does nothing, with no message, when _importPayPeriodId is blank. The server is called
        /// only when valid sheet rows exist. With none, validationErrors stays null and only
        /// sheet-rejected rows can count as errors. The call uses the current cancellation token
        /// rather than creating a new one.
        /// </summary>
        private async void ImportMultiTypeBulkAdjustmentValidation()
        {
            if (!string.IsNullOrWhiteSpace(_importPayPeriodId))
            {
                List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse> validationErrors = null;
                if (_validTransactionsInSheet != null && _validTransactionsInSheet.Any())
                {
                    // One request entry per valid sheet row, sending the row's AdjustmentTypeId as
                    // PsnId so server errors can be matched back to rows by PpcId and PsnId.
                    List<ValidateZENNOZAMultiTypeBulkAdjustmentRequest> request = new List<ValidateZENNOZAMultiTypeBulkAdjustmentRequest>();
                    request = _validTransactionsInSheet.Select(
                        x => new ValidateZENNOZAMultiTypeBulkAdjustmentRequest
                        {
                            PpcId = x.PpcId,
                            PsnId = x.AdjustmentTypeId
                        }).ToList();
                    try
                    {
                        // A cancelled call ends the import here.
                        validationErrors = await VMService.DataService.GrossPayrollServiceCoreAPI.ValidateZENNOZAMultiTypeBulkAdjustment(new ValidateBulkAdjustmentRequest() { PayId = _importPayPeriodId, BulkAdjustmentDetails = request }, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException) { return; }
                }

                // Rows rejected while reading the sheet are merged with the server's errors. An
                // invalid sheet row opens the validation dialog even when the service finds
                // nothing.
                validationErrors = AddInvalidTransactionsInSheetToValidationErrors(validationErrors);

                if (validationErrors != null && validationErrors.Any())
                {
                    // When errors exist but _tempobj or the selected pay period is null, neither
                    // the dialog nor the duplicate check runs.
                    if (_tempobj != null && PayPeriodListSelectedItem != null)
                    {
                        List<ImportBulkAdjustmentMultiTypeResponse> invalidCrewAdjustmentDetailList = RemoveMultiTypeInvalidAdjustments(validationErrors);
                        // Invalid rows are already removed from the pending request by this point,
                        // and the dialog receives MultiTypeBulkAdjustmentDuplicateCheck to
                        // continue with the remaining rows.
                        VMService.ModuleNavigationService.GrossPayroll.NavigateImportMultiTypeBulkAdjustmentVallidation(NavigationContext, ClientName, _status, PayPeriodListSelectedItem.PayName, VesselCurrency, invalidCrewAdjustmentDetailList, MultiTypeBulkAdjustmentDuplicateCheck);
                    }
                }
                else
                {
                    MultiTypeBulkAdjustmentDuplicateCheck();
                }
            }
        }

        /// <summary>
        /// Returns the argument unchanged when there are no sheet-rejected rows. Otherwise it
        /// appends them to the caller's list, or creates a new list when the argument is null,
        /// mapping CrewPCN to PcnId, CrewRank to RankDescription and ErrorMessage to
        /// ErrorDescription.
        /// </summary>
        private List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse> AddInvalidTransactionsInSheetToValidationErrors(List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse> validationErrors)
        {
            if (_invalidTransactionsInSheet != null && _invalidTransactionsInSheet.Any())
            {
                List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse> list =
                   _invalidTransactionsInSheet.Select(transaction => new ValidateZENNOZAMultiTypeBulkAdjustmentResponse()
                   {
                       PpcId = transaction.PpcId,
                       PcnId = transaction.CrewPCN,
                       CrewFullName = transaction.CrewFullName,
                       RankDescription = transaction.CrewRank,
                       PsnId = transaction.AdjustmentTypeId,
                       ErrorDescription = transaction.ErrorMessage,
                       IsExtraCrew = transaction.IsExtraCrew
                   }).ToList();

                if (validationErrors == null)
                {
                    validationErrors = new List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse>(list);
                }
                else
                {
                    validationErrors.AddRange(list);
                }
            }

            return validationErrors;
        }

        /// <summary>
        /// Collects every row to report as invalid: valid sheet rows that match a server error by
        /// PpcId and PsnId, with messages merged, followed by all sheet-rejected rows. Each
        /// collected row is then removed from the pending request. Distinct is applied because a
        /// row matched by several errors is added once per error.
        /// </summary>
        private List<ImportBulkAdjustmentMultiTypeResponse> RemoveMultiTypeInvalidAdjustments(List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse> invalidAdjustmentDetails)
        {
            List<ImportBulkAdjustmentMultiTypeResponse> invalidCrewAdjustmentDetailList = new List<ImportBulkAdjustmentMultiTypeResponse>();
            if (_validTransactionsInSheet != null && _validTransactionsInSheet.Any())
            {
                invalidAdjustmentDetails.ForEach(invalidAdjustment =>
                {
                    if (_validTransactionsInSheet.Any(validAdjustment => string.Equals(validAdjustment.PpcId, invalidAdjustment.PpcId) && string.Equals(validAdjustment.AdjustmentTypeId, invalidAdjustment.PsnId)))
                    {
                        List<ImportBulkAdjustmentMultiTypeResponse> invalidAdjustmentList = _validTransactionsInSheet.Where(validAdjustment => string.Equals(validAdjustment.PpcId, invalidAdjustment.PpcId) && string.Equals(validAdjustment.AdjustmentTypeId, invalidAdjustment.PsnId)).ToList();
                        if (invalidAdjustmentList != null && invalidAdjustmentList.Any())
                        {
                            // Messages are merged, for example: a row holding "A" with error "B"
                            // becomes "A", newline, "B"; a row already holding "B" keeps "B"; a
                            // blank message becomes "B".
                            invalidAdjustmentList.ForEach(adjustment => adjustment.ErrorMessage = (!string.IsNullOrWhiteSpace(adjustment.ErrorMessage) && !string.Equals(adjustment.ErrorMessage, invalidAdjustment.ErrorDescription))
                                                                                        ? adjustment.ErrorMessage + Environment.NewLine + invalidAdjustment.ErrorDescription
                                                                                        : invalidAdjustment.ErrorDescription);
                            invalidCrewAdjustmentDetailList.AddRange(invalidAdjustmentList);
                        }
                    }
                });
            }
            if (_invalidTransactionsInSheet != null && _invalidTransactionsInSheet.Any())
            {
                invalidCrewAdjustmentDetailList.AddRange(_invalidTransactionsInSheet);
            }
            if (_importBulkAdjustmentMultiTypeRequest != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any())
            {
                // List.Remove takes out the first equal element and returns false for rows not in
                // the request, such as sheet-rejected rows that were never added.
                invalidCrewAdjustmentDetailList.ForEach(adjustment => _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Remove(adjustment));
            }
            return invalidCrewAdjustmentDetailList.Distinct().ToList();
          }
        #endregion
        #region Import Multi type bulk adjustment

        /// <summary>
        /// Reads _importBulkAdjustmentMultiTypeRequest without a null check, so it must be set
        /// before this runs; it is also reached directly from the validation step or as the
        /// validation dialog's continuation.
        /// </summary>
        public async void MultiTypeBulkAdjustmentDuplicateCheck()
        {
            if (_importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any())
            {
                //Convert the request list to the required request list for validation.
                List<BulkAdjustmentMultiTypeTransactionDetails> crewDetailList = _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList
                    .Select(x => new BulkAdjustmentMultiTypeTransactionDetails
                    {
                        PeriodTransactionHeaderId = x.PpcId,
                        AdjustmentId = x.AdjustmentTypeId,
                        Value = x.Amount,
                    }).ToList();

                // The previous token is released and a fresh one created, so only this duplicate
                // check is cancelled by the new token; the busy indicator wraps just the server
                // call.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                //Check for the duplicate transactions
                List<BulkAdjustmentMultiTypeTransactionDetails> duplicateCrewAdjustmentDetail = null;
                AddIsBusy();
                try
                {
                    // If the call is cancelled, the import ends here.
                    duplicateCrewAdjustmentDetail = await VMService.DataService.GrossPayrollServiceCoreAPI.GetDuplicteTransactionDetailsForImport_MV(crewDetailList, token);
                }
                catch (OperationCanceledException) { return; }
                finally { RemoveIsBusy(); }
                
                if (duplicateCrewAdjustmentDetail != null && duplicateCrewAdjustmentDetail.Any())
                {
                    List<ImportBulkAdjustmentMultiTypeResponse> duplicateRecordList = RemoveMultiTypeBulkAdjustmentDuplicateRecord(duplicateCrewAdjustmentDetail);
                    // The duplicate rows have already been removed from the request, and the
                    // dialog continues with BulkAdjustmentFinalList; PayPeriodListSelectedItem
                    // must be non-null here.
                    VMService.ModuleNavigationService.GrossPayroll.NavigateImportDuplicateBulkAdjustmentDialogView(NavigationContext, ClientName, _status, PayPeriodListSelectedItem.PayName, VesselCurrency, duplicateRecordList, BulkAdjustmentFinalList);
                }
                else
                {
                    BulkAdjustmentFinalList();
                }
            }
            else
            {
                // Shown for a null or empty list, including when validation removed every row.
                VMService.DialogService.AlertOnUI(MessageType.Information, "No records to import.");
            } 
        }

        /// <summary>
        /// Lookup and removal are done in two passes. For each duplicate, the first request row
        /// with the same PpcId, AdjustmentTypeId and Amount value is returned, and null is added
        /// when nothing matches. A null Amount throws at Value.
        /// </summary>
        public List<ImportBulkAdjustmentMultiTypeResponse> RemoveMultiTypeBulkAdjustmentDuplicateRecord(List<BulkAdjustmentMultiTypeTransactionDetails> duplicateCrewAdjustmentDetail)
        {
            List<ImportBulkAdjustmentMultiTypeResponse> duplicateRecords = new List<ImportBulkAdjustmentMultiTypeResponse>();

            duplicateCrewAdjustmentDetail.ForEach(invalidAdjustment =>
                duplicateRecords.Add(
                     _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Where(
                       input => input.PpcId == invalidAdjustment.PeriodTransactionHeaderId &&
                       input.AdjustmentTypeId == invalidAdjustment.AdjustmentId &&
                       input.Amount.Value == invalidAdjustment.Value).FirstOrDefault()));

            // Removal uses the same predicate, so identical rows are removed one per duplicate
            // entry. For example, with two identical rows R1 and R2 and two duplicate entries, the
            // first pass returns R1 twice, while this pass removes R1 and then R2.
            duplicateCrewAdjustmentDetail.ForEach(invalidAdjustment =>
                _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Remove(_importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Where(
                       input => input.PpcId == invalidAdjustment.PeriodTransactionHeaderId &&
                       input.AdjustmentTypeId == invalidAdjustment.AdjustmentId && 
                       input.Amount.Value == invalidAdjustment.Value).FirstOrDefault()));

            return duplicateRecords;
        }
        #endregion
        #endregion
    }
}
