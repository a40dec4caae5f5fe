/*
 * Handles mouse-up on cells of the crew monthly hours grid: it records undo entries from each
 * cell's current hour state and passes each cell on to UpdateSelectedCellTemplate. It also maps
 * pairs of half-hour codes to hour states, refreshes status and comment flags on daily rows after
 * comments are saved, and handles select-all and the edit check. Single-cell and multi-cell
 * mouse-ups share two flags, _isMultipleCellSelected and IsMouseUp. When CellMouseUp handles a
 * multi-cell drag it sets both flags, so the following DatatTemplateCellMouseUp skips its per-cell
 * work. SelectItemsChanged clears both flags for the next selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;


namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {
        #region Methods

        #region CommandAction
        /// <summary>
        /// Maps a column header from "00" to "23" to the matching HourXX property of the row and
        /// returns that hour's HourStat. Any other header, including null, matches no case and
        /// returns WorkingAll. Both mouse-up handlers and the can-execute check read undo and guard
        /// state through here.
        /// </summary>
        private WorkAndRestHourState GetHourStatByCoulumnName(CrewMonthHistoryResponseViewModel cellItems, string columnName)
        {
            // WorkingAll is the fallback result for headers that are not hour columns.
            var hourStat = WorkAndRestHourState.WorkingAll;
            switch (columnName)
            {
                case "00": hourStat = cellItems.Hour00.HourStat; break;
                case "01": hourStat = cellItems.Hour01.HourStat; break;
                case "02": hourStat = cellItems.Hour02.HourStat; break;
                case "03": hourStat = cellItems.Hour03.HourStat; break;
                case "04": hourStat = cellItems.Hour04.HourStat; break;
                case "05": hourStat = cellItems.Hour05.HourStat; break;
                case "06": hourStat = cellItems.Hour06.HourStat; break;
                case "07": hourStat = cellItems.Hour07.HourStat; break;
                case "08": hourStat = cellItems.Hour08.HourStat; break;
                case "09": hourStat = cellItems.Hour09.HourStat; break;
                case "10": hourStat = cellItems.Hour10.HourStat; break;
                case "11": hourStat = cellItems.Hour11.HourStat; break;
                case "12": hourStat = cellItems.Hour12.HourStat; break;
                case "13": hourStat = cellItems.Hour13.HourStat; break;
                case "14": hourStat = cellItems.Hour14.HourStat; break;
                case "15": hourStat = cellItems.Hour15.HourStat; break;
                case "16": hourStat = cellItems.Hour16.HourStat; break;
                case "17": hourStat = cellItems.Hour17.HourStat; break;
                case "18": hourStat = cellItems.Hour18.HourStat; break;
                case "19": hourStat = cellItems.Hour19.HourStat; break;
                case "20": hourStat = cellItems.Hour20.HourStat; break;
                case "21": hourStat = cellItems.Hour21.HourStat; break;
                case "22": hourStat = cellItems.Hour22.HourStat; break;
                case "23": hourStat = cellItems.Hour23.HourStat; break;
            }
            return hourStat;
        }
        /// <summary>
        /// Inspects only the first selected cell. It blocks the command only when that cell's row
        /// is a CrewMonthHistoryResponseViewModel and its hour state is NotApplicable. A null or
        /// empty selection, or an item of another type, returns true.
        /// </summary>
        private bool CanDatatTemplateCellMouseUp(IEnumerable<GridViewCellInfo> arg)
        {
            if (arg != null && arg.Any() && arg.FirstOrDefault().Item is CrewMonthHistoryResponseViewModel)
            {
                var cellItem = arg.FirstOrDefault().Item as CrewMonthHistoryResponseViewModel;
                // A null column or header yields a null name, which matches no hour and yields
                // WorkingAll, so the command stays allowed.
                string hourValue = arg.FirstOrDefault().Column != null && arg.FirstOrDefault().Column.Header != null ? arg.FirstOrDefault().Column.Header.ToString() : null;
                var hourStat = GetHourStatByCoulumnName(cellItem, hourValue);
                // GetHourState produces NotApplicable only for the non-error code pair (3, 3).
                return hourStat != WorkAndRestHourState.NotApplicable;
            }
            return true;
        }

        /// <summary>
        /// Single-click path. Each enabled cell pushes its own one-entry undo list, so each cell
        /// undoes separately. Clicking hour "05" on an enabled row pushes one list holding that
        /// row's date, "05" and its current state. The whole loop is skipped when CellMouseUp has
        /// already handled a multi-cell selection. Both flags are then updated, so CellMouseUp
        /// stays inactive until SelectItemsChanged runs.
        /// </summary>
        private void DatatTemplateCellMouseUp(IEnumerable<GridViewCellInfo> selectedCells)
        {
            if (selectedCells != null && !_isMultipleCellSelected)
            {
                foreach (var item in selectedCells)
                {
                    var crewItem = item.Item as CrewMonthHistoryResponseViewModel;
                    if (crewItem != null && crewItem.IsRowEnable)
                    {
                        List<CrewHoursUndoRedoViewModel> unDoItem = new List<CrewHoursUndoRedoViewModel>
                            {
                                new CrewHoursUndoRedoViewModel()
                                {
                                    // The entry is read before UpdateSelectedCellTemplate runs, so
                                    // it holds the cell's state before that call.
                                    TransactionDate = crewItem.TransactionDate,
                                    HourStat = new CrewHourStateViewModel()
                                    {
                                        HourColumnName = item.Column.Header.ToString(),
                                        HourStat = GetHourStatByCoulumnName(crewItem,item.Column.Header.ToString())
                                    }
                                }
                            };
                        // _undoList is used as a stack through Push, so the latest entry is taken
                        // first.
                        _undoList.Push(unDoItem);
                    }
                    UpdateSelectedCellTemplate(item, crewItem, true);
                }
            }
            _isMultipleCellSelected = false;
            IsMouseUp = true;
        }
        /// <summary>
        /// Multi-cell path. It runs only for more than one cell, and only while IsMouseUp is false,
        /// that is, once per selection until SelectItemsChanged resets it. The whole selection
        /// becomes one undo step. Dragging across hours 00 to 03 of one enabled row pushes a single
        /// list of four entries.
        /// </summary>
        private void CellMouseUp(IEnumerable<GridViewCellInfo> selectedCells)
        {
            if (selectedCells != null && selectedCells.Count() > 1 && !IsMouseUp)
            {
                // Resets _firstCellHourStat before the selection is processed.
                _firstCellHourStat = WorkAndRestHourState.NotSelected;
                List<CrewHoursUndoRedoViewModel> unDoItem = new List<CrewHoursUndoRedoViewModel>();
                foreach (var item in selectedCells)
                {
                    var crewItem = item.Item as CrewMonthHistoryResponseViewModel;
                    if (crewItem != null && crewItem.IsRowEnable)
                    {
                        unDoItem.Add(new CrewHoursUndoRedoViewModel()
                        {
                            TransactionDate = crewItem.TransactionDate,
                            HourStat = new CrewHourStateViewModel()
                            {
                                HourColumnName = item.Column.Header.ToString(),
                                HourStat = GetHourStatByCoulumnName(crewItem, item.Column.Header.ToString())
                            }
                        });
                    }
                    UpdateSelectedCellTemplate(item, crewItem, true);
                }
                // The list is pushed even when no selected row was enabled, giving an empty undo
                // step.
                _undoList.Push(unDoItem);
                // Raised after the undo stack changes, so dependent commands re-evaluate.
                RaiseCommandChanges();
                // Setting both flags makes the DatatTemplateCellMouseUp that follows skip its
                // per-cell undo recording.
                _isMultipleCellSelected = true;
                IsMouseUp = true;
            }
        }
        /// <summary>
        /// Called when the selection changes. Clearing both flags lets the next mouse-up, single or
        /// multi-cell, be processed again.
        /// </summary>
        private void SelectItemsChanged()
        {
            _isMultipleCellSelected = false;
            IsMouseUp = false;
        }

        /// <summary>
        /// Combines two numeric codes, one for each half of the hour and each from 0 to 4, with
        /// isError into one of 25 states. Each if is independent, and at most one matches, since
        /// the pairs differ. Codes outside 0 to 4 leave the starting NotSelected. Example: (1, 2,
        /// false) gives WorkingRestHalf and (1, 2, true) gives WorkingRestHalfError.
        /// </summary>
        private WorkAndRestHourState GetHourState(int firstHalf, int seconHalf, bool isError)
        {
            WorkAndRestHourState hourState = WorkAndRestHourState.NotSelected;
            // (0, 0) gives NotSelected whatever isError is.
            if (firstHalf == 0 && seconHalf == 0)
            {
                hourState = WorkAndRestHourState.NotSelected;
            }
            if (firstHalf == 0 && seconHalf == 1)
            {
                hourState = isError ? WorkAndRestHourState.NotFillededError : WorkAndRestHourState.WorkingHalf;
            }
            if (firstHalf == 0 && seconHalf == 2)
            {
                hourState = isError ? WorkAndRestHourState.NotRecordedError : WorkAndRestHourState.RestingHalf;
            }
            if (firstHalf == 0 && seconHalf == 3)
            {
                hourState = isError ? WorkAndRestHourState.AddedForRestBeginError : WorkAndRestHourState.AddedForRestBeginWork;
            }
            if (firstHalf == 0 && seconHalf == 4)
            {
                hourState = isError ? WorkAndRestHourState.AddedForRestBeginError30Error : WorkAndRestHourState.AddedForRestBeginWork30;
            }
            if (firstHalf == 1 && seconHalf == 0)
            {
                hourState = isError ? WorkAndRestHourState.WorkingHalfError : WorkAndRestHourState.WorkingHour;
            }
            if (firstHalf == 1 && seconHalf == 1)
            {
                hourState = isError ? WorkAndRestHourState.WorkingAllError : WorkAndRestHourState.WorkingAll;
            }
            if (firstHalf == 1 && seconHalf == 2)
            {
                hourState = isError ? WorkAndRestHourState.WorkingRestHalfError : WorkAndRestHourState.WorkingRestHalf;
            }
            if (firstHalf == 1 && seconHalf == 3)
            {
                hourState = isError ? WorkAndRestHourState.AddedForRestEndError : WorkAndRestHourState.AddedForRestEndWork;
            }
            if (firstHalf == 1 && seconHalf == 4)
            {
                hourState = isError ? WorkAndRestHourState.AddedForRestEndError30Error : WorkAndRestHourState.AddedForRestEndWork30;
            }
            if (firstHalf == 2 && seconHalf == 0)
            {
                hourState = isError ? WorkAndRestHourState.RestingHalfError : WorkAndRestHourState.RestingHour;
            }
            if (firstHalf == 2 && seconHalf == 1)
            {
                hourState = isError ? WorkAndRestHourState.RestingWorkHalfError : WorkAndRestHourState.RestingWorkHalf;
            }
            if (firstHalf == 2 && seconHalf == 2)
            {
                hourState = isError ? WorkAndRestHourState.RestingAllError : WorkAndRestHourState.RestingAll;
            }
            if (firstHalf == 2 && seconHalf == 3)
            {
                hourState = isError ? WorkAndRestHourState.AddedForWorkEndError : WorkAndRestHourState.AddedForWorkEndRest;
            }
            if (firstHalf == 2 && seconHalf == 4)
            {
                hourState = isError ? WorkAndRestHourState.AddedForWorkEndError30Error : WorkAndRestHourState.AddedForWorkEndRest30;
            }
            if (firstHalf == 3 && seconHalf == 0)
            {
                hourState = isError ? WorkAndRestHourState.AddedForWorkEggingError : WorkAndRestHourState.AddedForWorkEggingWork;
            }
            if (firstHalf == 3 && seconHalf == 1)
            {
                hourState = isError ? WorkAndRestHourState.AddedForWorkEggingHalfError : WorkAndRestHourState.AddedForWorkEggingWorkingHalf;
            }
            if (firstHalf == 3 && seconHalf == 2)
            {
                hourState = isError ? WorkAndRestHourState.AddedForWorkEggingRestHalfError : WorkAndRestHourState.AddedForWorkEggingRestingHalf;
            }
            if (firstHalf == 3 && seconHalf == 3)
            {
                // The non-error (3, 3) case is the only one that gives NotApplicable, which
                // CanDatatTemplateCellMouseUp treats as not clickable.
                hourState = isError ? WorkAndRestHourState.AddedWorkedEggingError : WorkAndRestHourState.NotApplicable;
            }
            if (firstHalf == 3 && seconHalf == 4)
            {
                hourState = isError ? WorkAndRestHourState.AddedWorkedEggingWorkedHalfError : WorkAndRestHourState.AddedWorkedEggingWorkedHalf;
            }
            if (firstHalf == 4 && seconHalf == 0)
            {
                hourState = isError ? WorkAndRestHourState.AddedForRestEggingError : WorkAndRestHourState.AddedForRestEggingRest;
            }
            if (firstHalf == 4 && seconHalf == 1)
            {
                hourState = isError ? WorkAndRestHourState.AddedForRestEggingHalfError : WorkAndRestHourState.AddedForRestEggingRestedHalf;
            }
            if (firstHalf == 4 && seconHalf == 2)
            {
                hourState = isError ? WorkAndRestHourState.AddedForRestEggingRestHalfError : WorkAndRestHourState.AddedForRestEggingRestingHalf;
            }
            if (firstHalf == 4 && seconHalf == 3)
            {
                hourState = isError ? WorkAndRestHourState.AddedRestedEggingError : WorkAndRestHourState.AddedRestedEggingResting;
            }
            if (firstHalf == 4 && seconHalf == 4)
            {
                hourState = isError ? WorkAndRestHourState.AddedRestedEggingRestedHalfError : WorkAndRestHourState.AddedRestedEggingRestedHalf;
            }
            return hourState;
        }

        /// <summary>
        /// For each saved comment, finds the daily row for its date and stores the comment's WktId
        /// on it. It then either clears the status and comment flags or refreshes the status short
        /// code, colour and description. Afterwards it attaches the whole comment list to the row
        /// with that WktId. It overwrites the shared _selectedCell field as it goes.
        /// </summary>
        private void RefreshCommentsAgainstWarning(List<TransactionComments> commentList)
        {
            if ((WorkAndRestDetailsList != null) && (commentList != null) && commentList.Any())
            {
                foreach (var item in commentList)
                {
                    // Compares with the comment's date part only, so a comment time does not
                    // prevent a match. Only the first row for that date is updated.
                    _selectedCell = WorkAndRestDetailsList.FirstOrDefault(x => x.TransactionDate == item.TransactionDate.Date);
                    if (_selectedCell != null)
                    {
                        #region Clear Dirty Opr
                        // The dirty flag is captured before the edits below, so these programmatic
                        // changes can be undone at the end.
                        bool IsDirty = _selectedCell.IsDirty;
                        #endregion
                        _selectedCell.WktId = item.WktId;
                        // When CheckForBlankHours returns false and the comment is blank, the row
                        // loses its status and comment flags and is marked as ignored.
                        if (!CheckForBlankHours(_selectedCell) && string.IsNullOrWhiteSpace(item.TransactionComment))
                        {
                            _selectedCell.Status = null;
                            _selectedCell.WorkAndRestStatusShortCode = null;
                            _selectedCell.IsCommentRequired = false;
                            _selectedCell.Entity.CommentCount = 0;
                            _selectedCell.IsCommentAvailable = false;
                            _selectedCell.IsCommentIgnored = true;
                        }
                        else
                        {
                            // GetValueOrDefault turns a null status into the enum's default value
                            // before the comparisons below. The short code, colour and description
                            // are then set only when the status is NotAttested, PartiallyAttested
                            // or Attested.
                            _selectedCell.Status = _selectedCell.Status.GetValueOrDefault();
                            if (_selectedCell.Status == WorkAndRestStatus.NotAttested)
                            {
                                _selectedCell.WorkAndRestStatusShortCode = WorkAndRestStatus.NotAttested.GetKeyValue();
                                _selectedCell.WorkAndRestStatusColour = KPI.RedList;
                                _selectedCell.WorkAndRestStatusDescription = WorkAndRestStatus.NotAttested.GetDescription();
                            }
                            else if (_selectedCell.Status == WorkAndRestStatus.PartiallyAttested)
                            {
                                _selectedCell.WorkAndRestStatusShortCode = WorkAndRestStatus.PartiallyAttested.GetKeyValue();
                                _selectedCell.WorkAndRestStatusColour = KPI.YellowList;
                                _selectedCell.WorkAndRestStatusDescription = WorkAndRestStatus.PartiallyAttested.GetDescription();
                            }
                            else if (_selectedCell.Status == WorkAndRestStatus.Attested)
                            {
                                _selectedCell.WorkAndRestStatusShortCode = WorkAndRestStatus.Attested.GetKeyValue();
                                _selectedCell.WorkAndRestStatusColour = KPI.GreenList;
                                _selectedCell.WorkAndRestStatusDescription = WorkAndRestStatus.Attested.GetDescription();
                            }
                        }

                        if ((commentList != null) && commentList.Any() && (item.WktId != null) && (WorkAndRestDetailsList != null) && (WorkAndRestDetailsList.Any(x => x.WktId == item.WktId)))
                        {
                            var dailyHoursItem = WorkAndRestDetailsList.Where(x => x.WktId == item.WktId).FirstOrDefault();
                            // Each matched row receives a new list holding every comment passed
                            // in. CommentCount is the total count of that list, not a count per
                            // row.
                            dailyHoursItem.Comments = commentList.ToList();
                            // With a blank comment, whether a comment is required follows the
                            // row's IsWeekError. Any comment text clears the requirement.
                            dailyHoursItem.IsCommentRequired = string.IsNullOrWhiteSpace(item.TransactionComment) ? dailyHoursItem.IsWeekError : false;
                            dailyHoursItem.Entity.CommentCount = commentList.Count;
                            dailyHoursItem.IsCommentAvailable = !string.IsNullOrWhiteSpace(item.TransactionComment);
                        }

                        #region Clear Dirty Opr
                        // Restores the earlier state: a row that was clean before the refresh is
                        // cleaned again, and a row that was already dirty stays dirty.
                        if (!IsDirty)
                        {
                            _selectedCell.ClearIsDirty();
                        }
                        #endregion
                    }
                    // Called inside the loop, once for each comment, including comments whose date
                    // matched no row.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Overload for a single response. It matches the row by both TransactionDate and WrkId.
        /// Without comment text, and when CheckForBlankHours returns false, it clears the row like
        /// the list overload. Otherwise it marks one comment available, sets the status to
        /// Attested, and copies the response's ids and the matching status display values.
        /// </summary>
        private void RefreshCommentsAgainstWarning(CrewMonthHistoryResponse selecedItem)
        {
            if (selecedItem != null && WorkAndRestDetailsList != null && WorkAndRestDetailsList.Where(x => x.TransactionDate == selecedItem.TransactionDate && x.WrkId == selecedItem.WrkId).FirstOrDefault() != null)
            {
                // Takes the first row with the same date and WrkId. The condition above ensures
                // that one exists.
                var item = WorkAndRestDetailsList.Where(x => x.TransactionDate == selecedItem.TransactionDate && x.WrkId == selecedItem.WrkId).ToList().FirstOrDefault();
                if (!CheckForBlankHours(item) && string.IsNullOrWhiteSpace(selecedItem.Comment))
                {
                    item.Status = null;
                    item.WorkAndRestStatusShortCode = null;
                    item.IsCommentRequired = false;
                    item.Entity.CommentCount = 0;
                    item.IsCommentAvailable = false;
                    item.IsCommentIgnored = true;
                }
                else
                {
                    item.IsCommentRequired = false;
                    item.Entity.CommentCount = 1;
                    item.IsCommentAvailable = true;
                    item.IsCommentIgnored = true;
                    item.Status = WorkAndRestStatus.Attested;
                    item.WrkId = selecedItem.WrkId;
                    item.WktId = selecedItem.WktId;
                    if (item.Status == WorkAndRestStatus.NotAttested)
                    {
                        item.WorkAndRestStatusShortCode = WorkAndRestStatus.NotAttested.GetKeyValue();
                        item.WorkAndRestStatusColour = KPI.RedList;
                        item.WorkAndRestStatusDescription = WorkAndRestStatus.NotAttested.GetDescription();
                    }
                    else if (item.Status == WorkAndRestStatus.PartiallyAttested)
                    {
                        item.WorkAndRestStatusShortCode = WorkAndRestStatus.PartiallyAttested.GetKeyValue();
                        item.WorkAndRestStatusColour = KPI.YellowList;
                        item.WorkAndRestStatusDescription = WorkAndRestStatus.PartiallyAttested.GetDescription();
                    }
                    else if (item.Status == WorkAndRestStatus.Attested)
                    {
                        item.WorkAndRestStatusShortCode = WorkAndRestStatus.Attested.GetKeyValue();
                        item.WorkAndRestStatusColour = KPI.GreenList;
                        item.WorkAndRestStatusDescription = WorkAndRestStatus.Attested.GetDescription();
                    }
                }

                // Unlike the list overload, this always clears the row's dirty flag and the
                // navigation context's dirty flag, whatever their earlier state.
                item.ClearIsDirty();
                NavigationContext.ClearIsDirty();
            }

            // Runs even when no row matched, so command state is refreshed in every case.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Reloads the grid through RefreshGridView on every call.
        /// </summary>
        private void RefreshAfterCommentsAdded(bool commentsAdded)
        {
            RefreshGridView();
        }

        /// <summary>
        /// Copies IsSelectAllRecords into IsChecked on every enabled row. Disabled rows keep their
        /// current check state. Nothing happens when the list is null.
        /// </summary>
        void SelectAllAction()
        {
            if (WorkAndRestDetailsList != null)
            {
                bool isSelectAll = IsSelectAllRecords;
                // The value is read once before the loop, so every enabled row receives the same
                // value.
                WorkAndRestDetailsList.ToList().Where(x => x.IsRowEnable).ToList().ForEach(x => x.IsChecked = isSelectAll);
            }
        }
        #endregion

        #region CanExecute

        /// <summary>
        /// Allows the edit command only while isCrewMemberActive is true.
        /// </summary>
        private bool CanEditCrew()
        {
            return isCrewMemberActive;
        }
        #endregion
        #endregion
    }
}
