/*
 * Lays out the exported voucher worksheet and tears the tab down. CreateWorkbook formats each
 * column with SetFormatForColumn, then calls AddHeaderRow when the grid shows headers, and calls
 * AddDataRows last. A merged title spans the first two rows, the header sits on the third row and
 * item rows follow. Sizes are given in points and converted to pixels by PointToPixelConverter,
 * and both row methods register a named cell style and apply it by that name. Cleanup unhooks this
 * view model from messaging and notifications, releases child view models and commands, then calls
 * the base cleanup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Resource.Models;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Helpers;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using CommonServiceLocator;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class ConsolidatedDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Columns are matched by position: worksheet column i takes the format of columns[i], so
        /// the list must be in the order the cells are written.
        /// </summary>
        private void SetFormatForColumn(Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily themableFontFamily = new ThemableFontFamily(new FontFamily("Arial"));

            for (var i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(themableFontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                // For example, 8 points becomes 8 / 0.75, about 10.67 pixels.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                // Set header and entries visibility
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                // Only Left and Right map directly; any other alignment, such as Center or
                // Justify, exports as centered.
                var value = columns[i].TextAlignment;
                if (value == TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (value == TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // The count passed in is replaced by zero, so header cells always start in column 0.
            numberOfGroupDescriptors = 0;
            int numberOfRows = numberOfGroupDescriptors;
            // Row 3 is the first data row when headers are shown, and 60 points gives 80 pixels.
            // AddDataRows later sets the height of rows 0 to items.Count + 2, so this height holds
            // only when there are no items.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            CellStyle gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);
            for (var i = 0; i < columns.Count; i++)
            {
                // A TextBlock header exports its Text and any other non-null header its
                // ToString(); a null header leaves the cell empty but still styled.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[2, numberOfRows + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else
                {
                    if (columns[i].Header != null)
                    {
                        worksheet.Cells[2, numberOfRows + i].SetValue((columns[i].Header).ToString());
                    }
                }
                worksheet.Cells[2, numberOfRows + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {

            CellStyle gridData = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridData = SpreadsheetHelper.SetGridDataRowStyle(gridData);

            // Rows 0 and 1 of every exported column merge into one title cell, which the row 0,
            // column 0 formatting below targets.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            string companyShortName = string.Empty;
            // Any company type other than ShipOwner shows the short id name. Ship owners, or a
            // parameter without entity or company details, show the combined code and name, and
            // with no Parameter the name stays empty.
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && !string.IsNullOrWhiteSpace(Parameter.Entity.AccoutingCompanyDetails.CoyCoyType.ToString()) && Parameter.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.ShipOwner)
            {
                companyShortName = Parameter.CoyIdShortName;
            }
            else
            {
                if (Parameter != null)
                {
                    companyShortName = Parameter.CoyAndCoyNameDisplay;
                }
            }

            // The title is the company name, a line break, then "<voucher no> - <voucher type>
            // Status - <status description>"; when _isExport is set, the new voucher number
            // replaces the parameter's.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(string.Format("{0} \n{1} - {2}      Status - {3}",
                companyShortName,
                _isExport ? _newVoucherNo : Parameter != null ? Parameter.VoucherNumber : "",
                Parameter != null ? Parameter.VoucherType : "",
                _voucher != null ? EnumsHelper.GetDescription(_voucher.Status) : ""));

            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            IFill cellBackGround = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(cellBackGround);

            // The loop runs three rows past the item count so the title and header rows also get
            // heights, and in those extra passes the j < items.Count test writes no cells. Row 2,
            // the header, is 30 points (40 pixels); every other row is 20 points (about 26.67
            // pixels).
            for (var j = 0; j < items.Count + 3; j++)
            {
                if (j == 2)
                {
                    worksheet.Rows[j].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[j].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                for (var i = 0; j < items.Count && i < columns.Count; i++)
                {
                    var cellValue = columns[i].GetValueForItem(items[j]);
                    // Date value
                    if (cellValue != null && cellValue is DateTime)
                    {
                        // Dates lose their time part and are written as text in the current
                        // culture's short date format, which SetCulture may have switched to the
                        // grid's language.
                        cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                    }

                    if (cellValue != null && cellValue is decimal)
                    {
                        cellValue = decimal.Round((decimal)cellValue, 2);
                    }

                    // The +2 skips the title rows. With headers shown startRowIndex is 1, so item
                    // 0 lands on row 3 just under the header on row 2; without headers it lands on
                    // row 2.
                    var workSheetRowValue = startRowIndex + j + 2;
                    var workSheetColumnValue = startColumnIndex + i;
                    if (cellValue != null && cellValue is decimal)
                    {
                        double decimalValue = 0.0;
                        // The rounded decimal is written as a number, not text, so the sheet can
                        // still calculate with it. For example, 1234.567 rounds to 1234.57 and
                        // shows as 1,234.57.
                        decimalValue = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[workSheetRowValue, workSheetColumnValue].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[workSheetRowValue, workSheetColumnValue].SetValue(decimalValue);
                    }
                    else
                    {
                        string pattern = "";
                        // A null value leaves the cell empty; anything else goes in as its string
                        // form.
                        worksheet.Cells[workSheetRowValue, workSheetColumnValue].SetValue(cellValue != null ? Regex.Replace(cellValue.ToString(), pattern, "", RegexOptions.Compiled) : null);
                    }
                    worksheet.Cells[workSheetRowValue, workSheetColumnValue].SetStyleName("GridDataRowStyle");
                }
            }
        }

        private static double PointToPixelConverter(double point)
        {
            // A point is 1/72 inch and a pixel 1/96 inch at standard DPI, hence the division by
            // 0.75; for example, 30 points gives 40 pixels.
            return point / .75;
        }

        public override void Cleanup()
        {
            // The token must match the one used at registration, or the handler stays registered
            // and this instance keeps receiving busy-indicator messages.
            Messenger.Default.Unregister<LedgerCloudDocumentWrapper>(this, "LineLevelDocumentBusyIndicator", VoucherDocumentBusyStatusChanged);

            // Each child view model is cleaned up before its field is cleared, so its own
            // subscriptions are released too; a field that was never created is skipped.
            if (_dataEntry != null)
            {
                _dataEntry.Cleanup();
                _dataEntry = null;
            }

            if (_voucher != null)
            {
                _voucher.Cleanup();
                _voucher = null;
            }
            if (_gLTransactionLines != null)
            {
                _gLTransactionLines.Cleanup();
                _gLTransactionLines = null;
            }
            if (_newVoucherDocList != null)
            {
                _newVoucherDocList.Cleanup();
                _newVoucherDocList = null;
            }
            if (_navigateTransactionCommand != null)
            {
                _navigateTransactionCommand = null;
            }
            if (_isSummaryVisible != null)
            {
                _isSummaryVisible = null;
            }
            if (_commandStatusChanges != null)
            {
                _commandStatusChanges = null;
            }
            if(_isBusyStatusChanged != null)
            {
                _isBusyStatusChanged = null;
            }
            if(_refreshAfterSave != null)
            {
                _refreshAfterSave = null;
            }
            _saveAsDraftCommand = null;
            _saveCommand = null;
            _cancelCommand = null;
            _getDebitAuxiliariesCommand = null;
            _getCreditAuxiliariesCommand = null;
            _addVoucherDocumentCommand = null;
            // Detaches the save-completion handler from the notification service, so later queue
            // responses no longer reach AfterVoucherSaved on this closed tab.
            ServiceLocator.Current.GetInstance<Common.Services.INotificationService>().OnQueueResponseReceived -= AfterVoucherSaved;
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }
            // Base cleanup runs last, after this class's own resources are released.
            base.Cleanup();
        }

        #region "DataGrid Properties"
        /// <summary>
        /// Attached property registered under the name "DataGrid" with this view model as owner;
        /// changes go to OnDataGridChanged.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty =
            DependencyProperty.RegisterAttached("DataGrid", typeof(EvraTo.Framework.Resource.Controls.VGridView), typeof(ConsolidatedDataEntryTabViewModel),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataGridChanged)));
        /// <summary>
        /// Static, so one grid reference is shared by every instance of this view model; SetCulture
        /// and CreateWorkbook read it during export.
        /// </summary>
        private static EvraTo.Framework.Resource.Controls.VGridView _dataGrid = null;


        #endregion

    }
}
