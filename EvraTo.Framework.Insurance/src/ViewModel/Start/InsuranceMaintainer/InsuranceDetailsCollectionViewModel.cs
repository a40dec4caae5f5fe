/*
 * Backs a paged, scrolling list of vessel insurance details. The search fields and status
 * multi-select are read by GetItems, which the base collection calls for each page, and
 * SearchCommand reloads the list through Refresh. The selected row enables the detail, copy and
 * renew commands, and each of them passes the row's ids to the insurance navigation service.
 * Export builds an xlsx workbook from the bound grid's columns and items, formatted under the
 * grid's culture, then passes the stream to the document service and opens the saved file. Cleanup
 * releases the owned view models, menus and cached commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using System.Windows;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Documents.Spreadsheet.Expressions;
using System.Text.RegularExpressions;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Collections;
using System.Windows.Media;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer
{
    public class InsuranceDetailsCollectionViewModel : BaseScrollCollection<VesselInsuranceDetailsResponseViewModel>
    {
        /// <summary>
        /// Holds the thread culture that SetCulture replaced, so RestoreCulture can put it back;
        /// null means there is nothing to restore.
        /// </summary>
        private CultureInfo _cultureToRestore;

        /// <summary>
        /// Backing field for the client and vessel name filters that GetItems copies into each page
        /// request.
        /// </summary>
        private VesselInsuranceDetailsRequestViewModel _searchRequest;

        /// <summary>
        /// Set Search Request
        /// </summary>
        public VesselInsuranceDetailsRequestViewModel SearchRequest
        {
            get
            {
                return _searchRequest;
            }

            set
            {
                Set(() => this.SearchRequest, ref _searchRequest, value);
            }
        }

        /// <summary>
        /// One dropdown item per status enum value; GetItems turns the identifiers of the selected
        /// items into StatusIds.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _statusTypes;
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> StatusTypes
        {
            get
            {
                return _statusTypes;
            }

            set
            {
                Set(() => this.StatusTypes, ref _statusTypes, value);
            }
        }


        private RelayCommand _copyCommand;
        public InsuranceDetailsCollectionViewModel(INavigationContext context) : base(context, false)
        {
            // Automatically load data on screen load, so set the page to auto load data on ui interaction
            AutoPage = true;
            // Builds the filter source from every value of the status enum, taking each identifier
            // and description from EnumsHelper.
            var statusTypeList = Enum
                  .GetValues(typeof(InsurnaceMaintainerVesselStatus))
                  .Cast<InsurnaceMaintainerVesselStatus>()
                  .Select(v => new Lookup { Identifier = EnumsHelper.GetKeyValue(v), Description = EnumsHelper.GetDescription(v) })
                  .ToList();
            // Starts with an empty request, so the first load is unfiltered by client and vessel
            // name.
            SearchRequest = new VesselInsuranceDetailsRequestViewModel(new VesselInsuranceDetailsRequest(), context, false);
            StatusTypes = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(
                statusTypeList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = x }
                ).ToList());

            // Stores the number of items already selected so the dropdown starts with a correct
            // count; SetSelectedStatusNumber recomputes it after each selection change.
            StatusTypes.SelectedItemCount = StatusTypes.Where(x => x.IsSelected == true).Count();
        }

        /// <summary>
        /// Design time constructor
        /// </summary>
        public InsuranceDetailsCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {

        }
        List<MenuItem> _contextMenu;
        /// <summary>
        /// Defines ContextMenuActions
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            // Built lazily on first access and then reused until Cleanup clears it.
            get { return _contextMenu ?? (_contextMenu = this.InitialiseContextMenu()); }
        }


        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextMenu = new List<MenuItem>();

            contextMenu.Add(new MenuItem
            {
                Label = "Show Insurance Details",
                Command = NavigateToDetailScreenCommand,
                Icon = new ResourceIcon("ViewGeometry"),
            });
            return contextMenu;
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        private RelayCommand _navigateToDetailScreenCommand;
        public RelayCommand NavigateToDetailScreenCommand
        {
            get
            {
                // Uses CanNavigateToDetailScreen as its can-execute check, so the menu entry is
                // disabled while no row is selected.
                return _navigateToDetailScreenCommand ?? (_navigateToDetailScreenCommand = new RelayCommand(NavigateToDetailScreen, CanNavigateToDetailScreen));
            }
        }


        private RelayCommand _statusSelectionChangeCommand;
        public RelayCommand StatusSelectionChangeCommand
        {
            get
            {
                // Bound to the status dropdown's selection change so the displayed count follows
                // the checked items.
                return _statusSelectionChangeCommand ?? (_statusSelectionChangeCommand = new RelayCommand(SetSelectedStatusNumber));
            }
        }

        private void SetSelectedStatusNumber()
        {
            // Guards against calls made after Cleanup has set StatusTypes to null.
            if (StatusTypes != null)
            {
                StatusTypes.SelectedItemCount = StatusTypes.Where(x => x.IsSelected == true).Count();
            }
        }

        /// <summary>
        /// Navigate to Entity Detail Screen
        /// </summary>
        private void NavigateToDetailScreen()
        {
            // Does not check SelectedItem for null itself; it relies on CanNavigateToDetailScreen,
            // which OnSelectedItemChanged re-evaluates.
            VMService.ModuleNavigationService.Insurance.InsuranceMaintainerStartView(NavigationContext, SelectedItem.VesId);
        }

        private bool CanNavigateToDetailScreen()
        {
            return SelectedItem != null;
        }

        private void Search()
        {
            // Searching does no filtering here; Refresh reloads pages, and GetItems reads the
            // current filters for each one.
            Refresh();
        }

        private RelayCommand<string> _navigateVesselCommand;

        /// <summary>
        /// Gets the Command to Navigate To Vessel Detail Screen
        ///
        /// </summary>
        /// <value>The navigate vessel command.</value>
        public RelayCommand<string> NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand<string>(NavigateVessel));
            }
        }

        /// <summary>
        /// Navigate to Vessel Details Screen
        /// </summary>
        private void NavigateVessel(string vesselId)
        {
            // Blank or null vessel ids are ignored, so no navigation happens for rows without a
            // vessel id.
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId);
            }
        }

        private MenuItem _actions;
        public MenuItem Actions
        {
            get
            {
                // Cached after the first build, so the permission check in CreateActions runs only
                // once per instance.
                return _actions ?? (_actions = CreateActions());
            }
        }

        /// <summary>
        /// Create Actions
        /// </summary>
        /// <returns>MenuItem</returns>
        protected MenuItem CreateActions()
        {
            MenuItem _actions = new MenuItem();
            // Looks up permission for the Insurance module by a fixed key. When it is denied, the
            // returned menu has no items and neither Add nor Renew appears.
            bool isCreatePermitted = VMService.ModuleService.GetSecurityKey("Insurance", "E93FC9EE-6BE6-487D-87C4-EE712EEE2FDE").Permission;

            if (isCreatePermitted)
            {
                var AddMenu = new MenuItem("Add", "Add", "PlusGeometry", new RelayCommand(AddInsurance))
                {
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.FullWidth
                };
                _actions.Items.Add(AddMenu);

                // Renew reuses CopyCommand, so its enabled state follows CanCopy rather than a
                // separate check.
                var RenewMenu = new MenuItem("Renew", "Renew", "RenewGeometry", CopyCommand)
                {
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.FullWidth
                };
                _actions.Items.Add(RenewMenu);
            }

            return _actions;
        }
        /// <summary>
        /// Gets the Copy Command.
        /// </summary>
        /// <value>The copy command.</value>
        public RelayCommand CopyCommand
        {
            get
            {
                return (_copyCommand ?? (_copyCommand = new RelayCommand(Copy, CanCopy)));
            }
        }

        private bool CanCopy()
        {
            // Also blocks copying while the view is busy, for example while AddIsBusy is in effect
            // during an export download.
            return SelectedItem != null && !IsBusy;
        }

        private void Copy()
        {
            if (SelectedItem != null)
            {
                // Opens the copy options view and passes OnCopy as the callback that receives the
                // user's two choices.
                VMService.ModuleNavigationService.Insurance.CopyInsuranceDetailsView(NavigationContext, OnCopy);
            }
        }

        private void OnCopy(bool isHmSelected, bool isPiSelected)
        {
            if (SelectedItem != null)
            {
                // Passes the selected row's PviId with true as the third argument, and the flags
                // in the order isPiSelected then isHmSelected, the reverse of the callback's
                // parameter order.
                VMService.ModuleNavigationService.Insurance.AddEditInsuranceDetailsView(NavigationContext, SelectedItem.PviId, true, isPiSelected, isHmSelected);
            }
        }
        private void AddInsurance()
        {
            // A new record is opened with an empty id and all three flags false, unlike the copy
            // path.
            VMService.ModuleNavigationService.Insurance.AddEditInsuranceDetailsView(NavigationContext, string.Empty, false, false, false);

        }



        /// <summary>
        /// Called by Data grid when next page request received
        /// </summary>
        /// <param name="request">request</param>
        /// <param name="token">Cancellation Token</param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<VesselInsuranceDetailsResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            // A fresh request is built for every page from the current filter state. A null
            // SearchRequest yields empty strings, and no selected status yields an empty StatusIds
            // list instead of null.
            VesselInsuranceDetailsRequest insuranceDetailRequest = new VesselInsuranceDetailsRequest()
            {
                Client = SearchRequest != null ? SearchRequest.Client : string.Empty,
                VesselName = SearchRequest != null ? SearchRequest.VesselName : string.Empty,
                StatusIds = StatusTypes == null || !StatusTypes.Any(x => x.IsSelected == true) ?
                new List<string>() : new List<string>(StatusTypes.Where(x => x.IsSelected == true).Select(y => y.Entity.Identifier).ToList())

            };

            // Passes the base collection's paging request and the cancellation token straight
            // through to the maintainer service.
            var data = await VMService.DataService.MaintainerService.GetVesselInsuranceDetailsPaged(request, insuranceDetailRequest, token);
            if (data != null && data.Result != null)
            {
                // Wraps each returned record in a row view model that shares this screen's
                // navigation context.
                var items = data.Result.Select(x => new VesselInsuranceDetailsResponseViewModel(x, NavigationContext, false)).ToList();
                // Paging totals come from the service response, so the base collection can tell
                // when no pages remain.
                return new ScrollResult<List<VesselInsuranceDetailsResponseViewModel>>(items, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            // A null response or null Result gives an empty page instead of an exception.
            return ScrollResult<List<VesselInsuranceDetailsResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Called when [Select Item Changed].
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // Commands only re-check their can-execute conditions when told, so every selection
            // change raises CanExecuteChanged for the commands that depend on SelectedItem.
            if (NavigateToDetailScreenCommand != null)
            {
                NavigateToDetailScreenCommand.RaiseCanExecuteChanged();
            }
            if (CopyCommand != null)
            {
                CopyCommand.RaiseCanExecuteChanged();
            }
            base.OnSelectedItemChanged();
        }

        private RelayCommand<VGridView> _exportCommand;

        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportGridAsync));
            }
        }

        /// <summary>
        /// Static, so it holds one grid for all instances. It is set just before an export, read by
        /// the parameterless ExportGridAsync and by SetCulture, and cleared in Cleanup.
        /// </summary>
        static VGridView _dataGrid;
        private async void ExportGridAsync(VGridView grid)
        {
            // Export does nothing while the list is empty or not yet loaded.
            if (Items != null && Items.Any())
            {
                _dataGrid = grid;
                await ExportGridAsync();
            }
        }

        private async Task ExportGridAsync()
        {
            string fileName = string.Empty;
            // Switches culture before the file name and workbook are built, so the date text and
            // the decimal conversions use the grid's culture.
            SetCulture();
            // Slashes and backslashes from the short date pattern become dashes so the date can be
            // part of a file name.
            fileName = "InsuranceDetails_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-");
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();

            Workbook wb = CreateWorkbook(_dataGrid);

            formatProvider.Export(wb, stream);

            // Rewinds the stream after the export wrote to it, so the document service reads from
            // the first byte.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the format provider's first supported extension, not a
            // literal.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // Marks the view busy only for the download step; the workbook is built before this
            // point.
            AddIsBusy();
            string path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            RemoveIsBusy();
            // Culture is restored after the download, so the short dates and number text written
            // earlier keep the grid's culture.
            RestoreCulture();
            // An empty path means nothing was saved, so no message is shown and no file is opened.
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Insurance details exported successfully.");
                // Open a file
                Process.Start(path);
            }
        }

        private void SetCulture()
        {
            // Does nothing unless the grid respects its localization language. The culture is
            // swapped only when the names differ, ignoring case, so _cultureToRestore stays null
            // when they already match.
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;

                culture = _dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        private void RestoreCulture()
        {
            // Clearing the field after restoring keeps a second call from reapplying an old
            // culture.
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        private Workbook CreateWorkbook(RadGridView grid)
        {
            // Undo history is disabled so the many cell edits are not recorded.
            Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();
            Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, sorted by DisplayIndex, so worksheet column j is
            // the j-th bound column in on-screen order, hidden ones included.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList<GridViewBoundColumnBase>();

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            // Runs after SpreadsheetHelper.SetWidthOfColumns and sets a width on every column, so
            // its widths replace the helper's.
            this.SetFormatForColumn(worksheet, columns);

            int startRowIndex = 0;
            // With headers shown, data starts at worksheet row 1; otherwise it starts at row 0.
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startRowIndex = 1;
            }

            // grid.Items supplies the rows, and each column's binding reads the cell values.
            this.AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columns);


            return workbook;
        }

        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {


            ThemableFontFamily Normalfont = new ThemableFontFamily(new FontFamily("Arial"));

            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(Normalfont);
                worksheet.Columns[i].SetIsWrapped(true);
                // 10pt converts to about 13.33 px through PointToPixelConverter.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(10));

                // Columns at display positions 4, 6, 7 and 10 get 250 whatever their header.
                // Otherwise the header text is matched case-sensitively for BUILT (50) and DATE
                // (100), and all other columns get 150.
                if (i == 4 || i == 6 || i == 7 || i == 10)
                {
                    worksheet.Columns[i].SetWidth(new ColumnWidth(250, false));
                }
                else if (columns[i].Header.ToString().Contains("BUILT"))
                {
                    worksheet.Columns[i].SetWidth(new ColumnWidth(50, false));
                }
                else if (columns[i].Header.ToString().Contains("DATE"))
                {
                    worksheet.Columns[i].SetWidth(new ColumnWidth(100, false));
                }
                else
                {
                    worksheet.Columns[i].SetWidth(new ColumnWidth(150, false));
                }

                // Invisible grid columns are still written, but hidden in the worksheet.
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);

                var textAlignment = columns[i].TextAlignment;

                // Left and Right map directly; Center, Justify and any other alignment become
                // centered.
                if (textAlignment == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (textAlignment == System.Windows.TextAlignment.Right)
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

            //Set default header to zero
            numberOfGroupDescriptors = 0;
            // indentLevel is therefore always 0, so headers start at column 0 whatever grouping
            // the grid has.
            int indentLevel = numberOfGroupDescriptors;

            // 60pt becomes 80 px; the true flag marks the height as custom.
            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(60), true));

            // Cells refer to this style by name, which is why SetStyleName below uses the same
            // string.
            CellStyle headerStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);

            headerStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerStyle);


            for (int j = 0; j < columns.Count; j++)
            {
                // A TextBlock header contributes its Text; other non-null headers use ToString.
                if (columns[j].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[0, indentLevel + j].SetValue((columns[j].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    // A null header leaves the cell without text, but the cell still gets the
                    // header style.
                    if (columns[j].Header != null)
                    {
                        worksheet.Cells[0, indentLevel + j].SetValue(columns[j].Header.ToString());
                    }
                }

                worksheet.Cells[0, indentLevel + j].SetStyleName("GridHeaderRowStyle");
            }
        }

        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {

            CellStyle rowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);

            rowStyle = SpreadsheetHelper.SetGridDataRowStyle(rowStyle);

            // Runs one iteration past the last item; that iteration only sets a row height and
            // then skips the cell loop.
            for (int i = 0; i < items.Count + 1; i++)
            {
                if (i == 0)
                {
                    // Worksheet row 0 gets 30pt (40 px), and rows 1 through items.Count get 20pt
                    // (about 26.67 px).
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

                for (int j = 0; j < columns.Count; j++)
                {
                    int row = startRowIndex + i;
                    int column = startColumnIndex + j;
                    // The column's own binding resolves the value, so the export matches what the
                    // grid column shows.
                    object value = columns[j].GetValueForItem(items[i]);
                    if (value != null && value is DateTime)
                    {
                        // Dates are written as date-only short-date text in the current culture,
                        // not as spreadsheet dates.
                        value = ((DateTime)value).Date.ToShortDateString();
                    }
                    if (value != null && value is decimal)
                    {
                        double valuetodouble = 0;
                        // Goes through the string form in the current culture, then rounds to two
                        // places; for example 1234.567 becomes 1234.57 and displays as 1,234.57.
                        valuetodouble = Math.Round(Convert.ToDouble(value.ToString()), 2);
                        worksheet.Cells[row, column].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[row, column].SetValue(valuetodouble);
                    }
                    else
                    {
                        string validcharacters = "";
                        worksheet.Cells[row, column].SetValue(value != null ? Regex.Replace(value.ToString(), validcharacters, "", RegexOptions.Compiled) : null);
                    }

                    worksheet.Cells[row, column].SetStyleName("GridDataRowStyle");
                }
            }
        }

        private static double PointToPixelConverter(double point)
        {
            // One point is 1/72 inch and one pixel 1/96 inch at 96 DPI, so pixels equal points
            // divided by 0.75; for example 20pt becomes about 26.67 px.
            return point / 0.75;
        }

        /// <summary>
        /// Perform cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Owned view models and menus are cleaned up before their references are dropped, and
            // base.Cleanup runs last.
            if (_searchRequest != null)
            {
                _searchRequest.Cleanup();
                _searchRequest = null;
            }
            if (_statusTypes != null)
            {
                _statusTypes.Cleanup();
                _statusTypes = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            // The static grid reference is cleared here as well, so the exported grid is no longer
            // held after this view is released.
            _dataGrid = null;
            _cultureToRestore = null;
            _searchCommand = null;
            _exportCommand = null;
            _navigateToDetailScreenCommand = null;
            _statusSelectionChangeCommand = null;
            _navigateVesselCommand = null;
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            _copyCommand = null;
            base.Cleanup();
        }
    }
}
