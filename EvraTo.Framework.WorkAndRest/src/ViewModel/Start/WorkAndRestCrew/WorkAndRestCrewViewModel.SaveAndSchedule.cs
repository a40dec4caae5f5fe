/*
 * Saves a crew member's edited work and rest hours, reloads the grid, opens the schedule, comment
 * and hours variance screens, and loads the selected vessel's next port position. A save runs from
 * SaveWorkAndRest into ClearAndSaveWorkAndRest. On success it clears every dirty flag and calls
 * RefreshWorkAndRestDetails, which also empties the undo and redo lists and reloads the data. The
 * _CanSave field stops a second save from starting while one is running, and
 * ClearAndSaveWorkAndRest sets it back to true at its end. AddIsBusy and RemoveIsBusy calls are
 * paired across these methods, and the actions that open other screens are refused while any row
 * is dirty.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Helpers;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;

#endregion

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew {
    /// <summary>
    ///     WorkAndRestCrewViewModel
    /// </summary>
    public partial class WorkAndRestCrewViewModel : BaseNavigationViewModel {
        #region Methods

        /// <summary>
        ///     Get the VesselNextPosition from the selected vessel
        /// </summary>
        /// <param name="token">
        ///     The token.
        /// </param>
        private async Task GetvesselNextPosition(CancellationToken token) {
            // Nothing happens without a selected vessel, so VesselNextPosition keeps whatever
            // value it already had.
            if (_selectedVessel != null) {
                VesselPosition vesselNextPosition = null;
                List<VesselPosition> vesselPositionList = null;

                // The old position view model is cleaned up and released before it is replaced, so
                // two instances never stay alive at once.
                if (VesselNextPosition != null) {
                    VesselNextPosition.Cleanup();
                    VesselNextPosition = null;
                }

                AddIsBusy();

                try {
                    // A blank VesselId skips the service call and leaves the list null, which
                    // leads to the placeholder view model below.
                    if (!string.IsNullOrWhiteSpace(_selectedVessel.VesselId))
                        vesselPositionList = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { _selectedVessel.VesselId }, token);
                }
                catch (OperationCanceledException) {
                }
                finally {
                    // A cancelled request is swallowed above, and the busy mark is released here
                    // on every path, including cancellation.
                    RemoveIsBusy();
                }

                // Picks the position with the earliest DateOfArrival. For example, positions
                // arriving on the 5th and the 2nd give the one on the 2nd.
                if (vesselPositionList != null && vesselPositionList.Any()) vesselNextPosition = vesselPositionList.OrderBy(x => x.DateOfArrival).FirstOrDefault();

                // With no position found (blank id, cancelled call or empty result), a placeholder
                // built from only the vessel's id and name is shown instead.
                VesselNextPosition =
                    vesselNextPosition != null
                        ? new VesselPostionViewModel(vesselNextPosition, NavigationContext)
                        : new VesselPostionViewModel(NavigationContext, _selectedVessel.VesselId, _selectedVessel.VesselName);
            }
        }

        /// <summary>
        ///     Check Can Save
        /// </summary>
        /// <returns>
        ///     True if can Save else false
        /// </returns>
        private bool CanSave() {
            // Save is enabled only when at least one row has unsaved edits. A null list counts as
            // nothing to save.
            return WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any(x => x.IsDirty);
        }

        /// <summary>
        ///     Save work and rest
        /// </summary>
        private async Task SaveWorkAndRest() {
            // This guard stops a second save from starting while one is still in progress, for
            // example after a quick double click.
            if (!_CanSave) {
                return;
            }

            // Cleared before any await, so a re-entrant call returns at the check above;
            // ClearAndSaveWorkAndRest sets it back to true.
            _CanSave = false;

            if (WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any(x => x.IsDirty)) {
                // This busy mark is released in ClearAndSaveWorkAndRest after the response
                // arrives, or at the else branch below when there is nothing to send.
                AddIsBusy();


                // Editable dirty rows whose status is TransferToOpa or not set are switched to
                // Saved before the payload is built, so the mapped rows carry Saved. Other
                // statuses are left unchanged.
                WorkAndRestDetailsList.ToList().Where(x => x.IsRowEnable && x.IsDirty && (x.Status == WorkAndRestStatus.TransferToOpa || x.Status == null)).ToList().ForEach(x => {
                    x.Status = WorkAndRestStatus.Saved;
                });

                // Only dirty rows are sent, each copied field by field with all 48 hour counts.
                // Null RgmId, WrkId and VesId fall back to the crew's and the selected vessel's
                // values. A row whose 24 hour slots are all Blank and which has no comment is sent
                // with a null Status and IsClearGrid set to true. Convert.ToByte throws
                // OverflowException for a rest total outside 0–255.
                var saveCrewWorkHours = new SaveHoursDetail {
                    CrewMonthHistory = WorkAndRestDetailsList.ToList().Where(x => x.IsDirty).Select(
                        x => new CrewMonthHistoryResponse {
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
                            Status = CheckForBlankHours(x) || !string.IsNullOrWhiteSpace(x.Comment) ? x.Status : null,
                            TransactionDate = x.TransactionDate,
                            RgmId = x.RgmId == null ? _crewDetails.RgmId : x.RgmId,
                            VesId = x.VesId == null ? _selectedVessel.VesselId : x.VesId,
                            WktId = x.WktId,
                            WrkId = x.WrkId == null ? _crewDetails.WrkId : x.WrkId,
                            IsClearGrid=!CheckForBlankHours(x)
                        }
                    ).ToList()
                };

                // When the dirty filter matched no rows, no request is sent and the busy mark
                // taken above is released here.
                if (saveCrewWorkHours.CrewMonthHistory.Any()) {
                    await ClearAndSaveWorkAndRest(saveCrewWorkHours,
                        "Crew Hours saved successfully.",
                        "Crew Hours saved failed!.", false);
                }
                else {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Returns true when at least one of Hour00 to Hour23 is not Blank, which is the opposite
        /// of what the name suggests. For example, 24 Blank slots give false, so the save payload
        /// gets a null Status and IsClearGrid set to true.
        /// </summary>
        private bool CheckForBlankHours(CrewMonthHistoryResponseViewModel selectedHours) => 
            !(selectedHours.Hour00.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour01.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour02.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour03.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour04.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour05.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour06.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour07.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour08.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour09.HourStat == WorkAndRestHourState.Blank &&

            selectedHours.Hour10.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour11.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour12.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour13.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour14.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour15.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour16.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour17.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour18.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour19.HourStat == WorkAndRestHourState.Blank &&

            selectedHours.Hour20.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour21.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour22.HourStat == WorkAndRestHourState.Blank &&
            selectedHours.Hour23.HourStat == WorkAndRestHourState.Blank);

        /// <summary>
        /// Cancel sends nothing to the service; it discards the edits by reloading the data.
        /// </summary>
        private void Cancel() {
            RefreshWorkAndRestDetails();
        }

        /// <summary>
        ///     RefreshWorkAndRestDetails
        /// </summary>
        private void RefreshWorkAndRestDetails() {
            if (WorkAndRestDetailsList != null) {
                // Both the collection's flag and each row's flag are cleared, so CanSave and
                // CanCancel return false until the next edit.
                WorkAndRestDetailsList.ClearIsDirty();
                WorkAndRestDetailsList.ToList().ForEach(x => x.ClearIsDirty());
            }

            // The undo and redo history is dropped because it refers to rows that the reload
            // replaces.
            if (_redoList != null) {
                _redoList.Clear();
            }

            if (_undoList != null) {
                _undoList.Clear();
            }

            // In crew view the reload needs the crew details and the selected vessel as navigation
            // parameters; in vessel view it uses the parameterless Refresh.
            if (IsVesselView == false) {
                var navigationParameter = new Dictionary<string, object>
                                          { { "CrewDetails", CrewDetails }, { "SelectedVessel", _selectedVessel } };

                Refresh(navigationParameter);
            }
            else {
                Refresh();
            }
        }

        /// <summary>
        /// Used as a callback; the grid is reloaded only when the caller reports that drills were
        /// removed.
        /// </summary>
        private void RefreshAfterDrillsRemoved(bool drillsRemoved)
        {
            if (drillsRemoved)
                RefreshWorkAndRestDetails();
        }

        /// <summary>
        ///     Check the records are changed
        /// </summary>
        /// <returns>if any records changed true else false</returns>
        private bool CanCancel() {
            // Uses the same condition as CanSave, so Cancel and Save are enabled together.
            return WorkAndRestDetailsList != null && WorkAndRestDetailsList.Any(x => x.IsDirty);
        }

        /// <summary>
        ///     The clear and save work and rest.
        /// </summary>
        /// <param name="crewHorsDetailsList">
        ///     The crew hors details list.
        /// </param>
        /// <param name="successMessage">
        ///     The success message.
        /// </param>
        /// <param name="failedMessage">
        ///     The failed message.
        /// </param>
        private async Task ClearAndSaveWorkAndRest(SaveHoursDetail crewHorsDetailsList, string successMessage, string failedMessage, bool isCommit) {
            // Always passes false as the service's refetch argument.
            var refetchParameter = false;
            // Starts as a non-null response, so after a cancelled call the check below tests this
            // empty object rather than null.
            var saveCrewHoursStatus = new UpdateResponse<SaveHoursDetail>();

            AddIsBusy();
            // The previous request's token is released and a new one is created, so an earlier
            // pending call can be cancelled apart from this one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try {
                // isCommit chooses the commit endpoint over the save endpoint; SaveWorkAndRest
                // always passes false.
                if (isCommit) {
                    saveCrewHoursStatus =
                        await VMService.DataService.VesselServiceCoreAPI.CommitCrewMonthHistory(crewHorsDetailsList, refetchParameter, token);
                }
                else {
                    saveCrewHoursStatus =
                        await VMService.DataService.VesselServiceCoreAPI.SaveCrewMonthHistory(crewHorsDetailsList, refetchParameter, token);
                }
            }
            catch (OperationCanceledException) {
            }
            finally {
                RemoveIsBusy();
            }


            // The save counts as successful when a response exists and it either has no Result or
            // its Result has no IncorrectWorkAndRestDetail.
            if (saveCrewHoursStatus != null && (saveCrewHoursStatus.Result == null ||
                saveCrewHoursStatus.Result.IncorrectWorkAndRestDetail == null)) {
                    VMService.DialogService.AlertOnUI(MessageType.Message, successMessage);
                    WorkAndRestDetailsList.ClearIsDirty();
                    WorkAndRestDetailsList.ToList().ForEach(x => x.ClearIsDirty());
                    // Both branches call RemoveIsBusy a second time to release the busy mark taken
                    // in SaveWorkAndRest before this method was called.
                    RemoveIsBusy();
                    RefreshWorkAndRestDetails();

                }
                else {
                RemoveIsBusy();
                VMService.DialogService.AlertOnUI(MessageType.Error, failedMessage);
            }
            // Saving is enabled again whatever the outcome, so a failed save can be retried.
            _CanSave = true;
        }

        /// <summary>
        ///     The view regime.
        /// </summary>
        private void ViewRegime() {
            // Without a selected vessel there is no id to open the regime list for, so nothing
            // happens.
            if (_selectedVessel != null)
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestViewRegimes(NavigationContext, _selectedVessel.VesselId);
        }

        /// <summary>
        ///     The add crew shedule.
        /// </summary>
        /// <param name="selectedCell">
        ///     The selected cell.
        /// </param>
        private void AddCrewShedule(CrewMonthHistoryResponseViewModel selectedCell) {
            // Another screen is opened only when no row has unsaved edits. The selected row is
            // copied with status TransferToOpa, with the same id fallbacks as in SaveWorkAndRest.
            if (selectedCell != null && !WorkAndRestDetailsList.Any(x => x.IsDirty)) {
                var crewMonthHistoryResponse = new CrewMonthHistoryResponse {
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

                    Status = WorkAndRestStatus.TransferToOpa,
                    TransactionDate = selectedCell.TransactionDate,
                    RgmId = selectedCell.RgmId == null ? _crewDetails.RgmId : selectedCell.RgmId,

                    VesId = selectedCell.VesId == null ? _selectedVessel.VesselId : selectedCell.VesId,
                    WktId = selectedCell.WktId,
                    WrkId = selectedCell.WrkId == null ? _crewDetails.WrkId : selectedCell.WrkId
                };

                // The crew details are copied into a new VesselCrewMember for the schedule screen.
                var crewMonthHistoryResponseInfo = new VesselCrewMember {
                    Address = CrewDetails.Address,
                    CrewId = CrewDetails.CrewId,
                    CrwIdTp = CrewDetails.CrwIdTp,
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
                    WrkId = CrewDetails.WrkId
                };


                // CrewHoursRecordsChanged is passed as the callback, so the grid reloads when the
                // schedule screen reports a change.
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewSchedule(
                    NavigationContext, crewMonthHistoryResponseInfo,
                    crewMonthHistoryResponse, CrewHoursRecordsChanged);
            }
            else {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            }
        }

        /// <summary>
        ///     CrewHours Records are Changed
        /// </summary>
        /// <param name="IsCrewHoursRecordsChanged">
        ///     The is crew hours records changed.
        /// </param>
        private void CrewHoursRecordsChanged(bool IsCrewHoursRecordsChanged) {
            // The reload also drops the dirty flags and the undo history, so it runs only when the
            // schedule screen reports changed records.
            if (IsCrewHoursRecordsChanged) {
                RefreshWorkAndRestDetails();
            }
        }

        /// <summary>
        ///     Show hours variance report.
        /// </summary>
        /// <param name="selectedCell">
        ///     The selected Cell.
        /// </param>
        private void ShowWarning(CrewMonthHistoryResponseViewModel selectedCell) {
            // Like the other actions, the variance report is refused while any row has unsaved
            // edits.
            if (selectedCell != null && !WorkAndRestDetailsList.Any(x => x.IsDirty)) {
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestHoursVarianceReport(
                    NavigationContext, CrewName, selectedCell.Entity);
            }
            else {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            }
        }

        /// <summary>
        ///     The show comments.
        /// </summary>
        /// <param name="selectedCell">
        ///     The selected cell.
        /// </param>
        private void ShowComments(CrewMonthHistoryResponseViewModel selectedCell) {
            if (selectedCell != null && !WorkAndRestDetailsList.Any(x => x.IsDirty)) {
                // _selectedCell refers to the same row object, so the values set below change the
                // row in the grid as well.
                _selectedCell = selectedCell;
                _selectedCell.RegimeName = CrewDetails.RegimeName;
                // A blank or whitespace RgmId falls back to the crew's RgmId; elsewhere in this
                // class only null triggers that fallback.
                _selectedCell.RgmId = string.IsNullOrWhiteSpace(selectedCell.RgmId) ? CrewDetails.RgmId : selectedCell.RgmId;
                _selectedCell.RankDescription = CrewDetails.Designation;

                // The vessel id is taken from VesselHeaderDetail first, then from the selected
                // vessel, and is an empty string when neither exists.
                _selectedCell.VesId = VesselHeaderDetail != null
                    ? VesselHeaderDetail.VesselId : _selectedVessel != null
                                                    ? _selectedVessel.VesselId
                                                    : string.Empty;

                _selectedCell.WrkId = CrewDetails.WrkId;

                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewAddComment(
                    NavigationContext,
                    CrewName,
                    selectedCell.Entity,
                    false);
            }
            else {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
            }
        }

        #endregion

    }
}
