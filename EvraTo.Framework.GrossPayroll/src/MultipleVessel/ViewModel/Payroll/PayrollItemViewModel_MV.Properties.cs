/*
 * Holds the bindable state and commands of the multi-vessel payroll detail screen. Each settable
 * property stores its value in a backing field through MvvmLight's Set, which raises
 * PropertyChanged and returns true only when the value actually changed. The validation-status
 * toggles (All, AwaitingValidation, Validated) and the crew-type toggles (IsActiveInPayroll,
 * IsExcluded, IsExtra) copy their choice onto one of two filters. IsCrewOnBoardDetailsViewVisible
 * decides whether that is CrewViewModel's filter or EarningDeductionList's filter. IsGrouping
 * rebuilds the grouping and sorting of EarningDeductionList.View. Commands are created on first
 * read and then reused, each wired to an action method and, for most, a can-execute check.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
         #region Properties

        /// <summary>
        /// Plain notifying flag; setting it to its current value raises no change notification.
        /// </summary>
        public bool IsEndDateColumnVisible
        {
            get { return _isEndDateColumnVisible; }
            set { Set(() => IsEndDateColumnVisible, ref _isEndDateColumnVisible, value); }
        }
        public bool IsDepartmentVisible
        {
            get { return _isDepartmentVisible; }
            set { Set(() => IsDepartmentVisible, ref _isDepartmentVisible, value); }
        }
        /// <summary>
        /// The setter passes straight to Set, so no other state is touched when the onboard flag
        /// changes.
        /// </summary>
        public bool IsVesselOnboard
        {
            get { return _isVesselOnboard; }
            set
            {
                Set(() => IsVesselOnboard, ref _isVesselOnboard, value);
            }
        }
        #endregion
        /// <summary>
        /// Expression-bodied form of the same Set pattern; holds the payroll period shown on screen
        /// as text.
        /// </summary>
        public string CurrentPeriod
        {
            get => _currentPeriod;
            set => Set(() => CurrentPeriod, ref _currentPeriod, value);
        }
        public bool IsTrackerHidden
        {
            get { return _isTrackerHidden; }
            set { Set(() => IsTrackerHidden, ref _isTrackerHidden, value); }
        }

        /// <summary>
        /// Has no backing field or setter, so CanNavigateToSyncMismatchCrew is evaluated again on
        /// every read.
        /// </summary>
        public bool IsMissingCrewNoteVisible
        {
            get
            {
                return CanNavigateToSyncMismatchCrew();
            }
        }

        /// <summary>
        /// Menu item backing the Excel export options; replacing it notifies the view so the menu
        /// re-binds.
        /// </summary>
        public MenuItem ExportToExcelsMenu
        {
            get { return _exportToExcelsMenu; }
            set
            {
                Set(() => ExportToExcelsMenu, ref _exportToExcelsMenu, value);
            }
        }

        /// <summary>
        /// Replacing the whole collection raises a change notification, but changes made inside the
        /// existing collection are not reported through this setter.
        /// </summary>
        public SpecialisedObservableCollection<CrewAccumulatorDetailViewModel> AccumulatorList
        {
            get { return _accumulatorList; }
            set
            {
                Set(() => AccumulatorList, ref _accumulatorList, value);
            }
        }
        public bool AdditionalInfo
        {
            get { return _additionalInfo; }
            set { Set(() => AdditionalInfo, ref _additionalInfo, value); }
        }
        /// <summary>
        /// Acts only when the value changes to true. Setting it to false leaves both filters
        /// untouched. The target filter is chosen by IsCrewOnBoardDetailsViewVisible at the moment
        /// of the set. Only that filter's sibling flags are cleared; this view model's own
        /// AwaitingValidation and Validated properties keep their values.
        /// </summary>
        public bool All
        {
            get => _all;
            set
            {
                if (Set(() => All, ref _all, value))
                {
                    if (_all)
                    {
                        if (IsCrewOnBoardDetailsViewVisible)
                        {
                            // Sets All first and then clears the other two, so the chosen filter
                            // ends with exactly one of the three status flags true.
                            CrewViewModel.IncludeExcludeTypeFilter.All = true;
                            CrewViewModel.IncludeExcludeTypeFilter.AwaitingValidation = false;
                            CrewViewModel.IncludeExcludeTypeFilter.Validated = false;
                        }
                        else
                        {
                            EarningDeductionList.IncludeExcludeTypeFilter.All = true;
                            EarningDeductionList.IncludeExcludeTypeFilter.AwaitingValidation = false;
                            EarningDeductionList.IncludeExcludeTypeFilter.Validated = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as All. A change to true marks AwaitingValidation on the active filter and
        /// clears All and Validated there. A change to false does nothing.
        /// </summary>
        public bool AwaitingValidation
        {
            get { return _awaitingValidation; }
            set
            {
                if (Set(() => AwaitingValidation, ref _awaitingValidation, value))
                {
                    if (_awaitingValidation)
                    {
                        if (IsCrewOnBoardDetailsViewVisible)
                        {
                            CrewViewModel.IncludeExcludeTypeFilter.AwaitingValidation = true;
                            CrewViewModel.IncludeExcludeTypeFilter.All = false;
                            CrewViewModel.IncludeExcludeTypeFilter.Validated = false;
                        }
                        else
                        {
                            EarningDeductionList.IncludeExcludeTypeFilter.AwaitingValidation = true;
                            EarningDeductionList.IncludeExcludeTypeFilter.All = false;
                            EarningDeductionList.IncludeExcludeTypeFilter.Validated = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as All and AwaitingValidation: only a change to true is pushed to the
        /// active filter, and the other two status flags are cleared there.
        /// </summary>
        public bool Validated
        {
            get => _validated;
            set
            {
                if (Set(() => Validated, ref _validated, value))
                {
                    if (_validated)
                    {
                        if (IsCrewOnBoardDetailsViewVisible)
                        {
                            CrewViewModel.IncludeExcludeTypeFilter.Validated = true;
                            CrewViewModel.IncludeExcludeTypeFilter.AwaitingValidation = false;
                            CrewViewModel.IncludeExcludeTypeFilter.All = false;
                        }
                        else
                        {
                            EarningDeductionList.IncludeExcludeTypeFilter.Validated = true;
                            EarningDeductionList.IncludeExcludeTypeFilter.All = false;
                            EarningDeductionList.IncludeExcludeTypeFilter.AwaitingValidation = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Count shown beside the All option; it is only stored here and is not derived from either
        /// filter.
        /// </summary>
        public int AllCrewCount
        {
            get { return _allCrewCount; }
            set { Set(() => AllCrewCount, ref _allCrewCount, value); }
        }

        public int AwaitingValidationCrewCount
        {
            get { return _awaitingValidationCrewCount; }
            set { Set(() => AwaitingValidationCrewCount, ref _awaitingValidationCrewCount, value); }
        }

        public int ValidatedCrewCount
        {
            get { return _validatedCrewCount; }
            set { Set(() => ValidatedCrewCount, ref _validatedCrewCount, value); }
        }

        /// <summary>
        /// The body runs only when the value changes and the list exists, has a View and holds at
        /// least one row; otherwise only the flag is stored. Existing group and sort descriptions
        /// are cleared first, so toggling repeatedly never stacks duplicate descriptions.
        /// </summary>
        public bool IsGrouping
        {
            get => _isGrouping;
            set
            {
                if (Set(() => IsGrouping, ref _isGrouping, value))
                {
                    if (EarningDeductionList != null && EarningDeductionList.View != null && EarningDeductionList.Any())
                    {
                        EarningDeductionList.View.GroupDescriptions.Clear();
                        EarningDeductionList.View.SortDescriptions.Clear();
                        if (IsGrouping)
                        {
                            // Rows are grouped by the text in GroupByCrewNatBalance, so that text
                            // has to be filled in before the view refreshes.
                            EarningDeductionList.View.GroupDescriptions.Add(new PropertyGroupDescription("GroupByCrewNatBalance"));
                            // Crews with a single row get a null key, so all such rows fall
                            // together under the null group instead of each getting a one-row
                            // header. ToList is needed because ForEach is a List method.
                            EarningDeductionList.GroupBy((xx) => xx.CrewId).Where((xx) => xx.Count() == 1).SelectMany((xx) => xx.ToList()).ToList()
                                .ForEach((x) => x.GroupByCrewNatBalance = null);
                            // Each row of a crew with several rows gets its own label built from
                            // its own values. For example, a GroupRolloverBalance of 12.5 is
                            // formatted as 12.50. Rows of one crew share a header only if their
                            // name, NatId and both balances match.
                            EarningDeductionList.GroupBy((xx) => xx.CrewId).Where((xx) => xx.Count() > 1).SelectMany((xx) => xx.ToList()).ToList()
                                .ForEach((x) => x.GroupByCrewNatBalance = x.CrewFullName + "         Nat: " + x.NatId
                                    + "         Opening Bal: " + string.Format("{0:0.00}", x.GroupRolloverBalance)
                                    + "         Accu Bal: " + string.Format("{0:0.00}", x.GroupAccumulatedAmount));
                            // The view is sorted by the same label, which keeps each crew's rows
                            // next to each other under their header.
                            EarningDeductionList.View.SortDescriptions.Add(new SortDescription("GroupByCrewNatBalance", ListSortDirection.Ascending));
                        }
                        else
                        {
                            // Turning grouping off clears every row's key. No sort description is
                            // added back, so the view falls back to the collection order.
                            EarningDeductionList.ToList().ForEach((x) => x.GroupByCrewNatBalance = null);
                        }
                        // Refresh makes the view re-apply the cleared or new descriptions and the
                        // updated keys in a single pass.
                        EarningDeductionList.View.Refresh();
                    }
                }
            }
        }

        public bool IsMultiVesselClient
        {
            get { return _isMultiVesselClient; }
            set { Set(() => IsMultiVesselClient, ref _isMultiVesselClient, value); }
        }
        /// <summary>
        /// Acts only when the value changes to true. In the crew-onboard view it updates
        /// CrewViewModel's filter, hides the extra-crew grid and sets IsExtraCrewGridVisible to
        /// false. Otherwise it updates EarningDeductionList's filter and hides the open-payroll
        /// extra-crew grid through ShowExtraCrewOpenPayrollGrid.
        /// </summary>
        public bool IsActiveInPayroll
        {
            get => _isActiveInPayroll;
            set
            {
                if (Set(() => IsActiveInPayroll, ref _isActiveInPayroll, value))
                {
                    if (_isActiveInPayroll)
                    {
                        if (IsCrewOnBoardDetailsViewVisible)
                        {
                            CrewViewModel.IncludeExcludeTypeFilter.IsActiveInPayroll = true;
                            CrewViewModel.IncludeExcludeTypeFilter.IsExcluded = false;
                            CrewViewModel.IncludeExcludeTypeFilter.IsExtra = false;
                            IsExtraCrewGridVisible = false;
                            CrewViewModel.ShowExtraCrewGrid(false);
                        }
                        else
                        {
                            EarningDeductionList.IncludeExcludeTypeFilter.IsActiveInPayroll = true;
                            EarningDeductionList.IncludeExcludeTypeFilter.IsExcluded = false;
                            EarningDeductionList.IncludeExcludeTypeFilter.IsExtra = false;
                            ShowExtraCrewOpenPayrollGrid(false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors IsActiveInPayroll with IsExcluded as the single true flag. It hides the
        /// extra-crew grid in whichever view is active.
        /// </summary>
        public bool IsExcluded
        {
            get => _isExcluded;
            set
            {
                if (Set(() => IsExcluded, ref _isExcluded, value))
                {
                    if (_isExcluded)
                    {
                        if (IsCrewOnBoardDetailsViewVisible)
                        {
                            CrewViewModel.IncludeExcludeTypeFilter.IsActiveInPayroll = false;
                            CrewViewModel.IncludeExcludeTypeFilter.IsExcluded = true;
                            CrewViewModel.IncludeExcludeTypeFilter.IsExtra = false;
                            IsExtraCrewGridVisible = false;
                            CrewViewModel.ShowExtraCrewGrid(false);
                        }
                        else
                        {
                            EarningDeductionList.IncludeExcludeTypeFilter.IsActiveInPayroll = false;
                            EarningDeductionList.IncludeExcludeTypeFilter.IsExcluded = true;
                            EarningDeductionList.IncludeExcludeTypeFilter.IsExtra = false;
                            ShowExtraCrewOpenPayrollGrid(false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// On a change to true it clears IsActiveInPayroll and IsExcluded on the active filter. It
        /// then shows the extra-crew grid: CrewViewModel's grid plus IsExtraCrewGridVisible in the
        /// crew-onboard view, or the open-payroll grid in the other view.
        /// </summary>
        public bool IsExtra
        {
            get => _isExtra;
            set
            {
                if (Set(() => IsExtra, ref _isExtra, value))
                {
                    if (_isExtra)
                    {
                        if (IsCrewOnBoardDetailsViewVisible)
                        {
                            CrewViewModel.IncludeExcludeTypeFilter.IsActiveInPayroll = false;
                            CrewViewModel.IncludeExcludeTypeFilter.IsExcluded = false;
                            IsExtraCrewGridVisible = true;
                            CrewViewModel.ShowExtraCrewGrid(true);
                        }
                        else
                        {
                            EarningDeductionList.IncludeExcludeTypeFilter.IsActiveInPayroll = false;
                            EarningDeductionList.IncludeExcludeTypeFilter.IsExcluded = false;
                            ShowExtraCrewOpenPayrollGrid(true);
                        }
                    }
                }
            }
        }
        public bool IsExtraCrewGridVisible
        {
            get { return _isExtraCrewGridVisible; }
            set { Set(() => IsExtraCrewGridVisible, ref _isExtraCrewGridVisible, value); }
        }
        /// <summary>
        /// Request object for the extra-crew summary; replacing it raises a notification but does
        /// not trigger any fetch from this setter.
        /// </summary>
        public ExtraCrewSummaryRequest FetchExtraCrewSummaryRequest
        {
            get { return _fetchExtraCrewSummaryRequest; }
            set { Set(() => FetchExtraCrewSummaryRequest, ref _fetchExtraCrewSummaryRequest, value); }
        }
        public SpecialisedObservableCollection<ExtraCrewTransactionSummaryResponseViewModelWrapper> ExtraCrewTransactionSummaryResponseList
        {
            get { return _extraCrewTransactionSummaryResponseList; }
            set { Set(() => ExtraCrewTransactionSummaryResponseList, ref _extraCrewTransactionSummaryResponseList, value); }
        }
        /// <summary>
        /// Column definitions for the extra-crew grid, held separately from the rows in
        /// ExtraCrewTransactionSummaryResponseList.
        /// </summary>
        public SpecialisedObservableCollection<DeductionGenericColumn> DynamicColumnListForExtraCrew
        {
            get { return _dynamicColumnListForExtraCrew; }
            set { Set(() => DynamicColumnListForExtraCrew, ref _dynamicColumnListForExtraCrew, value); }
        }
        /// <summary>
        /// Plain flag with a notifying setter; it records whether the extra-crew column data has
        /// been loaded.
        /// </summary>
        public bool IsColumnForExtraDataLoaded
        {
            get
            {
                return _isColumnForExtraDataLoaded;
            }
            set
            {
                Set(() => IsColumnForExtraDataLoaded, ref _isColumnForExtraDataLoaded, value);
            }
        }
        public SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> ExtraCrewAdditionalColumnsWrapper
        {
            get { return _extraCrewAdditionalColumnsWrapper; }
            set { Set(() => ExtraCrewAdditionalColumnsWrapper, ref _extraCrewAdditionalColumnsWrapper, value); }
        }
        /// <summary>
        /// GetContextMenuForExtraCrewActions runs on every read. The result is also stored in the
        /// field, so each binding read gets a freshly built list.
        /// </summary>
        public List<MenuItem> ContextMenuForExtraCrewActions
        {
            get
            {
                ///It will have always latest Context Menu List
                return _contextMenuForExtraCrewActions = GetContextMenuForExtraCrewActions();
            }
        }
        public bool IsExtraCrewRankCategoryVisible
        {
            get { return _isExtraCrewRankCategoryVisible; }
            set { Set(() => IsExtraCrewRankCategoryVisible, ref _isExtraCrewRankCategoryVisible, value); }
        }

        public bool IsExtraCrewDepartmentVisible
        {
            get { return _isExtraCrewDepartmentVisible; }
            set { Set(() => IsExtraCrewDepartmentVisible, ref _isExtraCrewDepartmentVisible, value); }
        }
        /// <summary>
        /// Returns the imported adjustment rows whose ErrorMessage is not blank. It returns null,
        /// not an empty list, when the request, its list or the list's contents are missing. For
        /// example, three rows with one non-blank ErrorMessage give one invalid row here.
        /// </summary>
        private List<ImportBulkAdjustmentMultiTypeResponse> _invalidTransactionsInSheet
        {
            get
            {
                if (_importBulkAdjustmentMultiTypeRequest?.CrewAdjustmentDetailList != null
                    && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any())
                {
                    return _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Where(adjustment => !string.IsNullOrWhiteSpace(adjustment.ErrorMessage)).ToList();
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// The complement of _invalidTransactionsInSheet over the same list. A null, empty or
        /// whitespace-only ErrorMessage counts as valid, so the three-row example gives two rows.
        /// It also returns null when there is nothing to split.
        /// </summary>
        private List<ImportBulkAdjustmentMultiTypeResponse> _validTransactionsInSheet
        {
            get
            {
                if (_importBulkAdjustmentMultiTypeRequest?.CrewAdjustmentDetailList != null
                    && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any())
                {
                    return _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Where(adjustment => string.IsNullOrWhiteSpace(adjustment.ErrorMessage)).ToList();
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Created on first read and reused afterwards, so the view always binds to the same
        /// instance. CanEditSingleCrewInputCommand decides whether it is enabled.
        /// </summary>
        public RelayCommand EditSingleCrewInputCommand
        {
            get
            {
                return _editSingleCrewInputCommand
                    ?? (_editSingleCrewInputCommand = new RelayCommand(EditSingleCrewInput, CanEditSingleCrewInputCommand));
            }
        }
        /// <summary>
        /// No can-execute check is passed, so RelayCommand treats this command as always enabled.
        /// </summary>
        public RelayCommand NavigateOpenPayrollCommand
        {
            get
            {
                return _navigateOpenPayrollCommand
                    ?? (_navigateOpenPayrollCommand = new RelayCommand(NavigateToOpenPayrollDialogView));
            }
        }
        /// <summary>
        /// Also built without a can-execute check, so approval is never disabled by the command
        /// itself.
        /// </summary>
        public RelayCommand ApproveTransactionCommand
        {
            get
            {
                return _approveTransactionCommand
                    ?? (_approveTransactionCommand = new RelayCommand(ApproveandProcessPayroll));
            }
        }
        /// <summary>
        /// Built without a can-execute check, like the two commands above.
        /// </summary>
        public RelayCommand AddBulkAdjustmentCommand
        {
            get
            {
                return _addBulkAdjustmentCommand
                    ?? (_addBulkAdjustmentCommand = new RelayCommand(AddBulkAdjustment));
            }
        }
        /// <summary>
        /// Enabled only while CanSearch returns true; bound controls re-query that check when
        /// RelayCommand raises CanExecuteChanged.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand
                    ?? (_searchCommand = new RelayCommand(SearchData, CanSearch));
            }
        }
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand
                    ?? (_refreshCommand = new RelayCommand(Refresh, CanRefresh));
            }
        }
        /// <summary>
        /// The backing field is named _syncCrewDataCommand while the property is
        /// SyncCrewListCommand; both refer to the same lazily built instance.
        /// </summary>
        public RelayCommand SyncCrewListCommand
        {
            get
            {
                return _syncCrewDataCommand
                    ?? (_syncCrewDataCommand = new RelayCommand(SyncCrewListToPayroll, CanSyncCrewList));
            }
        }

        /// <summary>
        /// Separate from SyncCrewListCommand, with its own check CanSyncSelectedCrews, so syncing
        /// the selection can be enabled while a full sync is not.
        /// </summary>
        public RelayCommand SyncSelectedCrewDataCommand
        {
            get
            {
                return _syncSelectedCrewDataCommand
                    ?? (_syncSelectedCrewDataCommand = new RelayCommand(SyncSelectedCrewDataToPayroll, CanSyncSelectedCrews));
            }
        }

        /// <summary>
        /// Runs PushAllotmentToAPS only while CanPushAllotment allows it.
        /// </summary>
        public RelayCommand PushAllotmentCommand
        {
            get
            {
                return _pushAllotmentCommand
                     ?? (_pushAllotmentCommand = new RelayCommand(PushAllotmentToAPS, CanPushAllotment));
            }
        }
        public RelayCommand SyncFromOnboardCommand
        {
            get
            {
                return _syncFromOnboardCommand
                    ?? (_syncFromOnboardCommand = new RelayCommand(SyncDataFromOnboard, CanSyncOnBoardData));
            }
        }
        /// <summary>
        /// The master and portage commands use different can-execute methods, so each can be
        /// enabled on its own.
        /// </summary>
        public RelayCommand SendToMasterCommand
        {
            get
            {
                return _sendToMasterCommand
                    ?? (_sendToMasterCommand = new RelayCommand(SendToMaster, CanSendToMaster));
            }
        }
        public RelayCommand SendPortageToMasterCommand
        {
            get
            {
                return _sendPortageToMasterCommand
                    ?? (_sendPortageToMasterCommand = new RelayCommand(SendPortageToMaster, CanPortageSendToMaster));
            }
        }
        public RelayCommand EarningDeductionSummaryCommand
        {
            get
            {
                return _earningDeductionSummaryCommand
                    ?? (_earningDeductionSummaryCommand = new RelayCommand(EarningDeductionSummary, CanEarningDeductionSummary));
            }
        }
        /// <summary>
        /// Its enabled state comes from CanOpenTransaction rather than a method named after the
        /// allotment summary.
        /// </summary>
        public RelayCommand CrewAllotmentSummaryCommand
        {
            get
            {
                return _crewAllotmentSummaryCommand
                    ?? (_crewAllotmentSummaryCommand = new RelayCommand(CrewAllotmentSummary, CanOpenTransaction));
            }
        }
        /// <summary>
        /// Lazily built like the rest; CanReRun gates it.
        /// </summary>
        public RelayCommand ReRunCommand
        {
            get
            {
                return _reRunCommand
                    ?? (_reRunCommand = new RelayCommand(ReRun, CanReRun));
            }
        }        
        /// <summary>
        /// Written in single-line form but follows the same create-once-and-reuse pattern as the
        /// commands above.
        /// </summary>
        public RelayCommand DownloadPortageBillCommand
        {
            get { return _downloadPortageBillCommand ?? (_downloadPortageBillCommand = new RelayCommand(DownloadPortageBill, CanDownloadPortageBill)); }
        }
        public RelayCommand PreviewPortageBillCommand
        {
            get { return _PreviewPortageBillCommand ?? (_PreviewPortageBillCommand = new RelayCommand(PreviewPortageBill, CanPreviewPortageBill)); }
        }
        /// <summary>
        /// ViewPaySlip, DownloadPayslipsIndividual and DownloadPayslipsInZip all use
        /// CanViewPaySlip, so the three are always enabled or disabled together.
        /// </summary>
        public RelayCommand ViewPaySlipCommand
        {
            get { return _viewPaySlipCommand ?? (_viewPaySlipCommand = new RelayCommand(ViewPaySlip, CanViewPaySlip)); }
        }
        public RelayCommand DownloadPayslipsIndividualCommand
        {
            get { return _downloadPayslipsIndividualCommand ?? (_downloadPayslipsIndividualCommand = new RelayCommand(DownloadPayslipsIndividual, CanViewPaySlip)); }
        }
        public RelayCommand DownloadPayslipsInZipCommand
        {
            get { return _downloadPayslipsInZipCommand ?? (_downloadPayslipsInZipCommand = new RelayCommand(DownloadPayslipsInZip, CanViewPaySlip)); }
        }
    }
}
