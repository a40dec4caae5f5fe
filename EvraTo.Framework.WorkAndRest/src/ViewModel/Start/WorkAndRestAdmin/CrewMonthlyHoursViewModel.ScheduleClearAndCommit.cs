/*
 * Drives three grid actions of the monthly crew hours screen: opening a crew schedule editor for
 * one day's cell, clearing the hours of checked days, and committing checked drafted days. Each
 * action first refuses to run while any grid row still has unsaved edits and shows the same
 * warning instead. Clear and commit share one pattern: a confirmation dialog whose Closed callback
 * turns the chosen rows into CrewMonthHistoryResponse records, wraps them in a SaveHoursDetail and
 * hands them to ClearAndSaveWorkAndRest. The CanClearGrid and CanCommitHours predicates decide
 * when each action is offered, based on row checks, row status and team or security permissions.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System.Linq;
using System;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using Telerik.Windows.Controls.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Builds a submit-ready copy of the selected day and a copy of the current crew member,
        /// then opens the crew schedule editor through the navigation service.
        /// CrewHoursRecordsChanged is passed along as the callback that reports back whether
        /// records were changed.
        /// </summary>
        private void AddCrewShedule(CrewMonthHistoryResponseViewModel selectedCell)
        {
            // All three conditions must hold. A null cell, a null grid list or any dirty row all
            // lead to the same save-or-cancel warning, so the editor never opens on top of unsaved
            // grid edits.
            if (selectedCell != null && WorkAndRestDetailsList != null && !WorkAndRestDetailsList.Any(x => x.IsDirty))
            {
                // The 48 HourCount values, watch flag, comment and transaction date are copied as
                // they stand in the cell. Status is forced to Submitted rather than taken from the
                // cell. RgmId, VesId and WrkId fall back to the crew's regime and work ids and to
                // the selected vessel when the cell has none; for example, a cell with RgmId null
                // and CrewDetails.RgmId 4 sends 4. RestCount goes through Convert.ToByte, so a
                // total outside 0 to 255 throws.
                CrewMonthHistoryResponse crewMonthHistoryResponse = new CrewMonthHistoryResponse()
                {
                    ApprovedDate = selectedCell.ApprovedDate,
                    Comment = selectedCell.Comment,
                    CrewErrors = selectedCell.Entity.CrewErrors,
                    HourCount1 = selectedCell.HourCount1,
                    HourCount2 = selectedCell.HourCount2,
                    HourCount3 = selectedCell.HourCount3,
                    HourCount4 = selectedCell.HourCount4,
                    HourCount5 = selectedCell.HourCount5,
                    HourCount6 = selectedCell.HourCount6,
                    HourCount7 = selectedCell.HourCount7,
                    HourCount8 = selectedCell.HourCount8,
                    HourCount9 = selectedCell.HourCount9,
                    HourCount10 = selectedCell.HourCount10,
                    HourCount11 = selectedCell.HourCount11,
                    HourCount12 = selectedCell.HourCount12,
                    HourCount13 = selectedCell.HourCount13,
                    HourCount14 = selectedCell.HourCount14,
                    HourCount15 = selectedCell.HourCount15,
                    HourCount16 = selectedCell.HourCount16,
                    HourCount17 = selectedCell.HourCount17,
                    HourCount18 = selectedCell.HourCount18,
                    HourCount19 = selectedCell.HourCount19,
                    HourCount20 = selectedCell.HourCount20,
                    HourCount21 = selectedCell.HourCount21,
                    HourCount22 = selectedCell.HourCount22,
                    HourCount23 = selectedCell.HourCount23,
                    HourCount24 = selectedCell.HourCount24,
                    HourCount25 = selectedCell.HourCount25,
                    HourCount26 = selectedCell.HourCount26,
                    HourCount27 = selectedCell.HourCount27,
                    HourCount28 = selectedCell.HourCount28,
                    HourCount29 = selectedCell.HourCount29,
                    HourCount30 = selectedCell.HourCount30,
                    HourCount31 = selectedCell.HourCount31,
                    HourCount32 = selectedCell.HourCount32,
                    HourCount33 = selectedCell.HourCount33,
                    HourCount34 = selectedCell.HourCount34,
                    HourCount35 = selectedCell.HourCount35,
                    HourCount36 = selectedCell.HourCount36,
                    HourCount37 = selectedCell.HourCount37,
                    HourCount38 = selectedCell.HourCount38,
                    HourCount39 = selectedCell.HourCount39,
                    HourCount40 = selectedCell.HourCount40,
                    HourCount41 = selectedCell.HourCount41,
                    HourCount42 = selectedCell.HourCount42,
                    HourCount43 = selectedCell.HourCount43,
                    HourCount44 = selectedCell.HourCount44,
                    HourCount45 = selectedCell.HourCount45,
                    HourCount46 = selectedCell.HourCount46,
                    HourCount47 = selectedCell.HourCount47,
                    HourCount48 = selectedCell.HourCount48,
                    IsWatch = selectedCell.IsWatch,
                    RestCount = Convert.ToByte(selectedCell.TotalRestHours),
                    Status = WorkAndRestStatus.Submitted,
                    TransactionDate = selectedCell.TransactionDate,
                    RgmId = selectedCell.RgmId == null ? CrewDetails.RgmId : selectedCell.RgmId,
                    VesId = selectedCell.VesId == null ? _selectedVessel.VesselId : selectedCell.VesId,
                    WktId = selectedCell.WktId,
                    WrkId = selectedCell.WrkId == null ? CrewDetails.WrkId : selectedCell.WrkId
                };

                // Field-by-field copy of CrewDetails into a new VesselCrewMember, so the editor
                // receives its own object rather than the view model's CrewDetails instance.
                VesselCrewMember vesselCrewMember = new VesselCrewMember()
                {
                    Address = CrewDetails.Address,
                    CrewId = CrewDetails.CrewId,
                    CrewPersonalDetailId = CrewDetails.CrewPersonalDetailId,
                    DateOfBirth = CrewDetails.DateOfBirth,
                    DepartmentName = CrewDetails.DepartmentName,
                    DepId = CrewDetails.DepId,
                    Designation = CrewDetails.Designation,
                    EndDate = CrewDetails.EndDate,
                    FirstName = CrewDetails.FirstName,
                    Gender = CrewDetails.Gender,
                    IsActive = CrewDetails.IsActive,
                    IsSyncedCrewMember = CrewDetails.IsSyncedCrewMember,
                    MiddleName = CrewDetails.MiddleName,
                    NatId = CrewDetails.NatId,
                    NationDescription = CrewDetails.NationDescription,
                    PassPortNo = CrewDetails.PassPortNo,
                    PCNNumber = CrewDetails.PCNNumber,
                    RegimeName = CrewDetails.RegimeName,
                    RgmId = CrewDetails.RgmId,
                    RnkId = CrewDetails.RnkId,
                    StartDate = CrewDetails.StartDate,
                    Surname = CrewDetails.Surname,
                    WatchKeeping = CrewDetails.WatchKeeping,
                    WrkId = CrewDetails.WrkId,
                };

                // The navigation context travels with the call so the editor opens within the
                // current navigation. The grid is refreshed only later, through the callback.
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewSchedule(NavigationContext, vesselCrewMember, crewMonthHistoryResponse, CrewHoursRecordsChanged);
            }
            else
            {
                // Same text as the ClearGrid and CommitHours guards, so the user sees one
                // consistent message whatever action was blocked.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            }
        }

        /// <summary>
        /// Callback handed to the schedule editor; its flag says whether the editor changed any
        /// crew hour records.
        /// </summary>
        private void CrewHoursRecordsChanged(bool IsCrewHoursRecordsChanged)
        {
            // When the editor reports no change, the grid keeps its current rows and checked state
            // untouched.
            if (IsCrewHoursRecordsChanged)
            {
                // Reloads the grid so the edited or newly created day shows its saved values.
                RefreshGridView();
            }
        }

        #region Clear-Grid
   

        /// <summary>
        /// Enables Clear Grid only when at least one row is checked, a crew and a department are
        /// selected, and no checked row has a null or Approved status.
        /// </summary>
        private bool CanClearGrid()
        {
            // Because && binds tighter than ||, the last clause reads (teams accessible and team
            // responsibility passes) or ((not office view or teams not accessible) and the
            // WorkAndRest security key grants permission). Example: with teams not accessible, the
            // first half is false and the second reduces to the permission flag alone. With teams
            // accessible in the office view, only the team responsibility check counts.
            return WorkAndRestDetailsList != null
               && WorkAndRestDetailsList.Any(x => x.IsChecked)
               && SelectedCrew!=null && SelectedDepartment!=null
               && !WorkAndRestDetailsList.Any(x => x.IsChecked && (x.Status == null || x.Status == WorkAndRestStatus.Approved))
               && (IsCrewTeamsStructureAccessible && CanTeamResponsibilityDetail() || (!IsVesselOfficeUserView || !IsCrewTeamsStructureAccessible) && VMService.ModuleService.GetSecurityKey("WorkAndRest", "903FBB7F-5584-4075-B766-AEAB565E66EB").Permission);
        }

        /// <summary>
        /// Asks for confirmation and, on Yes, wipes the checked editable rows in the grid and then
        /// sends them to be saved as cleared days.
        /// </summary>
        private void ClearGrid()
        {
            // A dirty row blocks the clear, so pending edits are never overwritten by the reset
            // below.
            if (WorkAndRestDetailsList.Any(x => x.IsDirty))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            }
            else
            {
                // Created before the dialog and captured by the Closed lambda, which fills its
                // CrewMonthHistory only after the user confirms.
                SaveHoursDetail saveCrewWorkHours = new SaveHoursDetail();
                // The dialog text tells the user approved hours are kept; CanClearGrid already
                // blocks checked approved rows, and the IsRowEnable filter below limits the clear
                // to editable rows.
                DialogParameters crewHistoryDialog = new DialogParameters()
                {

                    Content = "Are you sure you want to clear all selected crew hours?" +
                    "\n\nApproved hours will not be cleared.",
                    CancelButtonContent = "No",
                    Header = "Clear Grid",
                    OkButtonContent = "Yes",
                    Closed = new Action<bool?>((value) => 
                    {
                        // The result is a nullable bool, so both No and closing the dialog without
                        // a choice (null) leave the grid untouched.
                        if (value == true)
                        {                            
                            // Re-checked here because the callback runs only after the user
                            // answers, later than the check at the start of ClearGrid.
                            if (WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any())
                            {
                                // Works on a snapshot copy of the list and takes only rows that
                                // are both checked and enabled; disabled checked rows are skipped
                                // without notice.
                                var selectedRowDraftAndNotSubmittedTemp = WorkAndRestDetailsList.ToList().Where(x => x.IsChecked && x.IsRowEnable).ToList();
                                // Resets each chosen row in memory first, so the request built
                                // afterwards carries the cleared values rather than the old ones.
                                selectedRowDraftAndNotSubmittedTemp.ForEach(x =>
                                {
                                    // Status, approval date and status texts go back to empty, so
                                    // the row looks like a day with no record at all.
                                    x.IsWatch = false;
                                    x.Status = null;
                                    x.ApprovedDate = null;
                                    x.WorkAndRestStatusDescription = null;
                                    x.WorkAndRestStatusShortCode = null;
                                    // Each of the 24 hourly cells, Hour00 to Hour23, is set to
                                    // NoState, which marks it as neither work nor rest.
                                    x.Hour00.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour01.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour02.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour03.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour04.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour05.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour06.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour07.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour08.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour09.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour10.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour11.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour12.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour13.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour14.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour15.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour16.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour17.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour18.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour19.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour20.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour21.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour22.HourStat = WorkAndRestHourState.NoState;
                                    x.Hour23.HourStat = WorkAndRestHourState.NoState;
                                    // Zero rest hours also makes RestCount in the request zero
                                    // through Convert.ToByte(0).
                                    x.TotalRestHours = 0;
                                    // The comment is dropped together with the hours; the request
                                    // below also sends CommentCount 0 and Comments null.
                                    x.Comment =null;
                                });
                                // Same filter as the reset, evaluated again on a fresh snapshot,
                                // so it picks up the rows just cleared. The values are copied
                                // after the reset, so Status is null, IsWatch false and RestCount
                                // 0. IsClearGrid = true marks the records as a clear request.
                                // Missing regime, vessel and work ids fall back the same way as in
                                // AddCrewShedule.
                                saveCrewWorkHours.CrewMonthHistory = WorkAndRestDetailsList.ToList().Where(x => x.IsChecked && x.IsRowEnable).Select(x => new CrewMonthHistoryResponse()
                                {
                                    ApprovedDate = x.ApprovedDate,
                                    Comment = x.Comment,
                                    CommentCount = 0,
                                    Comments = null,
                                    CrewErrors = x.Entity.CrewErrors,
                                    HourCount1 = x.HourCount1,
                                    HourCount2 = x.HourCount2,
                                    HourCount3 = x.HourCount3,
                                    HourCount4 = x.HourCount4,
                                    HourCount5 = x.HourCount5,
                                    HourCount6 = x.HourCount6,
                                    HourCount7 = x.HourCount7,
                                    HourCount8 = x.HourCount8,
                                    HourCount9 = x.HourCount9,
                                    HourCount10 = x.HourCount10,
                                    HourCount11 = x.HourCount11,
                                    HourCount12 = x.HourCount12,
                                    HourCount13 = x.HourCount13,
                                    HourCount14 = x.HourCount14,
                                    HourCount15 = x.HourCount15,
                                    HourCount16 = x.HourCount16,
                                    HourCount17 = x.HourCount17,
                                    HourCount18 = x.HourCount18,
                                    HourCount19 = x.HourCount19,
                                    HourCount20 = x.HourCount20,
                                    HourCount21 = x.HourCount21,
                                    HourCount22 = x.HourCount22,
                                    HourCount23 = x.HourCount23,
                                    HourCount24 = x.HourCount24,
                                    HourCount25 = x.HourCount25,
                                    HourCount26 = x.HourCount26,
                                    HourCount27 = x.HourCount27,
                                    HourCount28 = x.HourCount28,
                                    HourCount29 = x.HourCount29,
                                    HourCount30 = x.HourCount30,
                                    HourCount31 = x.HourCount31,
                                    HourCount32 = x.HourCount32,
                                    HourCount33 = x.HourCount33,
                                    HourCount34 = x.HourCount34,
                                    HourCount35 = x.HourCount35,
                                    HourCount36 = x.HourCount36,
                                    HourCount37 = x.HourCount37,
                                    HourCount38 = x.HourCount38,
                                    HourCount39 = x.HourCount39,
                                    HourCount40 = x.HourCount40,
                                    HourCount41 = x.HourCount41,
                                    HourCount42 = x.HourCount42,
                                    HourCount43 = x.HourCount43,
                                    HourCount44 = x.HourCount44,
                                    HourCount45 = x.HourCount45,
                                    HourCount46 = x.HourCount46,
                                    HourCount47 = x.HourCount47,
                                    HourCount48 = x.HourCount48,
                                    IsWatch = x.IsWatch,
                                    RestCount = Convert.ToByte(x.TotalRestHours),
                                    Status = x.Status,
                                    TransactionDate = x.TransactionDate,
                                    RgmId = x.RgmId == null ? CrewDetails.RgmId : x.RgmId,
                                    VesId = x.VesId == null ? _selectedVessel.VesselId : x.VesId,
                                    WktId = x.WktId,
                                    WrkId = x.WrkId == null ? CrewDetails.WrkId : x.WrkId,
                                    IsClearGrid = true
                                }).ToList();

                                // The last argument is false here and true for a commit;
                                // ClearAndSaveWorkAndRest also receives the success and failure
                                // texts for this action. The returned task is only kept in a
                                // local, so the dialog callback returns without waiting for the
                                // save.
                                Task responsetask = ClearAndSaveWorkAndRest(saveCrewWorkHours, "Clear Crew Hours successfully.", "Clear Crew Hours failed!.", false);
                            }
                        }
                    })
                };

                // Shows the dialog; nothing is reset or saved until the Closed callback runs with
                // a Yes.
                VMService.DialogService.Confirm(crewHistoryDialog);
            }
        }
        #endregion

        #region Commit-Hours

        /// <summary>
        /// Enables Commit Hours only when every checked row is a Drafted day dated today or
        /// earlier, a crew and a department are selected, and the team check passes.
        /// </summary>
        private bool CanCommitHours()
        {
            // DateTime.Now.Date is the local calendar date, so a checked row dated tomorrow
            // disables the command even if every other row qualifies. All() is never run on an
            // empty set here, because Any(IsChecked) is tested first. The team clause passes
            // outright when teams are not accessible and otherwise depends on
            // CanTeamResponsibilityDetail.
            return WorkAndRestDetailsList != null
                          && WorkAndRestDetailsList.Any(x => x.IsChecked)
                          && SelectedCrew != null && SelectedDepartment != null
                          && (WorkAndRestDetailsList.Where(x => x.IsChecked).All(x => x.TransactionDate.Date <= DateTime.Now.Date && x.Status == WorkAndRestStatus.Drafted) && (!IsCrewTeamsStructureAccessible || (IsCrewTeamsStructureAccessible && CanTeamResponsibilityDetail())));
        }

        /// <summary>
        /// Asks for confirmation and, on Yes, sends every checked drafted row as a Submitted record
        /// through the same save path that ClearGrid uses.
        /// </summary>
        private void CommitHours()
        {
            // Blocks the commit while any row has unsaved edits, so only values already stored are
            // submitted.
            if (WorkAndRestDetailsList.Any(x => x.IsDirty))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            }
            else
            {
                // Filled inside the Closed callback only after the user confirms.
                SaveHoursDetail saveCrewWorkHours = new SaveHoursDetail();
                // Unlike ClearGrid, this dialog's callback never changes the grid rows; it only
                // builds the request.
                DialogParameters crewHistoryDialog = new DialogParameters()
                {

                    Content = "Are you sure you want to commit all selected hours?",
                    CancelButtonContent = "No",
                    Header = "Commit Hours",
                    OkButtonContent = "Yes",
                    Closed = new Action<bool?>((value) =>
                    {
                        // Only an explicit Yes continues; No or a dialog closed without a choice
                        // sends nothing.
                        if (value == true)
                        {
                            // Re-checked because the callback runs after the user answers, later
                            // than the dirty-row check above.
                            if (WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any())
                            {
                                // Rows are filtered again for checked, clean and Drafted, so
                                // anything that changed status or became dirty after
                                // CanCommitHours ran is left out. Each record is copied as stored,
                                // with Status set to Submitted and CommentCount kept from the
                                // entity, while Comments is sent as null. Missing regime, vessel
                                // and work ids fall back to the crew details and selected vessel.
                                saveCrewWorkHours.CrewMonthHistory = WorkAndRestDetailsList.ToList().Where(x => x.IsChecked && !x.IsDirty && x.Status == WorkAndRestStatus.Drafted).Select(x => new CrewMonthHistoryResponse()
                                {
                                    ApprovedDate = x.ApprovedDate,
                                    Comment = x.Comment,
                                    Comments = null,
                                    CommentCount = x.Entity.CommentCount,
                                    CrewErrors = x.Entity.CrewErrors,
                                    HourCount1 = x.HourCount1,
                                    HourCount2 = x.HourCount2,
                                    HourCount3 = x.HourCount3,
                                    HourCount4 = x.HourCount4,
                                    HourCount5 = x.HourCount5,
                                    HourCount6 = x.HourCount6,
                                    HourCount7 = x.HourCount7,
                                    HourCount8 = x.HourCount8,
                                    HourCount9 = x.HourCount9,
                                    HourCount10 = x.HourCount10,
                                    HourCount11 = x.HourCount11,
                                    HourCount12 = x.HourCount12,
                                    HourCount13 = x.HourCount13,
                                    HourCount14 = x.HourCount14,
                                    HourCount15 = x.HourCount15,
                                    HourCount16 = x.HourCount16,
                                    HourCount17 = x.HourCount17,
                                    HourCount18 = x.HourCount18,
                                    HourCount19 = x.HourCount19,
                                    HourCount20 = x.HourCount20,
                                    HourCount21 = x.HourCount21,
                                    HourCount22 = x.HourCount22,
                                    HourCount23 = x.HourCount23,
                                    HourCount24 = x.HourCount24,
                                    HourCount25 = x.HourCount25,
                                    HourCount26 = x.HourCount26,
                                    HourCount27 = x.HourCount27,
                                    HourCount28 = x.HourCount28,
                                    HourCount29 = x.HourCount29,
                                    HourCount30 = x.HourCount30,
                                    HourCount31 = x.HourCount31,
                                    HourCount32 = x.HourCount32,
                                    HourCount33 = x.HourCount33,
                                    HourCount34 = x.HourCount34,
                                    HourCount35 = x.HourCount35,
                                    HourCount36 = x.HourCount36,
                                    HourCount37 = x.HourCount37,
                                    HourCount38 = x.HourCount38,
                                    HourCount39 = x.HourCount39,
                                    HourCount40 = x.HourCount40,
                                    HourCount41 = x.HourCount41,
                                    HourCount42 = x.HourCount42,
                                    HourCount43 = x.HourCount43,
                                    HourCount44 = x.HourCount44,
                                    HourCount45 = x.HourCount45,
                                    HourCount46 = x.HourCount46,
                                    HourCount47 = x.HourCount47,
                                    HourCount48 = x.HourCount48,
                                    IsWatch = x.IsWatch,
                                    RestCount = Convert.ToByte(x.TotalRestHours),
                                    Status = WorkAndRestStatus.Submitted,
                                    TransactionDate = x.TransactionDate,
                                    RgmId = x.RgmId == null ? CrewDetails.RgmId : x.RgmId,
                                    VesId = x.VesId == null ? _selectedVessel.VesselId : x.VesId,
                                    WktId = x.WktId,
                                    WrkId = x.WrkId == null ? CrewDetails.WrkId : x.WrkId
                                }).ToList();

                                // Passes true as the last argument, in contrast to the false used
                                // for a clear. As in ClearGrid, the task is not awaited inside the
                                // callback.
                                Task responsetask = ClearAndSaveWorkAndRest(saveCrewWorkHours, "Crew hours committed successfully.", "Crew hours committe failed!.", true);
                            }
                        }
                    })
                };

                // Shows the confirmation; the request is built only inside its Closed callback.
                VMService.DialogService.Confirm(crewHistoryDialog);
            }
        } 
        #endregion


    }
}
