/*
 * Builds an Excel-style export of the port task grid with the Telerik spreadsheet model, and
 * handles defects loaded into the task board. SetFleetHeaders writes a fixed block of vessel,
 * port-call and count details into rows 4 to 8. AddGroupHeaderRow, AddHeaderRow and AddDataRows
 * write merged group captions, column captions and one row per item, and SetFormatForColumn gives
 * each worksheet column the font, wrapping and alignment of the grid column at the same position.
 * The two header methods share one named workbook style, "GridHeaderRowStyle", and every size goes
 * through PointToPixelConverter. The rest creates the landing form and defect manager collections
 * once each, and turns each loaded defect into both a board card and a grid task item.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks
{
    public partial class PortTasksViewModel : BaseViewModel
    {
        #region " Private Methods"

        /// <summary>
        /// Writes one row of merged group captions from left to right, in the dictionary's
        /// enumeration order; each entry's Item1 is the caption and Item2 the number of columns it
        /// spans. A null or empty dictionary writes nothing, not even the row height.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet,
            int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                // 30.75 points becomes 41 pixels through PointToPixelConverter.
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

                CellStyle gridHeaderCellStyle;
                // The style is looked up by name if it already exists, so this method and
                // AddHeaderRow can both run on one workbook and share a single header style.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    gridHeaderCellStyle = workbook.Styles.Add("GridHeaderRowStyle",
                        CellStyleCategory.Custom, true);
                }
                else
                {
                    gridHeaderCellStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }

                // Formatting is applied to the registered style; the cells below pick it up by its
                // name, not through this variable.
                gridHeaderCellStyle = gridHeaderCellStyle.SetGridHeaderRowStyle();

                foreach (var item in groups)
                {
                    var startMergeCell = new CellIndex(startRowIndex, startColumnIndex);
                    // The assignment inside the argument moves startColumnIndex to the last column
                    // of the span. With a start of 0 and a span of 3, the merge covers columns 0
                    // to 2 and startColumnIndex becomes 2; a span of 1 gives a single-cell range.
                    var endMergeCell = new CellIndex(startRowIndex, (startColumnIndex = startColumnIndex + (item.Value.Item2 - 1)));

                    worksheet.Cells[startMergeCell, endMergeCell].SetValue(item.Value.Item1);
                    worksheet.Cells[startMergeCell, endMergeCell].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[startMergeCell, endMergeCell].SetFontSize(PointToPixelConverter(11));

                    // Value, style and font are set on the whole range before merging; the merged
                    // cell then shows the content of its top-left cell.
                    worksheet.Cells[startMergeCell, endMergeCell].Merge();

                    // Steps past the end of the span, so in the example above the next group
                    // starts at column 3.
                    startColumnIndex++;
                }

                // startRowIndex is a value parameter, so this increment does not reach the caller,
                // which has to advance its own row index.
                startRowIndex++;
            }
        }

        /// <summary>
        /// Formats worksheet columns 0 to columns.Count - 1 after the grid column with the same
        /// index, with no column offset, and returns the same worksheet so the call can be chained.
        /// </summary>
        public Worksheet SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            var fam = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));

            for (var i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fam);
                // "@" is the spreadsheet text format, so cell contents are shown as entered text
                // and are not reinterpreted as numbers or dates.
                worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[i].SetIsWrapped(true);
                // 8 points becomes about 10.67 pixels.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));

                var alignment = columns[i].TextAlignment;

                // Only Left and Right carry over as they are; any other grid alignment, such as
                // Center or Justify, becomes centered.
                if (alignment == TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (alignment == TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }

            return worksheet;
        }

        /// <summary>
        /// One pixel at 96 DPI is 0.75 point (72 points per inch), so dividing by 0.75 gives
        /// pixels: 30.75 gives 41 and 20.75 gives about 27.67.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            var i = point / 0.75;
            return i;
        }

        /// <summary>
        /// Fills a fixed layout in rows 4 to 8 and columns 0 to 4. Cell positions are hard-coded
        /// and do not depend on the index or list arguments.
        /// </summary>
        private void SetFleetHeaders(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items,
            IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[10].SetHeight(new RowHeight(PointToPixelConverter(35.50), true));

            // Each summary row follows the same pattern: the label is merged over columns 0 and 1,
            // bold 13-point text is set over columns 0 to 3, and extra values go into columns 2
            // and 3.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetFontSize(PointToPixelConverter(13));

            // Gives "Vessel Name - X" when _vesselName has any non-whitespace text, and the plain
            // caption "Vessel Name" otherwise.
            var vesselName = "Vessel Name";

            if (!string.IsNullOrWhiteSpace(_vesselName))
            {
                vesselName = $"{vesselName} - {_vesselName}";
            }

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetValue(vesselName);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            // Without header details, the IMO and type captions end with nothing after the dash
            // and the age shows 0. The cells run IMO in column 2, age in column 3 and type in
            // column 4, so the type cell lies outside the bold range 0 to 3.
            worksheet.Cells[new CellIndex(4, 2)].SetValue(
                "IMO - " + (_vesselHeaderDetails != null && _vesselHeaderDetails.VesselDetail != null
                    ? _vesselHeaderDetails.VesselDetail.Imo
                    : ""));

            worksheet.Cells[new CellIndex(4, 4)].SetValue(
                "Vessel Type -" + (_vesselHeaderDetails != null && _vesselHeaderDetails.VesselDetail != null
                    ? _vesselHeaderDetails.VesselDetail.Type
                    : ""));

            worksheet.Cells[new CellIndex(4, 3)].SetValue(
                "Vessel Age - " + (_vesselHeaderDetails != null && _vesselHeaderDetails.VesselDetail != null
                    ? _vesselHeaderDetails.VesselDetail.VesselAge
                    : 0));

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].Merge();
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 3)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 3)].SetFontSize(PointToPixelConverter(13));

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].SetValue("Port Name - " + PortHeaderDetails.FullPortName);
            // Port-call dates are written only when call details exist. Each caption text comes
            // from the details object, and a date with no value leaves the caption followed by " -
            // " and nothing more. Dates use the current culture's short date form.
            if (_portCallDetails != null)
            {
                worksheet.Cells[new CellIndex(5, 2)].SetValue(
                    _portCallDetails.EospDateHeader + " - " + Convert.ToString(_portCallDetails.EOSP.HasValue
                        ? _portCallDetails.EOSP.Value.ToShortDateString()
                        : ""));
                worksheet.Cells[new CellIndex(5, 3)].SetValue(
                    _portCallDetails.FaopDateHeader + " - " + Convert.ToString(_portCallDetails.Faop.HasValue
                        ? _portCallDetails.Faop.Value.ToShortDateString()
                        : ""));
            }

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 3)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 3)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].Merge();
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 3)].SetIsBold(true);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 3)].SetFontSize(PointToPixelConverter(13));

            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].SetValue(
                "Activity Name - " + PortHeaderDetails.ActivityName);
            if (_portCallDetails != null)
            {
                worksheet.Cells[new CellIndex(6, 2)].SetValue(
                   _portCallDetails.BerthDateHeader + " - " + Convert.ToString(_portCallDetails.Berthed.HasValue
                       ? _portCallDetails.Berthed.Value.ToShortDateString()
                       : ""));
                worksheet.Cells[new CellIndex(6, 3)].SetValue(
                    _portCallDetails.UnBerthDateHeader + " - " + Convert.ToString(_portCallDetails.UnBerthed.HasValue
                        ? _portCallDetails.UnBerthed.Value.ToShortDateString()
                        : ""));
            }

            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 3)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 3)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 1)].Merge();
            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 3)].SetIsBold(true);
            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 3)].SetFontSize(PointToPixelConverter(13));

            // The "Charter/Cruise No" caption is filled from OfficeName, or left empty when
            // PortHeaderDetails is null.
            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 1)].SetValue(
                "Charter/Cruise No - " + (PortHeaderDetails != null ? PortHeaderDetails.OfficeName : ""));

            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 3)].SetVerticalAlignment(
                RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 3)].SetHorizontalAlignment(
                RadHorizontalAlignment.Left);
            
            worksheet.Cells[new CellIndex(8, 0), new CellIndex(8, 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(8, 0), new CellIndex(8, 4)].SetFontSize(PointToPixelConverter(13));

            // The total is the TaskList count, or 0 when the list is null; the four status counts
            // come from the view model's count properties.
            worksheet.Cells[new CellIndex(8, 0)].SetValue("Total Activities - " + (TaskList != null ? TaskList.Count : 0));
            worksheet.Cells[new CellIndex(8, 1)].SetValue("Recommended - " + RecommendedItemCount);
            worksheet.Cells[new CellIndex(8, 2)].SetValue("Planned - " + PlannedItemCount);
            worksheet.Cells[new CellIndex(8, 3)].SetValue("In Progress - " + InProgressItemCount);
            worksheet.Cells[new CellIndex(8, 4)].SetValue("Completed - " + CompletedItemCount);

            worksheet.Cells[new CellIndex(8, 0), new CellIndex(8, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(8, 0), new CellIndex(8, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        /// <summary>
        /// Writes items[i] into row startRowIndex + i and columns[j] into column startColumnIndex +
        /// j. Each value comes from the column's GetValueForItem and is stored as a string; a null
        /// value becomes an empty string through Convert.ToString.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex,
            IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Unlike the header style, this style is added without first checking whether the name
            // already exists.
            var gridDataCellStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataCellStyle = gridDataCellStyle.SetGridDataRowStyle();

            for (var i = 0; i < items.Count; i++)
            {
                // 20 points is about 26.67 pixels per data row.
                worksheet.Rows[startRowIndex + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));

                for (var j = 0; j < columns.Count; j++)
                {
                    var currentValue = columns[j].GetValueForItem(items[i]);

                    var currentRowIndex = startRowIndex + i;
                    var currentColumnIndex = startColumnIndex + j;

                    // The header is compared with Equals, so only a header object equal to the
                    // string "GROUP ID" matches, and a TextBlock header never does. Matching
                    // values get a "V" prefix, so 12 is written as "V12".
                    if (columns[j].Header.Equals("GROUP ID"))
                    {
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetValue("V" + Convert.ToString(currentValue));
                    }
                    else
                    {
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetValue(Convert.ToString(currentValue));
                    }
                    worksheet.Cells[currentRowIndex, currentColumnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Writes one caption per column into row rowindex, starting at column 0. A TextBlock
        /// header gives its Text, and any other header gives its ToString result.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            const int startColumnIndex = 0;

            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

            CellStyle gridHeaderCellStyle;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeaderCellStyle = workbook.Styles.Add("GridHeaderRowStyle",
                    CellStyleCategory.Custom, true);
            }
            else
            {
                gridHeaderCellStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

            gridHeaderCellStyle = gridHeaderCellStyle.SetGridHeaderRowStyle();

            for (var i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, startColumnIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, startColumnIndex + i].SetValue(columns[i].Header.ToString());
                    // An "AGENT DETAILS" header keeps its caption but skips the header style, so
                    // that cell stays unstyled; this check runs only for headers that are not
                    // TextBlocks.
                    if (columns[i].Header.Equals("AGENT DETAILS"))
                    {
                        continue;
                    }
                }
                worksheet.Cells[rowindex, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }
        /// <summary>
        /// Creates the landing form collection only while _landingForm is null, and connects its
        /// refresh callback so the view model is told when loading ends.
        /// </summary>
        private void InitialiseLandingForm()
        {
            if (_landingForm != null) return;

            LandingForm = new PortPlanningLandingFormCollection(NavigationContext)
            {
                OnRefreshComplete = OnLandingFormRefeshComplete
            };
        }

        /// <summary>
        /// Same pattern for defects: the collection is built once, and
        /// OnDefectManagerRefreshComplete runs each time a refresh finishes.
        /// </summary>
        private void InitializeDefectManager()
        {
            if (_defectManager != null) return;

            DefectManager = new PortDefectManagerCollection(NavigationContext)
            {
                OnRefreshComplete = OnDefectManagerRefreshComplete
            };
        }

        /// <summary>
        /// Runs only when at least one defect is loaded and _tasks is set. Busy removal, the kanban
        /// header count update and command refresh after the if block run in every case, so the
        /// busy state ends even when nothing loaded.
        /// </summary>
        private void OnDefectManagerRefreshComplete()
        {
            if (_defectManager != null && _defectManager.Any() && _tasks != null)
            {
                foreach (var defectManager in _defectManager)
                {
                    // _categories[8] is the ninth category, so the list needs at least nine
                    // entries. The card also receives the permission read from the module's
                    // security key, and the state callback UpdateDefectManagerStates.
                    var defectCard = new DefectManagerPortTaskBoardCardModel(_categories[8].CategoryName, defectManager.DefectName, false,
                        VMService.ModuleService.GetSecurityKey("PortPlanning",
                            "B9D512A2-38D3-458E-85D8-EB5A4041B8E9").Permission)
                    {
                        CategoryName = _categories[8].CategoryName,
                        ShowCategoryIndicator = true,
                        State =
                            EnumsHelper.GetKeyValue(
                                GetDefectManagerState(defectManager.StatusId,
                                    defectManager.PosId)),
                        Title = defectManager.DefectName,
                        DefectManager = defectManager,
                        FilterStart = _filterstartDate,
                        FilterEnd = _filterendDate,
                        UpdateDefectManagerState = UpdateDefectManagerStates
                    };

                    // StateId and StatusId both hold that state key, ActivityStatus holds its
                    // description, and IsCompleted is true only when the state is Completed.
                    // ModuleSortOrder is set to 8 and StatusColor to KPI.Blue.
                    var defectManagerTask = new DefectManagerPortTaskItem(NavigationContext, defectManager)
                    {
                        StateId = EnumsHelper.GetKeyValue(GetDefectManagerState(defectManager.StatusId, defectManager.PosId)),
                        StatusId = EnumsHelper.GetKeyValue(GetDefectManagerState(defectManager.StatusId, defectManager.PosId)),
                        ActivityStatus = EnumsHelper.GetDescription(GetDefectManagerState(defectManager.StatusId,
                            defectManager.PosId)),
                        Status = defectManager.Status,
                        Title = defectManager.DefectName,
                        ModuleName = "Defect Manager",
                        IsCompleted = GetDefectManagerState(defectManager.StatusId, defectManager.PosId) == PortPlanningStatus.Completed,
                        StatusColor = KPI.Blue,
                        ModuleSortOrder = 8,
                        ItemNo = defectManager.DefectNumber,
                        DueDate = defectManager.OriginalDueDate
                    };

                    // Each defect goes into both TaskList, behind the grid, and Tasks, behind the
                    // board, so the two views show the same defects.
                    TaskList.Add(defectManagerTask);
                    Tasks.Add(defectCard);
                }
                // Registers the Defect Manager module with the collection's ItemsCount; it counts
                // as selected only when _moduleSelection exists and has the defect manager flag
                // set.
                AddModuleSelectionTemplate(_defectManager.ItemsCount, "Defect Manager", EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.PortPlanningModules.DefectManager),
             _moduleSelection != null && _moduleSelection.IsDefectManagerSelected);
                // Sorting runs after all defect items are added, so the new rows take their place
                // among the existing tasks.
                SortTaskGridByModuleSortOrder();
            }
            RemoveIsBusy();
            UpdateKanBanHeaderCount();
            RaiseCommandChanges();
        }
        #endregion
    }
}
