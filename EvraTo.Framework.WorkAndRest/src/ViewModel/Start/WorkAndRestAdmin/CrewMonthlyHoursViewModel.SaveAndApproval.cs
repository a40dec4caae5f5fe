/*
 * Handles the save, cancel, approve and unapprove actions of the crew monthly hours grid, along
 * with navigation to the edit-crew and change-regime screens. Most actions refuse to run while any
 * row in WorkAndRestDetailsList is dirty, so unsaved edits are not dropped by navigation or
 * approval. Saving maps the dirty row view models to CrewMonthHistoryResponse records and passes
 * them to ClearAndSaveWorkAndRest, which calls the vessel service's save or commit endpoint and,
 * on success, clears dirty flags and reloads. Approve and unapprove ask for confirmation first,
 * then send the WktId of the qualifying checked rows to the service and reload. RefreshGridView is
 * the shared reset point: it clears dirty flags and the undo/redo stacks, then requests fresh data
 * for the current crew, vessel and month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.StringResource;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {
        #region FUNCTIONS

        /// <summary>
        /// Blocks navigation while any row has unsaved changes; otherwise opens the edit-crew
        /// screen for the current crew's WrkId, and does nothing when CrewDetails is null.
        /// </summary>
        private void EditCrew()
        {
            if (WorkAndRestDetailsList.Any(x => x.IsDirty))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
                return;
            }
            if (CrewDetails != null)
            {
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestEditCrew(NavigationContext, CrewDetails.WrkId);
            }
        }

        /// <summary>
        /// Unlike EditCrew, this does nothing at all when the list is null, and it navigates only
        /// when a vessel is selected, passing that vessel's id.
        /// </summary>
        private void ChangeVesselRegime()
        {
            if (WorkAndRestDetailsList != null)
            {
                if (WorkAndRestDetailsList.Any(x => x.IsDirty))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
                    return;
                }
                if (_selectedVessel != null)
                {
                    VMService.ModuleNavigationService.WorkAndRest.WorkAndRestChangeRegime(NavigationContext, _selectedVessel.VesselId);
                }
            }
        }


        /// <summary>
        /// Cancel is offered only when at least one row is dirty; a null list gives false instead
        /// of throwing.
        /// </summary>
        private bool Cancancel()
        {
            return WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any(x => x.IsDirty);
        }

        /// <summary>
        /// Edits are discarded by reloading the grid rather than by restoring row values locally.
        /// </summary>
        private void Cancel()
        {
            RefreshGridView();
        }


        /// <summary>
        /// Shared reset used after cancel, save, approve, unapprove and drill removal.
        /// </summary>
        private void RefreshGridView()
        {
            if (WorkAndRestDetailsList != null)
            {
                // The collection and each row keep their own dirty flag, so both are reset.
                WorkAndRestDetailsList.ClearIsDirty();
                WorkAndRestDetailsList.ToList().ForEach(x => x.ClearIsDirty());
            }
            // Undo and redo history refer to the rows about to be replaced, so both stacks are
            // emptied before reloading.
            if (_redoList != null)
                _redoList.Clear();
            if (_undoList != null)
                _undoList.Clear();

            // Context for Refresh: crew, selected vessel, the selected month's date and the active
            // flag, which comes from SelectedCrew when one is chosen and otherwise from
            // isCrewMemberActive.
            Dictionary<string, Object> attributes = new Dictionary<string, Object>()
            {
                {"CrewDetails", CrewDetails},
                {"SelectedVessel", _selectedVessel},
                {"TransactionDate", SelectedMonth.Date},
                {"IsActive", SelectedCrew != null ? SelectedCrew.IsActive : isCrewMemberActive},
            };
            Refresh(attributes);
        }

        /// <summary>
        /// Reloads only when drills were actually removed; false leaves the grid and the undo
        /// history untouched.
        /// </summary>
        private void RefreshAfterDrillsRemoved(bool drillsRemoved)
        {
            if (drillsRemoved == true)
            {
                RefreshGridView();
            }
        }

        /// <summary>
        /// _CanSave acts as a re-entry guard: it is cleared here and set back to true only at the
        /// end of ClearAndSaveWorkAndRest, so a second save request made while one is running
        /// returns at once.
        /// </summary>
        private async Task SaveWorkAndRest()
        {
            if (!_CanSave)
            {
                return;
            }
            _CanSave = false;
            if (WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any(x => x.IsDirty))
            {
                // Before the payload is built, editable dirty rows that are ChiefUpdated or have
                // no status are moved to EmptyComment, so that is the status they send.
                WorkAndRestDetailsList.ToList().Where(x => x.IsRowEnable && x.IsDirty && (x.Status == WorkAndRestStatus.ChiefUpdated || !x.Status.HasValue)).ToList()
                .ForEach(x => { x.Status = WorkAndRestStatus.EmptyComment; });
                SaveHoursDetail saveCrewWorkHours = new SaveHoursDetail();
                // Only dirty rows are sent, each mapped one-to-one to a record carrying its 48
                // HourCount slots.
                saveCrewWorkHours.CrewMonthHistory = WorkAndRestDetailsList.ToList().Where(x => x.IsDirty).Select(x =>
                {
                    // Status is kept only when the row has a non-blank hour or a non-whitespace
                    // comment; a row with all hours Blank and no comment sends Status null and
                    // IsClearGrid true. Null RgmId and WrkId fall back to CrewDetails, and a null
                    // VesId falls back to the selected vessel. Convert.ToByte throws
                    // OverflowException when TotalRestHours is outside 0 to 255.
                    CrewMonthHistoryResponse _selecteddate = new CrewMonthHistoryResponse()
                    {
                        ApprovedDate = x.ApprovedDate,
                        Comment = x.Comment,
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
                        Status = CheckForBlankHours(x) || !String.IsNullOrWhiteSpace(x.Comment) ? x.Status : null,
                        TransactionDate = x.TransactionDate,
                        RgmId = ((x.RgmId == null)? CrewDetails.RgmId :x.RgmId),
                        VesId = ((x.VesId == null)? _selectedVessel.VesselId :x.VesId),
                        WktId = x.WktId,
                        WrkId = ((x.WrkId == null)? CrewDetails.WrkId : x.WrkId),
                        IsClearGrid = CheckForBlankHours(x) ? false : true,
                    };
                    return _selecteddate;
                }).ToList();
                // Guards the service call so an empty payload is never sent.
                if (saveCrewWorkHours.CrewMonthHistory.Any())
                {
                    // The save path passes isCommit false, so SaveCrewMonthHistory is called
                    // rather than the commit endpoint.
                    await this.ClearAndSaveWorkAndRest(saveCrewWorkHours, "Crew Hours saved successfully.", "Crew Hours saved failed!.", false);
                }
            }
        }

        /// <summary>
        /// Returns true when at least one of Hour00 to Hour23 is not Blank, and false only when all
        /// 24 are Blank, so true means the row has entries; only these 24 hour cells are inspected.
        /// </summary>
        private Boolean CheckForBlankHours(CrewMonthHistoryResponseViewModel selectedHours)
        {
            return !(selectedHours.Hour00.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour01.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour02.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour03.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour04.HourStat == WorkAndRestHourState.Blank
                && selectedHours.Hour05.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour06.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour07.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour08.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour09.HourStat == WorkAndRestHourState.Blank
                && selectedHours.Hour10.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour11.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour12.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour13.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour14.HourStat == WorkAndRestHourState.Blank
                && selectedHours.Hour15.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour16.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour17.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour18.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour19.HourStat == WorkAndRestHourState.Blank
                && selectedHours.Hour20.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour21.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour22.HourStat == WorkAndRestHourState.Blank && selectedHours.Hour23.HourStat == WorkAndRestHourState.Blank);
        }

        /// <summary>
        /// isCommit chooses between the commit and save endpoints; the caller supplies both outcome
        /// messages.
        /// </summary>
        private async Task ClearAndSaveWorkAndRest(SaveHoursDetail crewHorsDetailsList, String SuccessMessage, String FailedMessage, Boolean isCommit)
        {
            Boolean refetchParameter = false;
            UpdateResponse<SaveHoursDetail> saveCrewHoursStatus = new UpdateResponse<SaveHoursDetail>();
            AddIsBusy();
            // Any earlier in-flight operation's token is released and a new one is created for
            // this request.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                if (isCommit)
                {
                    saveCrewHoursStatus = await VMService.DataService.VesselServiceCoreAPI.CommitCrewMonthHistory(crewHorsDetailsList, refetchParameter, token);
                }
                else
                {
                    saveCrewHoursStatus = await VMService.DataService.VesselServiceCoreAPI.SaveCrewMonthHistory(crewHorsDetailsList, refetchParameter, token);
                }

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // The busy indicator is removed whether the call completes, is cancelled or
                // throws.
                RemoveIsBusy();
            }
            // Success needs a non-null response whose Result is null or carries no
            // IncorrectWorkAndRestDetail; if the service returns incorrect details, the edits stay
            // dirty so the user can correct them and save again.
            if (saveCrewHoursStatus != null && (saveCrewHoursStatus.Result == null || saveCrewHoursStatus.Result.IncorrectWorkAndRestDetail == null))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, SuccessMessage);
                WorkAndRestDetailsList.ClearIsDirty();
                WorkAndRestDetailsList.ToList().ForEach(x => x.ClearIsDirty());

                // Reloads so the grid shows the server's stored values and statuses.
                RefreshGridView();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, FailedMessage);
            }
            // Re-enables SaveWorkAndRest after both success and failure.
            _CanSave = true;
        }

        /// <summary>
        /// Enables the save command only when a crew and a department are selected and at least one
        /// row is dirty; this is separate from the _CanSave re-entry flag.
        /// </summary>
        private bool CanSave()
        {
            return  WorkAndRestDetailsList != null && SelectedCrew != null && SelectedDepartment != null && WorkAndRestDetailsList.Any(x => x.IsDirty);
        }

        /// <summary>
        /// Unsaved edits block the action; otherwise a Yes/No confirmation is shown, and only Yes
        /// with a non-empty list starts UnApproveHours.
        /// </summary>
        private void UnApproveCrew()
        {
            if (WorkAndRestDetailsList.Any(x => x.IsDirty))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
                return;
            }
            DialogParameters parameters = new DialogParameters
            {
                Content = "Do you want to unapprove hours ?",
                CancelButtonContent = "No",
                Header = "Unapprove Hours",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    if (value == true)
                    {
                        if (WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any())
                        {
                            // The task is discarded, so the dialog closes without waiting for the
                            // service call.
                            _ = UnApproveHours();
                        }

                    }
                }
            };
            VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// Collects the WktId of checked rows that are Approved; if none qualify, no service call
        /// is made and no message is shown.
        /// </summary>
        private async Task UnApproveHours()
        {
            List<String> unApproveHours = new List<String>();
            foreach (var items in WorkAndRestDetailsList.Where(x => x.IsChecked))
            {
                if (items.Status == WorkAndRestStatus.Approved )
                {
                    unApproveHours.Add(items.WktId);
                }
            }
            if (unApproveHours != null && unApproveHours.Any())
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                var unApproveHoursStatus = new UpdateResponse<List<String>>();
                AddIsBusy();
                try
                {
                    unApproveHoursStatus = await this.VMService.DataService.VesselServiceCoreAPI.UnapproveCrewMemberDetail(unApproveHours, false, token);

                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                // Success is judged by OperationSuccess; otherwise the error alert is shown and
                // the grid is left unchanged.
                if (unApproveHoursStatus != null && unApproveHoursStatus.OperationSuccess)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "Unapprove Hours successfully.");
                    RefreshGridView();
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Unapprove Hours failed.");
                }
            }
        }

        /// <summary>
        /// Same guard and confirmation pattern as UnApproveCrew, leading to ApproveHours.
        /// </summary>
        private void ApproveCrew()
        {
            if (WorkAndRestDetailsList.Any(x => x.IsDirty))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
                return;
            }
            DialogParameters parameters = new DialogParameters
            {
                Content = "Do you want to approve hours ?",
                CancelButtonContent = "No",
                Header = "Approve Hours",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    if (value == true)
                    {
                        if (WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any())
                        {
                            _ = ApproveHours();
                        }

                    }
                }
            };
            VMService.DialogService.Confirm(parameters);
        }

        /// <summary>
        /// A checked ChiefUpdated row qualifies when it has no crew errors, or has errors and at
        /// least one comment. For example, CrewErrorsCount 2 with CommentCount 0 is skipped, while
        /// CommentCount 1 is included. The service is called even when no row qualifies.
        /// </summary>
        private async Task ApproveHours()
        {
            List<String> approveHours = new List<String>();
            foreach (var items in WorkAndRestDetailsList.Where(x => x.IsChecked))
            {
                if (items.Status == WorkAndRestStatus.ChiefUpdated && (items.CrewErrorsCount == 0 || (items.CrewErrorsCount > 0 && items.CommentCount > 0)))
                {
                    approveHours.Add(items.WktId);
                }
            }
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            UpdateResponse<List<String>> approveHoursStatus = new UpdateResponse<List<string>>();
            AddIsBusy();
            try
            {
                approveHoursStatus = await this.VMService.DataService.VesselServiceCoreAPI.ApproveCrewMemberDetail(approveHours, false, token);

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (approveHoursStatus != null && approveHoursStatus.OperationSuccess) 
            {
                // The message covers partial results, since rows with errors but no comments were
                // never sent.
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Committed hours have been approved. Hours without mandatory comments have not been approved.");
                // The token is released again before the grid reloads.
                ReleaseCurrentCancelationToken();
                RefreshGridView();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Approve Hours failed.");
            }
        }

        /// <summary>
        /// Every checked row must be Approved, active and dated from the first day of the previous
        /// month up to now; a single failing row makes the result false, and with no checked rows
        /// it stays false. For example, on the 15th of a month, rows from the first of the previous
        /// month through the current moment pass, while rows dated earlier fail.
        /// </summary>
        private bool CanUnApproveCrew()
        {
            bool canUnApprove = false;
            if (WorkAndRestDetailsList != null)
            {
                foreach (var items in WorkAndRestDetailsList.Where(x => x.IsChecked))
                {
                    if (items.Status == WorkAndRestStatus.Approved && items.IsActive && items.TransactionDate >= new DateTime(DateTime.Now.AddMonths(-1).Year, DateTime.Now.AddMonths(-1).Month, 1) && items.TransactionDate <= DateTime.Now)
                    {
                        canUnApprove = true;
                    }
                    else
                    {
                        canUnApprove = false;
                        break;
                    }
                }
            }
            // A crew and a department must also be selected, and permission comes either from
            // team-structure access together with team approver responsibility, or, unless the
            // view is both an office-user view and team-structure accessible, from the WorkAndRest
            // security key permission.
            return (SelectedCrew != null && SelectedDepartment != null && canUnApprove && ((IsCrewTeamsStructureAccessible && CanTeamApproverResponsibilityDetail()) || (!(IsVesselOfficeUserView && IsCrewTeamsStructureAccessible) && VMService.ModuleService.GetSecurityKey("WorkAndRest", "430BD8EB-0F04-4460-B361-BD55C3AA5134").Permission)));
        }
        #endregion
    }
}
