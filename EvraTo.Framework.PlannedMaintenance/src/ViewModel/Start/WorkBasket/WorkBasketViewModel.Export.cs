/*
 * Builds a spreadsheet export of the work basket grid with the Telerik spreadsheet model and holds
 * a few navigation and command helpers. SetHeaderDetail fills a fixed report block in rows 4 to 10
 * with the title, vessel, date range, vessel details and system area. AddHeaderRow writes the
 * column captions on row 12, and AddDataRows writes one row per item beneath it. All sizes are
 * given in points and pass through PointToPixelConverter. SetCulture and RestoreCulture share
 * cultureToRestore, so a restore undoes only a culture change that SetCulture actually made; the
 * thread culture also decides how every "{0:d}" date in the sheet is written.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    #region using directives
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;

    using CommonServiceLocator;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;

    using Telerik.Windows.Documents.Spreadsheet.Utilities;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
    using Telerik.Windows.Data;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    using EvraTo.Framework.Resource.Controls;
    using EvraTo.Framework.Resource.Helpers;
    #endregion

    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        #region private methods

        /// <summary>
        /// Writes one caption per grid column into row 12, shifted right by
        /// numberOfGroupDescriptors so captions line up with data placed after the group columns.
        /// For example, with 2 group descriptors and 3 columns the captions land in columns 2, 3
        /// and 4. A TextBlock header contributes its Text, and any other header contributes its
        /// ToString result.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            var columnStartIndex = numberOfGroupDescriptors;
            // 30.75 points divided by 0.75 gives a row height of 41 pixels.
            worksheet.Rows[12].SetHeight(new RowHeight(this.PointToPixelConverter(30.75), true));
            // The style is registered on the workbook under the name "GridHeaderRowStyle", and
            // each caption cell refers to it by that name in the loop below rather than by this
            // variable.
            CellStyle style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            style = EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.SetGridHeaderRowStyle(style);
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[12, columnStartIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[12, columnStartIndex + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[12, columnStartIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Lays out the report block above the grid, with most positions counted back from
        /// columns.Count so the block stretches to the grid's width. With 10 columns, the title
        /// merges columns 0 to 5 of row 4, "Vessel" sits in column 6 and the vessel name spans 7 to
        /// 9. On row 5, "From" is in column 6, the start date in 7, "To" in 8 and the end date in
        /// 9. Fewer than 5 columns would make columns.Count - 5 negative.
        /// </summary>
        private void SetHeaderDetail(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(this.PointToPixelConverter(20.75), true));

            // 80 points convert to about 106.7 pixels, and the 100 points used for columns 5 and 7
            // convert to about 133.3 pixels.
            worksheet.Columns[0].SetWidth(new ColumnWidth(this.PointToPixelConverter(80), false));
            worksheet.Columns[0].SetWidth(new ColumnWidth(this.PointToPixelConverter(80), false));
            worksheet.Columns[5].SetWidth(new ColumnWidth(this.PointToPixelConverter(100), false));
            worksheet.Columns[7].SetWidth(new ColumnWidth(this.PointToPixelConverter(100), false));

            // The merge, font, value and alignment calls all target the same range, so the title
            // is one bold cell spanning the left part of row 4.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 5)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 5)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 5)].SetFontSize(this.PointToPixelConverter(11));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 5)].SetValue("WORK BASKET LISTING");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 5)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 5)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(4, columns.Count - 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, columns.Count - 4)].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(4, columns.Count - 4)].SetValue("Vessel");
            worksheet.Cells[new CellIndex(4, columns.Count - 4)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, columns.Count - 4)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(5, columns.Count - 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, columns.Count - 4)].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(5, columns.Count - 4)].SetValue("From");
            worksheet.Cells[new CellIndex(5, columns.Count - 4)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, columns.Count - 4)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(5, columns.Count - 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, columns.Count - 2)].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(5, columns.Count - 2)].SetValue("To");
            worksheet.Cells[new CellIndex(5, columns.Count - 2)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, columns.Count - 2)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

            // The fourth CellBorders argument is the bottom edge, so this rule draws a black line
            // under row 5 across every grid column, closing off the title and date area.
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, columns.Count - 1)].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));

            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].Merge();
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].SetIsBold(true);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].SetValue("Vessel Details");
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

            // Labels in rows 7 and 8 are written on every call; their values are filled further
            // down only when vessel details exist, so without them the labels stand next to empty
            // cells.
            worksheet.Cells[7, 0].SetIsBold(true);
            worksheet.Cells[7, 0].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[7, 0].SetValue("IMO Number");
            worksheet.Cells[7, 0].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
            worksheet.Cells[7, 0].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

            worksheet.Cells[7, 4].SetIsBold(true);
            worksheet.Cells[7, 4].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[7, 4].SetValue("Type");
            worksheet.Cells[7, 4].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
            worksheet.Cells[7, 4].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

            worksheet.Cells[8, 0].SetIsBold(true);
            worksheet.Cells[8, 0].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[8, 0].SetValue("Built");
            worksheet.Cells[8, 0].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
            worksheet.Cells[8, 0].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

            worksheet.Cells[8, 4].SetIsBold(true);
            worksheet.Cells[8, 4].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[8, 4].SetValue("Age");
            worksheet.Cells[8, 4].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
            worksheet.Cells[8, 4].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

            // Draws the same bottom rule under row 8, separating the vessel details from the
            // system area line.
            worksheet.Cells[new CellIndex(8, 0), new CellIndex(8, columns.Count - 1)].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));

            worksheet.Cells[10, 0].SetIsBold(true);
            worksheet.Cells[10, 0].SetFontSize(this.PointToPixelConverter(10));
            worksheet.Cells[10, 0].SetValue("System Area");
            worksheet.Cells[10, 0].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
            worksheet.Cells[10, 0].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

            // The system area text is written only when _breadCrumbString is set. It is merged
            // from column 1 to the last grid column so a long path has room on a single row.
            if (_breadCrumbString != null)
            {
                worksheet.Cells[new CellIndex(10, 1), new CellIndex(10, columns.Count - 1)].Merge();
                worksheet.Cells[10, 1].SetIsBold(false);
                worksheet.Cells[10, 1].SetFontSize(this.PointToPixelConverter(8));
                worksheet.Cells[10, 1].SetValue(_breadCrumbString);
                worksheet.Cells[10, 1].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
                worksheet.Cells[10, 1].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);
            }

            // The From and To values need both the filter view and its filter. "{0:d}" uses the
            // short date pattern of the current thread culture, which SetCulture may have
            // switched, and a null date formats as an empty string.
            if (this.WorkBasketFilterView != null && this.WorkBasketFilterView.Filter != null)
            {
                worksheet.Cells[new CellIndex(5, columns.Count - 3)].SetFontSize(this.PointToPixelConverter(9));
                worksheet.Cells[new CellIndex(5, columns.Count - 3)].SetValue(string.Format("{0:d}", this.WorkBasketFilterView.Filter.StartDate));
                worksheet.Cells[new CellIndex(5, columns.Count - 3)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(5, columns.Count - 3)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(5, columns.Count - 1)].SetFontSize(this.PointToPixelConverter(9));
                worksheet.Cells[new CellIndex(5, columns.Count - 1)].SetValue(string.Format("{0:d}", this.WorkBasketFilterView.Filter.EndDate));
                worksheet.Cells[new CellIndex(5, columns.Count - 1)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(5, columns.Count - 1)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);
            }

            // Vessel values are written only when VesselHeaderDetail and its VesselDetail are both
            // present. The name shown in row 4 comes from _vesselName, not from VesselDetail.
            if (this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null)
            {
                worksheet.Cells[new CellIndex(4, columns.Count - 3), new CellIndex(4, columns.Count - 1)].Merge();
                worksheet.Cells[new CellIndex(4, columns.Count - 3)].SetFontSize(this.PointToPixelConverter(9));
                worksheet.Cells[new CellIndex(4, columns.Count - 3)].SetValue(_vesselName);
                worksheet.Cells[new CellIndex(4, columns.Count - 3)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(4, columns.Count - 3)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

                // Columns 1 to 2 are merged for each value so it has room before the Type and Age
                // labels in column 4.
                worksheet.Cells[new CellIndex(7, 1), new CellIndex(7, 2)].Merge();
                worksheet.Cells[7, 1].SetIsBold(false);
                worksheet.Cells[7, 1].SetFontSize(this.PointToPixelConverter(10));
                worksheet.Cells[7, 1].SetValue(this.VesselHeaderDetail.VesselDetail.Imo);
                worksheet.Cells[7, 1].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
                worksheet.Cells[7, 1].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(7, 5), new CellIndex(7, 6)].Merge();
                worksheet.Cells[7, 5].SetIsBold(false);
                worksheet.Cells[7, 5].SetFontSize(this.PointToPixelConverter(10));
                worksheet.Cells[7, 5].SetValue(this.VesselHeaderDetail.VesselDetail.Type);
                worksheet.Cells[7, 5].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Center);
                worksheet.Cells[7, 5].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(8, 1), new CellIndex(8, 2)].Merge();
                worksheet.Cells[8, 1].SetIsBold(false);
                worksheet.Cells[8, 1].SetFontSize(this.PointToPixelConverter(10));
                worksheet.Cells[8, 1].SetValue(string.Format("{0:d}", this.VesselHeaderDetail.VesselDetail.VesselBuiltDate));
                worksheet.Cells[8, 1].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
                worksheet.Cells[8, 1].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);

                worksheet.Cells[8, 5].SetIsBold(false);
                worksheet.Cells[8, 5].SetFontSize(this.PointToPixelConverter(10));
                worksheet.Cells[8, 5].SetValue(this.VesselHeaderDetail.VesselDetail.VesselAge + " years");
                worksheet.Cells[8, 5].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
                worksheet.Cells[8, 5].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// Writes each item as one row, taking every cell value from the column's own
        /// GetValueForItem so the export matches what the grid binds. The target row is
        /// startRowIndex + i + 12. With startRowIndex 1, the first item lands on row 13, directly
        /// under the caption row, which is also the row whose height is set to 20 points, about
        /// 26.7 pixels. When items is null, only the style is registered and no rows are written.
        /// </summary>
        private void AddDataRows(Workbook workbook, Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = EvraTo.Framework.Resource.Helpers.SpreadsheetHelper.SetGridDataRowStyle(style);
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    worksheet.Rows[13 + i].SetHeight(new RowHeight(this.PointToPixelConverter(20), true));
                    for (int j = 0; j < columns.Count; j++)
                    {
                        // The value is read per item and per column, so the columns list decides
                        // both the order and the number of cells in each row.
                        var valueColumn = columns[j].GetValueForItem(items[i]);
                        var rowIndex = startRowIndex + i + 12;
                        var colIndex = startColumnIndex + j;
                        // A boxed nullable DateTime is either a plain DateTime or null. This test
                        // therefore matches any actual date, which is written in short date form,
                        // while a null value falls through and becomes an empty string.
                        if (valueColumn is DateTime?)
                        {
                            worksheet.Cells[rowIndex, colIndex].SetValue(string.Format("{0:d}", valueColumn));
                        }
                        else
                        {
                            // Values that are not dates are written as their ToString text, and
                            // nulls become empty cells.
                            worksheet.Cells[rowIndex, colIndex].SetValue(valueColumn == null ? string.Empty : valueColumn.ToString());
                        }

                        worksheet.Cells[rowIndex, colIndex].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// At 96 pixels per inch and 72 points per inch, one point is 4/3 of a pixel, so dividing
        /// by 0.75 converts points to pixels. For example, 30 points gives 40 pixels.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return ((point / 0.75));
        }

        private void SetCulture()
        {
            // Change the CurrentCulture property of the thread to correspond to the current culture of the control.
            // In certain cases (e.g. when the FormatString contains day of week) the GlobalizationManager.CurrentCulture
            // should match the way the string is displayed to preserve WYSWYG expirience.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                // The culture comes from the grid's Language via GetSpecificCulture, so a neutral
                // language resolves to a specific culture that has date formats.
                CultureInfo culture = null;
                culture = dataGrid.Language.GetSpecificCulture();

                // The switch happens only when the culture name differs, compared
                // case-insensitively. When the names already match, cultureToRestore stays null
                // and RestoreCulture does nothing.
                if (!System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals(culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // The previous culture is saved before the change so RestoreCulture can put it
                    // back.
                    this.cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        private void RestoreCulture()
        {
            // Restore the CurrentCulture property to its initial value.
            if (this.cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = this.cultureToRestore;
                // Clearing the field makes a second RestoreCulture call a no-op, and lets a later
                // SetCulture record a fresh value.
                this.cultureToRestore = null;
            }
        }

        /// <summary>
        /// Forwards the parameters to the environmental management browse page navigation. A null
        /// dictionary means no navigation takes place.
        /// </summary>
        private void NavigateToBrowsePageStartView(Dictionary<string, object> parameters)
        {
            if (parameters != null)
            {
                this.VMService.ModuleNavigationService.EnvironmentalManagement.EnvironmentalManagementNavigationBrowsePage(parameters);
            }
        }

        /// <summary>
        /// Only assigns SelectedWorkOrder, so anything that follows a selection happens through
        /// that property's setter.
        /// </summary>
        private void NavigateShowWorkOrderDetail(WorkBasketJobDetailViewModel selectedWorkOrder)
        {
            this.SelectedWorkOrder = selectedWorkOrder;
        }

        /// <summary>
        /// Returns true only when a filter view and its filter both exist and ShowAllScheduleTask
        /// is false. A missing filter therefore gives false rather than throwing.
        /// </summary>
        private bool CanToggleGanttChart()
        {
            return this.WorkBasketFilterView != null && this.WorkBasketFilterView.Filter != null && !this.WorkBasketFilterView.Filter.ShowAllScheduleTask;
        }

        #endregion
    }
}
