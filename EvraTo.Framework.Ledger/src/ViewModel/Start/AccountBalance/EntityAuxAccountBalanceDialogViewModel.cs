/*
 * Shows the per-auxiliary balances of one account for a company and period, and exports the grid
 * to an Excel file. Refresh reads the navigation parameters into properties and fields, then calls
 * AccBalanceAuxList, which builds a paged request and a new AuxAccountBalanceCollectionViewModel.
 * Each range change in that collection recomputes the balance totals and refreshes the export
 * command's state. Selecting a row enables the View command, which opens the transaction list for
 * that row. Export builds a workbook from the bound grid columns and hands it to the document
 * service to save and open.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance
{
    using GalaSoft.MvvmLight.Command;
    using System.Collections.Generic;
    using System.Threading;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using System;
	using System.Linq;
	using System.IO;
	using System.Diagnostics;
	using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
	using Telerik.Windows.Documents.Spreadsheet.Model;
	using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
	using Telerik.Windows.Controls.GridView;
	using Telerik.Windows.Controls;
	using System.Windows;
	using System.Windows.Media;
	using System.Text.RegularExpressions;
	using System.Collections;
	using System.Windows.Controls;
	using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
	using EvraTo.Framework.Resource.Helpers;
	using EvraTo.DataServices.Shared;
    using EvraTo.Contracts.Custom.Document;
	using System.Threading.Tasks;
	using EvraTo.Framework.Common.Services;
	using EvraTo.DataServices.Shared.Enumerations;
	using EvraTo.DataServices.Shared.Enumerations.Accounts;
	using EvraTo.DataServices.Shared.Contracts;
	using EvraTo.DataServices.Shared.Contracts.Accounts;
	using EvraTo.Framework.Common.Model;
	using EvraTo.Framework.Common.Model.Finance;
	using EvraTo.Framework.Common.Model.Icons;
	using EvraTo.Framework.Common.Module.ViewModelBase;
	using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

    /// <summary>
    /// The lazily created commands, the loaded list and the request are shared state; Cleanup
    /// releases the list and clears the commands.
    /// </summary>
    public class EntityAuxAccountBalanceDialogViewModel : BaseNavigationViewModel
    {
        #region Private Properties
        private string _coyId;
        private string _coyAndCoyDisplayName;
        private string _accountId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private Auxiliary? _auxiliary;
        private SpecialisedObservableCollection<AccountBalanceAuxDetailResponseViewModel> _accountBalanceAuxDetail;
        private decimal? _totalOriginalBalance;
        private decimal? _totalBaseBalance;
        private List<MenuItem> _contextMenu;
        private string _baseCurrency;
        private string _accountDescription;
		/// <summary>
		/// Kept from Refresh so that reloads and ShowTransactionDetails reuse the same request.
		/// </summary>
		private AuxDetailRequest _auxRequest;
		private string _accountType;
        #endregion

        #region Public Properties

        public string CoyId
        {
            get
            {
                return _coyId;
            }
            private set
            {
                Set(() => CoyId, ref _coyId, value);
            }
        }

        public string CoyAndCoyDisplayName
        {
            get
            {
                return _coyAndCoyDisplayName;
            }
            private set
            {
                Set(() => CoyAndCoyDisplayName, ref _coyAndCoyDisplayName, value);
            }
        }

        public string AccountId
        {
            get
            {
                return _accountId;
            }
            private set
            {
                Set(() => AccountId, ref _accountId, value);
            }
        }

        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            private set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            private set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        public SpecialisedObservableCollection<AccountBalanceAuxDetailResponseViewModel> AccountBalanceAuxDetail
        {
            get
            {
                return _accountBalanceAuxDetail;
            }
            private set
            {
                Set(() => AccountBalanceAuxDetail, ref _accountBalanceAuxDetail, value);
            }
        }


        public decimal? TotalOriginalBalance
        {
            get
            {
                return _totalOriginalBalance;
            }
            private set
            {
                Set(() => TotalOriginalBalance, ref _totalOriginalBalance, value);
            }
        }

        public decimal? TotalBaseBalance
        {
            get
            {
                return _totalBaseBalance;
            }
            private set
            {
                Set(() => TotalBaseBalance, ref _totalBaseBalance, value);
            }
        }

        public List<MenuItem> ContextMenu
        {
            get
            {
                return _contextMenu;
            }
            set
            {
                Set(() => ContextMenu, ref _contextMenu, value);
            }
        }

        public string BaseCurrency
        {
            get
            {
                return _baseCurrency;
            }
            set
            {
                Set(() => BaseCurrency, ref _baseCurrency, value);
            }
        }

		/// <summary>
		/// Paged list that holds the loaded rows and the current selection; it is replaced on every
		/// AccBalanceAuxList call.
		/// </summary>
		private AuxAccountBalanceCollectionViewModel _accBalanceAuxDetailList;

		public AuxAccountBalanceCollectionViewModel AccBalanceAuxDetailList
		{
			get
			{
				return _accBalanceAuxDetailList;
			}
			set
			{
				Set(() => AccBalanceAuxDetailList, ref _accBalanceAuxDetailList, value);
			}
		}


		private RelayCommand _showTransactionDetailsCommand;
		public RelayCommand ShowTransactionDetailsCommand
		{
			get
			{
				// Created on first access; RaiseCommandChanges only notifies once this field
				// exists.
				return _showTransactionDetailsCommand ?? (_showTransactionDetailsCommand = new RelayCommand(ShowTransactionDetails, CanShowTransaction));
			}
		}

		private RelayCommand<EvraTo.Framework.Resource.Controls.VGridView> _exportCommand;
		public RelayCommand<EvraTo.Framework.Resource.Controls.VGridView> ExportCommand
		{
			get
			{
				return _exportCommand ?? (_exportCommand = new RelayCommand<EvraTo.Framework.Resource.Controls.VGridView>(Export, CanExport));
			}
		}

		#endregion

		public EntityAuxAccountBalanceDialogViewModel() : base("Cost Centre Balance", "Cost Centre Balance", null)
		{
		}

		/// <summary>
		/// Expects a Dictionary&lt;string, object&gt; holding the request and display values; with
		/// a null parameter only the command states and the base refresh run.
		/// </summary>
		protected override async void Refresh(object parameter)
		{
			if (parameter != null)
			{
			    var input = parameter as Dictionary<string, object>;
                // Casts directly, so the request entry must be present and of type
                // AuxDetailRequest.
                _auxRequest = (AuxDetailRequest)input[EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.AuxDetailRequest];

                CoyId = _auxRequest.CoyId;
                AccountId = _auxRequest.AccountId;
                FromDate = _auxRequest.DateFrom;
			    ToDate = _auxRequest.DateTo;
                _auxiliary = _auxRequest.AuxType;

                CoyAndCoyDisplayName = (string)input["coyAndCoyDisplayName"];
                BaseCurrency = input["BaseCurrency"] as string;
                _accountDescription = input[EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.AccountDescription] as string;
                _accountType = input[EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.AccountType] as string;
                // Called after every field it reads (CoyId, AccountId, _accountType) has been set
                // from the parameters.
                AccBalanceAuxList();

				ContextMenu = new List<MenuItem>
				{
					new MenuItem { Label = "View", Command = ShowTransactionDetailsCommand, Icon = "ViewGeometry" }
				};
			}
			// Refreshes the export command's state even when no parameter was given.
			RaiseExportCommandChanges();
			base.Refresh(parameter);
		}

        /// <summary>
        /// Does nothing until Refresh has stored a request, and each call replaces the current list
        /// with a fresh load.
        /// </summary>
        public void AccBalanceAuxList()
        {
            if (_auxRequest != null)
            {
                // Releases the previous cancellation token and creates a new one before the new
                // load.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelationToken = CreateCurrentCancelationToken();


                // Only the first page of up to 1000 rows is requested, with the request's dates
                // and financial start date copied as they are.
                AuxDetailPagedRequest request = new AuxDetailPagedRequest()
                {
                    CoyId = CoyId,
                    AccountId = AccountId,
                    AuxType = _auxRequest.AuxType,
                    DateFrom = _auxRequest.DateFrom,
                    DateTo = _auxRequest.DateTo,
                    FinancialStartDate = _auxRequest.FinancialStartDate,
                    IsVessel = false,
                    PagedRequest = new PagedRequest { PageNumber = 1, PageSize = 1000 }
                };

                // Vessel maps straight to its code type; any other auxiliary type is matched
                // through its description to the AuxCodeType item with that description.
                if (request.AuxType == Auxiliary.Vessel)
                    request.AuxCodeType = AuxCodeType.Vessel;
                else
                    request.AuxCodeType = (AuxCodeType)Enum.Parse(typeof(AuxCodeType), EnumsHelper.GetEnumItemFromDescription(typeof(AuxCodeType), EnumsHelper.GetDescription(request.AuxType)));

                // For profit or balance account types the start date is replaced by a fixed early
                // date, so the totals also include movements from before the requested period.
                if (!string.IsNullOrEmpty(_accountType))
                {
                    if (_accountType == EnumsHelper.GetKeyValue(ChartDetailAccountType.Profit) || _accountType == EnumsHelper.GetKeyValue(ChartDetailAccountType.Balance))
                    {
                        request.DateFrom = new DateTime(1997, 12, 31);
                    }
                }
				AddIsBusy();
				try
				{
					// The selection callback lets the View command re-evaluate when the user picks
					// a row.
					AccBalanceAuxDetailList = new AuxAccountBalanceCollectionViewModel(NavigationContext, request, OnSelectedItemChanged);
					// The handler is attached before Refresh, so no range change raised by that
					// call is missed.
					AccBalanceAuxDetailList.CollectionRangeChanged += AccBalanceAuxDetailList_CollectionRangeChanged;
					AccBalanceAuxDetailList.Refresh();
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
			}
        }

        /// <summary>
        /// Rebuilds the totals from every loaded row each time the loaded range changes, so the
        /// totals follow the rows loaded so far.
        /// </summary>
        private void AccBalanceAuxDetailList_CollectionRangeChanged(object sender, NotifyCollectionRangeChangedEventArgs<AccountBalanceAuxDetailResponseWrapper> e)
        {
			if (AccBalanceAuxDetailList != null)
			{
                // Rows without an Entity are skipped in both sums.
                TotalBaseBalance = AccBalanceAuxDetailList
                    .Where(y => y.Entity != null)
                    .Sum(x => x.Entity.BaseBalance);
			    TotalOriginalBalance = AccBalanceAuxDetailList
			        .Where(y => y.Entity != null)
                    .Sum(x => x.Entity.OriginalBalance);

			    var accBalanceAuxDetailResponseViewModels = new SpecialisedObservableCollection<AccountBalanceAuxDetailResponseViewModel>(AccBalanceAuxDetailList.Select(l => new AccountBalanceAuxDetailResponseViewModel(l.Entity, NavigationContext, false)).ToList());
			    foreach (var item in accBalanceAuxDetailResponseViewModels)
			    {
			        // A null currency type or the single-currency key shows the base currency,
			        // while the value "2" shows "Multi"; any other value keeps the currency it
			        // already had.
			        if (item.CurrencyType == null || item.CurrencyType.Equals(EnumsHelper.GetKeyValue(ChartDetailCurrencyType.Single)))
			        {
			            item.Curr = _baseCurrency;
			        }

			        if (item.CurrencyType == "2")
			        {
			            item.Curr = "Multi";
			        }
			    }

				// Loaded rows change whether the grid has items to export.
				RaiseExportCommandChanges();
			}
		}

		private void OnSelectedItemChanged()
		{
			RaiseCommandChanges();
		}
		/// <summary>
		/// True only while a list exists and a row is selected.
		/// </summary>
		private bool CanShowTransaction()
		{
			return AccBalanceAuxDetailList != null &&
				   AccBalanceAuxDetailList.SelectedItem != null;
		}
		private void ShowTransactionDetails()
		{
            // Passes the selected row with the original request, description and account type to
            // the transaction list dialog.
            VMService.ModuleNavigationService.Ledger.EntityTransactionListDialogView(NavigationContext, AccBalanceAuxDetailList.SelectedItem, this._auxRequest, _accountDescription, _accountType);
		}

		public override void RaiseCommandChanges()
		{
			if (_showTransactionDetailsCommand != null)
			{
				_showTransactionDetailsCommand.RaiseCanExecuteChanged();
			}

			base.RaiseCommandChanges();
		}

		#region Export

		private bool CanExport(EvraTo.Framework.Resource.Controls.VGridView dataGrid)
		{
			return dataGrid != null &&
					dataGrid.Items != null &&
					dataGrid.Items.Count > 0;
		}

		/// <summary>
		/// Shows any failure from the export as an error alert instead of letting it escape the
		/// async void handler.
		/// </summary>
		private async void Export(EvraTo.Framework.Resource.Controls.VGridView dataGrid)
		{
			try
			{
				await ExportAsync(dataGrid);
			}
			catch (Exception ex)
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
			}
		}

		/// <summary>
		/// The file name is "Title-CoyId", then the culture's short date with slashes turned into
		/// dashes, then hour, minute and second with no separators; for example 9:05:07 gives
		/// "...957".
		/// </summary>
		private async Task ExportAsync(EvraTo.Framework.Resource.Controls.VGridView dataGrid)
		{
			string fileName = string.Format("{0}-{1} {2}{3}{4}{5}", Title, CoyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
			string header = string.Format("{0}-{1}", Title, CoyId);


			IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
			Stream stream = new MemoryStream();
			var workbook = CreateWorkbook(dataGrid, header, false, false);
			formatProvider.Export(workbook, stream);
			// The stream is rewound after Export has written it, so the download starts reading at
			// the first byte.
			stream.Seek(0, SeekOrigin.Begin);

			ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
			response.ByteStream = stream;
			// The extension comes from the XLSX provider's first supported extension.
			response.Identifier = fileName + formatProvider.SupportedExtensions.First();

			AddIsBusy();
			string path;
			try
			{
				path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
			}
			finally
			{
				RemoveIsBusy();
			}

			// An empty or whitespace path skips both the success alert and opening the file.
			if (!string.IsNullOrWhiteSpace(path))
			{
				VMService.DialogService.AlertOnUI(MessageType.Success, "Exported successfully.");

				// Opens the saved file with the program the shell associates with its extension.
				Process.Start(path);
			}
		}

		/// <summary>
		/// Only bound columns are exported, in their on-screen DisplayIndex order; the current
		/// caller passes false for both removal flags.
		/// </summary>
		private Workbook CreateWorkbook(RadGridView grid, string fileHeader, bool removeFirstCol, bool removeLastCol)
		{
			Workbook workbook = new Workbook();
			Worksheet worksheet = workbook.Worksheets.Add();
			// Turning off undo history keeps the workbook from recording every cell change made
			// while it is built.
			workbook.History.IsEnabled = false;


			var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
			if (columns != null && columns.Any() && removeFirstCol)
			{
				columns.Remove(columns.First());
			}

			if (columns != null && columns.Any() && removeLastCol)
			{
				columns.Remove(columns.LastOrDefault());
			}

			// The helper returns the worksheet it works on, and that result replaces the local
			// one.
			worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
			SetFormatForColumn(worksheet, columns);


			int rowStartIndex = 0;
			if (grid.ShowColumnHeaders)
			{
				AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
				rowStartIndex = 1;
			}

			AddDataRows(workbook, worksheet, rowStartIndex, 0, grid.Items, columns, fileHeader);
			return workbook;
		}

	    /// <summary>
	    /// Worksheet column i takes the format of columns[i], which matches the data rows because
	    /// they also start at column 0.
	    /// </summary>
	    void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
	    {
            ThemableFontFamily themableFontFamily = new ThemableFontFamily(new FontFamily("Arial"));
	        for (int i = 0; i < columns.Count; i++)
	        {
	            worksheet.Columns[i].SetFontFamily(themableFontFamily);
	            worksheet.Columns[i].SetIsWrapped(true);
	            // Each column uses 8-point Arial in wrapped cells; the converter turns 8 points
	            // into about 10.67 pixels.
	            worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
	            // Columns that are hidden in the grid are still written but stay hidden in the
	            // sheet.
	            worksheet.Columns[i].SetHidden(!columns[i].IsVisible);

	            var alignment = columns[i].TextAlignment;

	            // Only Left and Right are kept; any other alignment becomes centred.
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
	    }

        /// <summary>
        /// Writes the headers into row 3, below the three title rows that AddDataRows merges.
        /// </summary>
        void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
		{
			// The passed group count is overwritten with zero, so the headers always start at
			// column 0.
			numberOfGroupDescriptors = 0;
			int firstColumnIndexForData = numberOfGroupDescriptors;
			worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));

			CellStyle headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
			headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);

			for (int i = 0; i < columns.Count; i++)
			{
				// A TextBlock header gives its Text; any other non-null header gives ToString(); a
				// null header leaves the cell empty but still styled.
				if ((columns[i].Header) is TextBlock)
				{
					worksheet.Cells[3, firstColumnIndexForData + i].SetValue((columns[i].Header as TextBlock).Text);
				}
				else if (columns[i].Header != null)
				{
					worksheet.Cells[3, firstColumnIndexForData + i].SetValue(columns[i].Header.ToString());
				}
				worksheet.Cells[3, firstColumnIndexForData + i].SetStyleName("GridHeaderRowStyle");
			}
		}

	  

        /// <summary>
        /// Writes "Total" in column 0 and, in column 4, the rounded sum of the fifth bound column's
        /// value over all items.
        /// </summary>
        void AddFooterRow(Workbook workbook, Worksheet worksheet, int footerStartRowIndex, IList items, IList<GridViewBoundColumnBase> columns)
		{
		    var footerRowIndex = footerStartRowIndex + 1;
		    decimal totalBalancecCallBalanceDecimal = 0;
		   

		    worksheet.Cells[footerRowIndex, 0].SetValue("Total");
            
		    for (int i = 0; i < items.Count; i++)
		    {
		       
                    var cellValue = columns[4].GetValueForItem(items[i]);
		            // Convert.ToDecimal turns a null value into zero, so empty cells add nothing
		            // to the total.
		            totalBalancecCallBalanceDecimal += Convert.ToDecimal(cellValue);


            }

		    double totalBalance = 0;
		    

            // The decimal sum is converted to double through its string form and rounded to two
            // places for the spreadsheet cell.
            totalBalance = Math.Round(Convert.ToDouble(totalBalancecCallBalanceDecimal.ToString()), 2);


            worksheet.Cells[footerRowIndex, 4].SetFormat(new CellValueFormat("#,##0.00"));
            worksheet.Cells[footerRowIndex, 4].SetValue(totalBalance);

		}

		/// <summary>
		/// Rows 0 to 2 hold the merged title, row 3 the headers, and item i goes to row
		/// startRowIndex + i + 3; with headers on, 10 items fill rows 4 to 13.
		/// </summary>
		void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns, string fileHeader)
	    {
			CellStyle dataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
			dataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(dataRowStyle);


			// Merges rows 0 to 2 across every exported column into one title cell, so at least one
			// column is needed.
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(2, columns.Count - 1)].Merge();
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(fileHeader);
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
			var fill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);

            int number = 0;
            
            // The three extra passes only set row heights, because the inner loop also stops once
            // i reaches items.Count.
            for (int i = 0; i < items.Count+3; i++)
            {
                if (i == 3)
                {
                    // This runs after AddHeaderRow, so row 3 ends at 30 points instead of the 60
                    // set there.
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }
                    
				for (int j = 0; i < items.Count && j < columns.Count; j++)
				{
					var itemValue = columns[j].GetValueForItem(items[i]);
					int rowIndex = startRowIndex + i + 3;
					int colIndex = startColumnIndex + j;

					//Check date
					if (itemValue != null && itemValue is DateTime)
					{
						var tmp = Convert.ToDateTime(itemValue).Date.ToShortDateString();
						worksheet.Cells[rowIndex, colIndex].SetValue(tmp);
					}

					// Decimals are rounded to two places and shown with thousands separators, for
					// example 1234.567 becomes 1,234.57.
					if (itemValue != null && itemValue is decimal)
					{
						double result = 0;

						result = Math.Round(Convert.ToDouble(itemValue.ToString()), 2);

						worksheet.Cells[rowIndex, colIndex].SetFormat(new CellValueFormat("#,##0.00"));
						worksheet.Cells[rowIndex, colIndex].SetValue(result);
					}
					else
					{
						string htmlString = "";
						worksheet.Cells[rowIndex, colIndex].SetValue(itemValue != null ? Regex.Replace(itemValue.ToString(), htmlString, "", RegexOptions.Compiled) : null);
					}

					worksheet.Cells[rowIndex, colIndex].SetStyleName("GridDataRowStyle");
				}
			    number++;
			}
		    // The counter equals items.Count + 3, so the footer goes to row items.Count + 4; with
		    // headers and 10 items that is row 14, just below the last data row.
		    AddFooterRow(workbook, worksheet, number, items, columns);
		}
	        
        /// <summary>
        /// Converts points to pixels at 96 DPI, where one pixel is 0.75 points; for example 20
        /// points gives about 26.67 pixels.
        /// </summary>
        private static double PointToPixelConverter(double point)
		{
			return point / 0.75;
		}
		#endregion

		/// <summary>
		/// Notifies only if the export command has already been created.
		/// </summary>
		private void RaiseExportCommandChanges()
		{
			if (_exportCommand != null)
			{
				_exportCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// Cleans up both collections and clears their fields and the commands before the base
		/// cleanup runs.
		/// </summary>
		public override void Cleanup()
		{
			if (_accountBalanceAuxDetail != null)
			{
				_accountBalanceAuxDetail.Cleanup();
				_accountBalanceAuxDetail = null;
			}

			if (_accBalanceAuxDetailList != null)
			{
				_accBalanceAuxDetailList.Cleanup();
				_accBalanceAuxDetailList = null;
			}

			if (_exportCommand != null)
			{
				_exportCommand = null;
			}

			_showTransactionDetailsCommand = null;

			base.Cleanup();
		}
	}
}
