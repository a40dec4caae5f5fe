/*
 * Loads the vessel details for one crew pool into a dialog and exports the dialog's grid to an
 * xlsx file. Refresh stores the pool id and starts GetVesselDetails, which fetches the records and
 * wraps each one in a CrewMOVesselDetailsViewModel. ExportGridCommand passes the grid to
 * ExportGrid, which keeps it in _dataGrid. EportGridData then switches the thread culture and
 * builds a workbook through CreateWorkbook, SetFormatForColumn, AddHeaderRow and AddDataRows. It
 * hands the resulting stream to the document service and then restores the culture. SetCulture and
 * RestoreCulture share _cultureToRestore, so they must run as a pair around the export.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;


namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    public class CrewPoolVesselDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Pool id used by GetVesselDetails; a null value makes loading do nothing.
        /// </summary>
        public string selectedCrewPoolId;

        private SpecialisedObservableCollection<CrewMOVesselDetailsViewModel> _vesselDetails;

		/// <summary>
		/// Set by ExportGrid and read by SetCulture and EportGridData, so it always holds the grid
		/// from the most recent export request.
		/// </summary>
		private VGridView _dataGrid = null;

        /// <summary>
        /// Holds the thread culture only while SetCulture has swapped it out; otherwise it is null.
        /// </summary>
        private CultureInfo _cultureToRestore;
        private RelayCommand<VGridView> _exportGridCommand;
		#endregion 

		#region Properties
        public SpecialisedObservableCollection<CrewMOVesselDetailsViewModel> VesselDetails
        {
            get { return _vesselDetails; }
            set { Set(() => VesselDetails, ref _vesselDetails, value); }
        }

        public RelayCommand<VGridView> ExportGridCommand
        {
            // The command is created on first access and dropped by Cleanup, so a later access
            // builds a new one.
            get { return _exportGridCommand ?? (_exportGridCommand = new RelayCommand<VGridView>(ExportGrid)); }
        }
		#endregion

		#region Constructor & Destructor
		public CrewPoolVesselDetailsDialogViewModel() : base("Vessel Details", "Vessel Details")
        {
        }
        #endregion

        #region Methods
        public async void GetVesselDetails()
        {
            // With no pool id selected, nothing is fetched and the current VesselDetails stays as
            // it is.
            if (selectedCrewPoolId != null)
            {

                List<CrewMOVesselDetails> vesselDetails = null;
                // The busy counter is raised before the call and lowered in the finally block, so
                // it stays balanced even when the fetch throws.
                AddIsBusy();

                try
                {
                    vesselDetails = await VMService.DataService.CrewingDataserviceAPI.GetMOVesselDetailsByPoolId(selectedCrewPoolId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or empty result keeps the previous collection instead of clearing it, so
                // a failed load leaves old rows on screen.
                if (vesselDetails != null && vesselDetails.Any())
                    VesselDetails = new SpecialisedObservableCollection<CrewMOVesselDetailsViewModel>(vesselDetails.Select(x => new CrewMOVesselDetailsViewModel(x, NavigationContext, false)));


               
            }
        }


        private async void ExportGrid(VGridView grid)
        {
            _dataGrid = grid;
            // ExportGrid is async void, so an exception from the export is not returned to the
            // command that called it.
            await EportGridData();
        }

        private async Task EportGridData()
        {
            // Dates in AddDataRows become text through ToShortDateString, which uses the current
            // culture. Swapping to the grid's culture first makes the file match the grid.
            SetCulture();
            IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();

            // Slashes and backslashes in the short date are replaced with dashes so they cannot
            // act as path separators, giving names like Vessel_Details_<date>_14_5_9. The hour,
            // minute and second are not zero-padded.
            string FileName = string.Format("Vessel_Details_{0}_{1}_{2}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour,
                   DateTime.Now.Minute, DateTime.Now.Second);

            FileDialogParameters dialogParameters = new FileDialogParameters(false);
            System.IO.Stream stream = new System.IO.MemoryStream();


            Workbook workbook = CreateWorkbook(_dataGrid);

            formatProvider.Export(workbook, stream);
            // The stream is rewound after writing, so the download service reads the workbook from
            // its first byte.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the provider's first supported extension rather than being
            // written into the string.
            response.Identifier = FileName + formatProvider.SupportedExtensions.First();


            AddIsBusy();
            string path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            RemoveIsBusy();


            RestoreCulture();

            // An empty or null path means nothing was saved, so no message is shown and no file is
            // opened.
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Data exported successfully");
                Process.Start(path);
            }
        }

        #region "spreadsheet data export"
        private Workbook CreateWorkbook(RadGridView grid)
        {
            var book = new Workbook();
            var sheet = book.Worksheets.Add();
            // History is turned off so the many cell edits below are not recorded for undo.
            book.History.IsEnabled = false;


            // Only bound columns are exported, in their on-screen order. Sheet column i therefore
            // matches sortedDataColumns[i] in every method below.
            var sortedDataColumns = grid
            .Columns.OfType<GridViewBoundColumnBase>()
            .OrderBy(c => c.DisplayIndex)
            .ToList();

            sheet = sheet.SetWidthOfColumns(grid.GroupDescriptors.Count, sortedDataColumns);
            SetFormatForColumn(sheet, sortedDataColumns);

            var rowIndex = 0;

            // With headers shown, rowIndex becomes 1, and AddDataRows' offset of +2 puts the first
            // item on sheet row 3, just below the header on row 2.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(book, sheet, grid.GroupDescriptors.Count, sortedDataColumns);
                rowIndex++;
            }
            AddDataRows(book, sheet, rowIndex, 0, grid.Items, sortedDataColumns);
            return book;
        }



        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            var fontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));

            // Formatting is applied to whole sheet columns, so it covers the title, header and
            // data cells alike. Grid columns that are not visible become hidden sheet columns.
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                // 8 points is converted to 8 / 0.75 ≈ 10.67.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                var alignment = columns[i].TextAlignment;
                if (alignment == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (alignment == System.Windows.TextAlignment.Right)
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
            // The argument is overwritten with 0, so headers always start at column 0 whatever the
            // grid's grouping.
            numberOfGroupDescriptors = 0;
            int initialColumn = numberOfGroupDescriptors;

            // AddDataRows runs later and sets heights for rows 0 through items.Count + 2, so it
            // replaces this height whenever there is at least one item.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            var cellStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            cellStyle = cellStyle.SetGridHeaderRowStyle();

            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header contributes its Text. Any other non-null header uses
                // ToString(), and a null header leaves the cell empty but still styled.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[2, (initialColumn + i)].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    if (columns[i].Header != null)
                    {
                        worksheet.Cells[2, (initialColumn + i)].SetValue(columns[i].Header.ToString());
                    }
                }
                worksheet.Cells[2, (initialColumn + i)].SetStyleName("GridHeaderRowStyle");
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {


            var cellStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            cellStyle = cellStyle.SetGridDataRowStyle();

            // Rows 0 and 1 across all exported columns are merged into one title area above the
            // header. Only cell (0,0) is then styled, because it carries the merged range's
            // appearance.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            IFill fill = new PatternFill(PatternType.Solid, System.Windows.Media.Colors.White, System.Windows.Media.Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);


            // The loop runs three times more than there are items so row heights cover the two
            // title rows and the header row. For 5 items, rows 0 to 7 get heights: row 2 gets 30pt
            // and the others 20pt. Cell writing stops once i reaches items.Count.
            for (int i = 0; i < (items.Count + 3); i++)
            {
                if (i == 2)
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                if (i >= items.Count)
                {
                    continue;
                }

                for (int y = 0; y < columns.Count; y++)
                {
                    var item = columns[y].GetValueForItem(items[i]);

                    if (item != null && item is DateTime)
                    {
                        // The time part is dropped, and the date is written as text in the current
                        // culture's short format.
                        item = ((DateTime)item).Date.ToShortDateString();
                    }

                    if (item != null && item is decimal)
                    {
                        item = decimal.Round((decimal)item, 2);
                    }

                    // The +2 skips the merged title rows. With headers shown (startRowIndex 1),
                    // item 0 lands on row 3 and item 4 on row 7.
                    var rowIndex = startRowIndex + i + 2;
                    var columnIndex = startColumnIndex + y;


                    if (item != null && item is decimal)
                    {
                        double roundedValue = 0;
                        // The decimal was already rounded above. It is turned into a double
                        // through its string, which is parsed with the same current culture that
                        // produced it. For example, 1234.567 becomes 1234.57 and displays as
                        // 1,234.57.
                        roundedValue = Math.Round(Convert.ToDouble(item.ToString()), 2);
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(roundedValue);
                    }
                    else
                    {
                        // Values that are neither decimals nor dates are stored as text, so
                        // numeric types other than decimal lose their number format in the sheet.
                        worksheet.Cells[rowIndex, columnIndex].SetValue(item != null ? item.ToString() : null);
                    }
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        private static double PointToPixelConverter(double point)
        {
            var dpiX = 0.75;
            // Divides by 0.75, so 20 becomes about 26.67 and 60 becomes 80.
            return point / dpiX;
        }
        #endregion


        private void SetCulture()
        {
            // The culture is swapped only when the grid respects its localization language and
            // that language's specific culture differs by name from the current one. Otherwise
            // _cultureToRestore stays null and RestoreCulture does nothing.
            if (_dataGrid != null && _dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo language = null;
                language = _dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, language.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = language;
                }
            }
        }

        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                // Clearing the field prevents a later RestoreCulture from applying a stale
                // culture.
                _cultureToRestore = null;
            }
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A null parameter keeps the previously selected pool id, so a plain refresh
                // reloads the same pool.
                selectedCrewPoolId = parameter.ToString();
            }

            // GetVesselDetails is async void and is not awaited, so base.Refresh runs before
            // loading has finished.
            GetVesselDetails();

            base.Refresh(parameter);
        }


        public override void Cleanup()
        {
            if (VesselDetails != null)
            {
                // The collection is cleared before the reference is dropped, so views bound to it
                // see it empty out.
                VesselDetails.Clear();
                VesselDetails = null;
            }

            _exportGridCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
