/*
 * Builds the worksheet content for the voucher export and releases the tab's resources when it
 * closes. CreateWorkbook calls SetFormatForColumn, then AddHeaderRow when column headers are
 * shown, then AddDataRows. All three index worksheet columns the same way, so columns[i] lands in
 * sheet column i. The finished layout is a title merged over rows 0 and 1, headers in row 2 and
 * data from row 3. Cleanup unsubscribes from messages and notifications and drops the child view
 * models before the base cleanup runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using CommonServiceLocator;
using Telerik.Windows.Documents.Spreadsheet.Formatting;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
	public partial class DataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
	{
		/// <summary>
		/// The grid view attached property
		/// </summary>
		public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(DataEntryTabViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

		/// <summary>
		/// The _data grid
		/// </summary>
		private static VGridView _dataGrid = null;

		/// <summary>
		/// Sets the format for column.
		/// </summary>
		/// <param name="worksheet">The worksheet.</param>
		/// <param name="columns">The columns.</param>
		private void SetFormatForColumn(Worksheet worksheet, IList<Telerik.Windows.Controls.GridViewBoundColumnBase> columns)
		{
			ThemableFontFamily themableFontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
			for (int columnIndexCounter = 0; columnIndexCounter < columns.Count; columnIndexCounter++)
			{
				// Font, wrapping, size and visibility are set per whole column, so the header and
				// data cells added later inherit them unless a cell style overrides them.
				worksheet.Columns[columnIndexCounter].SetFontFamily(themableFontFamily);
				worksheet.Columns[columnIndexCounter].SetIsWrapped(true);
				// 8 points becomes 8 / 0.75 = 10.67 through PointToPixelConverter.
				worksheet.Columns[columnIndexCounter].SetFontSize(PointToPixelConverter(8));
				worksheet.Columns[columnIndexCounter].SetHidden(!columns[columnIndexCounter].IsVisible);

				TextAlignment textAlignment = columns[columnIndexCounter].TextAlignment;
				switch (textAlignment)
				{
					case TextAlignment.Left:
						worksheet.Columns[columnIndexCounter].SetHorizontalAlignment(RadHorizontalAlignment.Left);
						break;
					case TextAlignment.Right:
						worksheet.Columns[columnIndexCounter].SetHorizontalAlignment(RadHorizontalAlignment.Right);
						break;
					// Any alignment other than Left or Right, including Justify, is exported as
					// centred.
					default:
						worksheet.Columns[columnIndexCounter].SetHorizontalAlignment(RadHorizontalAlignment.Center);
						break;
				}
			}
		}

		/// <summary>
		/// Adds the header row.
		/// </summary>
		/// <param name="workbook">The workbook.</param>
		/// <param name="worksheet">The worksheet.</param>
		/// <param name="numberOfGroupDescriptors">The number of group descriptors.</param>
		/// <param name="columns">The columns.</param>
		private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<Telerik.Windows.Controls.GridViewBoundColumnBase> columns)
		{
			// The incoming group count is overridden, so header cells start at column 0, matching
			// the data rows, which CreateWorkbook also starts at column 0.
			numberOfGroupDescriptors = 0; // NOT to group by
			int startColumnIndex = numberOfGroupDescriptors;

			// AddDataRows later sets heights for rows 0 through items.Count + 2, so this 60-point
			// height remains only when there are no items.
			worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));

			// The style name is looked up again by SetStyleName below, so the two strings must
			// stay identical.
			CellStyle gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle",
				CellStyleCategory.GoodBadAndNeutral, true);
			gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);

			for (int columnIndexCounter = 0; columnIndexCounter < columns.Count; columnIndexCounter++)
			{
				// A TextBlock header exports its Text, and any other non-null header exports its
				// ToString(). A null header leaves the cell empty but still styled.
				if (columns[columnIndexCounter].Header is System.Windows.Controls.TextBlock)
				{
					worksheet.Cells[2, startColumnIndex + columnIndexCounter].SetValue((columns[columnIndexCounter].Header as System.Windows.Controls.TextBlock).Text);
				}
				else
				{
					if (columns[columnIndexCounter].Header != null)
					{
						worksheet.Cells[2, startColumnIndex + columnIndexCounter].SetValue(columns[columnIndexCounter].Header.ToString());
					}
				}

				worksheet.Cells[2, startColumnIndex + columnIndexCounter].SetStyleName("GridHeaderRowStyle");
			}
		}

		/// <summary>
		/// Adds the data rows.
		/// </summary>
		/// <param name="workbook">The workbook.</param>
		/// <param name="worksheet">The worksheet.</param>
		/// <param name="startRowIndex">Start index of the row.</param>
		/// <param name="startColumnIndex">Start index of the column.</param>
		/// <param name="items">The items.</param>
		/// <param name="columns">The columns.</param>
		private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<Telerik.Windows.Controls.GridViewBoundColumnBase> columns)
		{
			CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle",
				CellStyleCategory.GoodBadAndNeutral, true);
			gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);

			// Rows 0 and 1 are merged across every exported column into one title cell.
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);

			string coyCode = string.Empty;
			// The short company id is used unless the company details are missing or the company
			// type is ShipOwner. Those cases fall back to the combined company and name display,
			// or stay empty without a Parameter.
			if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && !string.IsNullOrWhiteSpace(Parameter.Entity.AccoutingCompanyDetails.CoyCoyType.ToString()) && Parameter.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.ShipOwner)
			{
				coyCode = Parameter.CoyIdShortName;
			}
			else
			{
				if (Parameter != null)
				{
					coyCode = Parameter.CoyAndCoyNameDisplay;
				}
			}
            // The title's first line is the company code, and its second is voucher number, type
            // and status. A freshly saved voucher shows _newVoucherNo, the same number the export
            // file name uses.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(string.Format("{0} \n{1} - {2}      Status - {3}",
				coyCode,
                _isExport ? _newVoucherNo : Parameter != null ? Parameter.VoucherNumber : "",
				Parameter != null ? Parameter.VoucherType : "",
				_voucher != null ? _voucher.Status.GetDescription() : ""));
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

			IFill patternFill = new PatternFill(PatternType.None, System.Windows.Media.Colors.White, System.Windows.Media.Colors.Transparent);
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(patternFill);

			// The loop runs items.Count + 3 times: every pass sets a row height, but only the
			// first items.Count passes write data. With 5 items and headers shown, heights are set
			// for rows 0 to 7 and data fills rows 3 to 7.
			for (int rowIndexCounter = 0; rowIndexCounter < items.Count + 3; rowIndexCounter++)
			{
				if (rowIndexCounter == 2)
				{
					// Row 2 is the header row, so it gets 30 points while the others get 20.
					worksheet.Rows[rowIndexCounter].SetHeight(new RowHeight(PointToPixelConverter(30), true));
				}
				else
				{
					worksheet.Rows[rowIndexCounter].SetHeight(new RowHeight(PointToPixelConverter(20), true));
				}

				if (rowIndexCounter >= items.Count)
				{
					continue;
				}

				for (int columnIndexCounter = 0; columnIndexCounter < columns.Count; columnIndexCounter++)
				{
					// Values are read through the column's binding, so they match what the grid
					// shows for that item.
					object val = columns[columnIndexCounter].GetValueForItem(items[rowIndexCounter]);
					if (val != null && val is DateTime)
					{
						// Dates lose their time part and are written as text in the current
						// culture, which SetCulture may have switched to the grid's.
						val = ((DateTime)val).Date.ToShortDateString();
					}

					if (val != null && val is decimal)
					{
						// Decimals are rounded to two places and written as numbers with a
						// thousands format. For example, 1234.567 becomes 1234.57 and shows as
						// 1,234.57.
						val = Decimal.Round((decimal)val, 2);
					}

					int rowIndex = startRowIndex + rowIndexCounter + 2;
					int columnIndex = startColumnIndex + columnIndexCounter;

					if (val != null && val is decimal)
					{
						double numberVal = 0.0;
						numberVal = Math.Round(Convert.ToDouble(val.ToString()), 2);
						worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
						worksheet.Cells[rowIndex, columnIndex].SetValue(numberVal);
					}
					else
					{
						// Text between angle brackets is removed, so "<b>Fuel</b>" is written as
						// "Fuel". A null value leaves the cell empty.
						string pattern = @"<[^>]*>";
						worksheet.Cells[rowIndex, columnIndex].SetValue(val != null ? Regex.Replace(val.ToString(), pattern, "", RegexOptions.Compiled) : null);
					}
					worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
				}
			}
		}

		/// <summary>
		/// Points to pixel converter.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns></returns>
		private static double PointToPixelConverter(double point)
		{
			// One pixel is 0.75 points, so 20 points gives 26.67 pixels.
			return point / 0.75;
		}		

		/// <summary>
		/// Cleans up this instance.
		/// </summary>
		public override void Cleanup()
		{
			// The same token and handler used at registration must be given here, or the message
			// subscription stays alive after the tab closes.
			GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<LedgerCloudDocumentWrapper>(
					this, "LineLevelDocumentBusyIndicator",
					VoucherDocumentBusyStatusChanged);

			// Each child view model is cleaned up before its reference is dropped, so its own
			// subscriptions are released too.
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

			if (_isBusyStatusChanged != null)
			{
				_isBusyStatusChanged = null;
			}

			if (_refreshAfterSave != null)
			{
				_refreshAfterSave = null;
			}

			_saveAsDraftCommand = null;
			_saveCommand = null;
			_cancelCommand = null;
			_getDebitAuxiliariesCommand = null;
			_getCreditAuxiliariesCommand = null;
			_addVoucherDocumentCommand = null;

			// Removing this handler stops saved-voucher notifications from reaching a closed tab.
			ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= AfterVoucherSaved;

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

			if (_acccompanyEntity != null)
			{
				_acccompanyEntity = null;
			}

			// The base cleanup runs last, after this tab's own state has been released.
			base.Cleanup();
		}
	}
}
