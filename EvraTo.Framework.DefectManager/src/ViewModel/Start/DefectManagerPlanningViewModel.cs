/*
 * Drives a planning screen that lists a vessel's defect work orders, lets the user select some,
 * and either sends them to a port call activity dialog or saves them into port planning under a
 * PosId. It can also export the grid to an xlsx workbook. Refresh reads the navigation parameter,
 * builds the work order collection and filter list once, then reloads the collection with the
 * selected filter. Later filter changes reload it again. Selection changes in the collection call
 * back into RaiseCommandChanges so the add and save commands re-evaluate. Export reads a grid
 * handed over through the static attached DataGrid property and switches the thread culture to the
 * grid's language while the workbook is built.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using System.Windows.Forms;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Framework.Resource;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Helpers;

using MessageBox = System.Windows.MessageBox;
using System.Globalization;
using EvraTo.Framework.DefectManager.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Start
{
    public class DefectManagerPlanningViewModel : BaseNavigationViewModel
    {
        private static VGridView dataGrid = null;
        /// <summary>
        /// Holds the thread culture that SetCulture replaced. RestoreCulture puts it back and
        /// clears it, so it is non-null only between those two calls.
        /// </summary>
        CultureInfo cultureToRestore;
        /// <summary>
        /// Attached property registered under the name "DataGrid". Setting it in markup runs
        /// OnDataGridChanged, which is how the export code gets hold of a grid instance.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(DefectManagerPlanningViewModel),
       new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDataGridChanged)));
        /// <summary>
        /// Static, so one grid is shared by every instance of this view model. The one most
        /// recently stored by OnDataGridChanged is the one ExportToExcel writes out.
        /// </summary>
        public static VGridView DataGrid = null;
        private string _vesselId;
        private string _parentId;
        private string _posId;
        private bool _hasPosId;
        private DefectManagerPlanningCollectionViewModel _defectWorkOrders;
        private List<Lookup> _filterList;
        private Lookup _selectedFilter;
        private RelayCommand _exportToExcelCommand;
        private RelayCommand _addPortActivityCommand;
        private RelayCommand _saveActivityCommand;

        /// <summary>
        /// Converts points to pixels at 0.75 points per pixel. For example, a 20 point row height
        /// becomes 26.67 pixels and an 8 point font becomes 10.67.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// True when the last navigation parameter carried a non-blank PosId. GetSaveRequest also
        /// refuses to build a request without one.
        /// </summary>
        public bool HasPosId
        {
            get => _hasPosId;
            set => Set(() => HasPosId, ref _hasPosId, value);
        }

        public DefectManagerPlanningCollectionViewModel DefectWorkOrders
        {
            get => _defectWorkOrders;
            set => Set(() => DefectWorkOrders, ref _defectWorkOrders, value);
        }

        public List<Lookup> FilterList
        {
            get => _filterList;
            set => Set(() => FilterList, ref _filterList, value);
        }

        public Lookup SelectedFilter
        {
            get => _selectedFilter;
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // filter does not trigger a reload.
                if (Set(() => SelectedFilter, ref _selectedFilter, value))
                {
                    OnSelectedFilterChanged();
                }
            }
        }

        public RelayCommand ExportToExcelCommand
        {
            // Commands are created lazily on first read and then reused. RaiseCommandChanges only
            // touches the add and save commands, since export is always allowed.
            get => _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel));
        }

        public RelayCommand AddPortActivityCommand
        {
            get => _addPortActivityCommand ?? (_addPortActivityCommand = new RelayCommand(AddPortActivity, CanAddPortActivity));
        }

        public RelayCommand SaveActivityCommand
        {
            get => _saveActivityCommand ?? (_saveActivityCommand = new RelayCommand(SaveActivity, CanSaveActivity));
        }

        public DefectManagerPlanningViewModel() : base("Defect Manager Planning", "Defect Manager Planning", null)
        {
            // In the designer the constructor stops here; the base constructor still ran with the
            // screen titles.
            if (IsInDesignMode) return;
        }

        /// <summary>
        /// The order matters. Parameters must be read before the collection is created with
        /// _vesselId, and the filter list must exist before RefreshDefectWorkOrders reads
        /// _selectedFilter.Identifier.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseDefectWorkOrders();
            InitialiseFilterList();
            RefreshDefectWorkOrders();
        }

        /// <summary>
        /// Wired to the collection's OnDefectSelectionChanged, so checking or unchecking a work
        /// order re-evaluates CanAddPortActivity and CanSaveActivity.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _addPortActivityCommand?.RaiseCanExecuteChanged();
            _saveActivityCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Saving requires at least one selected work order. GetSaveRequest additionally needs a
        /// vessel and a PosId.
        /// </summary>
        private bool CanSaveActivity() => _defectWorkOrders != null && _defectWorkOrders.Any(d => d.IsSelected);

        /// <summary>
        /// Starts the save without awaiting it; the discarded task runs on, and its result is
        /// handled inside SaveActivityAsync.
        /// </summary>
        private void SaveActivity() => _ = SaveActivityAsync();

        private async Task SaveActivityAsync()
        {
            UpdateResponse<bool> response = null;

            // Any earlier save still running is cancelled before a fresh token is created, so only
            // the latest request can complete normally.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            var request = GetSaveRequest();

            // Both the collection and this view model are marked busy and are released together in
            // finally, even when no request was built or the call was cancelled.
            _defectWorkOrders?.AddIsBusy();

            AddIsBusy();

            try
            {
                if (request != null)
                {
                    // The service call runs only when GetSaveRequest produced a request; otherwise
                    // response stays null and nothing below runs.
                    response = await VMService.DataService.PortPlanningService.SaveItemInPortPlanning(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // A cancelled call leaves response null, so the success path below is skipped
                // without any message.
                _defectWorkOrders?.RemoveIsBusy();

                RemoveIsBusy();
            }

            // Only a true Result counts as success: the user is told, other listeners get the
            // "OnPortCallsAdded" message, and the screen closes.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Port call activities added succesfully to defect(s).");

                Messenger.Default.Send(true, "OnPortCallsAdded");

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Returns null unless a vessel id, a PosId and at least one selected work order are all
        /// present. The request carries the DwoId of each selected row and tags it with the
        /// DefectManager module.
        /// </summary>
        private PortCallRequest GetSaveRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && 
                !string.IsNullOrWhiteSpace(_posId) && 
                _defectWorkOrders != null &&
                _defectWorkOrders.Any(d => d.IsSelected))
            {
                return new PortCallRequest()
                {
                    SelectedIds = _defectWorkOrders
                            .Where(d => d.IsSelected)
                            .Select(d => d.DwoId)
                            .ToList(),
                    Module = PortPlanningPosponeModules.DefectManager,
                    PosId = _posId,
                    VesselId = _vesselId
                };
            }

            return null;
        }

        /// <summary>
        /// Only a DefectManagerStartParameter is read. Any other parameter, or null, leaves the
        /// vessel, parent and PosId values from the previous call in place.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is DefectManagerStartParameter)
            {
                var navigationParameter = parameter as DefectManagerStartParameter;

                if (navigationParameter != null)
                {
                    _vesselId = navigationParameter.VesselId;
                    _parentId = navigationParameter.ParentId;
                    _posId = navigationParameter.PosId;

                    HasPosId = !string.IsNullOrWhiteSpace(_posId);
                }
            }
        }

        /// <summary>
        /// Builds the collection only on the first Refresh. Later refreshes reuse it, so it keeps
        /// the vessel id it was created with.
        /// </summary>
        private void InitialiseDefectWorkOrders()
        {
            if (_defectWorkOrders == null)
            {
                DefectWorkOrders = new DefectManagerPlanningCollectionViewModel(this.NavigationContext, _vesselId)
                {
                    OnDefectSelectionChanged = this.RaiseCommandChanges,
                };
            }
        }

        private void RefreshDefectWorkOrders()
        {
            if (_defectWorkOrders != null)
            {
                // The collection is filtered by the Identifier of the selected lookup before it
                // reloads.
                _defectWorkOrders.SetFilter(_selectedFilter.Identifier);
                _defectWorkOrders.Refresh();
            }
        }

        /// <summary>
        /// Same selection rule as CanSaveActivity, but without the PosId requirement, since the
        /// dialog picks the port call itself.
        /// </summary>
        private bool CanAddPortActivity() => _defectWorkOrders != null && 
                                             _defectWorkOrders.Any(d => d.IsSelected);
        
        private void AddPortActivity()
        {
            ICommonNavigation commonNavigationService = VMService.ModuleNavigationService.Common;
            INavigationContext navigationContext = NavigationContext;

            // The dialog opens with a window from today's date to three months ahead, gets this
            // view model's ID as its parent, and gets the DwoId of each selected work order.
            CommonViewNavigationParameter parameters = new CommonViewNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
                FromDate = DateTime.Now.Date,
                ToDate = DateTime.Now.Date.AddMonths(3),
                ModuleName = PortPlanningPosponeModules.DefectManager,
                SelectedIds = _defectWorkOrders
                        .Where(d => d.IsSelected)
                        .Select(d => d.DwoId)
                        .ToList()
            };

            commonNavigationService.NavigateToCommonAddPortCallActivityDialog(navigationContext, parameters);
        }

        /// <summary>
        /// Runs only on the first Refresh. The list offers All, overdue only, the next 90 days, 6,
        /// 12 and 18 months, and Remaining, with keys taken from DefectPlanningFilter.
        /// </summary>
        private void InitialiseFilterList()
        {
            if (_filterList == null)
            {
                FilterList = new List<Lookup>()
                {
                    new Lookup()
                    {
                        Identifier = EnumsHelper.GetKeyValue(DefectPlanningFilter.All),
                        Description = EnumsHelper.GetDescription(DefectPlanningFilter.All)
                    },
                    new Lookup()
                    {
                        Identifier = EnumsHelper.GetKeyValue(DefectPlanningFilter.Overdue),
                        Description = "Only Overdue"
                    },
                    new Lookup()
                    {
                        Identifier = EnumsHelper.GetKeyValue(DefectPlanningFilter.Next90Days),
                        Description = EnumsHelper.GetDescription(DefectPlanningFilter.Next90Days)
                    },
                    new Lookup()
                    {
                        Identifier = EnumsHelper.GetKeyValue(DefectPlanningFilter.Next6Months),
                        Description = EnumsHelper.GetDescription(DefectPlanningFilter.Next6Months)
                    },
                    new Lookup()
                    {
                        Identifier = EnumsHelper.GetKeyValue(DefectPlanningFilter.Next12Months),
                        Description = EnumsHelper.GetDescription(DefectPlanningFilter.Next12Months)
                    },
                    new Lookup()
                    {
                        Identifier = EnumsHelper.GetKeyValue(DefectPlanningFilter.Next18Months),
                        Description = EnumsHelper.GetDescription(DefectPlanningFilter.Next18Months)
                    },
                    new Lookup()
                    {
                        Identifier = EnumsHelper.GetKeyValue(DefectPlanningFilter.Remaining),
                        Description = EnumsHelper.GetDescription(DefectPlanningFilter.Remaining)
                    }
                };

                // Next 90 days is the default. The backing field is written directly, so
                // OnSelectedFilterChanged does not fire here; Refresh calls
                // RefreshDefectWorkOrders itself right after.
                _selectedFilter = _filterList.FirstOrDefault(f => f.Identifier == EnumsHelper.GetKeyValue(DefectPlanningFilter.Next90Days));

                // Tells bindings about the default selection that bypassed the SelectedFilter
                // setter.
                RaisePropertyChanged(() => SelectedFilter);
            }
        }

        private void OnSelectedFilterChanged() => RefreshDefectWorkOrders();

        public static void OnDataGridChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Stores the object the property was attached to, cast to VGridView, into the static
            // DataGrid field.
            DataGrid = d as VGridView;
        }

        public static void SetDataGrid(DependencyObject d, VGridView value)
        {
            d.SetValue(VGridViewProperty, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        private bool CanExportToExcel() => true;

        private void ExportToExcel()
        {
            // Called before the try, so the finally block below restores whatever culture this
            // switched to.
            SetCulture();

            IWorkbookFormatProvider fileFormat = new XlsxFormatProvider();

            var saveFileDialog = new SaveFileDialog();
            // Builds a name from the short date, with slashes replaced so it is valid in a file
            // name, plus the hour, minute and second without padding; for example, 9:05:03 gives
            // "9-5-3".
            saveFileDialog.FileName = string.Format("Defect_Manager_Planning_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The extension comes from the xlsx provider's first supported extension.
            saveFileDialog.Filter = string.Format("{0} Excel Files|*{1}", null, fileFormat.SupportedExtensions.First());

            try
            {
                // Any dialog result other than Cancel is treated as a chosen file. The workbook is
                // built from the static DataGrid and written to the stream the dialog opened.
                if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
                {
                    using (var stream = saveFileDialog.OpenFile())
                    {
                        Workbook workbook = this.CreateWorkbook(DataGrid);
                        fileFormat.Export(workbook, stream);
                    }
                }
                else
                {
                    // Clearing the name on cancel is what stops the success message and the file
                    // launch below.
                    saveFileDialog.FileName = string.Empty;
                }
            }
            finally
            {
                RestoreCulture();
            }

            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                // The saved file path is passed to Process.Start right after the message.
                Process.Start(saveFileDialog.FileName);
            }

        }

        /// <summary>
        /// Only applies when the grid respects its localization language. The thread culture is
        /// swapped only when the grid's specific culture name differs, ignoring case, and the old
        /// one is kept for RestoreCulture.
        /// </summary>
        private void SetCulture()
        {
            if (DataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo fileCulture = null;
                fileCulture = DataGrid.Language.GetSpecificCulture();

                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, fileCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = fileCulture;
                }
            }
        }
        /// <summary>
        /// Does nothing unless SetCulture actually swapped the culture. Clearing the field keeps a
        /// second call from restoring a stale culture.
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
        /// Lays out a fixed sheet: an image header first, then a title block on rows 4 and 5. With
        /// column headers shown, a group header row goes on row 7, the header row on 8 and data
        /// from 9; without them, data starts on row 7.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
                        
            // Turns off undo history while the workbook is built.
            workbook.History.IsEnabled = false;
            // Only bound columns are exported, ordered by DisplayIndex, so sheet column i matches
            // the i-th visible bound column.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            worksheet = worksheet.AddImageHeader(columns.Count);


            // Both the width and the format calls return the worksheet and it is reassigned each
            // time.
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);
            worksheet = SetFormatForColumn(worksheet, columns);

            int row_number = 4;

            // The heights it sets on rows 8 and 9 are later overwritten by AddHeaderRow (30.75 pt)
            // and AddDataRows (20 pt) when those rows are used.
            this.SetFleetHeaders(worksheet, row_number, 0, grid.Items, columns);

            row_number = 7;
            if (grid.ShowColumnHeaders)
            {
                // Group headers start at sheet column 12 and grow to the right from there.
                this.AddGroupHeaderRow(workbook, worksheet, row_number, 12, this.GetGroupHeaderDetails(grid, columns));

                row_number = 8;
                this.AddHeaderRow(workbook, worksheet, row_number, columns);

                row_number = 9;
            }

            // Data rows use the grid's Items in their current order, starting at sheet column 0.
            this.AddDataRows(workbook, worksheet, row_number, 0, grid.Items, columns);
            return workbook;
        }

        /// <summary>
        /// Writes every cell as text from the column's value for the item, under one shared style,
        /// and gives each data row a 20 point height. A grid with no items writes no rows.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Registers the data row style by name once per workbook; each cell then references it
            // via SetStyleName.
            CellStyle dataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            dataRowStyle = dataRowStyle.SetGridDataRowStyle();
            for (int dataRow = 0; dataRow < items.Count; dataRow++)
            {
                worksheet.Rows[startRowIndex + dataRow].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int dataColumn = 0; dataColumn < columns.Count; dataColumn++)
                {
                    var value = columns[dataColumn].GetValueForItem(items[dataRow]);

                    int rowIndex = startRowIndex + dataRow;
                    int columnIndex = startColumnIndex + dataColumn;

                    // For the column whose header equals "OFF HIRE", a
                    // DefectWorkBasketResponseViewModel value is flattened by joining OffHireTime
                    // and OffHirePeriod. For example, 12 and "h" become "12h".
                    if (columns[dataColumn].Header.Equals("OFF HIRE"))
                    {
                        if (value != null && value is DefectWorkBasketResponseViewModel)
                        {
                            value = (value as DefectWorkBasketResponseViewModel).OffHireTime.ToString() + (value as DefectWorkBasketResponseViewModel).OffHirePeriod;
                        }
                    }
                    // Null values become empty text so ToString below can run.
                    if (value == null)
                        value = string.Empty;

                    worksheet.Cells[rowIndex, columnIndex].SetValue(value.ToString());
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }
        /// <summary>
        /// Writes one header cell per column starting at sheet column 0. A TextBlock header
        /// contributes its Text; any other header uses ToString.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            var columnIndex = 0;

            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle headerRowStyle;
            // The style is shared with AddGroupHeaderRow, so it is created once and looked up by
            // name after that.
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                headerRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            headerRowStyle = headerRowStyle.SetGridHeaderRowStyle();

            for (int headerrow = 0; headerrow < columns.Count; headerrow++)
            {
                if (columns[headerrow].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, columnIndex + headerrow].SetValue((columns[headerrow].Header as TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, columnIndex + headerrow].SetValue(columns[headerrow].Header.ToString());
                    // A plain "AGENT DETAILS" header still gets its text but skips the header
                    // style.
                    if (columns[headerrow].Header.Equals("AGENT DETAILS"))
                    {
                        continue;
                    }

                }
                worksheet.Cells[rowindex, columnIndex + headerrow].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Applies column-wide settings to the first columns.Count sheet columns: Arial, text
        /// format, wrapping and an 8 point font.
        /// </summary>
        public Worksheet SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily fontfamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            for (int column = 0; column < columns.Count; column++)
            {
                worksheet.Columns[column].SetFontFamily(fontfamily);
                // "@" is the spreadsheet text format, so cell values are kept as written rather
                // than reinterpreted as numbers or dates.
                worksheet.Columns[column].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[column].SetIsWrapped(true);
                worksheet.Columns[column].SetFontSize(PointToPixelConverter(8));
                var column_textAlignment = columns[column].TextAlignment;
                // Left and Right map directly; any other alignment, such as Center or Justify,
                // becomes centered.
                if (column_textAlignment == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[column].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (column_textAlignment == System.Windows.TextAlignment.Right)
                {
                    worksheet.Columns[column].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[column].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
            return worksheet;
        }
        /// <summary>
        /// Always writes to rows 4 to 9 and columns 0 to 2, whatever the start row, start column,
        /// items and columns passed in.
        /// </summary>
        private void SetFleetHeaders(Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(35.5), true));
            // Columns 0 to 2 of row 4 are merged into one bold, 13 point cell holding the "Defect
            // Manager" title, aligned left and centered vertically.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(13));
            string header = "Defect Manager";
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(header);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            // Row 5 gets the same bold 13 point, left-aligned formatting but is not merged and
            // receives no value here.
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(PointToPixelConverter(13));
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

        }

        /// <summary>
        /// Each group becomes one merged, 11 point header cell spanning its column count. Nothing
        /// is written when the grid has no column groups.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

                CellStyle headerRowStyle;
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    headerRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }
                headerRowStyle = headerRowStyle.SetGridHeaderRowStyle();

                foreach (var column in groups)
                {
                    var startCell = new CellIndex(startRowIndex, startColumnIndex);
                    // The end column is start + count - 1, stored back into startColumnIndex and
                    // then stepped past by one. For example, starting at 12, a group of 3 covers
                    // columns 12 to 14 and the next group starts at 15.
                    var endCell = new CellIndex(startRowIndex, (startColumnIndex = startColumnIndex + (column.Value.Item2 - 1)));
                    worksheet.Cells[startCell, endCell].SetValue(column.Value.Item1);
                    worksheet.Cells[startCell, endCell].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[startCell, endCell].SetFontSize(PointToPixelConverter(11));
                    worksheet.Cells[startCell, endCell].Merge();
                    startColumnIndex++;
                }
                startRowIndex++;
            }
        }

        /// <summary>
        /// Maps each column group name to its header text and the number of exported columns in it,
        /// keeping groups in first-appearance order of the display-ordered columns; columns without
        /// a group name are left out.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(RadGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> groupHeaderDetails = null;

            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // Group names must be unique in the grid, or ToDictionary throws.
                var group = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);
                // A column's group name that is absent from the grid's ColumnGroups throws
                // KeyNotFoundException.
                groupHeaderDetails = columns.GroupBy(obj => obj.ColumnGroupName).Where(obj => !string.IsNullOrWhiteSpace(obj.Key)).ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(group[obj.Key].ToString(), obj.ToList().Count));
            }
            return groupHeaderDetails;
        }


        /// <summary>
        /// Drops the export and add commands and cleans up and releases the work order collection
        /// before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _exportToExcelCommand = null;
            _addPortActivityCommand = null;

            if (_defectWorkOrders != null)
            {
                _defectWorkOrders.Cleanup();
                _defectWorkOrders = null;
            }

            base.Cleanup();
        }
    }
}
