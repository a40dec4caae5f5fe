/*
 * Exposes the payroll item screen's bindable state and its commands for data binding. Each plain
 * property keeps its value in a backing field and assigns it through the MVVM Light Set helper,
 * which returns whether the value changed. IsActiveInPayroll and IsExcluded go further: when one
 * of them becomes true, it writes an include/exclude pair into a filter object. That object
 * belongs to the crew onboard details list if IsCrewOnBoardDetailsViewVisible is true, and to the
 * earning/deduction list otherwise. Every command is created on first read and cached, pairing an
 * action method with an optional enable predicate, and several commands share one predicate.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Threading;
using System.Windows;
using System.ComponentModel;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Diagnostics;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using System.IO;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {

        #region "Properties"
        /// <summary>
        /// Nullable, so bindings can clear the value to null. Set skips the assignment and returns
        /// false when the new value equals the stored one.
        /// </summary>
        public DateTime? PayPeriodEndYear
        {
            get => _payPeriodEndYear;
            set => Set(() => PayPeriodEndYear, ref _payPeriodEndYear, value);
        }
        /// <summary>
        /// IsActiveInPayroll and IsExcluded read this flag at the moment they are assigned, to
        /// choose which list's filter receives their value. Set this flag first. If it is changed
        /// afterwards, the filter already written is not moved to the other list.
        /// </summary>
        public bool IsCrewOnBoardDetailsViewVisible
        {
            get => _isCrewOnBoardDetailsViewVisible;
            set => Set(() => IsCrewOnBoardDetailsViewVisible, ref _isCrewOnBoardDetailsViewVisible, value);
        }
        /// <summary>
        /// A visibility flag with no side effects. Any logic that reacts to it lives in the code
        /// that reads it.
        /// </summary>
        public bool IsRankCategoryVisible
        {
            get => _isRankCategoryVisible;
            set => Set(() => IsRankCategoryVisible, ref _isRankCategoryVisible, value);
        }
        public bool IsStartDateColumnVisible
        {
            get => _isStartDateColumnVisible;
            set => Set(() => IsStartDateColumnVisible, ref _isStartDateColumnVisible, value);
        }
        public bool IsEndDateColumnVisible
        {
            get => _isEndDateColumnVisible;
            set => Set(() => IsEndDateColumnVisible, ref _isEndDateColumnVisible, value);
        }
        public bool IsDepartmentVisible
        {
            get => _isDepartmentVisible;
            set => Set(() => IsDepartmentVisible, ref _isDepartmentVisible, value);
        }
        /// <summary>
        /// Stored and notified only. Nothing in this file reads it back.
        /// </summary>
        public bool IsVesselOnboard
        {
            get => _isVesselOnboard;
            set => Set(() => IsVesselOnboard, ref _isVesselOnboard, value);
        }

        /// <summary>
        /// Held as a display string, not a date. Set compares string values, so assigning equal
        /// text raises no notification.
        /// </summary>
        public string CurrentPeriod
        {
            get => _currentPeriod;
            set => Set(() => CurrentPeriod, ref _currentPeriod, value);
        }

        /// <summary>
        /// Its backing field is declared right here, unlike the other properties in this group.
        /// </summary>
        private bool _isTrackerHidden;
        public bool IsTrackerHidden
        {
            get => _isTrackerHidden;
            set => Set(() => IsTrackerHidden, ref _isTrackerHidden, value);
        }
        public bool IsMissingCrewNoteVisible
        {
            get => _isMissingCrewNoteVisible;
            set => Set(() => IsMissingCrewNoteVisible, ref _isMissingCrewNoteVisible, value);
        }
        public bool IsPendingSyncOTHoursNoteVisible
        {
            get => _isPendingSyncOTHoursNoteVisible;
            set => Set(() => IsPendingSyncOTHoursNoteVisible, ref _isPendingSyncOTHoursNoteVisible, value);
        }
        public MenuItem ExportToExcelsMenu
        {
            get => _exportToExcelsMenu;
            set => Set(() => ExportToExcelsMenu, ref _exportToExcelsMenu, value);
        }
        /// <summary>
        /// Assigning true marks the selected list's filter as active and not excluded. Assigning
        /// false only updates this property and leaves the filter untouched.
        /// </summary>
        public bool IsActiveInPayroll
        {
            get => _isActiveInPayroll;
            set
            {
                // Set returns false when the value is unchanged. For example, assigning true while
                // the property is already true skips the block, so no filter is rewritten.
                if (Set(() => IsActiveInPayroll, ref _isActiveInPayroll, value))
                {
                    // Only the transition to true reaches a filter. A change to false stops here.
                    if (value)
                    {
                        // CREWINFO-17584 - IS CREW ONBOARD DETAILS VIEWMODEL
                        if (IsCrewOnBoardDetailsViewVisible)
                        {
                            // The active flag and the excluded flag are written as a pair, so
                            // after this block the filter never has both set.
                            CrewViewModel.IncludeExcludeTypeFilter.IsActiveInPayroll = value;
                            CrewViewModel.IncludeExcludeTypeFilter.IsExcluded = false;
                        }
                        else
                        {
                            // This branch runs when the crew onboard details view is not showing,
                            // so the earning/deduction list's filter takes the same pair of
                            // values.
                            EarningDeductionList.IncludeExcludeTypeFilter.IsActiveInPayroll = value;
                            EarningDeductionList.IncludeExcludeTypeFilter.IsExcluded = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors IsActiveInPayroll. Turning this on sets the chosen filter to excluded and clears
        /// its active flag.
        /// </summary>
        public bool IsExcluded
        {
            get => _isExcluded;
            set
            {
                // If the value is unchanged, Set returns false and neither filter is touched.
                if (Set(() => IsExcluded, ref _isExcluded, value))
                {
                    // Only true is pushed. Setting false changes the property but leaves the
                    // filter's excluded state as it was.
                    if (value)
                    {
                        // CREWINFO-17584 - IS CREW ONBOARD DETAILS VIEWMODEL
                        if (IsCrewOnBoardDetailsViewVisible)
                        {
                            // The filter's active flag is cleared before excluded is set. Both
                            // lists' filters get the same ordering.
                            CrewViewModel.IncludeExcludeTypeFilter.IsActiveInPayroll = false;
                            CrewViewModel.IncludeExcludeTypeFilter.IsExcluded = value;
                        }
                        else
                        {
                            EarningDeductionList.IncludeExcludeTypeFilter.IsActiveInPayroll = false;
                            EarningDeductionList.IncludeExcludeTypeFilter.IsExcluded = value;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A plain count for binding, with no range check. Zero and negative values are stored as
        /// given.
        /// </summary>
        public int ListItemCount
        {
            get => _listItemCount;
            set => Set(() => ListItemCount, ref _listItemCount, value);
        }
        /// <summary>
        /// Stored and notified only. Any use of it by sync or import logic happens where it is
        /// read.
        /// </summary>
        public bool IsImportOTHoursTA
        {
            get => _isImportOTHoursTA;
            set => Set(() => IsImportOTHoursTA, ref _isImportOTHoursTA, value);
        }

        /// <summary>
        /// Stored as given, with no bounds check. Zero is a valid value.
        /// </summary>
        public int PendingSyncOTHoursFromTACrewCount
        {
            get => _pendingSyncOTHoursFromTACrewCount;
            set => Set(() => PendingSyncOTHoursFromTACrewCount, ref _pendingSyncOTHoursFromTACrewCount, value);
        }
        /// <summary>
        /// Set compares lists by reference. Assigning a new list raises a notification, but adding
        /// to or removing from the current list does not.
        /// </summary>
        public List<PayrollPeriodRequest> CloseRequest
        {
            get => _closeRequest;
            set => Set(() => CloseRequest, ref _closeRequest, value);
        }
        /// <summary>
        /// A plain visibility flag. Nothing here ties it to the overdue contract command.
        /// </summary>
        public bool IsOverdueSeparatorVisible
        {
            get => _isOverdueSeparatorVisible;
            set => Set(() => IsOverdueSeparatorVisible, ref _isOverdueSeparatorVisible, value);
        }
        public bool IsPendingOTHoursSeparatorVisible
        {
            get => _isPendingOTHoursSeparatorVisible;
            set => Set(() => IsPendingOTHoursSeparatorVisible, ref _isPendingOTHoursSeparatorVisible, value);
        }

        #endregion "Properties"
        #region "Commands"
        #region "Edit Single Crew Input Command"
        /// <summary>
        /// Each command below follows the same lazy pattern. The first read builds the RelayCommand
        /// and stores it, and later reads return that same instance, so bindings and handlers
        /// attached to it stay valid.
        /// </summary>
        public RelayCommand EditSingleCrewInputCommand => _editSingleCrewInputCommand ??= new RelayCommand(EditSingleCrewInput, CanEditSingleCrewInputCommand);

        #endregion
        #region "Navigate Open Payroll Dialog View Command"
        /// <summary>
        /// Built without a predicate, so MVVM Light's RelayCommand always reports this command as
        /// executable.
        /// </summary>
        public RelayCommand NavigateOpenPayrollCommand => _navigateOpenPayrollCommand ??= new RelayCommand(NavigateToOpenPayrollDialogView);

        #endregion
        #region "Approve and Process Transaction Command"
        /// <summary>
        /// No predicate here either, so approval is always enabled and any check must happen inside
        /// ApproveandProcessPayroll.
        /// </summary>
        public RelayCommand ApproveTransactionCommand => _approveTransactionCommand ??= new RelayCommand(ApproveandProcessPayroll);

        #endregion
        #region "Add Bulk Adjustment"
        /// <summary>
        /// Always enabled, unlike the single and multi type bulk adjustment import/export commands
        /// below, which each have their own predicate.
        /// </summary>
        public RelayCommand AddBulkAdjustmentCommand => _addBulkAdjustmentCommand ??= new RelayCommand(AddBulkAdjustment);

        #endregion
        #region "Component Commands"
        /// <summary>
        /// CanSearch controls when the search can run. The command itself only forwards to
        /// SearchData.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ??= new RelayCommand(SearchData, CanSearch);

        #endregion Component Commands
        #region "Refresh Command"
        /// <summary>
        /// CanRefresh decides when a refresh is allowed.
        /// </summary>
        public RelayCommand RefreshCommand => _refreshCommand ??= new RelayCommand(Refresh, CanRefresh);

        #endregion Refresh Command
        #region "Sync Crew List Command"
        /// <summary>
        /// The whole-list sync and the selected-crew sync below use separate predicates, so either
        /// can be enabled without the other.
        /// </summary>
        public RelayCommand SyncCrewListCommand => _syncCrewListCommand ??= new RelayCommand(SyncCrewListToPayroll, CanSyncCrewList);

        #endregion Sync Crew List Command
        #region "Sync Selected Crew List"
        public RelayCommand SyncSelectedCrewDataCommand => _syncSelectedCrewDataCommand ??= new RelayCommand(SyncSelectedCrewDataToPayroll, CanSyncSelectedCrews);

        #endregion
        #region "Sync Onboard Data"
        /// <summary>
        /// Onboard sync and TA overtime hours sync each have their own predicate and action.
        /// </summary>
        public RelayCommand SyncFromOnboardCommand => _syncFromOnboardCommand ??= new RelayCommand(SyncOnBoardData, CanSyncOnBoardData);

        #endregion
        #region "Sync TA OT Hours"
        public RelayCommand SyncTAOtHoursCommand => _syncTAOtHoursCommand ??= new RelayCommand(SyncTAOtHoursData, CanSyncTAOtHoursData);

        #endregion
        #region "Sync Selected Crew Onboard to Payroll From Pending Sync Crew Onboard View"
        /// <summary>
        /// This command's property name has no Command suffix, unlike its neighbours. A binding
        /// must use the name exactly as declared.
        /// </summary>
        public RelayCommand SyncSelectedCrewOnboardToPayroll => _syncSelectedCrewOnboardToPayroll ??= new RelayCommand(SyncSelectectedCrewFromOnboardToPayroll, CanSyncSelectedCrewFromOnboardToPayroll);

        #endregion
        #region "Export Bulk Adjustment Single Type File"
        /// <summary>
        /// The bulk adjustment file commands come in four export/import, single/multi type pairs.
        /// Each command has its own enable predicate.
        /// </summary>
        public RelayCommand ExportBulkAdjustmentSingleTypeCommand => _exportBulkAdjustmentSingleTypeCommand ??= new RelayCommand(ExportBulkAdjustmentSingleTypeFile, CanExportBulkAdjustmentSingleTypeFile);

        #endregion
        #region "Import Bulk Adjustment Multi Type File"
        public RelayCommand ImportBulkAdjustmentMultiTypeCommand => _importBulkAdjustmentMultiTypeCommand ??= new RelayCommand(ImportBulkAdjustmentMultiTypeFile, CanImportBulkAdjustmentMultiTypeFile);

        #endregion
        #region "Export Bulk Adjustment Multi Type File"
        public RelayCommand ExportBulkAdjustmentMultiTypeCommand => _exportBulkAdjustmentMultiTypeCommand ??= new RelayCommand(ExportBulkAdjustmentMultiTypeFile, CanExportBulkAdjustmentMultiTypeFile);

        #endregion
        #region "Import Bulk Adjustment Single Type File"
        public RelayCommand ImportBulkAdjustmentSingleTypeCommand => _importBulkAdjustmentSingleTypeCommand ??= new RelayCommand(ImportBulkAdjustmentSingleTypeFile, CanImportBulkAdjustmentSingleTypeFile);

        #endregion
        #region "Send Data to Master"
        /// <summary>
        /// The send to master and send portage to master commands each use their own predicate.
        /// </summary>
        public RelayCommand SendToMasterCommand => _sendToMasterCommand ??= new RelayCommand(SendToMaster, CanSendToMaster);

        #endregion
        #region "Send Portage Data to Master"
        public RelayCommand SendPortageToMasterCommand => _sendPortageToMasterCommand ??= new RelayCommand(SendPortageToMaster, CanPortageSendToMaster);

        #endregion
        #region "EXPORT TO EXCELS"
        #region "Open Earnings Deductions Summary"
        /// <summary>
        /// Its predicate, CanEarningDeductionSummary, is separate from the one used by the
        /// allotment summary export below.
        /// </summary>
        public RelayCommand EarningDeductionSummaryCommand => _earningDeductionSummaryCommand ??= new RelayCommand(EarningDeductionSummary, CanEarningDeductionSummary);

        #endregion
        #region "Crew Allottment Summary"
        /// <summary>
        /// Shares CanOpenTransaction with ViewTransactionCommand, so the allotment summary and the
        /// crew transaction view are always enabled or disabled together.
        /// </summary>
        public RelayCommand CrewAllotmentSummaryCommand => _crewAllotmentSummaryCommand ??= new RelayCommand(CrewAllotmentSummary, CanOpenTransaction);

        #endregion
        #region "Re-Run Payroll Command"
        /// <summary>
        /// Whole-period re-run. The per-crew re-run further down has its own predicate,
        /// CanReRunCrew.
        /// </summary>
        public RelayCommand ReRunCommand => _reRunCommand ??= new RelayCommand(ReRun, CanReRun);

        #endregion
        #region "Download Portage Bill"
        /// <summary>
        /// The period portage bill download and the offsigner portage bill download further down
        /// use different predicates.
        /// </summary>
        public RelayCommand DownloadPortageBillCommand => _downloadPortageBillCommand ??= new RelayCommand(DownloadPortageBill, CanDownloadPortageBill);

        #endregion
        #region "Portage Bill Preview"

        /// <summary>
        /// Written as a full getter but works like the expression-bodied commands: the instance is
        /// built once and then reused.
        /// </summary>
        public RelayCommand PreviewPortageBillCommand
        {
            get { return _PreviewPortageBillCommand ??= new RelayCommand(PreviewPortageBill, CanPreviewPortageBill); }
        }

        #endregion
        #region "View Pay Slip"
        /// <summary>
        /// CanViewPaySlip also gates both payslip download commands below, so viewing and
        /// downloading payslips are enabled together.
        /// </summary>
        public RelayCommand ViewPaySlipCommand => _viewPaySlipCommand ??= new RelayCommand(ViewPaySlip, CanViewPaySlip);

        #endregion
        #region "Download Pay Slips(Individual)"
        /// <summary>
        /// Same predicate as viewing a payslip.
        /// </summary>
        public RelayCommand DownloadPayslipsIndividualCommand => _downloadPayslipsIndividualCommand ??= new RelayCommand(DownloadPayslipsIndividual, CanViewPaySlip);

        #endregion
        #region "Download Pay Slips(Zip)"
        /// <summary>
        /// The zip download uses the same predicate too, so all three payslip actions turn on and
        /// off as a group.
        /// </summary>
        public RelayCommand DownloadPayslipsInZipCommand => _downloadPayslipsInZipCommand ??= new RelayCommand(DownloadPayslipsInZip, CanViewPaySlip);

        #endregion
        #region "View APS Pay Slip"
        /// <summary>
        /// The APS payslip view has its own predicate, separate from the regular payslip group.
        /// </summary>
        public RelayCommand ViewAPSPaySlipCommand => _viewAPSPaySlipCommand ??= new RelayCommand(ViewAPSPaySlip, CanViewAPSPaySlip);

        #endregion
        #region "Close Current Pay Period"
        /// <summary>
        /// Closing and unlocking the current period are both gated by CanCloseCurrentPeriod, so
        /// both are available in exactly the same states.
        /// </summary>
        public RelayCommand CloseCurrentPeriodCommand => _closeCurrentPeriodCommand ??= new RelayCommand(CloseCurrentPeriod, CanCloseCurrentPeriod);

        #endregion
        #region "Unlock Current Pay Period"
        /// <summary>
        /// Uses the close predicate, not a separate unlock check.
        /// </summary>
        public RelayCommand UnlockCurrentPeriodCommand => _unlockCurrentPeriodCommand ??= new RelayCommand(UnlockCurrentPeriod, CanCloseCurrentPeriod);

        #endregion
        #region "Import Command"
        /// <summary>
        /// The general import and the offsigner import below both use CanImport.
        /// </summary>
        public RelayCommand ImportCommand => _importCommand ??= new RelayCommand(Import, CanImport);

        #endregion
        #region "ImportOffsigners Command"
        /// <summary>
        /// Enabled in the same cases as ImportCommand.
        /// </summary>
        public RelayCommand ImportOffsignersCommand => _importOffsignersCommand ??= new RelayCommand(ImportOffsigners, CanImport);

        #endregion
        #region "Import Allotment Command"
        /// <summary>
        /// Importing and sending allotments both depend on CanPerformAllotmentActions, so they are
        /// enabled together.
        /// </summary>
        public RelayCommand ImportAllotmentCommand => _importAllotmentCommand ??= new RelayCommand(ImportAllotments, CanPerformAllotmentActions);

        #endregion
        #region "Send Allotment Command"
        public RelayCommand SendAllotmentCommand => _sendAllotmentCommand ??= new RelayCommand(SendAllotments, CanPerformAllotmentActions);

        #endregion
        #region "Send Initial Balance Excel Command"

        /// <summary>
        /// No predicate, so sending initial balance details is always enabled, and so is the
        /// matching import command below.
        /// </summary>
        public RelayCommand SendInitialBalanceDetailsCommand => _sendInitialBalanceDetailsCommand ??= new RelayCommand(SendInitialBalanceExcel);

        #endregion
        #region "Import Initial Balance Excel Command"

        public RelayCommand ImportInitialBalanceDetailsCommand => _importInitialBalanceDetailsCommand ??= new RelayCommand(ImportInitialBalanceExcel);

        #endregion
        #region "Add Adjustment Command"
        /// <summary>
        /// CanAddAdjustment gates single-crew adjustment, unlike the bulk adjustment command above.
        /// </summary>
        public RelayCommand AddAdjustmentCommand => _addAdjustmentCommand ??= new RelayCommand(AddCrewAdjustment, CanAddAdjustment);

        #endregion
        #region "Crew Log Details Command"
        /// <summary>
        /// The crew log and vessel log commands each have their own predicate.
        /// </summary>
        public RelayCommand CrewLogCommand => _crewLogCommand ??= new RelayCommand(CrewLog, CanCrewLog);

        #endregion
        #region "Vessel Log Details Command"
        public RelayCommand VesselLogCommand => _vesselLogCommand ??= new RelayCommand(VesselLog, CanVesselLog);

        #endregion
        #region "View Crew Transaction Command"
        /// <summary>
        /// Shares CanOpenTransaction with the crew allotment summary export.
        /// </summary>
        public RelayCommand ViewTransactionCommand => _viewTransactionCommand ??= new RelayCommand(ViewCrewTransaction, CanOpenTransaction);

        #endregion
        #region "View Crew Summary Command"
        public RelayCommand ViewCrewSummaryCommand => _viewCrewSummaryCommand ??= new RelayCommand(ViewCrewSummary, CanViewCrewSummary);

        #endregion
        #region "Additional Column Check Unchecked"
        /// <summary>
        /// The only generic command here. RelayCommand&lt;object&gt; passes the binding's
        /// CommandParameter to SetSelectedColumnsNumber unchanged, which may be null if the binding
        /// supplies none.
        /// </summary>
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand => _additionalColumnCheckUncheckedCommand ??= new RelayCommand<object>(SetSelectedColumnsNumber);

        #endregion
        #region "Generate Payslip By PayId"
        /// <summary>
        /// Always enabled. Any payroll ID check must happen inside GeneratePreviewPayslip.
        /// </summary>
        public RelayCommand GeneratePayslipByPayIdCommand => _generatePayslipByPayIdCommand ??= new RelayCommand(GeneratePreviewPayslip);

        #endregion
        #region "Crew Payroll History Command"
        /// <summary>
        /// History is gated by CanPayrollHistory.
        /// </summary>
        public RelayCommand PayrollHistoryCommand => _payrollHistoryCommand ??= new RelayCommand(GetPayrollHistory, CanPayrollHistory);

        #endregion
        #region "Download Payslip For period Command"
        /// <summary>
        /// The period payslip download and the APS period download below have no predicates, so
        /// they are always enabled, unlike the per-crew payslip commands.
        /// </summary>
        public RelayCommand DownloadPayslipForPeriodCommand => _downloadPayslipForPeriodCommand ??= new RelayCommand(DownloadPayslipForPeirod);

        #endregion "Download Payslip For period Command"
        #region "Download APS Payslip For period Command"
        public RelayCommand DownloadAPSPayslipForPeriodCommand => _downloadAPSPayslipForPeriodCommand ??= new RelayCommand(DownloadAPSPayslipForPeriod);

        #endregion
        #region "Navigate to Edit Post to Accounts Dialog Command"
        /// <summary>
        /// Posting to accounts is gated. Posting allotments below is not.
        /// </summary>
        public RelayCommand PostToAccountsCommand => _postToAccountsCommand ??= new RelayCommand(NavigatePostToAccount, CanPostToAccounts);

        #endregion
        #region "Navigate to Edit Post Allotment Dialog Command"
        public RelayCommand PostAllotmentsCommand => _postAllotmentsCommand ??= new RelayCommand(NavigatePostAllotments);

        #endregion
        #region "Edit Crew Input Command"
        /// <summary>
        /// The crew input edit, include/exclude, initial balance edit and period reset commands
        /// that follow are all built without predicates, so they are always enabled.
        /// </summary>
        public RelayCommand EditCrewInputCommand => _editCrewInputCommand ??= new RelayCommand(EditCrewStaticInput);

        #endregion
        #region "Crew Excl / Incl"
        public RelayCommand CrewExcludeIncludeCommand => _crewExcludeIncludeCommand ??= new RelayCommand(NavigateCrewExcludeInclude);

        #endregion
        #region "Edit Crew Initial Balace Command"
        public RelayCommand EditCrewInitialBalaceCommand => _editCrewInitialBalaceCommand ??= new RelayCommand(NavigateAddEditCrewInitialBalance);

        #endregion
        #region "Reset Payroll Period Command"
        public RelayCommand ResetPayrollPeriodCommand => _resetPayrollPeriodCommand ??= new RelayCommand(ResetPayrollPeriod);

        #endregion
        #region "Regenerate Payroll Pay Period Payslip Command"
        /// <summary>
        /// Regenerating the whole period's payslips is always enabled. The per-crew regenerate
        /// below is gated by CanRegenerateCrewPayslip.
        /// </summary>
        public RelayCommand RegeneratePayPeriodPayslipCommand => _regeneratePayPeriodPayslipCommand ??= new RelayCommand(RegeneratePayPeriodPreview);

        #endregion
        #region "Regenerate Crew Payslip Command"
        public RelayCommand RegenerateCrewPayslipCommand => _regenerateCrewPayslipCommand ??= new RelayCommand(RegenerateCrewPayslipPreview, CanRegenerateCrewPayslip);

        #endregion
        #region "ViewPeriodPayslipWithoutPassword Command"
        /// <summary>
        /// The period-level password-free view is always enabled. The per-crew variant below
        /// depends on CanViewCrewPayslip.
        /// </summary>
        public RelayCommand ViewPeriodPayslipWithoutPasswordCommand => _viewPeriodPayslipWithoutPasswordCommand ??= new RelayCommand(ViewPeriodPayslipWithoutPassword);

        #endregion
        #region "View CrewPayslipWithoutPassword Command"
        public RelayCommand ViewCrewPayslipWithoutPasswordCommand => _viewCrewPayslipWithoutPasswordCommand ??= new RelayCommand(ViewCrewPayslipWithoutPassword, CanViewCrewPayslip);

        #endregion
        #region "Rollback Offsigner"
        /// <summary>
        /// Rolling back an offsigner and downloading an offsigner portage bill each have their own
        /// predicate.
        /// </summary>
        public RelayCommand RollbackOffsignerCommand => _rollbackOffsignerCommand ??= new RelayCommand(RollbackOffsigner, CanRollbackOffsigner);

        #endregion
        #region "Offsigner Download Portage Bill"
        public RelayCommand DownloadOffsignerPortageBillCommand => _downloadOffsignerPortageBillCommand ??= new RelayCommand(DownloadOffsignerPortageBill, CanOffsignerDownloadPortageBill);

        #endregion
        #region 'Re-Run Crew'
        /// <summary>
        /// Per-crew re-run, gated separately from the whole-period ReRunCommand.
        /// </summary>
        public RelayCommand ReRunCrewCommand => _reRunCrewCommand ??= new RelayCommand(ReRunCrew, CanReRunCrew);

        #endregion
        #region "Edit Single Crew OpeningBalance"
        /// <summary>
        /// Single-crew opening balance editing is gated by a predicate. The multiple-crew version
        /// below is always enabled.
        /// </summary>
        public RelayCommand EditSingleCrewOpeningBalanceCommand => _editSingleCrewOpeningBalanceCommand ??= new RelayCommand(EditSingleCrewOpeningBalance, CanEditSingleCrewOpeningBalance);

        #endregion
        #region "Edit Multiple Crew Opening Balance"
        public RelayCommand EditMultipleCrewOpeningBalanceCommand => _editMultipleCrewOpeningBalanceCommand ??= new RelayCommand(EditMultipleCrewOpeningBalance);

        #endregion
        #region "Navigate To Sync Mismatch Crew View"
        /// <summary>
        /// Each navigation to the sync mismatch and pending onboard sync views is gated by its own
        /// predicate.
        /// </summary>
        public RelayCommand NavigateToSyncMismatchCrewCommand => _navigateToSyncMismatchCrewCommand ??= new RelayCommand(NavigateToSyncMismatchCrew, CanNavigateToSyncMismatchCrew);

        #endregion
        #region "Navigate To Pending Sync Crew Onboard View"
        public RelayCommand NavigateToPendingSyncOnboardCommand => _navigateToPendingSyncOnboardCommand ??= new RelayCommand(NavigateToPendingSyncOnboard, CanNavigateToPendingSyncOnboard);

        #endregion
        #region "Reset Crew"


        /// <summary>
        /// The reset, add and remove crew commands each use a matching predicate.
        /// </summary>
        public RelayCommand ResetCrewCommand => _resetCrewCommand ??= new RelayCommand(ResetCrew, CanResetCrew);

        #endregion
        #region "Add New Crew"

        public RelayCommand AddExtraCrewCommand => _addExtraCrewCommand ??= new RelayCommand(AddExtraCrew, CanAddExtraCrew);

        #endregion
        #region "Remove New Crew "

        public RelayCommand RemoveExtraCrewCommand => _removeExtraCrewCommand ??= new RelayCommand(RemoveExtraCrew, CanRemoveExtraCrew);

        #endregion
        #region "Seniority Rate - Export Rate File Command"
        /// <summary>
        /// The seniority rate export and import each have a predicate. The preview navigation below
        /// has none.
        /// </summary>
        public RelayCommand ExportSeniorityRateFileCommand => _exportSeniorityRateFileCommand ??= new RelayCommand(ExportSeniorityRateFile, CanExportSeniorityRateFile);

        #endregion
        #region "Seniority Rate - Import Rate File Command"
        public RelayCommand ImportSeniorityRateFileCommand => _importSeniorityRateFileCommand ??= new RelayCommand(ImportSeniorityRateFile, CanImportSeniorityRateFile);

        #endregion
        #region "Navigate CALNEVIO Seniority Rate Preview Command"
        public RelayCommand NavigateCALNEVIOSeniorityRatePreviewCommand => _navigateCALNEVIOSeniorityRatePreviewCommand ??= new RelayCommand(NavigateCALNEVIOSeniorityRatePreview);

        #endregion
        #region "Navigate To Overdue Contract Command"
        /// <summary>
        /// CanNavigateToOverDueContract gates this command. The command does not read
        /// IsOverdueSeparatorVisible.
        /// </summary>
        public RelayCommand NavigateToOverDueContractCommand => _navigateToOverDueContractCommand ??= new RelayCommand(NavigateToOverDueContract, CanNavigateToOverDueContract);
        #endregion
        #endregion
        #endregion
    }
}
