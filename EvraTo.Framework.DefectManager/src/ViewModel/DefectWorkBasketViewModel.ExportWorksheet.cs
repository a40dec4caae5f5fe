/*
 * Builds the worksheet for exporting the defect basket grid with the Telerik spreadsheet model.
 * SetHeaderDetail writes a fixed header block in rows 4 to 10: the title, vessel, date range,
 * vessel details and system area. AddHeaderRow writes the column captions in row 12, and
 * AddDataRows writes one row per item from row 13 on. SetFormatForColumn sets font, text format
 * and alignment for the columns. SetCulture and RestoreCulture share the cultureToRestore field,
 * so a culture switched for the export is put back only when RestoreCulture runs after SetCulture.
 * The file also refreshes report command states and the defect listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Marine;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Controls;
using System.Threading;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using Telerik.Windows.Controls;
using System.Collections;
using Telerik.Windows.Documents.Spreadsheet.History;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml;
using System.Windows.Media;
using Telerik.Windows.Documents.Core.Colors;
using Color = System.Windows.Media.Color;
using TextAlignment = System.Windows.TextAlignment;
using Telerik.Windows.Documents.Fixed.Model.Resources;
using Telerik.Windows.Documents.Spreadsheet.Theming;
using EvraTo.Framework.Resource.Helpers;
using System.Windows.Forms;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectWorkBasketViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Lays out the header block at fixed cell positions, with rows and columns zero-based.
        /// Merged ranges that end at columns.Count - 1 stretch with the grid width; with 10
        /// columns, for example, the vessel name spans columns 5 to 9. Vessel values and filter
        /// dates are written only when their sources are present, so the labels can appear without
        /// values.
        /// </summary>
        private void SetHeaderDetail(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            RowSelection worksheetRow = worksheet.Rows[4];
            // Sizes are given in points and converted to pixels; 20.75 pt becomes about 27.67 px.
            worksheetRow.SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            ColumnSelection worksheetColumn = worksheet.Columns[0];
            worksheetColumn.SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
            ColumnSelection worksheetColumn5 = worksheet.Columns[5];
            worksheetColumn5.SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
            ColumnSelection worksheetColumn7 = worksheet.Columns[7];
            worksheetColumn7.SetWidth(new ColumnWidth(PointToPixelConverter(100), false));

            // Title spans the first four columns of row 4, to the left of the "Vessel" label in
            // column 4.
            CellRange cellRange = new CellRange(4, 0, 4, 3);
            worksheet.Cells[cellRange].Merge();
            worksheet.Cells[cellRange].SetIsBold(true);
            worksheet.Cells[cellRange].SetFontSize(PointToPixelConverter(11));
            worksheet.Cells[cellRange].SetValue("DEFECT BASKET LISTING");
            worksheet.Cells[cellRange].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[cellRange].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            CellRange cellRange4 = new CellRange(4, 4, 4, 4);
            worksheet.Cells[cellRange4].SetIsBold(true);
            worksheet.Cells[cellRange4].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[cellRange4].SetValue("Vessel");
            worksheet.Cells[cellRange4].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[cellRange4].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            CellRange cellRange5 = new CellRange(5, 4, 5, 4);
            worksheet.Cells[cellRange5].SetIsBold(true);
            worksheet.Cells[cellRange5].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[cellRange5].SetValue("From");
            worksheet.Cells[cellRange5].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[cellRange5].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            CellRange cellRange6 = new CellRange(5, 6, 5, 6);
            worksheet.Cells[cellRange6].SetIsBold(true);
            worksheet.Cells[cellRange6].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[cellRange6].SetValue("To");
            worksheet.Cells[cellRange6].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[cellRange6].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            // A black bottom border under row 5 visually separates the title and date range from
            // the vessel details below.
            CellRange cellRange7 = new CellRange(5, 0, 5, columns.Count - 1);
            worksheet.Cells[cellRange7].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));

            // Unlike the other ranges, this merge ends at columns.Count rather than columns.Count
            // - 1, so it reaches one column further.
            CellRange overViewCellRange = new CellRange(6, 0, 6, columns.Count);
            worksheet.Cells[overViewCellRange].Merge();
            worksheet.Cells[overViewCellRange].SetIsBold(true);
            worksheet.Cells[overViewCellRange].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[overViewCellRange].SetValue("Vessel Details");
            worksheet.Cells[overViewCellRange].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[overViewCellRange].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[7, 0].SetIsBold(true);
            worksheet.Cells[7, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 0].SetValue("IMO Number");
            worksheet.Cells[7, 0].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[7, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[7, 4].SetIsBold(true);
            worksheet.Cells[7, 4].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 4].SetValue("Type");
            worksheet.Cells[7, 4].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 4].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[8, 0].SetIsBold(true);
            worksheet.Cells[8, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 0].SetValue("Built");
            worksheet.Cells[8, 0].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[8, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[8, 4].SetIsBold(true);
            worksheet.Cells[8, 4].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 4].SetValue("Age");
            worksheet.Cells[8, 4].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[8, 4].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            // Bottom border under row 8 closes the vessel details block before the system area in
            // row 10.
            CellRange cellRange8 = new CellRange(8, 0, 8, columns.Count - 1);
            worksheet.Cells[cellRange8].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));

            worksheet.Cells[10, 0].SetIsBold(true);
            worksheet.Cells[10, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[10, 0].SetValue("System Area");
            worksheet.Cells[10, 0].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[10, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            // The system area value is merged across the rest of row 10 only when a path exists,
            // so the "System Area" label can stand alone.
            if (!String.IsNullOrEmpty(SystemAreaPath))
            {
                CellRange cellRange10 = new CellRange(10, 1, 10, columns.Count - 1);
                worksheet.Cells[cellRange10].Merge();
                worksheet.Cells[10, 1].SetIsBold(false);
                worksheet.Cells[10, 1].SetFontSize(PointToPixelConverter(8));
                worksheet.Cells[10, 1].SetValue(SystemAreaPath);
                worksheet.Cells[10, 1].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[10, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }

            if (DefectsFilterView != null && DefectsFilterView.Filter != null)
            {
                // The "{0:d}" short date pattern follows the current thread culture, which
                // SetCulture may have switched; a null date formats as an empty string.
                worksheet.Cells[5, 5].SetFontSize(PointToPixelConverter(9));
                worksheet.Cells[5, 5].SetValue(String.Format("{0:d}", DefectsFilterView.Filter.StartDate));
                worksheet.Cells[5, 5].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[5, 5].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[5, 7].SetFontSize(PointToPixelConverter(9));
                worksheet.Cells[5, 7].SetValue(String.Format("{0:d}", DefectsFilterView.Filter.EndDate));
                worksheet.Cells[5, 7].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[5, 7].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }

            if (VesselHeaderDetail != null)
            {
                // The vessel name goes into column 5, next to the "Vessel" label in column 4, and
                // the merge spans the rest of row 4.
                CellRange cellRange9 = new CellRange(4, 5, 4, columns.Count - 1);
                worksheet.Cells[cellRange9].Merge();
                worksheet.Cells[4, 5].SetFontSize(PointToPixelConverter(9));
                worksheet.Cells[4, 5].SetValue(_vesselHeaderDetail.VesselDetail.Name);
                worksheet.Cells[4, 5].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[4, 5].SetHorizontalAlignment(RadHorizontalAlignment.Left);


                CellRange cellRange10 = new CellRange(7, 1, 7, 2);
                worksheet.Cells[cellRange10].Merge();
                worksheet.Cells[7, 1].SetIsBold(false);
                worksheet.Cells[7, 1].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[7, 1].SetValue(_vesselHeaderDetail != null ? _vesselHeaderDetail.VesselDetail.Imo : "");
                worksheet.Cells[7, 1].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[7, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                CellRange cellRange11 = new CellRange(7, 5, 7, 6);
                worksheet.Cells[cellRange11].Merge();
                worksheet.Cells[7, 5].SetIsBold(false);
                worksheet.Cells[7, 5].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[7, 5].SetValue(_vesselHeaderDetail != null ? _vesselHeaderDetail.VesselDetail.Type : "");
                worksheet.Cells[7, 5].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[7, 5].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                CellRange cellRange12 = new CellRange(8, 1, 8, 2);
                worksheet.Cells[cellRange12].Merge();
                worksheet.Cells[8, 1].SetIsBold(false);
                worksheet.Cells[8, 1].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[8, 1].SetValue(_vesselHeaderDetail != null ? String.Format("{0:d}", _vesselHeaderDetail.VesselDetail.VesselBuiltDate) : "");
                worksheet.Cells[8, 1].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[8, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[8, 5].SetIsBold(false);
                worksheet.Cells[8, 5].SetFontSize(PointToPixelConverter(10));
                // Age is written as text with a " years" suffix, for example "12 years".
                worksheet.Cells[8, 5].SetValue(_vesselHeaderDetail != null ? _vesselHeaderDetail.VesselDetail.VesselAge.ToString() + " years" : "");
                worksheet.Cells[8, 5].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[8, 5].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// Writes one caption per column into row 12, shifted right by numberOfGroupDescriptors so
        /// the captions sit after any group columns. With 2 descriptors, column 0's caption goes to
        /// cell (12, 2).
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            int startCellIndex = numberOfGroupDescriptors;
            RowSelection worksheetRow = worksheet.Rows[12];
            worksheetRow.SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            
            // Registers a custom named style in the workbook, which SpreadsheetHelper then fills
            // in; the cells refer to it by name.
            CellStyle headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header contributes its Text. Any other header object is written
                // through ToString, so a non-null header is expected here.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[12, startCellIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[12, startCellIndex + i].SetValue((columns[i].Header).ToString());
                }

                worksheet.Cells[12, startCellIndex + i].SetStyleName("GridHeaderRowStyle");

            }
        }

        /// <summary>
        /// Writes each item's value for each column. The target row is startRowIndex + i + 12,
        /// while the height is set on row 13 + i; the two match when startRowIndex is 1, so that
        /// the first item lands in row 13 under the header row.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle dataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            dataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(dataRowStyle);

            for (int i = 0; i < items.Count; i++)
            {
                worksheet.Rows[13 + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int ii = 0; ii < columns.Count; ii++)
                {
                    // Values come from the bound column for each item, so the export follows the
                    // grid's column bindings rather than the item type.
                    object o = columns[ii].GetValueForItem(items[i]);
                    int rowIndex = startRowIndex + i + 12;
                    int columnIndex = startColumnIndex + ii;

                    // A boxed DateTime matches DateTime?, and a null value does not, so nulls fall
                    // through to the empty-string branch. Dates are written as short-date text in
                    // the current culture.
                    if (o is DateTime?)
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(String.Format("{0:d}", o));
                    }
                    else if (o is Boolean)
                    {
                        // Booleans become "Yes" or "No" rather than True/False.
                        if ((bool)o)
                        {
                            worksheet.Cells[rowIndex, columnIndex].SetValue("Yes");
                        }
                        else
                        {
                            worksheet.Cells[rowIndex, columnIndex].SetValue("No");
                        }
                    }
                    else
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(o == null ? string.Empty : o.ToString());
                    }

                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Applies column-wide formatting to columns 0 through columns.Count - 1. It does not shift
        /// by the group descriptor offset that AddHeaderRow uses. The worksheet is returned so the
        /// call can be chained.
        /// </summary>
        public static Worksheet SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily fontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);
                // The "@" number format marks cells as text, so values such as dates and numbers
                // keep the exact strings written by AddDataRows.
                worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[i].SetIsWrapped(true);
                // 10.666… px is 8 pt converted by the same points-to-pixels factor: 8 / 0.75.
                worksheet.Columns[i].SetFontSize(10.666666666666666);

                var format = columns[i].TextAlignment;
                // Left and Right map directly. Every other TextAlignment, such as Center or
                // Justify, becomes centered.
                if (format ==  TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (format == TextAlignment.Right)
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
        /// Puts back the culture saved by SetCulture and clears the field, so a second call does
        /// nothing. When SetCulture made no switch, the field stays null and the thread culture is
        /// left as is.
        /// </summary>
        private void RestoreCulture()
        {
            if (this.cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this.cultureToRestore;
                this.cultureToRestore = null;
            }
        }

        /// <summary>
        /// Converts points to pixels at 96 DPI, where one point is 4/3 of a pixel. For example, 11
        /// pt becomes 14.67 px and 30.75 pt becomes 41 px.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return (point / 0.75);
        }

        /// <summary>
        /// Switches the thread culture to the grid's language only when the grid is set to respect
        /// it, which affects culture-dependent formatting such as the "{0:d}" dates in the export.
        /// </summary>
        private void SetCulture()
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                System.Globalization.CultureInfo culture = null;
                culture = dataGrid.Language.GetSpecificCulture();
                // The previous culture is saved only when the names differ, compared
                // case-insensitively. An equal culture therefore leaves cultureToRestore null, and
                // RestoreCulture becomes a no-op.
                if (!String.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Makes the four report commands re-query whether they can execute once the selected
        /// vessel changes. The null-conditional calls skip any command not yet created.
        /// </summary>
        private void OnSelectedVesselChanged()
        {
            DefectManagerListingReportCommand?.RaiseCanExecuteChanged();
            DefectManagerDetailsReportCommand?.RaiseCanExecuteChanged();
            DefectDamageDetailReportCommand?.RaiseCanExecuteChanged();
            DefectDamageListReportCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Method to refresh defect listings.
        /// </summary>
        /// <param name="defectReportWorkDoneStatus">Report Status: True if reports are completed otherwise false.</param>
        private void RefreshDefectListing(Boolean defectReportWorkDoneStatus)
        {
            // Search parameters are reapplied before Refresh so the refreshed view uses the
            // current filters.
            if (DefectWorkOrders != null)
            {
                SetDefectsSearchParameters();
                DefectWorkOrders.Refresh();
            }

            // Statistics are reloaded only for a selected vessel with a non-blank identifier.
            if (SelectedVessel != null && !String.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {
                // Any previous token is released before a new one is created, so the statistics
                // request uses a fresh token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                Task[] tasks =
                {
                    GetDefectWorkOrderStatistics(SelectedVessel.Identifier, token)
                };

                // The statistics task starts when GetDefectWorkOrderStatistics is called. The
                // combined WhenAll task is not awaited, so this method returns without waiting for
                // the statistics.
                Task.WhenAll(tasks);
            }
        }


    }
}
