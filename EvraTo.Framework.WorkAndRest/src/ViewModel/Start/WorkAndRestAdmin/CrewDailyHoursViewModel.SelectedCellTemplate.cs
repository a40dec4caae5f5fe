/*
 * Two private helpers of the crew daily hours view model write a new HourStat into one of 24
 * hourly slots, choosing the slot by matching a two-digit column label ("00" to "23") against a
 * switch. UndoSelectedCellTemplate takes an undo/redo record, finds the row in CrewDailyHoursList
 * with the same WrkId, and puts the record's stored stat back into that row's
 * CrewHoursStatHistory. UpdateSelectedCellTemplate takes a selected grid cell and its row, asks
 * UpdateCellTemplate for a new stat, and assigns the result to the row's own hour property. In
 * single-select mode the new stat is derived from the shared _firstCellHourStat value rather than
 * from the cell itself.
 */
using Telerik.Windows.Controls;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using System.Windows;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewDailyHoursViewModel : BaseNavigationViewModel
    {
        #region Common Methods

        /// <summary>
        /// Restores one hour cell from an undo/redo record. The record's HourStat is copied back
        /// unchanged into the matching hour slot of the row's CrewHoursStatHistory. It does not
        /// pass through UpdateCellTemplate, so no recalculation or error check is applied to the
        /// restored value.
        /// </summary>
        private void UndoSelectedCellTemplate(CrewHoursUndoRedoViewModel cellItems)
        {
            // A null record, or a WrkId that no row in CrewDailyHoursList has, makes the method do
            // nothing. This Any check also means that each FirstOrDefault lookup below finds a
            // row, so it never returns null here. If several rows share the WrkId, only the first
            // of them is changed.
            if (cellItems != null && CrewDailyHoursList.Any(x => x.WrkId == cellItems.WrkId))
            {
                // HourColumnName must be the two-digit, zero-padded hour text. A value such as "7"
                // or "24" matches no case, so nothing is written and no error is raised. Each case
                // runs the WrkId lookup again rather than reusing an earlier result.
                switch (cellItems.HourStat.HourColumnName)
                {
                    case "00":
                        // Example: for a record with WrkId 12, HourColumnName "00" and stored stat
                        // S, the first row with WrkId 12 gets CrewHoursStatHistory.Hour00.HourStat
                        // set to S. The other 23 slots of that row stay as they were.
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour00.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "01":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour01.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "02":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour02.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "03":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour03.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "04":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour04.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "05":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour05.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "06":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour06.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "07":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour07.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "08":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour08.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "09":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour09.HourStat = cellItems.HourStat.HourStat;
                        break;

                    // From "10" upward the labels need no padding, but they still have to be
                    // exactly two characters long to match.
                    case "10":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour10.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "11":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour11.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "12":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour12.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "13":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour13.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "14":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour14.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "15":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour15.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "16":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour16.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "17":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour17.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "18":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour18.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "19":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour19.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "20":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour20.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "21":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour21.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "22":
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour22.HourStat = cellItems.HourStat.HourStat;
                        break;

                    case "23":
                        // "23" is the last slot. Together the cases cover the 24 hourly slots "00"
                        // through "23" and nothing beyond them.
                        CrewDailyHoursList.Where(x => x.WrkId == cellItems.WrkId).FirstOrDefault().CrewHoursStatHistory.Hour23.HourStat = cellItems.HourStat.HourStat;
                        break;
                }
            }
        }

        /// <summary>
        /// Applies a stat change to one selected grid cell. The text of the column header picks the
        /// hour slot on the row object. UpdateCellTemplate then receives a source stat and that
        /// slot's IsHourError flag, and its return value replaces the slot's HourStat.
        /// isMultipleSelect decides the source stat: the cell's own current stat when true, the
        /// _firstCellHourStat value when false.
        /// </summary>
        private void UpdateSelectedCellTemplate(GridViewCellInfo item, CrewMonthHistoryResponseViewModel cellItems, bool isMultipleSelect)
        {
            // Rows whose IsRowEnable is false are left untouched, even when the cell is part of
            // the selection.
            if (cellItems.IsRowEnable)
            {
                // The header object is compared through ToString. Only columns whose header text
                // is exactly "00" to "23" are affected, and a cell in any other column falls
                // through with no change.
                switch (item.Column.Header.ToString())
                {
                    case "00":
                        // Example: on a selected cell in column "00" with isMultipleSelect true,
                        // the call is UpdateCellTemplate(Hour00.HourStat, Hour00.IsHourError), so
                        // the cell's new stat comes from its own old stat. With isMultipleSelect
                        // false, the first argument is whatever _firstCellHourStat holds at call
                        // time. Every cell handled that way gets a stat derived from that same
                        // value.
                        cellItems.Hour00.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour00.HourStat : _firstCellHourStat, cellItems.Hour00.IsHourError);
                        break;

                    case "01":
                        cellItems.Hour01.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour01.HourStat : _firstCellHourStat, cellItems.Hour01.IsHourError);
                        break;

                    case "02":
                        cellItems.Hour02.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour02.HourStat : _firstCellHourStat, cellItems.Hour02.IsHourError);
                        break;

                    case "03":
                        cellItems.Hour03.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour03.HourStat : _firstCellHourStat, cellItems.Hour03.IsHourError);
                        break;

                    case "04":
                        cellItems.Hour04.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour04.HourStat : _firstCellHourStat, cellItems.Hour04.IsHourError);
                        break;

                    case "05":
                        cellItems.Hour05.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour05.HourStat : _firstCellHourStat, cellItems.Hour05.IsHourError);
                        break;

                    case "06":
                        cellItems.Hour06.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour06.HourStat : _firstCellHourStat, cellItems.Hour06.IsHourError);
                        break;

                    case "07":
                        cellItems.Hour07.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour07.HourStat : _firstCellHourStat, cellItems.Hour07.IsHourError);
                        break;

                    case "08":
                        cellItems.Hour08.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour08.HourStat : _firstCellHourStat, cellItems.Hour08.IsHourError);
                        break;

                    case "09":
                        cellItems.Hour09.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour09.HourStat : _firstCellHourStat, cellItems.Hour09.IsHourError);
                        break;

                    case "10":
                        // The same pattern applies in every case: the source stat and the error
                        // flag are both read from the slot that is then overwritten. The Hour
                        // property named in the case has to match the header label, or the wrong
                        // hour would be changed.
                        cellItems.Hour10.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour10.HourStat : _firstCellHourStat, cellItems.Hour10.IsHourError);
                        break;

                    case "11":
                        cellItems.Hour11.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour11.HourStat : _firstCellHourStat, cellItems.Hour11.IsHourError);
                        break;

                    case "12":
                        cellItems.Hour12.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour12.HourStat : _firstCellHourStat, cellItems.Hour12.IsHourError);
                        break;

                    case "13":
                        cellItems.Hour13.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour13.HourStat : _firstCellHourStat, cellItems.Hour13.IsHourError);
                        break;

                    case "14":
                        cellItems.Hour14.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour14.HourStat : _firstCellHourStat, cellItems.Hour14.IsHourError);
                        break;

                    case "15":
                        cellItems.Hour15.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour15.HourStat : _firstCellHourStat, cellItems.Hour15.IsHourError);
                        break;

                    case "16":
                        cellItems.Hour16.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour16.HourStat : _firstCellHourStat, cellItems.Hour16.IsHourError);
                        break;

                    case "17":
                        cellItems.Hour17.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour17.HourStat : _firstCellHourStat, cellItems.Hour17.IsHourError);
                        break;

                    case "18":
                        cellItems.Hour18.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour18.HourStat : _firstCellHourStat, cellItems.Hour18.IsHourError);
                        break;

                    case "19":
                        cellItems.Hour19.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour19.HourStat : _firstCellHourStat, cellItems.Hour19.IsHourError);
                        break;

                    case "20":
                        cellItems.Hour20.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour20.HourStat : _firstCellHourStat, cellItems.Hour20.IsHourError);
                        break;

                    case "21":
                        cellItems.Hour21.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour21.HourStat : _firstCellHourStat, cellItems.Hour21.IsHourError);
                        break;

                    case "22":
                        cellItems.Hour22.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour22.HourStat : _firstCellHourStat, cellItems.Hour22.IsHourError);
                        break;

                    case "23":
                        // IsHourError always comes from the target cell, even in single-select
                        // mode. The source stat may be shared by all the cells, while the error
                        // state passed to UpdateCellTemplate is still read from each cell on its
                        // own.
                        cellItems.Hour23.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour23.HourStat : _firstCellHourStat, cellItems.Hour23.IsHourError);
                        break;
                }
            }
        }
        #endregion Common Methods
    }
}
