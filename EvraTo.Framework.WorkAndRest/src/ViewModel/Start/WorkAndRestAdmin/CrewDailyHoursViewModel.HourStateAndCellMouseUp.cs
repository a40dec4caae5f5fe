/*
 * Keeps the crew hour grid in step with user actions. It refreshes a day row's comment and status
 * after a comment change, maps a pair of half-hour values or a column header to an hour state, and
 * records undo entries when grid cells are clicked. CellMouseUp and DatatTemplateCellMouseUp both
 * read each clicked cell's current state through GetHourStatByCoulmnName. They push that state
 * onto _undoList before UpdateSelectedCellTemplate changes the cell, so undo can restore it. The
 * two handlers share _isMultipleCellSelected: CellMouseUp sets it after handling a multi-cell
 * selection, and DatatTemplateCellMouseUp skips its cells while it is set, then clears it.
 * SelectItemsChanged clears it too, together with IsMouseUp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewDailyHoursViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Refreshes the comment status based on the validation
        /// </summary>
        private void RefreshCommentsAgainstWarning(CrewMonthHistoryResponse selecedItem)
        {
            // The guard looks for the row whose CrewHoursStatHistory matches both the
            // TransactionDate and the WrkId of the selected item. When the selection is null, the
            // list is null or empty, or no row matches, nothing changes apart from the command
            // refresh at the end.
            if (selecedItem != null && this.CrewDailyHoursList != null && this.CrewDailyHoursList.Any() && this.CrewDailyHoursList.Where(x => x.CrewHoursStatHistory != null && x.CrewHoursStatHistory.TransactionDate == selecedItem.TransactionDate && x.CrewHoursStatHistory.WrkId == selecedItem.WrkId).FirstOrDefault() != null)
            {
                // The same lookup is repeated to fetch the matched history. The guard above
                // ensures FirstOrDefault is not null here, so the dereference holds.
                var item = this.CrewDailyHoursList.Where(x => x.CrewHoursStatHistory != null && x.CrewHoursStatHistory.TransactionDate == selecedItem.TransactionDate && x.CrewHoursStatHistory.WrkId == selecedItem.WrkId).FirstOrDefault().CrewHoursStatHistory;
                // The status is cleared only when CheckForBlankHours returns false and the
                // selected item's comment is null, empty or whitespace. A non-blank comment, or a
                // true result from CheckForBlankHours, takes the else branch instead.
                if (!CheckForBlankHours(item) && string.IsNullOrWhiteSpace(selecedItem.Comment))
                {
                    // Status, short code, comment flags and comment count are reset together, so
                    // the row shows neither a status nor a comment.
                    item.Status = null;
                    item.WorkAndRestStatusShortCode = null;
                    item.IsCommentRequired = false;
                    (item).Entity.CommentCount = 0;

                    item.IsCommentAvailable = false;
                    // IsCommentIgnored ends up true in both branches, so callers cannot tell the
                    // two outcomes apart by this flag.
                    item.IsCommentIgnored = true;
                }
                else
                {
                    // In this branch the comment counts as present: the count becomes 1, it is
                    // marked available and ignored, and the status is forced to Acceptable.
                    item.IsCommentRequired = false;
                    (item).Entity.CommentCount = 1;
                    item.IsCommentAvailable = true;
                    item.IsCommentIgnored = true;
                    item.Status = WorkAndRestStatus.Acceptable;

                    // The ids are copied from the selected item, so the history row carries the
                    // same WrkId and WktId as the entry being refreshed.
                    item.WrkId = selecedItem.WrkId;
                    item.WktId = selecedItem.WktId;

                    // Status was set to Acceptable just above, so of these three branches only the
                    // Acceptable one runs. It fills the short code, colour and description from
                    // that enum value.
                    if (item.Status == WorkAndRestStatus.NotAcceptable)
                    {
                        item.WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.NotAcceptable);
                        item.WorkAndRestStatusColour = KPI.NotACceptable;
                        item.WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.NotAcceptable);
                    }
                    else if (item.Status == WorkAndRestStatus.Warning)
                    {
                        item.WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.Warning);
                        item.WorkAndRestStatusColour = KPI.Warning1;
                        item.WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.Warning);
                    }
                    else if (item.Status == WorkAndRestStatus.Acceptable)
                    {
                        item.WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.Acceptable);
                        item.WorkAndRestStatusColour = KPI.Acceptable;
                        item.WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.Acceptable);
                    }
                }
                // Dirty flags are cleared on both the row and the navigation context, so the
                // changes made here leave neither of them marked dirty.
                item.ClearIsDirty();
                this.NavigationContext.ClearIsDirty();
            }
            // This runs on every call, matched or not, so command availability is re-evaluated
            // even when nothing changed.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Returns the hour state for the given values of the two halves of an hour.
        /// </summary>
        /// <param name="firstHalf">The value of the first half of the hour.</param>
        /// <param name="seconHalf">The value of the second half of the hour.</param>
        /// <param name="isError">Whether the error variant of the state is wanted.</param>
        /// <returns>The matching hour state.</returns>
        private WorkAndRestHourState GetHourState(int firstHalf, int seconHalf, bool isError)
        {
            // Each half is compared with the values 0 to 4, which gives 25 pairs. The if blocks
            // are independent but test distinct pairs, so at most one assigns. Any value outside
            // 0–4, such as (5, 1) or (-1, 0), leaves the NotWorking default.
            var state = WorkAndRestHourState.NotWorking;
            // The pair (0, 0) maps to NotWorking whether or not isError is set, and it is the only
            // pair without an error variant.
            if (firstHalf == 0 && seconHalf == 0)
            {
                state = WorkAndRestHourState.NotWorking;
            }

            if (firstHalf == 0 && seconHalf == 1)
            {
                // From here on, each pair picks the Err-prefixed state when isError is true. For
                // example, (2, 3) gives RestAnchorMor, or ErrRestAnchorMor when isError is set.
                if (isError)
                {
                    state = WorkAndRestHourState.ErrorRecRestMor;
                }
                else
                {
                    state = WorkAndRestHourState.RecRestMor;
                }
            }
            if (firstHalf == 0 && seconHalf == 2)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrorRecRestAft;
                }
                else
                {
                    state = WorkAndRestHourState.RecRestAft;
                }
            }
            if (firstHalf == 0 && seconHalf == 3)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrorAnchorMor;
                }
                else
                {
                    state = WorkAndRestHourState.AnchorMor;
                }
            }
            if (firstHalf == 0 && seconHalf == 4)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrMneuverMor;
                }
                else
                {
                    state = WorkAndRestHourState.ManeuverMor;
                }
            }
            if (firstHalf == 1 && seconHalf == 0)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrAnchorEve;
                }
                else
                {
                    state = WorkAndRestHourState.AnchorEve;
                }
            }
            if (firstHalf == 1 && seconHalf == 1)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrorwMNeuverEveW;
                }
                else
                {
                    state = WorkAndRestHourState.ManeuverEveW;
                }
            }
            if (firstHalf == 1 && seconHalf == 2)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrorwMNeuverEveR;
                }
                else
                {
                    state = WorkAndRestHourState.ManeuverEveR;
                }
            }
            if (firstHalf == 1 && seconHalf == 3)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrWAnchorMor;
                }
                else
                {
                    state = WorkAndRestHourState.WAnchorMor;
                }
            }
            if (firstHalf == 1 && seconHalf == 4)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrWorkManeuverMor;
                }
                else
                {
                    state = WorkAndRestHourState.WorkManeuverMor;
                }
            }
            if (firstHalf == 2 && seconHalf == 0)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrRestAnchorEve;
                }
                else
                {
                    state = WorkAndRestHourState.RestAnchorEve;
                }
            }
            if (firstHalf == 2 && seconHalf == 1)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrMneuverEveW;
                }
                else
                {
                    state = WorkAndRestHourState.RestManeuverEveW;
                }
            }
            if (firstHalf == 2 && seconHalf == 2)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrMneuverEveR;
                }
                else
                {
                    state = WorkAndRestHourState.RestManeuverEveR;
                }
            }
            if (firstHalf == 2 && seconHalf == 3)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrRestAnchorMor;
                }
                else
                {
                    state = WorkAndRestHourState.RestAnchorMor;
                }
            }
            if (firstHalf == 2 && seconHalf == 4)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrRestManeuverMor;
                }
                else
                {
                    state = WorkAndRestHourState.RestManeuverMor;
                }
            }
            if (firstHalf == 3 && seconHalf == 0)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrorwAnchorEve;
                }
                else
                {
                    state = WorkAndRestHourState.WAnchorEve;
                }
            }
            if (firstHalf == 3 && seconHalf == 1)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrWAnchorEveW;
                }
                else
                {
                    state = WorkAndRestHourState.WAnchorEveW;
                }
            }
            if (firstHalf == 3 && seconHalf == 2)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrWAnchorEveR;
                }
                else
                {
                    state = WorkAndRestHourState.WAnchorEveR;
                }
            }
            // The pair (3, 3) maps to WorkWarning, the state that CanDatatTemplateCellMouseUp
            // refuses to handle on a click.
            if (firstHalf == 3 && seconHalf == 3)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrWorkWarning;
                }
                else
                {
                    state = WorkAndRestHourState.WorkWarning;
                }
            }
            if (firstHalf == 3 && seconHalf == 4)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrWAnchorManeuverMor;
                }
                else
                {
                    state = WorkAndRestHourState.WAnchorManeuverMor;
                }
            }
            if (firstHalf == 4 && seconHalf == 0)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrWManeuverEve;
                }
                else
                {
                    state = WorkAndRestHourState.WManeuverEve;
                }
            }
            if (firstHalf == 4 && seconHalf == 1)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrWManeuverEveW;
                }
                else
                {
                    state = WorkAndRestHourState.WManeuverEveW;
                }
            }
            if (firstHalf == 4 && seconHalf == 2)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrWManeuverEveR;
                }
                else
                {
                    state = WorkAndRestHourState.WManeuverEveR;
                }
            }
            if (firstHalf == 4 && seconHalf == 3)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrWManeuverAnchor;
                }
                else
                {
                    state = WorkAndRestHourState.WManeuverAnchor;
                }
            }
            if (firstHalf == 4 && seconHalf == 4)
            {
                if (isError)
                {
                    state = WorkAndRestHourState.ErrWManeuver;
                }
                else
                {
                    state = WorkAndRestHourState.WManeuver;
                }
            }
            return state;
        }

        /// <summary>
        /// Occurs when an item in the grid is selected.
        /// </summary>
        private void SelectItemsChanged()
        {
            // Clearing both flags means the next DatatTemplateCellMouseUp will process its cells
            // rather than skip them as already handled by CellMouseUp.
            this._isMultipleCellSelected = false;
            this.IsMouseUp = false;
        }

        /// <summary>
        /// Occurs mouse up event on the cell of the grid.
        /// </summary>
        private void CellMouseUp(IEnumerable<GridViewCellInfo> selectedCells)
        {
            // Only selections of more than one cell are handled here. A single cell or a null
            // sequence leaves the flags and the undo stack untouched. Count() enumerates the whole
            // sequence to decide this.
            if (selectedCells != null && selectedCells.Count() > 1)
            {
                // _firstCellHourStat is reset to NotWorking at the start of each multi-cell
                // update.
                this._firstCellHourStat = WorkAndRestHourState.NotWorking;
                // All cells of one selection are gathered into one list, so a single undo step
                // restores the whole selection.
                var tempUndoList = new List<CrewHoursUndoRedoViewModel>();
                foreach (var celltem in selectedCells)
                {
                    // Item is cast with as and dereferenced directly, so every selected cell must
                    // belong to a CrewDailyHoursResponseViewModel row.
                    var dailyHoursItem = (celltem.Item as CrewDailyHoursResponseViewModel).CrewHoursStatHistory;
                    // Only enabled rows get an undo entry. The state is read before
                    // UpdateSelectedCellTemplate changes the cell, so the entry holds the prior
                    // state, and the column header, such as "07", picks which hour is read.
                    if (dailyHoursItem.IsRowEnable)
                    {
                        tempUndoList.Add(new CrewHoursUndoRedoViewModel
                        {
                            TransactionDate = dailyHoursItem.TransactionDate,
                            HourStat = new CrewHourStateViewModel()
                            {
                                HourColumnName = celltem.Column.Header.ToString(),
                                HourStat = this.GetHourStatByCoulmnName(dailyHoursItem, celltem.Column.Header.ToString())
                            },
                            WrkId = (celltem.Item as CrewDailyHoursResponseViewModel).WrkId
                        });
                    }
                    // Every selected cell is passed on, including cells on disabled rows. Here
                    // false is passed, whereas the single-cell handler passes true.
                    this.UpdateSelectedCellTemplate(celltem, dailyHoursItem, false);
                }
                // The batch is pushed even when empty, which happens when none of the selected
                // rows is enabled.
                this._undoList.Push(tempUndoList);
                this.RaiseCommandChanges();
                // Setting this flag makes the next DatatTemplateCellMouseUp skip its cells, so the
                // same selection is not updated and recorded twice.
                this._isMultipleCellSelected = true;
                this.IsMouseUp = true;

            }
        }

        /// <summary>
        /// Determines whether the mouse up on the cell of the grid can be handled.
        /// </summary>
        private bool CanDatatTemplateCellMouseUp(IEnumerable<GridViewCellInfo> arg)
        {
            // Only the first cell is inspected. A null or empty sequence, or a first item of
            // another type, is allowed by returning true.
            if (arg != null && arg.Any() && arg.FirstOrDefault().Item is CrewDailyHoursResponseViewModel)
            {
                var dailyHoursItem = (arg.FirstOrDefault().Item as CrewDailyHoursResponseViewModel).CrewHoursStatHistory;
                // A missing column or header gives a null name. That name matches no hour in
                // GetHourStatByCoulmnName, which then returns its ManeuverEveW default, so the
                // click is allowed.
                var columnName = arg.FirstOrDefault().Column != null && arg.FirstOrDefault().Column.Header != null ? arg.FirstOrDefault().Column.Header.ToString() : null;

                var state = this.GetHourStatByCoulmnName(dailyHoursItem, columnName);
                // This returns false only when the clicked hour currently holds WorkWarning, the
                // state that GetHourState produces for (3, 3).
                return state != WorkAndRestHourState.WorkWarning;
            }
            return true;
        }

        /// <summary>
        /// Occurs mouse up event on the cell of the grid.
        /// </summary>
        private void DatatTemplateCellMouseUp(IEnumerable<GridViewCellInfo> selectedCells)
        {
            // The loop is skipped when CellMouseUp has already handled a multi-cell selection,
            // which it signals through _isMultipleCellSelected.
            if (selectedCells != null && !this._isMultipleCellSelected)
            {
                foreach (var celltem in selectedCells)
                {
                    var dailyHoursItem = (celltem.Item as CrewDailyHoursResponseViewModel).CrewHoursStatHistory;
                    if (dailyHoursItem.IsRowEnable)
                    {
                        // Unlike CellMouseUp, each enabled cell gets its own one-entry list, so
                        // each cell is undone as a separate step.
                        this._undoList.Push(new List<CrewHoursUndoRedoViewModel>
                        {
                            new CrewHoursUndoRedoViewModel
                            {
                                TransactionDate = dailyHoursItem.TransactionDate,
                                HourStat = new CrewHourStateViewModel()
                                {
                                    HourColumnName = celltem.Column.Header.ToString(),
                                    HourStat = this.GetHourStatByCoulmnName(dailyHoursItem, celltem.Column.Header.ToString())
                                },
                                WrkId = (celltem.Item as CrewDailyHoursResponseViewModel).WrkId
                            }
                        });
                    }
                    // Here true is passed, the value that separates this single-cell path from the
                    // multi-cell one.
                    this.UpdateSelectedCellTemplate(celltem, dailyHoursItem, true);
                }
            }
            // The flag is cleared unconditionally, so a multi-cell update causes only one
            // following DatatTemplateCellMouseUp call to be skipped.
            this._isMultipleCellSelected = false;

            // IsMouseUp ends true whether or not any cell was processed, even for a null sequence.
            this.IsMouseUp = true;
        }

        /// <summary>
        /// Return the hour stat
        /// </summary>
        private WorkAndRestHourState GetHourStatByCoulmnName(CrewMonthHistoryResponseViewModel cellItems, string columnName)
        {
            // ManeuverEveW is returned when cellItems is null or the name is not one of the 24
            // headers "00" to "23". For example, "7", "24" and null all give ManeuverEveW.
            var hourStat = WorkAndRestHourState.ManeuverEveW;
            if (cellItems != null)
            {
                // String cases match exactly, so headers must be two-digit and zero-padded: "07"
                // reads Hour07, while "7" falls through to the default.
                switch (columnName)
                {
                    case "00":
                        hourStat = cellItems.Hour00.HourStat;
                        break;
                    case "01":
                        hourStat = cellItems.Hour01.HourStat;
                        break;
                    case "02":
                        hourStat = cellItems.Hour02.HourStat;
                        break;
                    case "03":
                        hourStat = cellItems.Hour03.HourStat;
                        break;
                    case "04":
                        hourStat = cellItems.Hour04.HourStat;
                        break;
                    case "05":
                        hourStat = cellItems.Hour05.HourStat;
                        break;
                    case "06":
                        hourStat = cellItems.Hour06.HourStat;
                        break;
                    case "07":
                        hourStat = cellItems.Hour07.HourStat;
                        break;
                    case "08":
                        hourStat = cellItems.Hour08.HourStat;
                        break;
                    case "09":
                        hourStat = cellItems.Hour09.HourStat;
                        break;
                    case "10":
                        hourStat = cellItems.Hour10.HourStat;
                        break;
                    case "11":
                        hourStat = cellItems.Hour11.HourStat;
                        break;
                    case "12":
                        hourStat = cellItems.Hour12.HourStat;
                        break;
                    case "13":
                        hourStat = cellItems.Hour13.HourStat;
                        break;
                    case "14":
                        hourStat = cellItems.Hour14.HourStat;
                        break;
                    case "15":
                        hourStat = cellItems.Hour15.HourStat;
                        break;
                    case "16":
                        hourStat = cellItems.Hour16.HourStat;
                        break;
                    case "17":
                        hourStat = cellItems.Hour17.HourStat;
                        break;
                    case "18":
                        hourStat = cellItems.Hour18.HourStat;
                        break;
                    case "19":
                        hourStat = cellItems.Hour19.HourStat;
                        break;
                    case "20":
                        hourStat = cellItems.Hour20.HourStat;
                        break;
                    case "21":
                        hourStat = cellItems.Hour21.HourStat;
                        break;
                    case "22":
                        hourStat = cellItems.Hour22.HourStat;
                        break;
                    case "23":
                        hourStat = cellItems.Hour23.HourStat;
                        break;
                }
            }
            return hourStat;
        }
    }
}
