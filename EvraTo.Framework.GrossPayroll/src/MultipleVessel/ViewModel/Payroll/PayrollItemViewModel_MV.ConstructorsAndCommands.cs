/*
 * Holds the construction, refresh and command wiring of the multi-vessel payroll detail view
 * model. The main constructor subscribes it to messenger tokens and to the notification service's
 * queue event, then builds the crew sub-view model and the additional-column selectors. Refresh
 * resets state, loads the client's header, vessel details, navigation context, fields and
 * payscales, and then re-evaluates every command's can-execute state. Each command is built lazily
 * on first read and cached in its backing field. The multi-type bulk adjustment step validates
 * imported rows on the server and either opens a validation dialog or goes straight to the
 * duplicate check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Starts as true, so the tracker is hidden until other code of this class clears it.
        /// </summary>
        private bool _isTrackerHidden = true;
        /// <summary>
        /// Starts as true; nothing in this file changes it.
        /// </summary>
        private bool _additionalInfo = true;
        #region Constructor

        /// <summary>
        /// Runtime constructor: registers message handlers, creates child view models and column
        /// wrappers, and hooks the queue notification event.
        /// </summary>
        public PayrollItemViewModel_MV(INavigationContext context)
            : base(context)
        {
            // MvvmLight routes a message by its type and token together. Handlers on a fixed
            // string token receive messages sent with that token to any instance. Handlers on
            // NavigationContext.ID receive only messages sent for this view's own context.
            Messenger.Default.Register<List<string>>(this, "RefreshSelectedExtraCrewsToken", RefreshSelectedExtraCrew);
            Messenger.Default.Register<List<string>>(this, NavigationContext.ID, RefreshSelectedCrew);
            Messenger.Default.Register<string>(this, "SetSyncRequestIdToken", SetSyncRequestId);
            Messenger.Default.Register<PayrollItemViewModel_MV>(this, "RefreshAfterCrewSummaryChangeToken", RefreshList);
            // Several registrations share NavigationContext.ID and differ only by message type, so
            // the type chooses the handler. A bool sent with this ID reaches
            // RefreshPayrollAfterEditInputs, and a string reaches
            // RefreshPayrollAfterAddingExtraCrew.
            Messenger.Default.Register<OpenPayrollRequest>(this, NavigationContext.ID, RefreshPayrollTrackerDetails);
            Messenger.Default.Register<PostToAccountRequest>(this, NavigationContext.ID, RefreshPayrollAfterPostToAccount);
            Messenger.Default.Register<bool>(this, NavigationContext.ID, RefreshPayrollAfterEditInputs);
            Messenger.Default.Register<string>(this, NavigationContext.ID, RefreshPayrollAfterAddingExtraCrew);
            // Shares the bool message type with the NavigationContext.ID registration above, but
            // its fixed token keeps the two handlers apart.
            Messenger.Default.Register<bool>(this, "RefreshPayrollCrewListToken", RefreshCrewList);
            Messenger.Default.Register<bool>(this, "ResetPayPeriodToken", ResetPayPeriod);
            Messenger.Default.Register<string>(this, "SendAllotmentToken", SendValidAllotments);
            Messenger.Default.Register<string>(this, "ImportAllotmentToken", ImportValidAllotments);
            Messenger.Default.Register<List<string>>(this, "ProcessNonApprovedCrewsToken", ApproveProcessWithNonApprovedCrews);
            Messenger.Default.Register<string>(this, "ImportAdjustmentToken", ImportValidAdjustments);

            // Must exist before Refresh runs, because Refresh calls Reset and SetToolBarVisibility
            // on it without a null check.
            ActionsVisibility = new PayrollActionVisibilityViewModel_MV();
            // The crew sub-view model reports selection and validation-filter changes back through
            // these callbacks. VesselCurrency is evaluated once here, when the constructor runs.
            CrewViewModel = new CrewOnBoardDetailsViewModel_MV(NavigationContext, OnSelectedCrewChanged, OnSelectedCrewsChanged,
                                                          OnValiadtionFilterChanged, VesselCurrency);
            SelectedPeriod = "4";
            AddValidationRules();

            // Builds one unselected wrapper for every value of CrewOnboardAdditionalColumn, so the
            // selector starts with no additional columns chosen.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper>
                                                 (EnumsHelper.GetValues<CrewOnboardAdditionalColumn>()
                                                            .Select(
                                                                x => new GrossPayrollAdditionalColumnsWrapper
                                                                         {
                                                                             IsSelected = false,
                                                                             AdditionalColumn = x
                                                                         }).ToList());

            // Same pattern for the extra-crew grid: one unselected wrapper for each
            // ExtraCrewAdditionalColumn value.
            ExtraCrewAdditionalColumnsWrapper = new SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper>
                                                        (EnumsHelper.GetValues<ExtraCrewAdditionalColumn>()
                                                                   .Select(
                                                                       x => new GrossPayrollAdditionalColumnsWrapper
                                                                                {
                                                                                    IsSelected = false,
                                                                                    AdditionalColumn = x
                                                                                }).ToList());
            // The notification service's event keeps a reference to this instance for as long as
            // the handler stays subscribed.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
        }

        /// <summary>
        /// Design-time constructor. It registers no messages and builds no child view models.
        /// Sample values are set only when the designer is running.
        /// </summary>
        public PayrollItemViewModel_MV()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                PayrollYear = DateTime.Now;
                PayrollProcessTrackerList = new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>();
            }
        }
        #endregion
        #endregion

        #region Refresh
        /// <summary>
        /// async void, so callers cannot await completion. base.Refresh runs only after all the
        /// awaited loading steps above it have finished. If the parameter is not a
        /// ClientSetUpResponseViewModel, only Reset and base.Refresh run.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            Reset();
            if (parameter != null && parameter is ClientSetUpResponseViewModel)
            {
                // Crew list access is checked before any visibility or client data is set. The
                // current cancellation token lets a newer refresh cancel this one.
                await CheckCrewListAccess(GetCurrentCancellationToken());
                // Visibility is reset first and the toolbar reapplied. The Open Payroll flag is
                // then overridden from the security permission for the fixed key.
                ActionsVisibility.Reset();
                ActionsVisibility.SetToolBarVisibility();
                ActionsVisibility.IsOpenPayrollVisible = CommonFunctions.GetSecurityAccessPermission("3021F74D-8C35-4F2C-9E7A-FF427E46997F");
                PayRollActions = GetPayrollActions();
                // Cleared on every refresh, so a status from an earlier navigation is not reused.
                // It is set again only when the navigation parameter carries a Status value.
                _status = null;
                _tempobj = parameter as ClientSetUpResponseViewModel;
                if (_tempobj != null)
                {
                    // The client id is kept in a field for later calls in this class and is used
                    // at once to load the header detail.
                    _clientId = _tempobj.Entity.ClientIdentifier;
                    await _tempobj.GetVesselDetails(parameter as ClientSetUpResponseViewModel);
                    await GetClientHeaderDetail(_clientId);
                    ClientName = _tempobj.ClientName;
                    // Exposed as the string "True" or "False", not as a bool.
                    ActiveStatus = _tempobj.IsActive ? "True" : "False";
                    // The navigation parameter is expected to hold the keys
                    // PayRollPeriodStartDate, EarningDeductionItem and Status. The first two are
                    // dereferenced without a null check.
                    if (_tempobj.NavigationParameter != null)
                    {
                        var navigatedYear = (_tempobj.NavigationParameter["PayRollPeriodStartDate"] as DateTime?).Value.Year;
                        var today = DateTime.Now;
                        // Keeps today's month and day but moves them to the navigated year,
                        // clamping the day to that month's length. Example: if today is day 29 of
                        // month 2 and the navigated year is not a leap year, DaysInMonth returns
                        // 28, Min(29, 28) gives 28, and the result is day 28 of month 2 in that
                        // year.
                        _navigatedPeriodYear = Convert.ToDateTime(new DateTime(navigatedYear, today.Month, Math.Min(today.Day, DateTime.DaysInMonth(navigatedYear, today.Month))));
                        _navigatedPayId = (_tempobj.NavigationParameter["EarningDeductionItem"] as PayrollSummaryResponseViewModel).PayId;
                        var statusId = _tempobj.NavigationParameter["Status"] as string;
                        if (!string.IsNullOrWhiteSpace(statusId))
                        {
                            // Status arrives as a key value. EnumsHelper maps it to the enum item
                            // name, which Enum.Parse then turns into a PayrollStatus. A blank or
                            // whitespace value leaves _status null.
                            _status = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), statusId));
                        }
                        // The parameter is emptied and dropped after use, so a later Refresh with
                        // the same object does not apply this navigation again.
                        _tempobj.NavigationParameter.Clear();
                        _tempobj.NavigationParameter = null;
                    }
                    // A null ClientIsFirstSetupTemplate counts as false.
                    _isInitialRolloverAlreadyImported = _tempobj.ClientIsFirstSetupTemplate.HasValue && _tempobj.ClientIsFirstSetupTemplate.Value;
                    // Runs after the header and navigation values are set, so field initialisation
                    // can see _clientId, _navigatedPeriodYear, _navigatedPayId and _status.
                    await InitialiseFields(_tempobj.Entity.ClientIdentifier);
                    await GetStaticPayscales();
                    if (CrewViewModel != null)
                    {
                        CrewViewModel.ClientName = _tempobj.ClientName;
                    }
                }
                // Commands are cached and their predicates are not re-queried on their own, so
                // can-execute states are refreshed once all client data is loaded.
                RaiseCommandChanges();
            }

            base.Refresh(parameter);
        }
        #endregion

        #region View APS Payslip
        /// <summary>
        /// Every command below uses the same pattern: it is created on first read, stored in its
        /// backing field and returned from then on. Its can-execute predicate, if any, is read only
        /// when the command is re-queried.
        /// </summary>
        public RelayCommand ViewAPSPaySlipCommand
        {
            get
            {
                return _viewAPSPaySlipCommand ?? (_viewAPSPaySlipCommand = new RelayCommand(ViewAPSPaySlip, CanViewAPSPaySlip));
            }
        }
        #endregion

        #region Period Actions Commands

        public RelayCommand CloseCurrentPeriodCommand
        {
            get
            {
                return _closeCurrentPeriodCommand ?? (_closeCurrentPeriodCommand = new RelayCommand(CloseCurrentPeriod, CanCloseCurrentPeriod));
            }
        }

        /// <summary>
        /// Uses CanCloseCurrentPeriod as its predicate, so Unlock and Close are enabled and
        /// disabled together.
        /// </summary>
        public RelayCommand UnlockCurrentPeriodCommand
        {
            get
            {
                return _unlockCurrentPeriodCommand ?? (_unlockCurrentPeriodCommand = new RelayCommand(UnlockCurrentPeriod, CanCloseCurrentPeriod));
            }
        }

        public RelayCommand ImportCommand
        {
            get
            {
                return _importCommand ?? (_importCommand = new RelayCommand(Import, CanImport));
            }
        }

        //Rollover Offsigners
        public RelayCommand ImportOffsignersCommand
        {
            get
            {
                // Shares CanImport with ImportCommand, so both imports follow the same enablement.
                return _importOffsignersCommand ?? (_importOffsignersCommand = new RelayCommand(ImportOffsigners, CanImport));
            }
        }

        public RelayCommand ImportAllotmentCommand
        {
            get
            {
                // Import and send of allotments share CanPerformAllotmentActions.
                return _importAllotmentCommand ?? (_importAllotmentCommand = new RelayCommand(ImportAllotments, CanPerformAllotmentActions));
            }
        }

        public RelayCommand SendAllotmentCommand
        {
            get
            {
                return _sendAllotmentCommand ?? (_sendAllotmentCommand = new RelayCommand(SendAllotments, CanPerformAllotmentActions));
            }
        }

        public RelayCommand SendInitialBalanceDetailsCommand
        {
            get
            {
                // No predicate is given, so the command can always execute; the initial balance
                // commands below behave the same way.
                return _sendInitialBalanceDetailsCommand ?? (_sendInitialBalanceDetailsCommand = new RelayCommand(SendInitialBalanceExcel));
            }
        }

        public RelayCommand ImportInitialBalanceDetailsCommand
        {
            get
            {
                return _importInitialBalanceDetailsCommand ?? (_importInitialBalanceDetailsCommand = new RelayCommand(ImportInitialBalanceExcel));
            }
        }

        public RelayCommand AddAdjustmentCommand
        {
            get
            {
                return _addAdjustmentCommand ?? (_addAdjustmentCommand = new RelayCommand(AddCrewAdjustment, CanAddAdjustment));
            }
        }

        public RelayCommand CrewLogCommand
        {
            get
            {
                return _crewLogCommand ?? (_crewLogCommand = new RelayCommand(CrewLog, CanCrewLog));
            }
        }

        public RelayCommand CrewAllowanceCommand
        {
            get
            {
                return _crewAllowanceCommand ?? (_crewAllowanceCommand = new RelayCommand(NavigateToCrewAllowanceDialog, CanNavigateToCrewAllowanceDialog));
            }
        }

        public RelayCommand VesselLogCommand
        {
            get
            {
                return _vesselLogCommand ?? (_vesselLogCommand = new RelayCommand(VesselLog, CanVesselLog));
            }
        }

        public RelayCommand ViewTransactionCommand
        {
            get
            {
                return _viewTransactionCommand ?? (_viewTransactionCommand = new RelayCommand(ViewCrewTransaction, CanOpenTransaction));
            }
        }

        public RelayCommand ViewCrewSummaryCommand
        {
            get
            {
                return _viewCrewSummaryCommand ?? (_viewCrewSummaryCommand = new RelayCommand(ViewCrewSummary, CanViewCrewSummary));
            }
        }
        /// <summary>
        /// The generic command passes the view's command parameter straight to
        /// SetSelectedColumnsNumber.
        /// </summary>
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber));
            }
        }
        #endregion

        public RelayCommand GeneratePayslipByPayIdCommand
        {
            get
            {
                // No predicate, so it is always enabled.
                return _generatePayslipByPayIdCommand ?? (_generatePayslipByPayIdCommand = new RelayCommand(GeneratePaySlipByPayId));
            }
        }
        #region Period Payslip Actions

        public RelayCommand PayrollHistoryCommand
        {
            get
            {
                return _payrollHistoryCommand ?? (_payrollHistoryCommand = new RelayCommand(GetPayrollHistory, CanPayrollHistory));
            }
        }

        public RelayCommand DownloadPayslipForPeriodCommand
        {
            get
            {
                // Neither period download command has a predicate, so both are always enabled.
                return _downloadPayslipForPeriodCommand ?? (_downloadPayslipForPeriodCommand = new RelayCommand(DownloadPayslipForPeirod));
            }
        }
        public RelayCommand DownloadAPSPayslipForPeriodCommand
        {
            get
            {
                return _downloadAPSPayslipForPeriodCommand ?? (_downloadAPSPayslipForPeriodCommand = new RelayCommand(DownloadAPSPayslipForPeriod));
            }
        }
        #endregion

        #region CrewActions

        public RelayCommand PostToAccountsCommand
        {
            get
            {
                return _postToAccountsCommand ?? (_postToAccountsCommand = new RelayCommand(NavigatePostToAccount, CanPostToAccounts));
            }
        }

        public RelayCommand PostAllotmentsCommand
        {
            get
            {
                // The crew action commands without a predicate, such as this one, are always
                // enabled whatever crew is selected.
                return _postAllotmentsCommand ?? (_postAllotmentsCommand = new RelayCommand(NavigatePostAllotments));
            }
        }

        public RelayCommand EditCrewInputCommand
        {
            get
            {
                return _editCrewInputCommand ?? (_editCrewInputCommand = new RelayCommand(EditCrewStaticInput));
            }
        }

        public RelayCommand CrewExcludeIncludeCommand
        {
            get
            {
                return _crewExcludeIncludeCommand ?? (_crewExcludeIncludeCommand = new RelayCommand(NavigateCrewExcludeInclude));
            }
        }

        public RelayCommand EditCrewInitialBalaceCommand
        {
            get
            {
                return _editCrewInitialBalaceCommand ?? (_editCrewInitialBalaceCommand = new RelayCommand(NavigateAddEditCrewInitialBalance));
            }
        }

        public RelayCommand ResetPayrollPeriodCommand
        {
            get
            {
                return _resetPayrollPeriodCommand ?? (_resetPayrollPeriodCommand = new RelayCommand(ResetPayrollPeriod));
            }
        }

        public RelayCommand RegeneratePayPeriodPayslipCommand
        {
            get
            {
                return _regeneratePayPeriodPayslipCommand ?? (_regeneratePayPeriodPayslipCommand = new RelayCommand(RegeneratePayPeriodPayslip));
            }
        }

        public RelayCommand RegenerateCrewPayslipCommand
        {
            get
            {
                return _regenerateCrewPayslipCommand ?? (_regenerateCrewPayslipCommand = new RelayCommand(RegenerateCrewPayslip, CanRegenerateCrewPayslip));
            }
        }

        public RelayCommand ViewPeriodPayslipWithoutPasswordCommand
        {
            get
            {
                return _viewPeriodPayslipWithoutPasswordCommand ?? (_viewPeriodPayslipWithoutPasswordCommand = new RelayCommand(ViewPeriodPayslipWithoutPassword));
            }
        }

        public RelayCommand ViewCrewPayslipWithoutPasswordCommand
        {
            get
            {
                // Unlike the period-level variant above, this one is gated by CanViewCrewPayslip.
                return _viewCrewPayslipWithoutPasswordCommand ?? (_viewCrewPayslipWithoutPasswordCommand = new RelayCommand(ViewCrewPayslipWithoutPassword, CanViewCrewPayslip));
            }
        }
        public RelayCommand RollbackOffsignerCommand
        {
            get
            {
                return _rollbackOffsignerCommand ?? (_rollbackOffsignerCommand = new RelayCommand(RollbackOffsigner, CanRollbackOffsigner));
            }
        }
        public RelayCommand DownloadOffsignerPortageBillCommand
        {
            get
            {
                return _downloadOffsignerPortageBillCommand ?? (_downloadOffsignerPortageBillCommand = new RelayCommand(DownloadOffsignerPortageBill, CanOffsignerDownloadPortageBill));
            }
        }
        public RelayCommand ReRunCrewCommand
        {
            get
            {
                return _reRunCrewCommand ?? (_reRunCrewCommand = new RelayCommand(ReRunCrew, CanReRunCrew));
            }
        }
        public RelayCommand EditSingleCrewOpeningBalanceCommand
        {
            get
            {
                return _editSingleCrewOpeningBalanceCommand ?? (_editSingleCrewOpeningBalanceCommand = new RelayCommand(EditSingleCrewOpeningBalance, CanEditSingleCrewOpeningBalance));
            }
        }
        public RelayCommand EditMultipleCrewOpeningBalanceCommand
        {
            get
            {
                return _editMultipleCrewOpeningBalanceCommand ?? (_editMultipleCrewOpeningBalanceCommand = new RelayCommand(EditMultipleCrewOpeningBalance));
            }
        }
        public RelayCommand NavigateToSyncMismatchCrewCommand
        {
            get
            {
                return _navigateToSyncMismatchCrewCommand ?? (_navigateToSyncMismatchCrewCommand = new RelayCommand(NavigateToSyncMismatchCrew, CanNavigateToSyncMismatchCrew));
            }
        }
        public RelayCommand ResetCrewCommand
        {
            get
            {
                return _resetCrewCommand ?? (_resetCrewCommand = new RelayCommand(ResetCrew, CanResetCrew));
            }
        }
        public RelayCommand ExportSummaryCommand
        {
            get
            {
                return _exportSummaryCommand ?? (_exportSummaryCommand = new RelayCommand(ExportSummary, CanExportSummary));
            }
        }
        public RelayCommand<string> AccumulativeInfoMultiVesselCommand
        {
            get
            {
                // The string command parameter is passed to GetCrewMultiVesselAccumulativeInfo.
                return _accumulativeInfoMultiVesselCommand ?? (_accumulativeInfoMultiVesselCommand = new RelayCommand<string>(GetCrewMultiVesselAccumulativeInfo));
            }
        }

        public RelayCommand AddExtraCrewCommand
        {
            get
            {
                // Adding and removing extra crew have separate predicates, so each is enabled on
                // its own.
                return _addExtraCrewCommand ?? (_addExtraCrewCommand = new RelayCommand(AddExtraCrew, CanAddExtraCrew));
            }
        }

        public RelayCommand RemoveExtraCrewCommand
        {
            get
            {
                return _removeExtraCrewCommand ?? (_removeExtraCrewCommand = new RelayCommand(RemoveExtraCrew, CanRemoveExtraCrew));
            }
        }

        public RelayCommand ExportBulkAdjustmentSingleTypeCommand
        {
            get
            {
                // Each bulk adjustment export and import command, single and multi type, has its
                // own predicate.
                return _exportBulkAdjustmentSingleTypeCommand ?? (_exportBulkAdjustmentSingleTypeCommand = new RelayCommand(ExportBulkAdjustmentSingleTypeFile, CanExportBulkAdjustmentSingleTypeFile));
            }
        }

        public RelayCommand ExportBulkAdjustmentMultiTypeCommand
        {
            get
            {
                return _exportBulkAdjustmentMultiTypeCommand ?? (_exportBulkAdjustmentMultiTypeCommand = new RelayCommand(ExportBulkAdjustmentMultiTypeFile, CanExportBulkAdjustmentMultiTypeFile));
            }
        }

        public RelayCommand ImportBulkAdjustmentSingleTypeCommand
        {
            get
            {
                return _importBulkAdjustmentSingleTypeCommand ?? (_importBulkAdjustmentSingleTypeCommand = new RelayCommand(ImportBulkAdjustmentSingleTypeFile, CanImportBulkAdjustmentSingleTypeFile));
            }
        }

        public RelayCommand ImportBulkAdjustmentMultiTypeCommand
        {
            get
            {
                return _importBulkAdjustmentMultiTypeCommand ?? (_importBulkAdjustmentMultiTypeCommand = new RelayCommand(ImportBulkAdjustmentMultiTypeFile, CanImportBulkAdjustmentMultiTypeFile));
            }
        }

        #endregion

        #region Multi Type Bulk Adjustment
        /// <summary>
        /// Validates rows from a multi-type bulk adjustment sheet. It either opens the validation
        /// dialog or goes straight to the duplicate check. async void, so callers cannot await the
        /// outcome.
        /// </summary>
        private async void ImportMultiTypeBulkAdjustmentValidation()
        {
            // Nothing happens unless an import pay period id has been set.
            if (!string.IsNullOrWhiteSpace(_importPayPeriodId))
            {
                // Stays null when there are no valid sheet rows or the server call is not made.
                // The sheet-level errors are still merged in below.
                List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse> validationErrors = null;
                if (_validTransactionsInSheet != null && _validTransactionsInSheet.Any())
                {
                    var request = new List<ValidateZENNOZAMultiTypeBulkAdjustmentRequest>();
                    // Each valid row becomes a request pairing its PpcId with its adjustment type
                    // id, sent as PsnId.
                    request = _validTransactionsInSheet.Select(x => new ValidateZENNOZAMultiTypeBulkAdjustmentRequest
                    {
                        PpcId = x.PpcId,
                        PsnId = x.AdjustmentTypeId
                    }).ToList();

                    // Cancellation ends the method silently, so neither the dialog nor the
                    // duplicate check runs. Only OperationCanceledException is caught here.
                    try
                    {
                        validationErrors = await VMService.DataService.GrossPayrollServiceCoreAPI.ValidateZENNOZAMultiTypeBulkAdjustment
                            (new ValidateBulkAdjustmentRequest
                            { PayId = _importPayPeriodId, BulkAdjustmentDetails = request }, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    { return; }
                }
                // Rows that were already invalid in the sheet are merged into the server's result,
                // so both kinds reach the same dialog.
                validationErrors = AddInvalidTransactionsInSheetToValidationErrors(validationErrors);

                if (validationErrors != null && validationErrors.Any())
                {
                    // With errors present but no client context or no selected pay period, nothing
                    // further happens and the duplicate check is skipped.
                    if (_tempobj != null && PayPeriodListSelectedItem != null)
                    {
                        // Invalid adjustments are removed from the pending import and returned as
                        // the detail list shown in the dialog.
                        var invalidCrewAdjustmentDetailList = RemoveMultiTypeInvalidAdjustments(validationErrors);

                        // MultiTypeBulkAdjustmentDuplicateCheck is passed as the dialog's
                        // callback, so the import can continue to the duplicate check once the
                        // dialog completes.
                        VMService.ModuleNavigationService.GrossPayroll.NavigateImportMultiTypeBulkAdjustmentVallidation_MV
                            (NavigationContext, ClientName, _status, PayPeriodListSelectedItem.PayName, VesselCurrency,
                            invalidCrewAdjustmentDetailList, MultiTypeBulkAdjustmentDuplicateCheck);
                    }
                }
                else
                {
                    // With no errors from the server or the sheet, the duplicate check runs at
                    // once.
                    MultiTypeBulkAdjustmentDuplicateCheck();
                }
            }
        }
        #endregion
    }
}
