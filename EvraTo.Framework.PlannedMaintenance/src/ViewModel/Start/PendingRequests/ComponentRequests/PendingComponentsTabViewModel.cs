/*
 * Lists pending component requests in a tab, lets the user open or process the selected one, and
 * exports the bound grid to an Excel workbook. Refresh and SaveAction start GetPendingRequests,
 * which asks the vessel service for pending requests of the resolved vessel and replaces Requests
 * with a new collection. Changing SelectedRequest or reloading re-evaluates the commands, so the
 * view, process and export actions enable only when a request is selected or the list has rows.
 * Export temporarily switches the thread culture to the grid's language, builds the workbook row
 * by row, then restores the culture.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Media;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.ComponentRequests
{
    public class PendingComponentsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Invoked by RaiseCloseAction after navigating to the component editor; the owner assigns
        /// it, and Cleanup clears it.
        /// </summary>
        public Action CloseAction;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Culture that was active before SetCulture switched it for export; null means there is
        /// nothing to restore.
        /// </summary>
        private CultureInfo _cultureToRestore;
        private bool _hasVesselName;
        #region Properties

        #region Context Menu

        public bool HasVesselName
        {
            get { return _hasVesselName; }
            set { Set(() => HasVesselName, ref _hasVesselName, value); }
        }

        private List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu
        {
            // Built on first access and cached; Cleanup clears and nulls it, so a later access
            // would build a new list.
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        private SpecialisedObservableCollection<PendingComponentResponseViewModel> _requests;
        public SpecialisedObservableCollection<PendingComponentResponseViewModel> Requests
        {
            get { return _requests; }
            set { Set(() => Requests, ref _requests, value); }
        }

        private PendingComponentResponseViewModel _selectedRequest;
        public PendingComponentResponseViewModel SelectedRequest
        {
            get { return _selectedRequest; }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // request does not re-raise command state.
                if (Set(() => SelectedRequest, ref _selectedRequest, value))
                {
                    OnSelectedRequestChanged();
                }
            }
        }


        #endregion

        private string _header;
        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                Set(() => Header, ref _header, value);
            }
        }

        private RelayCommand _viewCommand;
        public RelayCommand ViewCommand
        {
            get
            {
                return _viewCommand ?? (_viewCommand = new RelayCommand(View, CanView));
            }
        }

        private RelayCommand _approveRejectRequestCommand;
        public RelayCommand ApproveRejectRequestCommand
        {
            get
            {
                return _approveRejectRequestCommand ?? (_approveRejectRequestCommand = new RelayCommand(ApproveRejectRequest, CanApproveRejectRequest));
            }
        }

        private RelayCommand<VGridView> _exportToExcelCommand;
        public RelayCommand<VGridView> ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<VGridView>(ExportToExcel, CanExportToExcel));
            }
        }

        #endregion
        /// <summary>
        /// The vessel passed here is the fallback used by GetVesselId when the module's vessel
        /// details give no id.
        /// </summary>
        public PendingComponentsTabViewModel(INavigationContext context, UserMenuItem selectedVessel)
            : base(context, "PENDING REQUESTS", true)
        {
            _selectedVessel = selectedVessel;
            HasVesselName = string.IsNullOrWhiteSpace(GetVesselId());
        }

        public PendingComponentsTabViewModel()
            : base(NavigationContext.DesignContext(), "PENDING REQUESTS", false)
        {
            // Design-time only: fills Requests with one sample row so the designer has data to
            // render.
            if (IsInDesignMode)
            {
                Requests = new SpecialisedObservableCollection<PendingComponentResponseViewModel>(NavigationContext.DesignContext());
                Requests.Add(new PendingComponentResponseViewModel(new PendingComponentResponse() { Comment = "Comment is clear", ComponentName = "Keyboard", Maker = "Intel", RequestedOn = DateTime.Now, RequstedBy = "DOE, JOHN", VesselName = "Ocean Star", Status = "Pending" }, NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// Starts a reload without awaiting it; the parameter is not used.
        /// </summary>
        public override void Refresh(object parameter)
        {
            Task task = GetPendingRequests();
        }

        private List<MenuItem> InitialiseContextMenu()
        {
            // A single entry that opens the approve/reject flow for the selected request, sharing
            // the same command instance as the toolbar.
            List<MenuItem> menuItems = new List<MenuItem>
            {
                new MenuItem()
                {
                    Label = "View Process Request",
                    Command = ApproveRejectRequestCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                }
            };

            return menuItems;
        }

        /// <summary>
        /// Loads pending requests for the current vessel and always replaces Requests with a new
        /// collection, empty when nothing comes back.
        /// </summary>
        private async Task GetPendingRequests()
        {
            AddIsBusy();
            List<PendingComponentResponse> componentRequest = null;
            PendingComponentRequest request = GetRequestParameter();

            // Replaces the current cancellation token before the call, so the call below runs
            // under a new token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // GetRequestParameter always returns a new object, so this check is always true as
                // the code stands.
                if (request != null)
                {
                    componentRequest = await VMService.DataService.VesselServiceCoreAPI.GetPendingComponentRequestList(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs on success, cancellation or any other exception, so every AddIsBusy above
                // is matched.
                RemoveIsBusy();
            }
            if (componentRequest != null && componentRequest.Any())
            {
                Requests = new SpecialisedObservableCollection<PendingComponentResponseViewModel>(NavigationContext, componentRequest.Select(req => new PendingComponentResponseViewModel(req, NavigationContext)));
            }
            else
            {
                Requests = new SpecialisedObservableCollection<PendingComponentResponseViewModel>(NavigationContext);
            }
            // The new list may enable or disable the export command, whose CanExecute checks
            // Requests.Any().
            RaiseCommandChanges();
        }

        private void OnSelectedRequestChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Commands are created lazily, so only those already requested by the view are notified;
        /// an unbuilt command will evaluate CanExecute fresh when first created.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_approveRejectRequestCommand != null)
            {
                _approveRejectRequestCommand.RaiseCanExecuteChanged();
            }
            if (_viewCommand != null)
            {
                _viewCommand.RaiseCanExecuteChanged();
            }
            if (_exportToExcelCommand != null)
            {
                _exportToExcelCommand.RaiseCanExecuteChanged();
            }
        }

        private PendingComponentRequest GetRequestParameter()
        {
            // IsPendingRequest is always true here; VesselId may be null when no vessel can be
            // resolved.
            PendingComponentRequest request = new PendingComponentRequest()
            {
                IsPendingRequest = true,
                VesselId = GetVesselId()
            };
            return request;
        }

        /// <summary>
        /// In vessel view, the module's current vessel wins when it has a non-blank id; otherwise
        /// the vessel given to the constructor is used, and null results when neither is available.
        /// </summary>
        private string GetVesselId()
        {
            if (IsVesselView && VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            return _selectedVessel != null ? _selectedVessel.Identifier : null;
        }

        #region  Approve/Reject Request Command

        private bool CanApproveRejectRequest()
        {
            return _selectedRequest != null;
        }

        /// <summary>
        /// Which flow opens depends on VprId. When it is blank the component is opened for editing
        /// and this tab is closed. When it is set, the process-request dialog opens with SaveAction
        /// as its callback, so the list and the pending count refresh after the user acts.
        /// </summary>
        private void ApproveRejectRequest()
        {
            if (_selectedRequest != null)
            {
                if (string.IsNullOrWhiteSpace(_selectedRequest.VprId))
                {
                    //If the request has not been approved or rejected navigate to the component in edit mode
                    //so as to save the component in the database before processing the request

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _selectedRequest.ComponentId, null, GetSelectedVessel(), null, true, false, true);
                    // Called after navigation is requested, so the owner can close this tab while
                    // the editor opens.
                    RaiseCloseAction();
                }
                else
                {
                    //If the vessel request for the component has already been processed then process the request
                    PMSNavigationParameter param = new PMSNavigationParameter()
                    {
                        ComponentId = _selectedRequest.ComponentId,
                        RequestId = _selectedRequest.VprId,
                        VesselId = _selectedRequest.VesselId,
                        SaveAction = SaveAction,
                        IsInViewMode = IsVesselView
                    };
                    // IsInViewMode is passed as IsVesselView, so in vessel view the dialog opens
                    // read-only.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToUpdateComponentProcessRequestDialog(NavigationContext, param);
                }
            }
        }

        #endregion

        #region View Command

        private bool CanView()
        {
            return _selectedRequest != null;
        }

        /// <summary>
        /// Opens the same editor as the unprocessed branch of ApproveRejectRequest but leaves this
        /// tab open.
        /// </summary>
        private void View()
        {
            if (_selectedRequest != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _selectedRequest.ComponentId, null, GetSelectedVessel(), null, true, false, true);
            }
        }

        /// <summary>
        /// Builds a vessel menu item from the selected request's own vessel fields rather than from
        /// _selectedVessel, so navigation targets the request's vessel.
        /// </summary>
        private UserMenuItem GetSelectedVessel()
        {
            if (_selectedRequest != null)
            {
                return new UserMenuItem()
                {
                    DisplayText = _selectedRequest.VesselName,
                    Identifier = _selectedRequest.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Reloads the pending requests after a request has been processed.
        /// </summary>
        private void SaveAction()
        {
            // The reload is not awaited, so the message below is sent before the list has finished
            // reloading.
            Task task = GetPendingRequests();
            // Refreshing the pending count after approval/Rejection
            Messenger.Default.Send<bool>(true, "RefreshPendingCount");
        }

        private void RaiseCloseAction()
        {
            if (CloseAction != null)
            {
                CloseAction();
            }
        }

        #region  Export To Excel Command

        //Command to Export The Data to Excel
        private bool CanExportToExcel(VGridView dataGrid)
        {
            // Requires the grid passed as the command parameter and at least one loaded request; a
            // null or empty Requests disables export.
            return dataGrid != null && Requests != null && Requests.Any();
        }

        //Command to Export the Data to Excel
        private void ExportToExcel(VGridView dataGrid)
        {
            //Refer the culture changed in the RadGridView SetCulture(dataGrid)
            SetCulture(dataGrid);

            // The file filter uses the first extension the xlsx provider reports.
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The default name is built from the short date, in the culture just set, with slashes
            // and backslashes turned into dashes, followed by hour, minute and second without zero
            // padding; for example 14:05:09 gives "14-5-9".
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                FileName = string.Format("Component Request Export_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First()),
            };

            // Any result other than Cancel writes the file; the workbook is built only after the
            // stream is opened.
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (Stream stream = saveFileDialog.OpenFile())
                {
                    var workbook = CreateWorkbook(dataGrid);
                    formatProvider.Export(workbook, stream);
                }
            }
            else
            {
                // Clearing the name on cancel makes the check below skip the success alert and the
                // attempt to open the file.
                saveFileDialog.FileName = string.Empty;
            }

            // Runs whether or not a file was written, so the thread culture returns to what it was
            // before SetCulture.
            RestoreCulture(dataGrid);

            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Succeeded, "Data exported succesfully");
                // Opens the saved file with the program associated with its extension.
                Process.Start(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Switches only when the grid respects its localization language and that culture's name
        /// differs case-insensitively from the current one; otherwise _cultureToRestore stays null
        /// and RestoreCulture does nothing.
        /// </summary>
        private void SetCulture(VGridView dataGrid)
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }
        /// <summary>
        /// Restores once and clears the field, so a second call is a no-op.
        /// </summary>
        private void RestoreCulture(VGridView dataGrid)
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Builds a new workbook on every export. Bound columns are taken in display order without
        /// the one headed "Specifics". Rows 4 and 5 hold the title and the count. With column
        /// headers shown, group names go on row 7, column headings on row 8, and data starts at row
        /// 9. Without them, data starts at row 7. Indices are zero-based.
        /// </summary>
        private Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Undo history is turned off before writing so the many edits below are not recorded.
            workbook.History.IsEnabled = false;

            // Header.ToString() is called on every bound column, so each must have a non-null
            // Header.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).Where(c => c.Header.ToString() != "Specifics").ToList();
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            //Main Table
            int rowIndex = 4;
            int columnIndex = 0;

            //Header
            SetHeader(worksheet);
            //Leave one blank row for Column Group Data
            rowIndex = 7;

            //Column Header
            if (grid.ShowColumnHeaders)
            {
                //Add group names
                AddGroupHeaderRow(workbook, worksheet, rowIndex, startColumnIndex: 2, groups: GetGroupHeaderDetails(grid, columns));
                //Add groups
                rowIndex = 8;
                AddHeaderRow(workbook, worksheet, rowIndex, columns);
                //Add data
                rowIndex = 9;
            }
            // Items are read from the grid rather than from Requests, so the grid's current item
            // order is what gets exported.
            AddDataRows(workbook, worksheet, rowIndex, columnIndex, grid.Items, columns);
            return workbook;
        }

        /// <summary>
        /// Each group spans as many cells as it has exported columns, merged into one labelled
        /// cell. For example, starting at column 2 with groups of 3 and 2 columns, the first merges
        /// columns 2 to 4 and the index moves to 5; the second merges 5 to 6.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            // GetGroupHeaderDetails returns null when the grid has no column groups, so this row
            // is then left untouched.
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), isCustom: true));

                //Group Area
                CellIndex headerTopLeft, headerBottonRight;
                CellStyle headerStyle;

                //create a style for the header cells or use one if it already exists
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    headerStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    headerStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }
                headerStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerStyle);

                //left and right border for the group headings
                CellBorder cbleft = new CellBorder(CellBorderStyle.Thin, new ThemableColor(Color.FromArgb(255, 0, 0, 0)));
                headerStyle.LeftBorder = cbleft;
                headerStyle.RightBorder = cbleft;

                foreach (var group in groups)
                {
                    headerTopLeft = new CellIndex(startRowIndex, startColumnIndex);
                    // The assignment inside the call moves startColumnIndex to the group's last
                    // column; the increment below then steps to the next group's first column.
                    headerBottonRight = new CellIndex(startRowIndex, startColumnIndex = startColumnIndex + (group.Value.Item2 - 1));

                    worksheet.Cells[headerTopLeft, headerBottonRight].SetValue(group.Value.Item1);
                    worksheet.Cells[headerTopLeft, headerBottonRight].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[headerTopLeft, headerBottonRight].SetFontSize(PointToPixelConverter(11));
                    // Merging after setting value and style keeps the label and style on the
                    // merged range.
                    worksheet.Cells[headerTopLeft, headerBottonRight].Merge();

                    startColumnIndex++;
                }
            }
        }

        /// <summary>
        /// Maps each column group name to its header text and the number of exported columns in it.
        /// Columns with a blank group name are left out. Every group name used by an exported
        /// column must exist in grid.ColumnGroups, or the indexer below throws; duplicate group
        /// names make ToDictionary throw.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> headerByGroupName = null;

            //Validate to check if there are any group heading, if yes then add them.
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // Only group names and headers are taken here; the column counts come from the
                // filtered column list below.
                Dictionary<string, object> headerByGroupHeader = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                headerByGroupName = columns.GroupBy(obj => obj.ColumnGroupName).Where(obj => !string.IsNullOrWhiteSpace(obj.Key)).
                ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(headerByGroupHeader[obj.Key].ToString(), obj.ToList().Count));
            }
            return headerByGroupName;
        }

        //Add Heading for each column
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            // Headings start at column 0, aligned with the data columns written by AddDataRows.
            int columnOffset = 0;
            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), isCustom: true));
            //create a style for the header cells or use one if it already exists
            CellStyle headerCellStyle;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                headerCellStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                headerCellStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            headerCellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerCellStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header contributes its Text; any other header is written using
                // ToString.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[rowindex, columnOffset + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, columnOffset + i].SetValue(columns[i].Header.ToString());
                }
                worksheet.Cells[rowindex, columnOffset + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        //Adding Data to the report
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            //Set style for data cells
            CellStyle dataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);

            dataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(dataRowStyle);

            for (int i = 0; i < items.Count; i++)
            {
                if (i == 0)
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(40), isCustom: true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), isCustom: true));
                }
                for (int j = 0; j < columns.Count; j++)
                {
                    // The value is read through the column's own binding, so it matches what the
                    // grid shows for that item.
                    object cellValue = columns[j].GetValueForItem(items[i]);
                    int rowIndex = startRowIndex + i;
                    int columnIndex = startColumnIndex + j;

                    // Null or whitespace values leave the cell empty and unstyled.
                    if (cellValue != null && !string.IsNullOrWhiteSpace(cellValue.ToString()))
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(cellValue.ToString());
                        worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }


        /// <summary>
        /// Sets heights for the title, count and header rows, then merges columns 0 to 2 on rows 4
        /// and 5 for the title and the request count.
        /// </summary>
        private void SetHeader(Worksheet worksheet)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), isCustom: true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), isCustom: true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), isCustom: true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(20.75), isCustom: true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(35.50), isCustom: true));

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(13));
            // The title comes from the Header property.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(_header);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].Merge();
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(PointToPixelConverter(13));
            // The count comes from Requests, not from the grid's items; it is 0 when Requests is
            // null.
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetValue("Component Request (" + Convert.ToString(Requests != null ? Requests.Count() : 0) + ")");
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        /// <summary>
        /// Converts points to pixels at 96 DPI, where one point is 4/3 pixels; for example 30.75
        /// gives 41 and 15 gives 20.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        #endregion


        /// <summary>
        /// Cleans up the owned child view models and drops commands, menu, vessel and CloseAction
        /// before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_requests != null)
            {
                // The collection is cleaned before being dropped, so its items are cleaned up with
                // it.
                _requests.Cleanup();
                _requests = null;
            }

            if (_selectedRequest != null)
            {
                _selectedRequest.Cleanup();
                _selectedRequest = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            _viewCommand = null;
            _approveRejectRequestCommand = null;

            if (_exportToExcelCommand != null)
            {
                _exportToExcelCommand = null;
            }

            if (_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }

            CloseAction = null;

            // Called last so the base class tears down after this class has cleared its own
            // references.
            base.Cleanup();
        }
    }
}
