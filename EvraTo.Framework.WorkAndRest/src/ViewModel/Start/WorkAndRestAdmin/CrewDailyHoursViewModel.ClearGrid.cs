/*
 * Clears the work-and-rest hours of the checked crew rows in the daily-hours grid and saves the
 * cleared rows. It also updates row status and comment flags after comments are entered. ClearGrid
 * refuses to run while any row's history is dirty, then asks for confirmation. Once confirmed, it
 * blanks each checked, enabled row in place, projects those rows into CrewMonthHistoryResponse
 * records marked IsClearGrid, and hands them to ClearAndSaveWorkAndRest without awaiting it. That
 * method saves the records in batches under a fresh cancellation token, alerts the outcome and, on
 * success, clears dirty flags and refreshes the grid. RefreshCommentsAgainstWarning matches
 * comments to rows by transaction date through the shared _selectedCell field, and a row that was
 * clean stays clean after its edits.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.View;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewDailyHoursViewModel : BaseNavigationViewModel
    {
        #region Private Methods

        /// <summary>
        /// Blanks every checked, enabled row after the user confirms, then starts the save; rows
        /// that are unchecked or not enabled are left as they are.
        /// </summary>
        private void ClearGrid()
        {
            // Edits are recorded on each row's history, so the history's flag is what tells
            // whether unsaved changes exist; clearing on top of them would mix those edits into
            // the clear save.
            if (CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
                return;
            }
            // Declared outside the dialog callback and filled inside it, once the rows have been
            // blanked.
            List<CrewMonthHistoryResponse> saveCrewWorkHours = new List<CrewMonthHistoryResponse>();
            // All the clearing happens in the Closed callback, so ClearGrid itself returns as soon
            // as the dialog is shown.
            var dialogParameters = new DialogParameters()
            {
                Content = "Are you sure you want to clear all selected crew hours?\n\nApproved hours will not be cleared.",
                CancelButtonContent = "No",
                Header = "Clear Grid",
                OkButtonContent = "Yes",
                Closed = (dialogResult) =>
                {
                    // Only an explicit Yes goes on; No, or a dialog closed without a choice,
                    // leaves the grid untouched.
                    if (dialogResult == true)
                    {
                        // The list is checked again here because the callback runs some time after
                        // the dirty check above.
                        if (CrewDailyHoursList != null && CrewDailyHoursList.Any())
                        {
                            // The list is copied before filtering, so the same checked-and-enabled
                            // filter is applied here and again in the projection below.
                            CrewDailyHoursList.ToList().Where(x => x.CrewHoursStatHistory.IsChecked && x.CrewHoursStatHistory.IsRowEnable).ToList().ForEach(x =>
                            {
                                // Status, approval and watch data are reset first so that the
                                // projection below reads back the cleared values.
                                x.CrewHoursStatHistory.IsWatch = false;
                                x.CrewHoursStatHistory.Status = null;
                                x.CrewHoursStatHistory.ApprovedDate = null;
                                x.CrewHoursStatHistory.WorkAndRestStatusDescription = null;
                                x.CrewHoursStatHistory.WorkAndRestStatusShortCode = null;

                                // Each of the 24 hour cells, Hour00 to Hour23, is set to None.
                                x.CrewHoursStatHistory.Hour00.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour01.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour02.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour03.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour04.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour05.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour06.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour07.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour08.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour09.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour10.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour11.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour12.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour13.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour14.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour15.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour16.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour17.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour18.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour19.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour20.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour21.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour22.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;
                                x.CrewHoursStatHistory.Hour23.HourStat = Framework.Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.None;

                                // With rest hours at zero, Convert.ToByte in the projection yields
                                // a RestCount of 0.
                                x.CrewHoursStatHistory.TotalRestHours = 0;
                                x.CrewHoursStatHistory.Comment = null;
                            });

                            // Because the rows were just blanked, ApprovedDate, Comment and Status
                            // come through as null and IsWatch as false. HourCount1 to HourCount48
                            // are copied as they now stand. RgmId, VesId and WrkId fall back when
                            // the history lacks them: a null history RgmId takes the row's RgmId,
                            // and a null VesId takes the selected vessel position's id. WktId has
                            // no fallback.
                            saveCrewWorkHours = CrewDailyHoursList.ToList().Where(x => x.CrewHoursStatHistory.IsChecked && x.CrewHoursStatHistory.IsRowEnable).Select(x =>
                            new Contracts.Custom.WorkAndRest.CrewMonthHistoryResponse
                            {
                                ApprovedDate = x.CrewHoursStatHistory.ApprovedDate,
                                Comment = x.CrewHoursStatHistory.Comment,
                                CommentCount = 0,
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
                                Status = x.CrewHoursStatHistory.Status,
                                TransactionDate = x.CrewHoursStatHistory.TransactionDate,
                                RgmId = x.CrewHoursStatHistory.RgmId != null ? x.CrewHoursStatHistory.RgmId : x.RgmId,
                                VesId = x.CrewHoursStatHistory.VesId != null ? x.CrewHoursStatHistory.VesId : SelectedVesselPosition.VesselId,
                                WktId = x.CrewHoursStatHistory.WktId,
                                WrkId = x.CrewHoursStatHistory.WrkId != null ? x.CrewHoursStatHistory.WrkId : x.WrkId,
                                IsClearGrid = true
                            }).ToList();
                            // The task is discarded, so the dialog callback returns at once while
                            // the save runs; the save method shows its own success or error alert.
                            _ = ClearAndSaveWorkAndRest(saveCrewWorkHours, "Clear Crew Hours successfully.", "Clear Crew Hours failed!.");
                        }
                    }
                }
            };
            // Nothing is cleared until the user answers this dialog and Closed fires.
            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// Sends the records to SaveCrewDailyHours in batches, one awaited call at a time, then
        /// alerts the outcome. On success it clears dirty flags and refreshes the grid. It is used
        /// here for the clear save, with the alert texts passed in.
        /// </summary>
        private async Task ClearAndSaveWorkAndRest(List<Contracts.Custom.WorkAndRest.CrewMonthHistoryResponse> crewHoursDetailsList, string successMessage, string failedMessage)
        {
            // Passed as false to every batch call.
            bool refetchParameter = false;
            // Starts as a non-null instance, so an empty list runs no batch and still reaches the
            // success branch. A cancellation leaves whatever value the last completed batch set.
            UpdateResponse<List<Contracts.Custom.WorkAndRest.CrewMonthHistoryResponse>> saveCrewHoursStatus = new UpdateResponse<List<Contracts.Custom.WorkAndRest.CrewMonthHistoryResponse>>();
            // Paired with RemoveIsBusy in the finally block, so the busy count drops even when the
            // save throws or is cancelled.
            AddIsBusy();
            // The previous token is released before a new one is created, and every batch below
            // runs under the new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {

                // Batches are awaited in turn, so they reach the service in list order and never
                // overlap.
                foreach (var batchlist in crewHoursDetailsList.ChunkBy(saveChunkSize))
                {
                    var result = await VMService.DataService.VesselServiceCoreAPI.SaveCrewDailyHours(batchlist, refetchParameter, token);
                    // Only the latest batch's result is kept; a null result stops the remaining
                    // batches and leads to the error alert.
                    saveCrewHoursStatus = result;
                    if (result == null)
                        break;
                }
            }
            catch (OperationCanceledException) //If user canceled the paging load operation
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Success is judged on the last batch result alone.
            if (saveCrewHoursStatus != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, successMessage);
                // Both the list and each row's history are cleared, because edits set the dirty
                // flag on the history rather than on the row.
                CrewDailyHoursList.ClearIsDirty();
                CrewDailyHoursList.ToList().ForEach(x => x.CrewHoursStatHistory.ClearIsDirty());
                RefreshGrid();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, failedMessage);
            }
            // Saving is re-enabled whatever the outcome.
            _CanSave = true;
        }


        /// <summary>
        /// The flag is ignored; the grid is refreshed whether or not comments were added.
        /// </summary>
        private void RefreshAfterCommentsAdded(bool commentsAdded)
        {
            RefreshGrid();
        }


        /// <summary>
        /// For each comment, finds the grid row for the comment's day and updates its status
        /// display and comment flags. When the comment has an operation id, it also attaches the
        /// full comment list to the row carrying that id. A null or empty list, or a null grid
        /// list, changes nothing.
        /// </summary>
        private void RefreshCommentsAgainstWarning(List<TransactionComments> commentList)
        {
            if (CrewDailyHoursList != null && commentList != null && commentList.Any())
            {
                foreach (var item in commentList)
                {
                    // Only the comment's date part is compared, so a comment stamped mid-afternoon
                    // matches a row whose TransactionDate is that same day at midnight. The first
                    // match is stored in the shared _selectedCell field, which each comment
                    // overwrites in turn.
                    _selectedCell = CrewDailyHoursList.FirstOrDefault(x => x.CrewHoursStatHistory.TransactionDate == item.TransactionDate.Date);
                    if (_selectedCell != null)
                    {
                        // Dirty state is read before any property changes here, which would
                        // otherwise mark the row dirty. Edits mark the row's history, not the row.
                        bool currentIsDirty = _selectedCell.CrewHoursStatHistory.IsDirty;
                        // Setting the id here means the lookup by WktId further down also finds
                        // this row.
                        _selectedCell.CrewHoursStatHistory.WktId = item.WktId;

                        // A status is kept when CheckForBlankHours holds for the history or the
                        // comment has text; otherwise the row's status and comment flags are
                        // cleared.
                        if (CheckForBlankHours(_selectedCell.CrewHoursStatHistory) || !string.IsNullOrWhiteSpace(item.TransactionComment))
                        {
                            // GetValueOrDefault turns a null status into the enum's default value,
                            // so the row always ends with a non-null status on this branch.
                            _selectedCell.CrewHoursStatHistory.Status = _selectedCell.CrewHoursStatHistory.Status.GetValueOrDefault();
                            // Only Restoration, Noncompliance and CalculationError rewrite the
                            // short code, colour and description; any other status keeps its
                            // current display values.
                            if (_selectedCell.CrewHoursStatHistory.Status == WorkAndRestStatus.Restoration)
                            {
                                _selectedCell.CrewHoursStatHistory.WorkAndRestStatusShortCode = WorkAndRestStatus.Restoration.GetKeyValue();
                                _selectedCell.CrewHoursStatHistory.WorkAndRestStatusColour = KPI.Warning;
                                _selectedCell.CrewHoursStatHistory.WorkAndRestStatusDescription = WorkAndRestStatus.Restoration.GetDescription();
                            }
                            else if (_selectedCell.CrewHoursStatHistory.Status == WorkAndRestStatus.Noncompliance)
                            {
                                _selectedCell.CrewHoursStatHistory.WorkAndRestStatusShortCode = WorkAndRestStatus.Noncompliance.GetKeyValue();
                                _selectedCell.CrewHoursStatHistory.WorkAndRestStatusColour = KPI.Critical;
                                _selectedCell.CrewHoursStatHistory.WorkAndRestStatusDescription = WorkAndRestStatus.Noncompliance.GetDescription();
                            }
                            else if (_selectedCell.CrewHoursStatHistory.Status == WorkAndRestStatus.CalculationError)
                            {
                                _selectedCell.CrewHoursStatHistory.WorkAndRestStatusShortCode = WorkAndRestStatus.CalculationError.GetKeyValue();
                                _selectedCell.CrewHoursStatHistory.WorkAndRestStatusColour = KPI.Unknown;
                                _selectedCell.CrewHoursStatHistory.WorkAndRestStatusDescription = WorkAndRestStatus.CalculationError.GetDescription();
                            }
                        }
                        else
                        {
                            // This branch runs when the comment is blank and CheckForBlankHours is
                            // false: the comment is treated as ignored, with a count of zero.
                            _selectedCell.CrewHoursStatHistory.Status = null;
                            _selectedCell.CrewHoursStatHistory.WorkAndRestStatusShortCode = null;
                            _selectedCell.CrewHoursStatHistory.IsCommentRequired = false;
                            _selectedCell.CrewHoursStatHistory.Entity.CommentCount = 0;
                            _selectedCell.CrewHoursStatHistory.IsCommentAvailable = false;
                            _selectedCell.CrewHoursStatHistory.IsCommentIgnored = true;
                        }
                        // Runs only for comments that carry a WktId. Because of the assignment
                        // above, at least the matched row qualifies, although an earlier row
                        // sharing that id would be picked first.
                        if (commentList != null && commentList.Any() && item.WktId != null &&
                        CrewDailyHoursList != null && CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.WktId == item.WktId))
                        {
                            var EntryToChange = CrewDailyHoursList.Where(x => x.CrewHoursStatHistory.WktId == item.WktId)
                                        .FirstOrDefault().CrewHoursStatHistory;
                            // Each such row gets a copy of the whole comment list, and its count
                            // is the list's total: with three comments, CommentCount becomes 3
                            // even if only one concerns this row.
                            EntryToChange.Comments = commentList.ToList();
                            // A comment is still required only when this comment is blank and the
                            // row has a week error.
                            EntryToChange.IsCommentRequired = string.IsNullOrWhiteSpace(item.TransactionComment) && EntryToChange.IsWeekError;
                            EntryToChange.Entity.CommentCount = commentList.Count;
                            EntryToChange.IsCommentAvailable = !string.IsNullOrWhiteSpace(item.TransactionComment);
                        }
                        // A row that was clean before this update has the flag set by the changes
                        // above cleared; a row that was dirty keeps its flag.
                        if (!currentIsDirty)
                        {
                            _selectedCell.ClearIsDirty();
                            _selectedCell.CrewHoursStatHistory.ClearIsDirty();
                        }

                    }
                    // Raised once per comment, including comments that matched no row.
                    RaiseCommandChanges();
                }
            }
        }  
        #endregion  
    }
}
