/*
 * Maps a selected grid cell to the matching hour slot of a crew row and recomputes that slot's
 * state. UpdateSelectedCellTemplate picks one of the row's 24 hour properties from the column
 * header text and hands it to UpdateHourStat. UpdateHourStat assigns the result of
 * UpdateCellTemplate as the slot's new HourStat. Which state it passes in depends on whether
 * several cells were selected or just the first one's state is applied.
 */
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows.Media.Media3D;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {
        #region Private Methods


        /// <summary>
        /// Handles a single cell, so a multi-cell selection needs one call per GridViewCellInfo,
        /// each with its own row view model in cellItems.
        /// </summary>
        private void UpdateSelectedCellTemplate(GridViewCellInfo item, CrewMonthHistoryResponseViewModel cellItems, bool isMultipleSelect)
        {
            // Only a true IsRowEnable lets the cell change, so rows whose value is false, or null
            // if the property is nullable, are left exactly as they were.
            if (cellItems.IsRowEnable == true)
            {
                // Column and Header must be non-null here. The match is on exact two-digit text,
                // so a header such as "8" or "24" finds no case.
                switch (item.Column.Header.ToString())
                {
                    case "00":
                        UpdateHourStat(cellItems.Hour00, isMultipleSelect);
                        break;
                    case "01":
                        UpdateHourStat(cellItems.Hour01, isMultipleSelect);
                        break;
                    case "02":
                        UpdateHourStat(cellItems.Hour02, isMultipleSelect);
                        break;
                    case "03":
                        UpdateHourStat(cellItems.Hour03, isMultipleSelect);
                        break;
                    case "04":
                        UpdateHourStat(cellItems.Hour04, isMultipleSelect);
                        break;
                    case "05":
                        UpdateHourStat(cellItems.Hour05, isMultipleSelect);
                        break;
                    case "06":
                        UpdateHourStat(cellItems.Hour06, isMultipleSelect);
                        break;
                    case "07":
                        UpdateHourStat(cellItems.Hour07, isMultipleSelect);
                        break;
                    case "08":
                        UpdateHourStat(cellItems.Hour08, isMultipleSelect);
                        break;
                    case "09":
                        UpdateHourStat(cellItems.Hour09, isMultipleSelect);
                        break;
                    case "10":
                        UpdateHourStat(cellItems.Hour10, isMultipleSelect);
                        break;
                    case "11":
                        UpdateHourStat(cellItems.Hour11, isMultipleSelect);
                        break;
                    case "12":
                        UpdateHourStat(cellItems.Hour12, isMultipleSelect);
                        break;
                    case "13":
                        UpdateHourStat(cellItems.Hour13, isMultipleSelect);
                        break;
                    case "14":
                        UpdateHourStat(cellItems.Hour14, isMultipleSelect);
                        break;
                    case "15":
                        UpdateHourStat(cellItems.Hour15, isMultipleSelect);
                        break;
                    case "16":
                        UpdateHourStat(cellItems.Hour16, isMultipleSelect);
                        break;
                    case "17":
                        UpdateHourStat(cellItems.Hour17, isMultipleSelect);
                        break;
                    case "18":
                        UpdateHourStat(cellItems.Hour18, isMultipleSelect);
                        break;
                    case "19":
                        UpdateHourStat(cellItems.Hour19, isMultipleSelect);
                        break;
                    case "20":
                        UpdateHourStat(cellItems.Hour20, isMultipleSelect);
                        break;
                    case "21":
                        UpdateHourStat(cellItems.Hour21, isMultipleSelect);
                        break;
                    case "22":
                        UpdateHourStat(cellItems.Hour22, isMultipleSelect);
                        break;
                    case "23":
                        UpdateHourStat(cellItems.Hour23, isMultipleSelect);
                        break;
                    // Headers outside "00" to "23", such as a label or date column, change
                    // nothing.
                    default: break;
                }
            }
        }

        private void UpdateHourStat(CrewHourStateViewModel hour, bool isMultipleSelect)
        {
            // A missing hour slot is skipped, and a slot already in the Error state keeps that
            // state rather than being recomputed.
            if (hour != null && hour.HourStat != WorkAndRestHourState.Error)
            {

                // With isMultipleSelect true, each cell passes its own current HourStat. Otherwise
                // every cell passes _firstCellHourStat. For example, selecting hours 08 and 09
                // with the flag false sends the same first-cell state for both, so the two slots
                // end up with whatever UpdateCellTemplate returns for that state and each slot's
                // own IsHourError.
                hour.HourStat = UpdateCellTemplate(isMultipleSelect ? hour.HourStat : _firstCellHourStat, hour.IsHourError);
            }
        }
        #endregion
    }
}
