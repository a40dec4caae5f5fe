/*
 * Updates the hour status of one selected cell in a crew's monthly row. The clicked column's
 * header text, "00" through "23", picks the matching Hour property. The new status comes from
 * UpdateCellTemplate, given a source status and that hour's error flag. With a single selection,
 * every cell is driven from the shared _firstCellHourStat, so that field must already hold the
 * intended status before this is called. With multiple selection, each cell is driven from its own
 * current status instead.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls.GridView;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public partial class WorkAndRestCrewViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Writes back one hour slot's HourStat for the cell described by item. cellItems is the
        /// row's data object and isMultipleSelect chooses where the source status comes from.
        /// Nothing is returned, and at most one Hour property changes per call.
        /// </summary>
        private void UpdateSelectedCellTemplate(GridViewCellInfo item, CrewMonthHistoryResponseViewModel cellItems, bool isMultipleSelect)
        {
            // Rows whose IsRowEnable is false are skipped entirely, so no hour in a disabled row
            // can change here, whatever the selection mode.
            if (cellItems.IsRowEnable)
            {
                // Dispatch is on the header's text, not on a column index, so renaming or
                // reformatting a header breaks the mapping. A header such as "0", "24" or any
                // non-hour column text matches no case and the call does nothing.
                switch (item.Column.Header.ToString())
                {
                    // Example: for column "00" with isMultipleSelect false and _firstCellHourStat
                    // equal to S, Hour00.HourStat becomes UpdateCellTemplate(S,
                    // Hour00.IsHourError). With isMultipleSelect true it becomes
                    // UpdateCellTemplate(Hour00.HourStat, Hour00.IsHourError), deriving from the
                    // cell's own old value.
                    case "00":
                        cellItems.Hour00.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour00.HourStat : this._firstCellHourStat, cellItems.Hour00.IsHourError);
                        break;
                    // Every case repeats the same pattern for its own hour. The Hour property read
                    // for the source status, the error flag and the property written must all be
                    // the same slot, or one hour would take another's status.
                    case "01":
                        cellItems.Hour01.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour01.HourStat : this._firstCellHourStat, cellItems.Hour01.IsHourError);
                        break;
                    case "02":
                        cellItems.Hour02.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour02.HourStat : this._firstCellHourStat, cellItems.Hour02.IsHourError);
                        break;
                    case "03":
                        cellItems.Hour03.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour03.HourStat : this._firstCellHourStat, cellItems.Hour03.IsHourError);
                        break;
                    case "04":
                        cellItems.Hour04.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour04.HourStat : this._firstCellHourStat, cellItems.Hour04.IsHourError);
                        break;
                    case "05":
                        cellItems.Hour05.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour05.HourStat : this._firstCellHourStat, cellItems.Hour05.IsHourError);
                        break;
                    case "06":
                        cellItems.Hour06.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour06.HourStat : this._firstCellHourStat, cellItems.Hour06.IsHourError);
                        break;
                    case "07":
                        cellItems.Hour07.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour07.HourStat : this._firstCellHourStat, cellItems.Hour07.IsHourError);
                        break;
                    // The error flag passed is always the target hour's own IsHourError, even when
                    // the source status comes from the first selected cell. This lets
                    // UpdateCellTemplate account for an error on the cell being changed.
                    case "08":
                        cellItems.Hour08.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour08.HourStat : this._firstCellHourStat, cellItems.Hour08.IsHourError);
                        break;
                    case "09":
                        cellItems.Hour09.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour09.HourStat : this._firstCellHourStat, cellItems.Hour09.IsHourError);
                        break;
                    case "10":
                        cellItems.Hour10.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour10.HourStat : this._firstCellHourStat, cellItems.Hour10.IsHourError);
                        break;
                    case "11":
                        cellItems.Hour11.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour11.HourStat : this._firstCellHourStat, cellItems.Hour11.IsHourError);
                        break;
                    case "12":
                        cellItems.Hour12.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour12.HourStat : this._firstCellHourStat, cellItems.Hour12.IsHourError);
                        break;
                    case "13":
                        cellItems.Hour13.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour13.HourStat : this._firstCellHourStat, cellItems.Hour13.IsHourError);
                        break;
                    case "14":
                        cellItems.Hour14.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour14.HourStat : this._firstCellHourStat, cellItems.Hour14.IsHourError);
                        break;
                    // In multiple-selection mode a cell's result depends only on its own prior
                    // status and error flag. Applying the call to several cells therefore needs no
                    // particular order among them.
                    case "15":
                        cellItems.Hour15.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour15.HourStat : this._firstCellHourStat, cellItems.Hour15.IsHourError);
                        break;
                    case "16":
                        cellItems.Hour16.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour16.HourStat : this._firstCellHourStat, cellItems.Hour16.IsHourError);
                        break;
                    case "17":
                        cellItems.Hour17.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour17.HourStat : this._firstCellHourStat, cellItems.Hour17.IsHourError);
                        break;
                    case "18":
                        cellItems.Hour18.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour18.HourStat : this._firstCellHourStat, cellItems.Hour18.IsHourError);
                        break;
                    case "19":
                        cellItems.Hour19.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour19.HourStat : this._firstCellHourStat, cellItems.Hour19.IsHourError);
                        break;
                    case "20":
                        cellItems.Hour20.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour20.HourStat : this._firstCellHourStat, cellItems.Hour20.IsHourError);
                        break;
                    case "21":
                        cellItems.Hour21.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour21.HourStat : this._firstCellHourStat, cellItems.Hour21.IsHourError);
                        break;
                    case "22":
                        cellItems.Hour22.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour22.HourStat : this._firstCellHourStat, cellItems.Hour22.IsHourError);
                        break;
                    // "23" is the last hour column handled. Any column after it, or any header
                    // outside "00" to "23", falls through the switch with no default branch and
                    // leaves the row unchanged.
                    case "23":
                        cellItems.Hour23.HourStat = UpdateCellTemplate(isMultipleSelect ? cellItems.Hour23.HourStat : this._firstCellHourStat, cellItems.Hour23.IsHourError);
                        break;
                }
            }
        }
    }
}
