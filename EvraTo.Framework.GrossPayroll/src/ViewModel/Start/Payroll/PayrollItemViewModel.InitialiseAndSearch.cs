/*
 * Loads the payroll years and pay periods for the current client, runs the search that fills
 * tracker and crew include/exclude data, and refreshes commands, menus and footers after each
 * change. Initialisation fetches the years and picks the navigated year or else the latest one. It
 * then loads that year's periods and selects one. When there is no year or no period data, it
 * calls SearchData directly instead. SearchData loads tracker details and the crew summary in
 * parallel with one cancellation token, then broadcasts crew search parameters over the messenger
 * and pushes state into the crew view model when that view is shown. After a search, SetUpActions
 * rebuilds the menus and RaiseCommandChanges recalculates totals and re-queries the commands'
 * CanExecute.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Framework.Resource.Localization;
using EvraTo.Contracts;
using System.Windows.Documents;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Methods

        /// <summary>
        /// Recomputes the earning/deduction footers and re-queries CanExecute on the page's
        /// commands, so buttons and menus follow the latest selection and status. Null FinalBalance
        /// and Balance values count as zero in the sums.
        /// </summary>
        private void RaiseCommandChanges()
        {
            /*Earning deduction List*/
            if (EarningDeductionList != null)
            {
                // The three footers are recalculated whenever the list exists; an empty list gives
                // zero totals.
                this.FinalBalanceFooter = EarningDeductionList.Sum(x => x.FinalBalance.GetValueOrDefault());
            }
            if (EarningDeductionList != null)
            {
                this.BalanceFooter = EarningDeductionList.Sum(x => x.Balance.GetValueOrDefault());
            }
            if (EarningDeductionList != null)
            {
                this.AccumulativeBalance = EarningDeductionList.Sum(x => x.AccumulatedAmount);
            }

            // The null-conditional calls skip any command whose backing field or property has not
            // been created yet.
            _syncSelectedCrewDataCommand?.RaiseCanExecuteChanged();

            _syncCrewListCommand?.RaiseCanExecuteChanged();

            _searchCommand?.RaiseCanExecuteChanged();

            _refreshCommand?.RaiseCanExecuteChanged();

            _syncFromOnboardCommand?.RaiseCanExecuteChanged();

            _sendToMasterCommand?.RaiseCanExecuteChanged();

            _sendPortageToMasterCommand?.RaiseCanExecuteChanged();

            _earningDeductionSummaryCommand?.RaiseCanExecuteChanged();

            _downloadPortageBillCommand?.RaiseCanExecuteChanged();

            _reRunCommand?.RaiseCanExecuteChanged();

            _viewPaySlipCommand?.RaiseCanExecuteChanged();

            _downloadPayslipsIndividualCommand?.RaiseCanExecuteChanged();

            _downloadPayslipsInZipCommand?.RaiseCanExecuteChanged();

            _closeCurrentPeriodCommand?.RaiseCanExecuteChanged();

            _unlockCurrentPeriodCommand?.RaiseCanExecuteChanged();

            _importCommand?.RaiseCanExecuteChanged();

            _importOffsignersCommand?.RaiseCanExecuteChanged();

            _addAdjustmentCommand?.RaiseCanExecuteChanged();

            _viewTransactionCommand?.RaiseCanExecuteChanged();

            _crewLogCommand?.RaiseCanExecuteChanged();

            _vesselLogCommand?.RaiseCanExecuteChanged();

            _viewCrewSummaryCommand?.RaiseCanExecuteChanged();

            _importAllotmentCommand?.RaiseCanExecuteChanged();

            _sendAllotmentCommand?.RaiseCanExecuteChanged();

            _crewAllotmentSummaryCommand?.RaiseCanExecuteChanged();

            _downloadPayslipForPeriodCommand?.RaiseCanExecuteChanged();

            PostToAccountsCommand?.RaiseCanExecuteChanged();

            RegenerateCrewPayslipCommand?.RaiseCanExecuteChanged();

            ViewCrewPayslipWithoutPasswordCommand?.RaiseCanExecuteChanged();

            DownloadOffsignerPortageBillCommand?.RaiseCanExecuteChanged();

            ReRunCrewCommand?.RaiseCanExecuteChanged();

            EditSingleCrewOpeningBalanceCommand?.RaiseCanExecuteChanged();

            RollbackOffsignerCommand?.RaiseCanExecuteChanged();

            ResetCrewCommand?.RaiseCanExecuteChanged();

            NavigateToSyncMismatchCrewCommand?.RaiseCanExecuteChanged();

            NavigateToPendingSyncOnboardCommand?.RaiseCanExecuteChanged();
            NavigateToOverDueContractCommand?.RaiseCanExecuteChanged();
            PreviewPortageBillCommand?.RaiseCanExecuteChanged();
            // ContextMenuActions is re-notified so bound menus rebuild their entries against the
            // new command states.
            RaisePropertyChanged(() => ContextMenuActions);

            AddExtraCrewCommand?.RaiseCanExecuteChanged();
            RemoveExtraCrewCommand?.RaiseCanExecuteChanged();
            _syncTAOtHoursCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Add validation rules.
        /// </summary>
        private void AddValidationRules()
        {
            // Each rule returns an error message when the value is invalid and null when it
            // passes. These are the same two fields that CanSearch and CanRefresh require.
            AddPropertyValidation(() => this.PayrollYear, () =>
            {
                return !this.PayrollYear.HasValue ? "Payroll year is missing" : null;
            });
            AddPropertyValidation(() => this.PayPeriodListSelectedItem, () =>
            {
                return this.PayPeriodListSelectedItem == null ? "Payroll period is missing." : null;
            });
        }
        /// <summary>
        /// Initialize the view model.
        /// </summary>
        public async Task InitialiseFields()
        {
            // ConfigureAwait(true) resumes on the captured context, which the follow-up code needs
            // because it sets bound properties.
            await GetListOfPayPeriodList().ConfigureAwait(true);
        }

        /// <summary>
        /// Get list of payroll years
        /// </summary>
        /// <returns>Task.</returns>

        private async Task GetListOfPayPeriodList()
        {
            // Without a client id, nothing is loaded and no search runs.
            if (!string.IsNullOrWhiteSpace(this._clientId))
            {
                CancellationToken token = GetCurrentCancellationToken();
                List<int> result = null;

                AddIsBusy();
                try
                {
                    // A cancelled request leaves result null, so control falls to the else branch
                    // and SearchData runs with the current selection.
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollYearsById(this._clientId, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                    //do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    // Only the year comes from the service; month is the current month and day is
                    // 1. For example, years [2021, 2023] in March give a start of 1 March 2021 and
                    // an end of 1 March 2023.
                    PayPeriodStartYear = Convert.ToDateTime(new DateTime(result.Min(), DateTime.Now.Month, 1));
                    PayPeriodEndYear = Convert.ToDateTime(new DateTime(result.Max(), DateTime.Now.Month, 1));
                    // A year passed in by navigation wins over the latest year. The backing field
                    // is assigned and the change is raised by hand, then the periods for that year
                    // are loaded explicitly.
                    _payrollYear = _navigatedPeriodYear.HasValue ? _navigatedPeriodYear.Value : PayPeriodEndYear;
                    RaisePropertyChanged(() => this.PayrollYear);
                    // The returned task is discarded, so InitialiseFields completes without
                    // waiting for the period list to load.
                    _ = this.OnPayRollYearSelectionChanged(this.PayrollYear);
                }
                else
                {
                    SearchData();
                }
            }
        }
        /// <summary>
        /// Gets static payscales
        /// </summary>
        /// <returns>returns payscales</returns>
        public async Task GetStaticPayscales()
        {
            try
            {
                // A cancelled call leaves the previous _staticPayScaleItem in place. Unlike the
                // other loads, this one does not touch the busy indicator.
                _staticPayScaleItem = await VMService.DataService.CrewingDataserviceAPI.GetStaticPayscales(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Reset values
        /// </summary>
        private void Reset()
        {
            // The selected period is cleaned up and dropped. The tracker list is cleaned up but
            // keeps its reference.
            this.StatusDescription = null;
            this.StatusShortCode = null;
            this.PayPeriodStartYear = null;
            this.PayPeriodEndYear = null;

            this.PayrollYear = null;

            if (_payperiodListSelectedItem != null)
            {
                _payperiodListSelectedItem.Cleanup();
                _payperiodListSelectedItem = null;
            }
            if (_payrollProcessTrackerList != null)
            {
                _payrollProcessTrackerList.Cleanup();
            }

            if (_staticPayScaleItem != null)
            {
                _staticPayScaleItem = null;
            }
        }

        /// <summary>
        /// Called when payroll year changes.
        /// </summary>
        /// <param name="payrollYear">Payroll year.</param>
        /// <returns>Task.</returns>
        private async Task OnPayRollYearSelectionChanged(DateTime? payrollYear)
        {
            if (payrollYear != null && !string.IsNullOrWhiteSpace(this._clientId))
            {
                CancellationToken token = GetCurrentCancellationToken();
                List<PayrollPeriodHeader> result = null;

                AddIsBusy();
                try
                {
                    // Only the calendar year of the chosen date is sent to the service.
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollPeriodHeader(this._clientId, payrollYear.Value.Year, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                    //do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    if (PayPeriodList != null && PayPeriodList.Any())
                    {
                        PayPeriodList.Clear();
                    }

                    // The old list is cleared, then replaced by a new collection in which each
                    // header is wrapped in a view model sharing this page's navigation context.
                    PayPeriodList = new SpecialisedObservableCollection<PayrollPeriodHeaderViewModel>(result.Select(x => new PayrollPeriodHeaderViewModel(x, this.NavigationContext, false)));

                    if (!string.IsNullOrWhiteSpace(_navigatedPayId))
                    {
                        // If the navigated pay id matches no period, the selection becomes null.
                        // Both navigation values are consumed once, so later year changes fall
                        // back to the first period.
                        PayPeriodListSelectedItem = PayPeriodList.Where(x=>x.PayId == _navigatedPayId).FirstOrDefault();
                        _navigatedPayId = null;
                        _navigatedPeriodYear= null;
                    }
                    else
                    {
                        PayPeriodListSelectedItem = PayPeriodList.FirstOrDefault();
                    }
                }
                else
                {
                    // With no periods for the year, the list is emptied and SearchData still runs
                    // so dependent data is refreshed.
                    if (PayPeriodList != null)
                    {
                        PayPeriodList.Clear();
                    }
                    SearchData();
                }
            }
            else
            {
                // A null year or a missing client takes the same clearing path.
                if (PayPeriodList != null)
                {
                    PayPeriodList.Clear();
                }
                SearchData();
            }
        }

        /// <summary>
        /// Called when crew view model selected items changed.
        /// </summary>
        private void OnCrewViewModelSelectedItemsChanged()
        {
            // A multi-selection change is routed through the single-item handler with a null crew.
            this.OnCrewViewModelSelectedItemChanged(null);
        }

        /// <summary>
        /// Called when crew view model selected item changed.
        /// </summary>
        /// <param name="selectedCrew">Selected crew.</param>
        private void OnCrewViewModelSelectedItemChanged(PayrollCrewSummaryResponseViewModel selectedCrew)
        {
            // The crew view's context menu is rebuilt only while that view is visible and its view
            // model exists. The page's own commands are refreshed in every case.
            if (IsCrewOnBoardDetailsViewVisible && CrewViewModel != null)
            {
                CrewViewModel.ContextMenuActions = GetContextMenuActions();
                CrewViewModel.RaiseCommandChanged();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Can search.
        /// </summary>
        /// <returns>True, if search can occur.</returns>
        private bool CanSearch()
        {
            // The search needs both a year and a selected period, matching the validation rules.
            return this.PayrollYear != null && this.PayPeriodListSelectedItem != null;
        }

        /// <summary>
        /// Search data.
        /// </summary>
        public async void SearchData()
        {
            // Action visibility is reset before each search. The open-payroll flag is then
            // recomputed from a security permission key.
            ActionsVisibility.Reset();
            ActionsVisibility.IsOpenPayrollVisible = CommonFunctions.GetSecurityAccessPermission("3021F74D-8C35-4F2C-9E7A-FF427E46997F");

            CancellationToken token = GetCurrentCancellationToken();
            // Both loads share one token and run concurrently. WhenAll waits for both, so the code
            // below reads the updated IncludeExcludeCrewSummary.
            Task[] task = new[] { this.GetTrackerDetails(token), this.GetCrewIncludeExcludeSummary(token) };

            await Task.WhenAll(task);

            if (IsCrewOnBoardDetailsViewVisible && PayPeriodListSelectedItem != null && _tempobj != null)
            {
                // Listeners on the "SearchCrewDetails" token get full period, vessel and status
                // parameters only when the crew view is shown and both a period and _tempobj
                // exist. A null status is sent as the key value of the enum's default.
                Messenger.Default.Send(new CrewPayrollParameters(this.NavigationContext)
                {
                    CurrencyId = this.VesselCurrency,
                    VesselId = this._tempobj.VesselIdentifier,
                    FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                    ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                    PayId = PayPeriodListSelectedItem.PayId,
                    PayrollStatus = this._status.GetValueOrDefault().GetKeyValue(),
                    ClientId = _tempobj.ClientIdentifier,
                    IsSeniorityRateEnabled = IsSeniorityRateEnabled,
                    IsImportOTHoursTA = IsImportOTHoursTA,
                    IsVesselOnboard = IsVesselOnboard
                }, "SearchCrewDetails");
            }
            else
            {
                // Otherwise an empty parameter object is sent under the same token.
                Messenger.Default.Send(new CrewPayrollParameters(this.NavigationContext), "SearchCrewDetails");
            }
            if (IsCrewOnBoardDetailsViewVisible)
            {
                CrewViewModel.IsMissingCrewNoteVisible = CanNavigateToSyncMismatchCrew();
                // The mismatch count travels only with its note. For example, a hidden note sends
                // 0 even if the summary reports 3.
                CrewViewModel.MismatchedCrewCount = CrewViewModel.IsMissingCrewNoteVisible ? IncludeExcludeCrewSummary.MismatchedCrewCount : 0;
                // The pending OT-hours note needs both the TA import flag and at least one pending
                // crew member.
                CrewViewModel.IsPendingSyncOTHoursNoteVisible = CrewViewModel.IsImportOTHoursTA && CrewViewModel.PendingSyncOTHoursFromTACrewCount > 0;
                CrewViewModel.PeriodDate = PayPeriodListSelectedItem?.PayPeriodStartAndEndDate;
                CrewViewModel.VesselName = _tempobj != null && _tempobj.Entity != null ? _tempobj.Entity.VesselName : null;

                if (PayPeriodListSelectedItem != null)
                {
                    CrewViewModel.PayrollPeriodStartDate = PayPeriodListSelectedItem.PayPeriodStartDate;
                    CrewViewModel.PayrollPeriodEndDate = PayPeriodListSelectedItem.PayPeriodEndDate;
                }
            }
            else
            {
                IsMissingCrewNoteVisible = CanNavigateToSyncMismatchCrew();
            }
            // Menus are rebuilt after the data loads, then command states are re-queried against
            // the new period.
            SetUpActions();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Can refresh.
        /// </summary>
        /// <returns>True, if refresh possible.</returns>
        private bool CanRefresh()
        {
            return this.PayrollYear != null && this.PayPeriodListSelectedItem != null;
        }

        /// <summary>
        /// Refresh.
        /// </summary>
        public void Refresh()
        {
            // Refresh reruns the full search rather than a partial reload.
            this.SearchData();
        }
        /// <summary>
        /// Get Crew inclusion exclusion summary.
        /// </summary>
        /// <returns></returns>
        private async Task GetCrewIncludeExcludeSummary(CancellationToken token)
        {
            IncludeExcludeCrewSummaryDetail result = null;

            // A selected period, _tempobj and its VesselDetails are all required. Without them the
            // request is skipped and the summary falls back to an empty object.
            if (PayPeriodListSelectedItem != null && this._tempobj != null && this._tempobj.VesselDetails != null)
            {
                PayrollCrewCountRequest countRequest = new PayrollCrewCountRequest()
                {
                    PayId = PayPeriodListSelectedItem.PayId,
                    VesselId = this._tempobj.VesselDetails.Select(v => v.VesselIdentifier).ToList(),
                    PeriodStartDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                    PeriodEndDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                };

                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludeCrewSummary(countRequest, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                    //do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (IncludeExcludeCrewSummary != null)
                {
                    IncludeExcludeCrewSummary = null;
                }
            }

            // After this line IncludeExcludeCrewSummary is never null. A skipped or cancelled
            // request yields a new empty detail, so SearchData can read MismatchedCrewCount
            // without a null check.
            IncludeExcludeCrewSummary = result != null ? result : new IncludeExcludeCrewSummaryDetail();
        }

        /// <summary>
        /// Set up actions.
        /// </summary>
        private void SetUpActions()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                // When the crew view is shown, it carries the context menu and three commands
                // taken from this view model. Otherwise this view model's own ContextMenuActions
                // binding is refreshed.
                CrewViewModel.ContextMenuActions = GetContextMenuActions();
                CrewViewModel.ViewCrewSummaryCommand = ViewCrewSummaryCommand;
                CrewViewModel.NavigateToSyncMismatchCrewCommand = NavigateToSyncMismatchCrewCommand;
                CrewViewModel.SyncTAOtHoursCommand = SyncTAOtHoursCommand;
            }
            else
            {
                RaisePropertyChanged(() => ContextMenuActions);
            }

            // All four menus are rebuilt on every call, so they reflect the current period and
            // permissions.
            AddActions = GetAddActions();
            Actions = GetActions();
            LogActions = GetLogActions();
            PrintReportsMenu = CreateReportsAction();
        }

        /// <summary>
        /// Create the export to excel action
        /// </summary>
        /// <returns>MenuItem.</returns>
        private MenuItem CreateExportToExcelAction()
        {
            // The earning/deduction list takes precedence over the crew view model here. The
            // drop-down is added to the returned wrapper only if at least one entry exists, so
            // with neither source the wrapper comes back empty.
            MenuItem export = new MenuItem();
            MenuItem menuItem = new MenuItemDropDownButton("Export To Excel", "ManifestGeometry")
            {
                DisplaySize = DisplaySize.Both
            };
            // Transaction Summary is offered only when this security key grants permission.
            // Payroll Summary is added whenever a source exists.
            var hasPermisstion = VMService.ModuleService.GetSecurityKey("GrossPayroll", "7C431BE2-1ACE-4350-9541-BA10DF269E0D");

            if (EarningDeductionList != null)
            {
                menuItem.Items.Add(new MenuItem() { Command = EarningDeductionList.ExportToExcelCommand, Label = "Payroll Summary" });

                if (hasPermisstion.Permission)
                {
                    menuItem.Items.Add(new MenuItem() { Command = EarningDeductionList.ExportTransactionSummaryCommand, Label = "Transaction Summary" });
                }
            }
            else if (CrewViewModel != null)
            {
                menuItem.Items.Add(new MenuItem() { Command = CrewViewModel.ExportToExcelCommand, Label = "Payroll Summary" });

                if (hasPermisstion.Permission)
                {
                    menuItem.Items.Add(new MenuItem() { Command = CrewViewModel.ExportTransactionSummaryCommand, Label = "Transaction Summary" });
                }
            }

            if (menuItem.Items != null && menuItem.Items.Any())
            {
                export.Items.Add(menuItem);
            }

            return export;
        }
        /// <summary>
        /// Builds the same export menu as CreateExportToExcelAction, but prefers the crew view
        /// model's export commands over the earning/deduction list when both exist.
        /// </summary>
        private MenuItem CreateExportToExcelPayRollProcessedAction()
        {
            MenuItem export = new MenuItem();
            MenuItem menuItem = new MenuItemDropDownButton("Export To Excel", "ManifestGeometry")
            {
                DisplaySize = DisplaySize.Both
            };
            var hasPermisstion = VMService.ModuleService.GetSecurityKey("GrossPayroll", "7C431BE2-1ACE-4350-9541-BA10DF269E0D");

            if (CrewViewModel != null)
            {
                menuItem.Items.Add(new MenuItem() { Command = CrewViewModel.ExportToExcelCommand, Label = "Payroll Summary" });

                if (hasPermisstion.Permission)
                {
                    menuItem.Items.Add(new MenuItem() { Command = CrewViewModel.ExportTransactionSummaryCommand, Label = "Transaction Summary" });
                }
            }
            else if (EarningDeductionList != null)
            {
                menuItem.Items.Add(new MenuItem() { Command = EarningDeductionList.ExportToExcelCommand, Label = "Payroll Summary" });

                if (hasPermisstion.Permission)
                {
                    menuItem.Items.Add(new MenuItem() { Command = EarningDeductionList.ExportTransactionSummaryCommand, Label = "Transaction Summary" });
                }
            }

            if (menuItem.Items != null && menuItem.Items.Any())
            {
                export.Items.Add(menuItem);
            }

            return export;
        }

        #endregion
    }
}
