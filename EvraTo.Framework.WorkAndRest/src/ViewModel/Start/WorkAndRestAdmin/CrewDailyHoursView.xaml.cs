/*
 * View model logic for the crew daily hours screen: it exposes commands that the view binds to,
 * builds the report menu, reloads regime and vessel header data, and runs the commit flow for
 * checked timesheet rows. Each command is created on first access and cached in its backing field,
 * with a guard method that decides whether it is enabled. The report entries open report views for
 * SelectedVessel, so every one of their guards requires a selected vessel. Committing runs in
 * order: CanCommitHours enables the action, ShowCommitHours blocks unsaved edits and asks for
 * confirmation, and CommitHours builds the request from checked rows, sends it and reloads the
 * grid. The methods share CrewDailyHoursList, the busy counter kept by AddIsBusy/RemoveIsBusy and
 * the current cancellation token.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel.Menu;
using DialogParameters = EvraTo.Framework.Common.Model.DialogParameters;
using DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewDailyHoursViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        #region Command

        /// <summary>
        /// The command is built once on first read and kept, so the binding always holds the same
        /// instance; the framework calls the guard again whenever it re-queries whether the command
        /// can execute.
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> DataTemplateMouseUpCommand
        {
            get
            {
                return _dataTemplateMouseUpCommand ??
                       (_dataTemplateMouseUpCommand = new RelayCommand<IEnumerable<GridViewCellInfo>>(DatatTemplateCellMouseUp, CanDatatTemplateCellMouseUp));
            }
        }

        public RelayCommand UndoCommand
        {
            get { return _undoCommand ?? (_undoCommand = new RelayCommand(Undo, CanUndo)); }
        }

        public RelayCommand RedoCommand
        {
            get { return _redoCommand ?? (_redoCommand = new RelayCommand(Redo, CanRedo)); }
        }

        /// <summary>
        /// Has no guard, so it is always enabled; the row's response view model arrives as the
        /// command parameter.
        /// </summary>
        public RelayCommand<CrewDailyHoursResponseViewModel> NavigateCrewHoursCommand
        {
            get { return _navigateCrewHoursCommand ?? (_navigateCrewHoursCommand = new RelayCommand<CrewDailyHoursResponseViewModel>(NavigateCrewHours)); }
        }

        public RelayCommand ViewRegimeCommand
        {
            get { return _viewRegimeCommand ?? (_viewRegimeCommand = new RelayCommand(ViewVesselRegime, CanViewVesselRegime)); }
        }

        public RelayCommand ChangeRegimeCommand
        {
            get
            {
                // The guard reads the module security key's Permission on every can-execute query,
                // so a change in permission is picked up without rebuilding the command.
                return _changeRegimeCommand ?? (_changeRegimeCommand = new RelayCommand(ChangeVesselRegime, () => VMService.ModuleService.GetSecurityKey("WorkAndRest", "2409EFCD-42B2-4BDE-A289-43A62E9FA3AB").Permission));
            }
        }

        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(EditCrew, CanEditCrew)); }
        }

        public RelayCommand ApproveCommand
        {
            get { return _approveCommand ?? (_approveCommand = new RelayCommand(ApproveCrew, CanApproveCrew)); }
        }

        public RelayCommand UnApproveCommand
        {
            get { return _unApproveCommand ?? (_unApproveCommand = new RelayCommand(UnApproveCrew, CanUnApproveCrew)); }
        }

        public RelayCommand CombineCommand
        {
            get
            {
                return _combineCommand ?? (_combineCommand = new RelayCommand(CombineCrew, CanCombineCrew));
            }
        }

        public RelayCommand CommitHoursCommand
        {
            get
            {
                return _commitHoursCommand ?? (_commitHoursCommand = new RelayCommand(ShowCommitHours, CanCommitHours));
            }
        }

        public RelayCommand ClearGridCommand
        {
            get
            {
                return _clearGridCommand ?? (_clearGridCommand = new RelayCommand(ClearGrid, CanClearGrid));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // The async lambda lets the command return to the UI at the first await inside
                // SaveDailyHours, so the view is not blocked while saving.
                return _saveCommand ?? (_saveCommand = new RelayCommand(async () => await SaveDailyHours(), CanDailyHoursSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, Cancancel)); }
        }

        public RelayCommand CrewMonthlySummaryReportCommand
        {
            get { return _crewMonthlySummaryReportCommand ?? (_crewMonthlySummaryReportCommand = new RelayCommand(PrintCrewMonthlySummaryReport, CanPrintCrewMonthlySummaryReport)); }
        }

        public RelayCommand CrewDailyHoursReportCommand
        {
            get { return _crewDailyHoursReportCommand ?? (_crewDailyHoursReportCommand = new RelayCommand(PrintCrewDailyHoursReport, CanCrewDailyHoursReport)); }
        }

        public RelayCommand IndividualMonthlyHoursReportCommand
        {
            get { return _individualMonthlyHoursReportCommand ?? (_individualMonthlyHoursReportCommand = new RelayCommand(PrintIndividualMonthlyHoursReport, CanPrintIndividualMonthlyHoursReport)); }
        }

        public RelayCommand MonthlyBlankTemplateReportCommand
        {
            get { return _monthlyBlankTemplateReportCommand ?? (_monthlyBlankTemplateReportCommand = new RelayCommand(PrintMonthlyBlankTemplateReport, CanPrintMonthlyBlankTemplateReport)); }
        }

        public RelayCommand CrewILORestReportCommand
        {
            get { return _crewILORestReportCommand ?? (_crewILORestReportCommand = new RelayCommand(PrintCrewILORestReport, CanPrintCrewILORestReport)); }
        }

        public RelayCommand CrewILOWorkReportCommand
        {
            get { return _crewILOWorkReportCommand ?? (_crewILOWorkReportCommand = new RelayCommand(PrintCrewILOWorkReport, CanPrintCrewILOWorkReport)); }
        }

        public RelayCommand AdminReportCommand
        {
            get { return _adminReportCommand ?? (_adminReportCommand = new RelayCommand(PrintAdminReport, CanAdminReport)); }
        }

        public RelayCommand VarianceReportCommand
        {
            get { return _varianceReportCommand ?? (_varianceReportCommand = new RelayCommand(PrintVarianceReport, CanPrintVarianceReport)); }
        }

        /// <summary>
        /// No guard is supplied, so this navigation is always enabled.
        /// </summary>
        public RelayCommand NavigateResponsibilityCommand
        {
            get { return _navigateResponsibilityCommand ?? (_navigateResponsibilityCommand = new RelayCommand(NavigateResponsibility)); }
        }

        public RelayCommand RemoveDrillHoursCommand
        {
            get { return _removeDrillHoursCommand ?? (_removeDrillHoursCommand = new RelayCommand(RemoveDrillHours, CanRemoveDrillHours)); }
        }

        #endregion

        #region Behavior Method


        /// <summary>
        /// A null department is ignored and the current SelectedDepartment is kept.
        /// </summary>
        private void FilterListWithDept(Lookup dept)
        {
            if (dept != null)
            {
                SelectedDepartment = dept;
            }
        }

        /// <summary>
        /// Returns a container item holding one "Work &amp; Rest" drop-down with eight report
        /// entries; each entry is enabled or disabled by its own command's guard.
        /// </summary>
        private MenuItem CreateCrewDailyHoursFunctionItems()
        {
            var workAndRestMenuItem = new MenuItem();

            var printReportMenuButton = new MenuItemDropDownButton("Work & Rest", "PrintGeometry",
                       new MenuItem[]
                     {
                        new MenuItem()
                        {
                            Command = CrewMonthlySummaryReportCommand,Label="Crew Monthly Summary"
                        },
                        new MenuItem()
                        {
                            Command = CrewDailyHoursReportCommand,Label="Crew Daily Hours"
                        },
                        new MenuItem()
                        {
                            Command = IndividualMonthlyHoursReportCommand,Label="Individual Monthly Hours"
                        },
                        new MenuItem()
                        {
                            Command = MonthlyBlankTemplateReportCommand,Label="Monthly Blank Template"
                        },
                        new MenuItem()
                        {
                            Command = CrewILORestReportCommand,Label="Crew ILO Rest"
                        },
                        new MenuItem()
                        {
                            Command = CrewILOWorkReportCommand,Label="Crew ILO Work"
                        },
                        new MenuItem()
                        {
                            Command = AdminReportCommand,Label="Admin"
                        },
                        new MenuItem()
                        {
                            Command = VarianceReportCommand,Label="Variance"
                        }
                     })
            { DisplaySize = DisplaySize.Small, EllipseSize = 18 };
            workAndRestMenuItem.Items.Add(printReportMenuButton);

            return workAndRestMenuItem;
        }

        /// <summary>
        /// Every report guard in this group checks only for a selected vessel, and each Print
        /// method reads SelectedVessel.Identifier directly, so it relies on that guard having
        /// passed.
        /// </summary>
        private bool CanPrintVarianceReport()
        {
            return (SelectedVessel != null);
        }

        private void PrintVarianceReport()
        {
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestVarianceReport(NavigationContext, SelectedVessel.Identifier);
        }

        private bool CanAdminReport()
        {
            return (SelectedVessel != null);
        }

        private void PrintAdminReport()
        {
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestAdminReport(NavigationContext, SelectedVessel.Identifier);
        }

        private bool CanPrintCrewILORestReport()
        {
            return (SelectedVessel != null);
        }

        private void PrintCrewILORestReport()
        {
            // The ILO rest and ILO work entries share one navigation call; this one passes true
            // and PrintCrewILOWorkReport passes false, which is the only difference between them.
            VMService.ModuleNavigationService.WorkAndRest.NavigateAdminCrewILOReportView(NavigationContext, SelectedVessel.Identifier,true);
        }

        private bool CanPrintCrewILOWorkReport()
        {
            return (SelectedVessel != null);
        }

        private void PrintCrewILOWorkReport()
        {
            VMService.ModuleNavigationService.WorkAndRest.NavigateAdminCrewILOReportView(NavigationContext, SelectedVessel.Identifier,false);
        }

        private bool CanPrintMonthlyBlankTemplateReport()
        {
            return (SelectedVessel != null);
        }

        private void PrintMonthlyBlankTemplateReport()
        {
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestReportMonthlyBlankTemplate(NavigationContext, SelectedVessel.Identifier);
        }

        private bool CanPrintIndividualMonthlyHoursReport()
        {
            return (SelectedVessel != null);
        }

        private void PrintIndividualMonthlyHoursReport()
        {
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestReportIndividualMonthlyHours(NavigationContext, SelectedVessel.Identifier);
        }

        private bool CanCrewDailyHoursReport()
        {
            return (SelectedVessel != null);
        }

        private void PrintCrewDailyHoursReport()
        {
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestReportCrewDailyHours(NavigationContext, SelectedVessel.Identifier);
        }

        private bool CanPrintCrewMonthlySummaryReport()
        {
            return (SelectedVessel != null);
        }

        private void PrintCrewMonthlySummaryReport()
        {
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewMonthlySummary(NavigationContext, SelectedVessel.Identifier);
        }

        /// <summary>
        /// A null detail does nothing; otherwise GetCurrentRegime starts with canRefresh set to
        /// true and is not awaited, so this method returns before the regime name is loaded.
        /// </summary>
        private void UpdateRegime(RegimeDetail newRegimeDetails)
        {
            if (newRegimeDetails != null)
            {
                var getCurrentRegimeTask = GetCurrentRegime(newRegimeDetails, true);
            }
        }

        /// <summary>
        /// Loads the regime for the given detail's VesselId, sets RegimeName from the result and,
        /// when canRefresh is true, also clears dirty state and reloads the grid.
        /// </summary>
        private async Task GetCurrentRegime(RegimeDetail newRegimeDetails, bool canRefresh)
        {
            // Placeholder result: if the call is cancelled it stays as this empty instance, so
            // RegimeName is then taken from its default RegimeName rather than cleared.
            RegimeDetail CurrentRegime = new RegimeDetail();

            AddIsBusy();
            // Releases whatever token is current before the request obtains one through
            // GetCurrentCancellationToken, the same pairing CommitHours uses with
            // CreateCurrentCancelationToken.
            ReleaseCurrentCancelationToken();
            try
            {
                CurrentRegime = await VMService.DataService.VesselServiceCoreAPI.GetRegimeDetail(newRegimeDetails.VesselId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }

            finally
            {
                // Runs on success, cancellation and any other exception, so the busy count is
                // always decremented; exceptions other than cancellation still propagate to the
                // caller.
                RemoveIsBusy();
            }

            // A null result from the service clears the name to empty.
            if (CurrentRegime != null)
            {
                RegimeName = CurrentRegime.RegimeName;
            }
            else
            {
                RegimeName = string.Empty;
            }

            if (canRefresh)
            {
                // Clears dirty state on this view model and, when one exists, on the navigation
                // context before reloading; with canRefresh false only RegimeName changes.
                ClearIsDirty();
                NavigationContext?.ClearIsDirty();
                RefreshGrid();
            }
        }

        /// <summary>
        /// For team includes vessel header view  functionality
        /// </summary>
        /// <param name="vesselId"></param>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // Loads only when no header exists yet or it shows another vessel; for example, a
            // header already on vessel "A" called with "A" makes no call, while a call with "B"
            // reuses the instance, sets its id to "B" and refreshes.
            var isVesselDetailLoad = false;

            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselId == vesselId)
            {
                isVesselDetailLoad = false;
            }
            else
            {
                isVesselDetailLoad = true;
            }


            if (isVesselDetailLoad)
            {
                if (this.VesselHeaderDetail == null)
                {
                    // Created once with the navigation context and this view model's ID; later
                    // calls reuse it and change only VesselId.
                    this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
                }

                this.VesselHeaderDetail.VesselId = vesselId;

                // The busy counter is raised for the duration of the header refresh.
                AddIsBusy();
                await this.VesselHeaderDetail.RefreshDetail();
                RemoveIsBusy();

            }
        }

        /// <summary>
        /// Reloads only when a crew member object is passed; a null argument leaves the grid as it
        /// is.
        /// </summary>
        private void RefreshCrewTimeSheet(VesselCrewMember isCrewUpdated)
        {
            if (isCrewUpdated != null)
            {
                RefreshGrid();
            }
        }
        /// <summary>
        /// Reloads whatever the flag's value, true or false.
        /// </summary>
        private void RefreshCrewTimeSheet(bool isRefresh)
        {
            RefreshGrid();
        }

        /// <summary>
        /// Only a true status triggers a reload; false is ignored.
        /// </summary>
        private void UpdateCrewCombineStatus(bool crewCombineStatus)
        {
            if (crewCombineStatus)
                RefreshGrid();
        }

        /// <summary>
        /// Enabled when at least one row is checked and every checked row is Pending and dated
        /// today or earlier; only the date part is compared, so the time of day does not matter.
        /// For example, two checked Pending rows dated yesterday and tomorrow disable it because of
        /// the future date. When team structure is accessible, CanTeamResponsibilityDetail must
        /// also pass.
        /// </summary>
        private bool CanCommitHours()
        {
            return CrewDailyHoursList != null && CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsChecked) &&
                   CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.IsChecked).All(x => x.CrewHoursStatHistory.TransactionDate.Date <= DateTime.Now.Date && x.CrewHoursStatHistory.Status == WorkAndRestStatus.Pending) &&
                   (!IsCrewTeamsStructureAccessible || (IsCrewTeamsStructureAccessible && CanTeamResponsibilityDetail()));
        }

        private void ShowCommitHours()
        {
            // Looks at every row, checked or not, so an unsaved edit on any row blocks the commit
            // until it is saved or cancelled.
            if (CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warn, "Please save or cancel before performing any action.");
            }
            else
            {
                var parameters = new DialogParameters()
                {
                    Content = "Are you sure you want to commit all selected hours?",
                    CancelButtonContent = "No",
                    Header = "Commit Hours",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // Only a closing value equal to true, from the Yes button, proceeds, and
                        // the list is checked again for null and emptiness at that moment;
                        // CommitHours is started without being awaited.
                        if (value == true && CrewDailyHoursList != null && CrewDailyHoursList.Any())
                        {
                            var commitHoursTask = CommitHours();
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
        }

        private async Task CommitHours()
        {
            var _dayComments = new List<CrewMonthHistoryResponse>();
            // Rows must be checked and also have IsRowEnable set; CanCommitHours does not test
            // IsRowEnable, so a selection made only of disabled rows yields an empty list, and the
            // method then shows no message and does not refresh.
            CrewDailyHoursList.ToList().Where(x => x.CrewHoursStatHistory.IsChecked && x.CrewHoursStatHistory.IsRowEnable).ToList().ForEach(x =>
            {
                // Each row is copied field by field, including all 48 hour-count slots; Status is
                // forced to Committed, and CommentCount is 1 when a new comment exists and 0
                // otherwise. If TotalRestHours is fractional, Convert.ToByte rounds ties to even
                // (10.5 gives 10, 11.5 gives 12); it throws OverflowException for values outside 0
                // to 255.
                _dayComments.Add(new CrewMonthHistoryResponse()
                {
                    ApprovedDate = x.CrewHoursStatHistory.ApprovedDate,
                    Comment = x.CrewHoursStatHistory.NewComment,
                    CommentCount = x.CrewHoursStatHistory.NewComment == null ? 0 : 1,
                    Comments = null,
                    CrewErrors = x.CrewHoursStatHistory.Entity.CrewErrors,
                    HourCount1 = x.CrewHoursStatHistory.HourCount1,
                    HourCount2 = x.CrewHoursStatHistory.HourCount2,
                    HourCount3 = x.CrewHoursStatHistory.HourCount3,
                    HourCount4 = x.CrewHoursStatHistory.HourCount4,
                    HourCount5 = x.CrewHoursStatHistory.HourCount5,
                    HourCount6 = x.CrewHoursStatHistory.HourCount6,
                    HourCount7 = x.CrewHoursStatHistory.HourCount7,
                    HourCount8 = x.CrewHoursStatHistory.HourCount8,
                    HourCount9 = x.CrewHoursStatHistory.HourCount9,
                    HourCount10 = x.CrewHoursStatHistory.HourCount10,
                    HourCount11 = x.CrewHoursStatHistory.HourCount11,
                    HourCount12 = x.CrewHoursStatHistory.HourCount12,
                    HourCount13 = x.CrewHoursStatHistory.HourCount13,
                    HourCount14 = x.CrewHoursStatHistory.HourCount14,
                    HourCount15 = x.CrewHoursStatHistory.HourCount15,
                    HourCount16 = x.CrewHoursStatHistory.HourCount16,
                    HourCount17 = x.CrewHoursStatHistory.HourCount17,
                    HourCount18 = x.CrewHoursStatHistory.HourCount18,
                    HourCount19 = x.CrewHoursStatHistory.HourCount19,
                    HourCount20 = x.CrewHoursStatHistory.HourCount20,
                    HourCount21 = x.CrewHoursStatHistory.HourCount21,
                    HourCount22 = x.CrewHoursStatHistory.HourCount22,
                    HourCount23 = x.CrewHoursStatHistory.HourCount23,
                    HourCount24 = x.CrewHoursStatHistory.HourCount24,
                    HourCount25 = x.CrewHoursStatHistory.HourCount25,
                    HourCount26 = x.CrewHoursStatHistory.HourCount26,
                    HourCount27 = x.CrewHoursStatHistory.HourCount27,
                    HourCount28 = x.CrewHoursStatHistory.HourCount28,
                    HourCount29 = x.CrewHoursStatHistory.HourCount29,
                    HourCount30 = x.CrewHoursStatHistory.HourCount30,
                    HourCount31 = x.CrewHoursStatHistory.HourCount31,
                    HourCount32 = x.CrewHoursStatHistory.HourCount32,
                    HourCount33 = x.CrewHoursStatHistory.HourCount33,
                    HourCount34 = x.CrewHoursStatHistory.HourCount34,
                    HourCount35 = x.CrewHoursStatHistory.HourCount35,
                    HourCount36 = x.CrewHoursStatHistory.HourCount36,
                    HourCount37 = x.CrewHoursStatHistory.HourCount37,
                    HourCount38 = x.CrewHoursStatHistory.HourCount38,
                    HourCount39 = x.CrewHoursStatHistory.HourCount39,
                    HourCount40 = x.CrewHoursStatHistory.HourCount40,
                    HourCount41 = x.CrewHoursStatHistory.HourCount41,
                    HourCount42 = x.CrewHoursStatHistory.HourCount42,
                    HourCount43 = x.CrewHoursStatHistory.HourCount43,
                    HourCount44 = x.CrewHoursStatHistory.HourCount44,
                    HourCount45 = x.CrewHoursStatHistory.HourCount45,
                    HourCount46 = x.CrewHoursStatHistory.HourCount46,
                    HourCount47 = x.CrewHoursStatHistory.HourCount47,
                    HourCount48 = x.CrewHoursStatHistory.HourCount48,
                    IsWatch = x.CrewHoursStatHistory.IsWatch,
                    RestCount = Convert.ToByte(x.CrewHoursStatHistory.TotalRestHours),
                    Status = WorkAndRestStatus.Committed,
                    TransactionDate = x.CrewHoursStatHistory.TransactionDate,
                    RgmId = x.CrewHoursStatHistory.RgmId,
                    VesId = x.CrewHoursStatHistory.VesId,
                    WktId = x.CrewHoursStatHistory.WktId,
                    WrkId = x.CrewHoursStatHistory.WrkId
                });
            });

            // Any current token is released and a fresh one is created for this commit request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Starts as an empty response, so the null check below sees null only when the service
            // call itself returns null.
            var saveCrewHoursStatus = new EvraTo.DataServices.Shared.Contracts.UpdateResponse<List<CrewMonthHistoryResponse>>();
            if (_dayComments != null && _dayComments.Any())
            {
                AddIsBusy();
                try
                {
                    saveCrewHoursStatus = await VMService.DataService.VesselServiceCoreAPI.CommitCrewDailyHours(_dayComments, false, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Success is judged only by a non-null response; the grid is reloaded after either
                // message so that row statuses come from the server again.
                if (saveCrewHoursStatus != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Crew hours committed successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Crew hours committe failed!.");
                }
                RefreshGrid();
            }
        }

        /// <summary>
        /// Needs at least one checked row, and no checked row may have a null status or be
        /// Approved. It is then enabled either when team structure is accessible and
        /// CanTeamResponsibilityDetail passes, or when the user is not in the office view or team
        /// structure is not accessible, and the security key grants permission. For example, with
        /// team structure accessible, the office view on and no team responsibility, both branches
        /// fail and the command stays disabled.
        /// </summary>
        private bool CanClearGrid()
        {
            return CrewDailyHoursList != null &&
                   CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsChecked) &&
                   !(CrewDailyHoursList.ToList().Any(x => x.CrewHoursStatHistory.IsChecked && (x.CrewHoursStatHistory.Status == null || x.CrewHoursStatHistory.Status == WorkAndRestStatus.Approved))) &&
                   ((IsCrewTeamsStructureAccessible && CanTeamResponsibilityDetail())
                   || ((!IsVesselOfficeUserView || !IsCrewTeamsStructureAccessible)
                   && (VMService.ModuleService.GetSecurityKey("WorkAndRest", "903FBB7F-5584-4075-B766-AEAB565E66EB").Permission)));
        }
        #endregion
    }
}
