/*
 * Refreshes the multi-vessel payroll detail screen and rebuilds its export and report menus.
 * SearchData runs GetTrackerDetails and GetCrewIncludeExcludeSummary concurrently under one
 * cancellation token. It then broadcasts crew search parameters on the "SearchCrewDetails"
 * messenger token, either fully filled or carrying only the pay ID. Next it pushes note and header
 * values to the crew view model when the crew-on-board view is shown, and rebuilds every action
 * menu. Each report item opens a report summary by its code, with the selected pay ID as the only
 * non-empty parameter.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.SharedAPI;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// View model for payroll.
    /// </summary>
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Being async void, this returns to its caller at the first await and cannot be awaited,
        /// so Refresh and other callers do not see when the loads finish or any exception raised
        /// after that point.
        /// </summary>
        public async void SearchData()
        {
            ActionsVisibility.Reset();
            // The open-payroll action is shown only if the user holds the permission identified by
            // this key; all other action flags are cleared by Reset first.
            ActionsVisibility.IsOpenPayrollVisible = CommonFunctions.GetSecurityAccessPermission("3021F74D-8C35-4F2C-9E7A-FF427E46997F");
            // Both loads share this token, so cancelling it stops the tracker and summary requests
            // together.
            var token = GetCurrentCancellationToken();
            // The status check, the messages and the crew view updates below all run only after
            // both loads complete, so they see the refreshed _status and
            // IncludeExcludeCrewSummary.
            await Task.WhenAll(GetTrackerDetails(token),GetCrewIncludeExcludeSummary(token));            
            // A null status gives false here, just as any non-Open status does.
            IsOpenPayrollStatus = _status is PayrollStatus.Open;
            // Full search parameters need the crew view, a selected pay period and loaded vessel
            // details; if any is missing, the fallback message below is sent instead.
            if (IsCrewOnBoardDetailsViewVisible && PayPeriodListSelectedItem != null && _tempobj?.VesselDetails is not null)
            {
                // All vessels of the client are included here with no start-date filter.
                // GetValueOrDefault means a null status sends the key of the enum's default value.
                Messenger.Default.Send(new CrewPayrollParameters_MV(NavigationContext)
                {
                    CurrencyId = VesselCurrency,
                    VesselIds = _tempobj.VesselDetails.Select(v => v.VesselIdentifier).ToList(),
                    FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                    ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                    PayId = PayPeriodListSelectedItem.PayId,
                    PayrollStatus = _status.GetValueOrDefault().GetKeyValue(),
                    ClientId = this._tempobj.ClientIdentifier
                }, "SearchCrewDetails");
            }
            else
            {
                // Sends only the pay ID, which is null when no period is selected or its ID is
                // blank; every other parameter keeps its default.
                Messenger.Default.Send(new CrewPayrollParameters_MV(NavigationContext)
                {
                    PayId = PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) ? PayPeriodListSelectedItem.PayId : null
                }, "SearchCrewDetails");
            }

            if (IsCrewOnBoardDetailsViewVisible)
            {
                // The mismatched count is copied only while the note is visible and is 0
                // otherwise. IncludeExcludeCrewSummary is never null here because
                // GetCrewIncludeExcludeSummary always assigns one.
                CrewViewModel.IsMissingCrewNoteVisible = CanNavigateToSyncMismatchCrew();
                CrewViewModel.MismatchedCrewCount = CrewViewModel.IsMissingCrewNoteVisible ? IncludeExcludeCrewSummary.MismatchedCrewCount : 0;
                CrewViewModel.PeriodDate = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayPeriodStartAndEndDate : null;
                CrewViewModel.VesselName = this._tempobj?.Entity != null ? _tempobj.Entity.VesselName : null;
            }
            else
            {
                // Outside the crew view the note is bound to this view model, so its binding is
                // told to re-read the value.
                RaisePropertyChanged(() => IsMissingCrewNoteVisible);
            }

            // Menus are rebuilt last so that they reflect the pay period, status and view state
            // just loaded.
            IsGrouping = false;
            SetUpActions();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the user's menu once. _menus is set to an empty list before the await, so a later
        /// call skips the request; if it is cancelled, the list stays empty and access is not
        /// granted. HasCrewListAccess is only ever set to true here.
        /// </summary>
        private async Task CheckCrewListAccess(CancellationToken token)
        {
            if (_menus is null)
            {
                _menus = new List<MenuDetail>();
                AddIsBusy();
                try
                {
                    _menus = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (_menus.Any(x => x.MenuName == "Crew List"))
                {
                    HasCrewListAccess = true;
                }
            }
        }
        /// <summary>
        /// A refresh needs both a payroll year and a selected pay period.
        /// </summary>
        private bool CanRefresh()
        {
            return PayrollYear.HasValue && PayPeriodListSelectedItem != null;
        }

        public void Refresh()
        {
            SearchData();
        }

        private async Task GetCrewIncludeExcludeSummary(CancellationToken token)
        {
            // Stays null when no pay period or vessel details are available or when the request is
            // cancelled, which leads to an empty summary below.
            IncludeExcludeCrewSummaryDetail? result = null;
            if (PayPeriodListSelectedItem != null && _tempobj?.VesselDetails is not null)
            {
                var countRequest = new PayrollCrewCountRequest
                {
                    PayId = PayPeriodListSelectedItem.PayId,
                    VesselId = _tempobj.VesselDetails.Where(cv => cv.StartDate is null || cv.StartDate < PayPeriodListSelectedItem.PayPeriodEndDate).Select(v => v.VesselIdentifier).ToList(),
                    PeriodStartDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                    PeriodEndDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                };
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRLIncludeExcludeCrewSummary_MV(PayPeriodListSelectedItem.PayId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The previous summary is cleaned up before it is replaced, but only when a fetch
                // was attempted.
                if (IncludeExcludeCrewSummary is not null)
                {
                    IncludeExcludeCrewSummary.Cleanup();
                    IncludeExcludeCrewSummary = null;
                }
            }
            // A summary object is always assigned, using the empty constructor when there is no
            // result, so callers can read it without a null check.
            IncludeExcludeCrewSummary = result is not null ? new IncludeExcludeCrewSummaryDetailViewModel(result, NavigationContext) : new IncludeExcludeCrewSummaryDetailViewModel(NavigationContext);
        }

        private void SetUpActions()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                // The extra-crew grid gets its own context menu set; otherwise the standard crew
                // actions are used.
                CrewViewModel.ContextMenuActions = _isExtraCrewGridVisible ? GetContextMenuForExtraCrewActions() : GetContextMenuActions();
                CrewViewModel.ViewCrewSummaryCommand = ViewCrewSummaryCommand;
                CrewViewModel.NavigateToSyncMismatchCrewCommand = NavigateToSyncMismatchCrewCommand;
            }
            else
            {
                // Outside the crew view the context menu is bound here, so a change notification
                // makes the binding fetch fresh actions.
                RaisePropertyChanged(() => ContextMenuActions);
            }
            // Each menu is rebuilt from scratch on every call, replacing the previous instances.
            AddActions = GetAddActions();
            Actions = GetActions();
            LogActions = GetLogActions();
            PrintReportsMenu = CreateReportsAction();
        }

        /// <summary>
        /// Builds the Export dropdown whose first item exports the earning and deduction list; the
        /// next method builds the same menu but exports the crew grid instead.
        /// </summary>
        private MenuItem CreateExportToExcelAction()
        {
            var export = new MenuItem();

            var dropDown = new MenuItemDropDownButton("Export", "ManifestGeometry")
            {
                DisplaySize = DisplaySize.txtOnlyWithSingleIcon,
            };

            dropDown.Items.Add(new MenuItem { Command = EarningDeductionList.ExportToExcelCommand, Label = "Export To Excel", Icon = "ManifestGeometry" });

            // Portage export appears only when timesheets apply, and the summary export appears
            // only for multi-vessel clients.
            if (IsTimesheetApplicable)
                dropDown.Items.Add(new MenuItem { Command = CrewViewModel.ExportPortageToExcelCommand, Label = "Export Portage", Icon = "ManifestGeometry" });

            if (IsMultiVesselClient)
                dropDown.Items.Add(new MenuItem { Command = ExportSummaryCommand, Label = "Export Summary", Icon = "ManifestGeometry" });

            // Since the first item is added unconditionally, this check always passes for this
            // menu.
            if (dropDown.Items != null && dropDown.Items.Any())
            {
                export.Items.Add(dropDown);
            }

            return export;
        }

        private MenuItem CreateExportToExcelPayRollProcessedAction()
        {
            var export = new MenuItem();

            var dropDown = new MenuItemDropDownButton("Export", "ManifestGeometry")
            {
                DisplaySize = DisplaySize.txtOnlyWithSingleIcon,
            };

            dropDown.Items.Add(new MenuItem { Command = CrewViewModel.ExportToExcelCommand, Label = "Export To Excel", Icon = "ManifestGeometry" });

            if (IsTimesheetApplicable)
                dropDown.Items.Add(new MenuItem { Command = CrewViewModel.ExportPortageToExcelCommand, Label = "Export Portage", Icon = "ManifestGeometry" });

            if (IsMultiVesselClient)
                dropDown.Items.Add(new MenuItem { Command = ExportSummaryCommand, Label = "Export Summary", Icon = "ManifestGeometry" });

            // Passes every time, because the crew export item is always added.
            if (dropDown.Items != null && dropDown.Items.Any())
            {
                export.Items.Add(dropDown);
            }

            return export;
        }

        /// <summary>
        /// Report items need a selected pay period with a non-empty pay ID; without one, an empty
        /// MenuItem with no dropdown is returned.
        /// </summary>
        private MenuItem CreateReportsAction()
        {
            var reports = new MenuItem();

            var dropDown = new MenuItemDropDownButton("Reports", "ManifestGeometry")
            {
                DisplaySize = DisplaySize.txtOnlyWithSingleIcon,
            };

            if (PayPeriodListSelectedItem != null && !string.IsNullOrEmpty(PayPeriodListSelectedItem.PayId))
            {
                // Each entry wraps one of the Show methods below in a RelayCommand.
                dropDown.Items.Add(new MenuItem("Duplicate Contract", "Duplicate Contract", "ReportGeometry", new RelayCommand(ShowDuplicateContract)));
                dropDown.Items.Add(new MenuItem("Duplicate Pay Items", "Duplicate Pay Items", "ReportGeometry", new RelayCommand(ShowDuplicatePayItems)));
                dropDown.Items.Add(new MenuItem("Rollover Balance Mismatch", "Rollover Balance Mismatch", "ReportGeometry", new RelayCommand(ShowRollOverBalanceMismatch)));
                dropDown.Items.Add(new MenuItem("Duplicate Seniority Bonus", "Duplicate Seniority Bonus", "ReportGeometry", new RelayCommand(ShowDuplicateSeniorityBonus)));
                dropDown.Items.Add(new MenuItem("Missing Travel Pay", "Missing Travel Pay", "ReportGeometry", new RelayCommand(ShowMissingTravelPay)));
            }

            if (dropDown.Items != null && dropDown.Items.Any())
            {
                reports.Items.Add(dropDown);
            }

            return reports;
        }

        /// <summary>
        /// Client, vessel and date parameters are sent as empty strings, so the report is filtered
        /// by pay ID alone. This relies on a pay period still being selected when the command runs.
        /// </summary>
        private void ShowDuplicateContract()
        {
            Dictionary<string, object> parameters = new()
            {
                { "@sClientId", "" },
                { "@sVesselId", "" },
                { "@sFromDate", "" },
                { "@sToDate", "" },
                { "@sPayId", PayPeriodListSelectedItem.PayId },
            };
            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("PYAA00000005", parameters, NavigationContext);
        }

        /// <summary>
        /// Same parameter set as the other reports, but opens the summary with its own report code.
        /// </summary>
        private void ShowDuplicatePayItems()
        {
            Dictionary<string, object> parameters = new()
            {
                { "@sClientId", "" },
                { "@sVesselId", "" },
                { "@sFromDate", "" },
                { "@sToDate", "" },
                { "@sPayId", PayPeriodListSelectedItem.PayId },
            };
            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("PYAA00000006", parameters, NavigationContext);
        }

        /// <summary>
        /// Opens the rollover balance report, filtered only by the selected pay ID.
        /// </summary>
        private void ShowRollOverBalanceMismatch()
        {
            Dictionary<string, object> parameters = new()
            {
                { "@sClientId", "" },
                { "@sVesselId", "" },
                { "@sFromDate", "" },
                { "@sToDate", "" },
                { "@sPayId", PayPeriodListSelectedItem.PayId },
            };
            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("PYAA00000007", parameters, NavigationContext);
        }

        /// <summary>
        /// Opens the seniority bonus report using the same pay-ID-only parameters.
        /// </summary>
        private void ShowDuplicateSeniorityBonus()
        {
            Dictionary<string, object> parameters = new()
            {
                { "@sClientId", "" },
                { "@sVesselId", "" },
                { "@sFromDate", "" },
                { "@sToDate", "" },
                { "@sPayId", PayPeriodListSelectedItem.PayId },
            };
            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("PYAA00000008", parameters, NavigationContext);
        }
        /// <summary>
        /// Opens the travel pay report, again passing only the selected pay ID.
        /// </summary>
        private void ShowMissingTravelPay()
        {
            Dictionary<string, object> parameters = new()
            {
                { "@sClientId", "" },
                { "@sVesselId", "" },
                { "@sFromDate", "" },
                { "@sToDate", "" },
                { "@sPayId", PayPeriodListSelectedItem.PayId },
            };
            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("PYAA00000009", parameters, NavigationContext);
        }

    }

}
