/*
 * Shows the expected order deliveries for one vessel and exports the grid that displays them to an
 * .xlsx file. RefreshAsync reads the navigation parameter into the vessel id, request, header view
 * model, note and optional date range, then loads the vessel header, then creates or refreshes the
 * delivery collection. ExportOrders switches the thread culture to the grid's language, builds a
 * workbook (caption rows 4–5, header row 7, data rows after it), writes it to the chosen file,
 * restores the culture, then alerts and opens the file. Export reads VesselHeaderDetail.Name, so a
 * refresh must have completed first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
namespace EvraTo.Framework.Common.Module.ViewModel.OrderRequistion
{
	/// <summary>
	/// Navigation view model titled "View Orders". The fields filled by ExtractNavigationParameters
	/// are shared by refresh, the export command's enable check and the caption rows of the export.
	/// </summary>
	public class OrderDeliveriesViewModel : BaseNavigationViewModel
	{
		private OrderDeliveryDetailRequest _request;
		private string _vesselId;
		private DateTime? _fromDate;
		private DateTime? _toDate;
		/// <summary>
		/// Culture saved by SetCulture for RestoreCulture; null when no switch was made.
		/// </summary>
		private CultureInfo _cultureToRestore;
		private VesselPreviewViewModel _vesselHeaderDetail;
		private BaseViewModel _headerDetail;
		private OrderDeliveryDetailEntityCollection _orderDeliveries;
		private string _importantNote;
		private RelayCommand _navigateVesselCommand;
		private RelayCommand<RadGridView> _exportOrdersCommand;
		public VesselPreviewViewModel VesselHeaderDetail
		{
			get
			{
				return _vesselHeaderDetail;
			}
			set
			{
				Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
			}
		}
		public BaseViewModel HeaderDetail
		{
			get
			{
				return _headerDetail;
			}
			set
			{
				Set(() => HeaderDetail, ref _headerDetail, value);
			}
		}
		public OrderDeliveryDetailEntityCollection OrderDeliveries
		{
			get
			{
				return _orderDeliveries;
			}
			set
			{
				Set(() => OrderDeliveries, ref _orderDeliveries, value);
			}
		}
		public string ImportantNote
		{
			get
			{
				return _importantNote;
			}
			set
			{
				Set(() => ImportantNote, ref _importantNote, value);
			}
		}
		public RelayCommand NavigateVesselCommand
		{
			get
			{
				if (_navigateVesselCommand == null)
				{
					_navigateVesselCommand = new RelayCommand(NavigateVessel);
				}
				return _navigateVesselCommand;
			}
		}
		public RelayCommand<RadGridView> ExportOrdersCommand
		{
			get
			{
				if (_exportOrdersCommand == null)
				{
					// CanExportOrders is only re-checked when RaiseCommandChanges runs.
					_exportOrdersCommand = new RelayCommand<RadGridView>(ExportOrders, CanExportOrders);
				}
				return _exportOrdersCommand;
			}
		}
		public OrderDeliveriesViewModel()
			: base("View Orders", "View Orders")
		{
			// At design time the parameterless collection constructor provides an empty list, so
			// the grid has something to bind to.
			if (base.IsInDesignMode)
			{
				OrderDeliveries = new OrderDeliveryDetailEntityCollection();
			}
		}
		/// <summary>
		/// The order matters: parameters must be read before the header lookup uses _vesselId and
		/// before the collection is built from _request.
		/// </summary>
		public override async Task RefreshAsync(object parameter)
		{
			ExtractNavigationParameters(parameter);
			await GetVesselHeaderDetail();
			InitialiseOrderDeliveryList();
		}
		public override bool CanClose()
		{
			// Blocks closing while any load started through AddIsBusy is still running.
			return !base.IsBusy;
		}
		private void ExtractNavigationParameters(object parameter)
		{
			// Any other parameter type leaves every field as it was.
			if (parameter is CommonViewNavigationParameter commonViewNavigationParameter)
			{
				_vesselId = commonViewNavigationParameter.VesselId;
				_request = commonViewNavigationParameter.OrderDeliveryRequest;
				HeaderDetail = commonViewNavigationParameter.HeaderDetail;
				ImportantNote = commonViewNavigationParameter.ImportantNote;
				// Dates are only taken from a drydock header; otherwise _fromDate and _toDate keep
				// their earlier values, which may be null.
				if (HeaderDetail is DrydockDetailResponseViewModel && HeaderDetail is DrydockDetailResponseViewModel drydockDetailResponseViewModel)
				{
					_fromDate = drydockDetailResponseViewModel.EstimatedStartDate;
					_toDate = drydockDetailResponseViewModel.EstimatedEndDate;
				}
			}
		}
		private async Task GetVesselHeaderDetail()
		{
			AddIsBusy();
			// Cancels the token of any earlier lookup before starting a new one, so only the
			// latest request can complete.
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();
			EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview vesselDetail = null;
			try
			{
				if (!string.IsNullOrWhiteSpace(_vesselId))
				{
					vesselDetail = await base.VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
				}
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			// Always assigns a header view model, an empty one when there is no id or no result,
			// so SetFleetHeaders can read Name after a refresh without a null check.
			VesselHeaderDetail = ((vesselDetail != null) ? new VesselPreviewViewModel(vesselDetail, base.NavigationContext) : new VesselPreviewViewModel(base.NavigationContext));
		}
		private void InitialiseOrderDeliveryList()
		{
			// The collection is built once, with the request present on the first refresh; later
			// refreshes reuse it and only call Refresh, without passing it the current _request.
			if (OrderDeliveries == null)
			{
				OrderDeliveries = new OrderDeliveryDetailEntityCollection(base.NavigationContext, _request);
			}
			OrderDeliveries.Refresh();
		}
		private void NavigateVessel()
		{
			if (!string.IsNullOrWhiteSpace(_vesselId))
			{
				base.VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
			}
		}
		public bool CanExportOrders(RadGridView dataGrid)
		{
			// Needs the vessel id and request from navigation, and a grid passed as the command
			// parameter.
			if (_vesselId != null && _request != null && dataGrid != null)
			{
				return true;
			}
			return false;
		}
		public void ExportOrders(RadGridView dataGrid)
		{
			SetCulture(dataGrid);
			IWorkbookFormatProvider workbookFormatProvider = new XlsxFormatProvider();
			// Slashes and backslashes in the short date become hyphens so the name is a valid file
			// name; the time is appended as hour-minute-second without zero padding, for example
			// 9-5-7.
			System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog
			{
				FileName = $"Orders_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}",
				Filter = $"{null} Excel Files|*{workbookFormatProvider.SupportedExtensions.First()}"
			};
			// Any result other than Cancel counts as confirmation; the workbook is built only then
			// and written to the stream the dialog opens.
			if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
			{
				using Stream output = saveFileDialog.OpenFile();
				Workbook workbook = CreateWorkbook(dataGrid);
				workbookFormatProvider.Export(workbook, output);
			}
			else
			{
				// Clearing the name is what stops the success alert and Process.Start below on
				// cancel.
				saveFileDialog.FileName = string.Empty;
			}
			RestoreCulture(dataGrid);
			if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
			{
				base.VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
				// Starting the saved file path opens it with the application registered for .xlsx.
				Process.Start(saveFileDialog.FileName);
			}
		}
		private void SetCulture(RadGridView dataGrid)
		{
			// Switches only when the grid honours its Language and that culture differs by name
			// from the thread's, so formatted values in the export follow the grid's language.
			if (dataGrid.IsLocalizationLanguageRespected)
			{
				CultureInfo specificCulture = dataGrid.Language.GetSpecificCulture();
				if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, specificCulture.Name, StringComparison.OrdinalIgnoreCase))
				{
					_cultureToRestore = Thread.CurrentThread.CurrentCulture;
					Thread.CurrentThread.CurrentCulture = specificCulture;
				}
			}
		}
		private Workbook CreateWorkbook(RadGridView grid)
		{
			Workbook workbook = new Workbook();
			Worksheet worksheet = workbook.Worksheets.Add();
			// Undo history is switched off because the workbook is only built for export.
			workbook.History.IsEnabled = false;
			// Only bound columns are exported, ordered by on-screen position rather than
			// declaration order.
			IList<GridViewBoundColumnBase> columns = (from c in grid.Columns.OfType<GridViewBoundColumnBase>()
				orderby c.DisplayIndex
				select c).ToList();
			worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
			// SetFleetHeaders runs afterwards and fixes columns 0–12 at 200 points, so for those
			// columns its widths are the ones that stand.
			worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
			worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);
			int rowIndex = 4;
			SetFleetHeaders(worksheet, rowIndex, 0, grid.Items, columns);
			// Row 6 stays empty between the caption rows and the table; without column headers the
			// data begins at row 7 instead of 8.
			rowIndex = 7;
			if (grid.ShowColumnHeaders)
			{
				AddHeaderRow(workbook, worksheet, rowIndex, columns);
				rowIndex = 8;
			}
			AddDataRows(workbook, worksheet, rowIndex, 0, grid.Items, columns);
			return workbook;
		}
		private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
		{
			int columnOffset = 0;
			worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), isCustom: true));
			// Reuses the named style if the workbook already has it, otherwise adds it, then
			// applies the header formatting to it.
			CellStyle cellStyle = ((!workbook.Styles.Contains("GridHeaderRowStyle")) ? workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, builtInStyle: true) : workbook.Styles.GetByName("GridHeaderRowStyle"));
			cellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(cellStyle);
			for (int i = 0; i < columns.Count; i++)
			{
				// A TextBlock header exports its Text; any other header object exports its
				// ToString result.
				if (columns[i].Header is TextBlock)
				{
					worksheet.Cells[rowindex, columnOffset + i].SetValue((columns[i].Header as TextBlock).Text);
				}
				else
				{
					worksheet.Cells[rowindex, columnOffset + i].SetValue(columns[i].Header.ToString());
				}
				worksheet.Cells[rowindex, columnOffset + i].SetStyleName("GridHeaderRowStyle");
			}
		}
		private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
		{
			CellStyle cellStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, builtInStyle: true);
			cellStyle = SpreadsheetHelper.SetGridDataRowStyle(cellStyle);
			for (int i = 0; i < items.Count; i++)
			{
				// Each data row is 20 points, about 26.67 pixels after conversion.
				worksheet.Rows[startRowIndex + i].SetHeight(new RowHeight(PointToPixelConverter(20.0), isCustom: true));
				for (int j = 0; j < columns.Count; j++)
				{
					object valueForItem = columns[j].GetValueForItem(items[i]);
					int rowIndex = startRowIndex + i;
					int columnIndex = startColumnIndex + j;
					// For the order number column the cell shows CoyId and OrderNumber joined by "
					// - " in place of the bound value; if the item is not an
					// OrderDeliveryDetailResponseViewModel the cell gets no value but is still
					// styled.
					if (columns[j].Header.Equals("ORDER NO."))
					{
						if (items[i] is OrderDeliveryDetailResponseViewModel orderDelivery)
						{
							worksheet.Cells[rowIndex, columnIndex].SetValue(orderDelivery.CoyId + " - " + orderDelivery.OrderNumber);
						}
					}
					else
					{
						// Convert.ToString turns a null value into an empty string, so empty bound
						// values give blank cells.
						worksheet.Cells[rowIndex, columnIndex].SetValue(Convert.ToString(valueForItem));
					}
					worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
				}
			}
		}
		/// <summary>
		/// The start row, start column, items and columns parameters are not read; rows and columns
		/// are addressed by fixed indexes.
		/// </summary>
		private void SetFleetHeaders(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
		{
			worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), isCustom: true));
			worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), isCustom: true));
			worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15.0), isCustom: true));
			worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), isCustom: true));
			worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(20.75), isCustom: true));
			worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(35.5), isCustom: true));
			worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[1].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[2].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[3].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[4].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[5].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[6].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[7].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[8].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[9].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[10].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[11].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			worksheet.Columns[12].SetWidth(new ColumnWidth(PointToPixelConverter(200.0), isCustom: true));
			// Row 4, cells A to C, is merged into one bold caption holding the vessel name.
			worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
			worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(isBold: true);
			worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(13.0));
			string vesselCaption = "Vessel - " + VesselHeaderDetail.Name;
			worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(vesselCaption);
			worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
			worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
			worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(isBold: true);
			worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(PointToPixelConverter(13.0));
			// Row 5 holds the order count in column A, for example "Orders (12)", and counts 0
			// when the collection is null.
			worksheet.Cells[new CellIndex(5, 0)].SetValue("Orders (" + Convert.ToString((OrderDeliveries != null) ? OrderDeliveries.Count() : 0) + ")");
			// The date cells are only written when a header view model came with the navigation
			// and the matching date exists.
			if (HeaderDetail != null)
			{
				if (_fromDate.HasValue)
				{
					worksheet.Cells[new CellIndex(5, 1)].SetValue("From Date: " + Convert.ToString(_fromDate.Value.ToShortDateString()));
				}
				if (_toDate.HasValue)
				{
					worksheet.Cells[new CellIndex(5, 2)].SetValue("To Date: " + Convert.ToString(_toDate.Value.ToShortDateString()));
				}
			}
			worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
			worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
		}
		private void RestoreCulture(RadGridView dataGrid)
		{
			if (_cultureToRestore != null)
			{
				// Resetting the field afterwards makes a second call do nothing.
				Thread.CurrentThread.CurrentCulture = _cultureToRestore;
				_cultureToRestore = null;
			}
		}
		private double PointToPixelConverter(double point)
		{
			// Converts points to pixels at 96 DPI, where one point is 4/3 pixel; for example 30.75
			// gives 41 and 200 gives about 266.67.
			return point / 0.75;
		}
		public override void RaiseCommandChanges()
		{
			// Checks the field so this call does not create the command just to raise the event.
			if (_exportOrdersCommand != null)
			{
				ExportOrdersCommand.RaiseCanExecuteChanged();
			}
			base.RaiseCommandChanges();
		}
		/// <summary>
		/// Cleans up the child view models it holds and drops its references, then lets the base
		/// class finish.
		/// </summary>
		public override void Cleanup()
		{
			if (_request != null)
			{
				_request = null;
			}
			if (_vesselHeaderDetail != null)
			{
				_vesselHeaderDetail.Cleanup();
				_vesselHeaderDetail = null;
			}
			if (_headerDetail != null)
			{
				_headerDetail.Cleanup();
				_headerDetail = null;
			}
			if (_orderDeliveries != null)
			{
				_orderDeliveries.Cleanup();
				_orderDeliveries = null;
			}
			_navigateVesselCommand = null;
			_exportOrdersCommand = null;
			base.Cleanup();
		}
	}
}
