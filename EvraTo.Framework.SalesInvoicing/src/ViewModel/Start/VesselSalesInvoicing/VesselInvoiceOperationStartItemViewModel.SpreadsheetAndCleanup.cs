/*
 * Writes the grid's data rows into the export workbook and tears down the sales invoice view
 * model. AddDataRows is called after the header step and puts a merged two-row title in the
 * top-left cell. It then writes one row per grid item, turning dates into short date text and
 * decimals into two-decimal numbers, and applies a shared data style to each cell. Cleanup
 * detaches messenger and notification handlers, cleans each child view model and menu, clears
 * collections and drops every command reference so the instance can be released.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CommonServiceLocator;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Custom;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Helper;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselQuickLinks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.CreateSalesInvoice;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing
{
    /// <summary>
    /// Represents view model for vessel sales invoice
    /// </summary>
    public partial class VesselInvoiceOperationStartItemViewModel : DetailViewModel
    {
        #region Helper Methods
        #region Spreadsheet Helper
        /// <summary>
        /// Add context data to spreadsheet
        /// </summary>
        /// <param name="workbook">Current workbook of the sheet</param>
        /// <param name="worksheet">Worksheet of the output</param>
        /// <param name="startRowIndex">Row starting index </param>
        /// <param name="startColumnIndex">Column starting index </param>
        /// <param name="items">Collections of invoices in the context of vessel invoice</param>
        /// <param name="columns">Columns available to export</param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // The style is registered under the name "GridDataRowStyle"; each data cell later
            // picks it up by that exact name, so the two strings must stay equal.
            var dataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            dataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(dataRowStyle);

            // Set alignment of first column and first row
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            // The title sits in cell (0,0), which after the merge spans the first two rows across
            // all exported columns.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);

            // _searchedStatus is filled by the export routine just before the workbook is built;
            // the embedded newline puts the status on a second line inside the merged title cell.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue($"VESSEL SALES INVOICES  -  {_coyIdShortName} \n Status  -  {_searchedStatus}");
            
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // A solid white fill gives the title cell an opaque background.
            IFill fill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);

            // The loop runs items.Count + 3 times so height is set on a few rows past the data,
            // while data is written only for the first items.Count passes; with 5 items, heights
            // are set on rows 0 to 7 and data comes from items 0 to 4.
            for (var i = 0; i < items.Count + 3; i++)
            {
                // Row height
                if (i == 2)
                {
                    // Row index 2 gets a taller height of 30 points, which is 40 pixels.
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    // 20 points converts to about 26.67 pixels.
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                // Passes beyond the item count only set row height and write no cells.
                if (i >= items.Count)
                {
                    continue;
                }

                // For each column they will need to extract the value to add to the new row cell.
                for (int j = 0; j < columns.Count; j++)
                {
                    // The grid column resolves its bound value for this item, so the exported
                    // value follows the column binding rather than any cell template.
                    var cellValue = columns[j].GetValueForItem(items[i]);

                    // convert datetime to just date
                    if (cellValue != null && cellValue is DateTime)
                    {
                        // Dates are stored as short date text, so the sheet holds a string and
                        // drops the time part.
                        cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                    }

                    if (cellValue != null && cellValue is decimal)
                    {
                        // Decimal.Round uses banker's rounding by default, for example 12.345
                        // becomes 12.34 and 12.355 becomes 12.36.
                        cellValue = Decimal.Round((decimal)cellValue, 2);
                    }

                    // Data sits two rows below startRowIndex; with column headers startRowIndex is
                    // 1, so the first item lands on row 3, and without headers it lands on row 2.
                    int row = startRowIndex + i + 2;
                    int column = startColumnIndex + j;


                    if (cellValue != null && cellValue is decimal)
                    {
                        double dec = 0;
                        // The rounded decimal is stored as a double so the spreadsheet treats it
                        // as a number that can be summed, not as text.
                        dec = System.Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        // The format adds thousands separators and two decimals, so 1234.5
                        // displays as 1,234.50.
                        worksheet.Cells[row, column].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[row, column].SetValue(dec);
                    }
                    else
                    {
                        string reg = @"^(?!=)(.)*$";
                        worksheet.Cells[row, column].SetValue(cellValue != null ? Regex.Replace(cellValue.ToString(), reg, "", RegexOptions.Compiled) : null);
                    }
                    // The shared style is applied after the value is written, to every data cell
                    // whatever its type.
                    worksheet.Cells[row, column].SetStyleName("GridDataRowStyle");
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Converts points to pixels at 0.75 points per pixel, for example 8 points gives about
        /// 10.67 pixels and 60 gives 80.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Dispose context menu
        /// </summary>
        private void CleanupContextMenu()
        {
            if (_contextMenu != null)
            {
                // Each menu item is cleaned up before the collection reference is dropped, so
                // items release their own resources first.
                foreach (MenuItem item in _contextMenu)
                {
                    item.Cleanup();
                }
                _contextMenu = null;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Unregister messages and dispose all user controls.
        /// </summary>
        public override void Cleanup()
        {
            // Unregistering with the same token and handler stops save notifications from
            // refreshing a view model that is being disposed.
            Messenger.Default.Unregister<CreateVesselSalesInvoiceViewModel>(this, @"CreateVesselSalesInvoiceViewModel", RefreshAfterSaveInvoice);

            // Removing the handler stops the notification service from holding this instance and
            // from calling Search on it after cleanup.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived
                           -= OnQueueResponseReceived;
            // The context menu is cleaned here, before the child view models that follow are
            // disposed.
            CleanupContextMenu();
            if (_salesInvoiceList != null)
            {
                // SetSelectedItem is detached before the list is cleaned up, so a late refresh
                // cannot reselect rows or raise command changes on a disposed view.
                SalesInvoiceList.OnRefreshComplete -=
                    SetSelectedItem;
                _salesInvoiceList.Cleanup();
                _salesInvoiceList = null;
            }


            // Each child is cleaned and then nulled; the null checks let Cleanup run when a child
            // was never created.
            if (_sideDetailsView != null)
            {
                _sideDetailsView.Cleanup();
                _sideDetailsView = null;
            }

            if (_salesInvoiceSearchRequest != null)
            {
                _salesInvoiceSearchRequest.Cleanup();
                _salesInvoiceSearchRequest = null;
            }

            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            if (_invoicingActions != null)
            {
                _invoicingActions.Cleanup();
                _invoicingActions = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.Cleanup();
                _contextMenu = null;
            }

            // The attribute definitions are loaded asynchronously and may still be null if that
            // load was cancelled.
            if (_attributeDefinitionsForInvoiceHeader != null)
            {
                _attributeDefinitionsForInvoiceHeader.Clear();
                _attributeDefinitionsForInvoiceHeader = null;
            }

            if (_periodFilter != null)
            {
                _periodFilter.Cleanup();
                _periodFilter = null;
            }

            if (_accountingCompanyDetail != null)
            {
                _accountingCompanyDetail.Cleanup();
                _accountingCompanyDetail = null;
            }
           

            if (_documentList != null)
            {
                _documentList.Clear();
                _documentList = null;
            }
            if (_deletedInvoices != null)
            {
                _deletedInvoices.Result.Clear();
                _deletedInvoices = null;
            }
            if (_quickLinks != null)
            {
                _quickLinks.Cleanup();
                _quickLinks = null;
            }
            // Dropping the parameter value and every command releases the delegates that point
            // back at this instance.
            _parameterValue = null;
            _batchProcessingCommand = null;
            _searchCommand = null;
            _showAttachmentsCommand = null;
            _setSearchCommand = null;
            _editInvoiceCommand = null;
            _deleteInvoiceCommand = null;
            _requestApprovalCommand = null;
            _approveCommand = null;
            _issueCommand = null;
            _copyInvoiceCommand = null;
            _disapproveInvoiceCommand = null;
            _attachedToEmailCommand = null;
            _previewInvoiceCommand = null;
            _editDateCommand = null;
            _invoiceSummaryCommand = null;
            _createMemoCommand = null;
            _enableCreateAPInvoiceCommand = null;
            _showDocumentListCommand = null;
            _showIssuedDocumentCommand = null;
            _exportCommand = null;
            _additionalColumnCheckUnchecked = null;
            _onDueDateSearchCommand = null;
            _onInvoiceDateSearchCommand = null;
            _createInvoiceCommand = null;
            _createMasterInvoiceCommand = null;
            _createCreditInvoiceCommand = null;
            _downloadDocumentsCommand = null;
            _reverseInvoiceCommand = null;
            this._actions = null;
            // This second unregister detaches the refresh-list message, which would otherwise call
            // RefreshList and trigger a new search.
            Messenger.Default.Unregister<VesselSalesInvoiceHeaderWrapperViewModel>(this, @"Refresh vessel sales invoice list without changing search parameter", RefreshList);
        }
        #endregion
        #endregion
	}
}
