/*
 * Drives a screen that lists vessels with the activation state of their environmental logbooks,
 * lets the user switch on logbooks that are not yet active, saves those choices and exports the
 * grid to an Excel file. RefreshAsync creates or reuses the side filter view and subscribes
 * GetData to its ApplyFilterAction, so each filter application empties the list and reloads it
 * through GetLogbookSetupDetailAsync. The fetched per-logbook entries are kept in _fetchResponse
 * and grouped into one row per vessel. SaveAsync writes the rows' checkbox choices back into those
 * same entries and sends them to the service. Export switches the thread culture to the grid's
 * language, builds a Telerik workbook from the grid's bound columns and then restores the culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Windows.Controls;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement.LogbookSetup
{
    /// <summary>
    /// Navigation view model for the logbook setup screen; the side filter, the fetched entries and
    /// the row list are shared state that the load, save, close and export paths all read.
    /// </summary>
    public class LogbookSetupViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Holds the navigation parameter when it is a UserMenuItem; ExtractParameters sets it and
        /// Cleanup clears it.
        /// </summary>
        private UserMenuItem _selectedVesselItem;
        /// <summary>
        /// Current start parameter: built here on the first refresh, then taken from
        /// SideView.StartParameter, and passed back to GetData when the screen is closed.
        /// </summary>
        private LogbookSetupStartParameter _param;
        /// <summary>
        /// Culture that was active before SetCulture switched the thread for export; ExportToExcel
        /// restores it and resets this field to null.
        /// </summary>
        private CultureInfo _cultureToRestore;
        /// <summary>
        /// Raw service entries, one per vessel and logbook type, as returned by the last load.
        /// SaveAsync edits these same objects and sends them, so it needs a load to have finished
        /// first.
        /// </summary>
        private List<EnvironmentOfficeLogbookSetupResponse> _fetchResponse;

        private LogbookSetupSideFilterViewModel _sideView;
        /// <summary>
        /// One row per distinct vessel id in _fetchResponse, built by GetLogbookSetupDetailAsync.
        /// </summary>
        private SpecialisedObservableCollection<EnvironmentOfficeLogbookSetupResponseViewModel> _logBookSetupList;
        /// <summary>
        /// Written only by GetData, which then raises the change notification for Header by hand.
        /// </summary>
        private string _header;

        #endregion

        #region Constructor

        public LogbookSetupViewModel()
            : base("Logbook Setup", "Logbook Setup", new ResourceIcon("EnvironmentalManagementGeometry"))
        {
        }
        #endregion

        #region Properties
        public LogbookSetupSideFilterViewModel SideView
        {
            get { return _sideView; }
            set
            {
                Set(() => SideView, ref _sideView, value);
            }
        }

        public SpecialisedObservableCollection<EnvironmentOfficeLogbookSetupResponseViewModel> LogBookSetupList
        {
            get { return _logBookSetupList; }
            set
            {
                Set(() => LogBookSetupList, ref _logBookSetupList, value);
            }
        }

        /// <summary>
        /// Read-only: there is no setter, so any change must go through _header plus
        /// RaisePropertyChanged.
        /// </summary>
        public string Header
        {
            get { return _header; }
        }
        #endregion

        #region Commands

        private RelayCommand<RadGridView> _exportToExcelCommand;
        public RelayCommand<RadGridView> ExportToExcelCommand
        {
            // Created on first access; its enabled state is re-read whenever RaiseCommandChanges
            // runs.
            get { return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<RadGridView>(ExportToExcel, CanExportToExcel)); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; Cleanup nulls the field, so the next access builds a
                // new command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSave, CanExecuteSave));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// On the first call builds the start parameter from NavigationContext, falling back to a
        /// MyVessels menu item shown as "Responsibilities", creates the side filter view and
        /// subscribes GetData to it. Later calls reuse the side view's StartParameter. The vessels
        /// pane is opened only outside the vessel view, and in the vessel view the vessel name is
        /// awaited before data is loaded.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            _param = null;
            if (SideView == null)
            {
                if (_param == null)
                {
                    _param = new LogbookSetupStartParameter(NavigationContext);
                    if (_param.MenuItem == null)
                    {
                        _param.MenuItem = new UserMenuItem
                        {
                            UserMenuItemType = UserMenuItemType.MyVessels,
                            DisplayText = "Responsibilities"
                        };
                    }
                }
                SideView = new LogbookSetupSideFilterViewModel(_param, NavigationContext, false);
                // From here on, each filter application in the side view calls GetData; Cleanup
                // unsubscribes this handler.
                SideView.ApplyFilterAction += GetData;
            }
            else
            {
                _param = SideView.StartParameter;
            }

            SideView.IsVesselsOpen = !IsVesselView;
            SideView.Refresh(_param);

            if (_param != null && _param.MenuItem != null)
            {
                if (IsVesselView)
                {
                    // Must finish before GetData so the parameter carries the vessel name when the
                    // request is built.
                    await _param.SetVesselName();
                }

                // Not awaited, because GetData is async void; RefreshAsync completes before the
                // load finishes.
                GetData(_param);
            }

            else
            {
                SideView.IsVesselsOpen = !IsVesselView;
            }
        }

        public override bool CanClose()
        {
            // True only when a context and a list exist and either the context or at least one row
            // is flagged dirty.
            return NavigationContext != null && LogBookSetupList != null && (NavigationContext.IsDirty || LogBookSetupList.Any(x => x.IsDirty));
        }

        /// <summary>
        /// Clears the dirty flags first, then re-applies the current filter through
        /// ApplyFilterAction, which runs GetData and reloads the list from the service.
        /// </summary>
        public override void Close()
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            if (SideView != null && SideView.ApplyFilterAction != null)
            {
                SideView.ApplyFilterAction(_param);
            }
        }

        /// <summary>
        /// Re-evaluates CanExecute for export, save and close; rows call this through
        /// RaiseCommandChangeAction when they change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_exportToExcelCommand != null)
            {
                ExportToExcelCommand.RaiseCanExecuteChanged();
            }

            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (CloseCommand != null)
            {
                CloseCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Every AddIsBusy here is matched by exactly one RemoveIsBusy: in the finally block after
        /// the service call, or in the else branch when there is nothing to send.
        /// </summary>
        private async Task SaveAsync(CancellationToken token)
        {
            AddIsBusy();
            // AddIsBusy runs before this check. When nothing is dirty or no data was fetched, the
            // busy count is released and the method does nothing further.
            if (LogBookSetupList != null && LogBookSetupList.Any(x => x.IsDirty)
                && _fetchResponse != null && _fetchResponse.Any())
            {

                UpdateResponse<bool> response = null;
                List<EnvironmentOfficeLogbookSetupResponse> requestList = new List<EnvironmentOfficeLogbookSetupResponse>();
                // Only vessels with a dirty row are sent, but every logbook entry of such a vessel
                // goes into the request, changed or not.
                List<EnvironmentOfficeLogbookSetupResponseViewModel> listOfDirtyRecords = LogBookSetupList.Where(x => x.IsDirty).ToList();
                listOfDirtyRecords.ForEach(vesselRecord =>
                {
                    // Entries are matched to the row by VesselId; they are the cached objects
                    // themselves, so the assignments below change _fetchResponse in place.
                    var vesselwithLogbookTypeInfo = _fetchResponse.Where(x => x.VesselId == vesselRecord.VesselId).ToList();

                    vesselwithLogbookTypeInfo.ForEach(item =>
                    {
                        EnvironmentalManagerLogbookType logbookType = item.LogbookTypeId.GetEnumById<EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalManagerLogbookType>();
                        switch (logbookType)
                        {
                            case EnvironmentalManagerLogbookType.ORBPartI:
                                item.IsLogbookActivated = vesselRecord.IsCheckboxVisiblePartA == true ? vesselRecord.IsCheckedPartA : item.IsLogbookActivated;
                                break;
                            case EnvironmentalManagerLogbookType.ORBPartII:
                                item.IsLogbookActivated = vesselRecord.IsCheckboxVisiblePartB == true ? vesselRecord.IsCheckedPartB : item.IsLogbookActivated;
                                break;
                            case EnvironmentalManagerLogbookType.GarbageRecordBook:
                                item.IsLogbookActivated = vesselRecord.IsCheckboxVisibleGrb == true ? vesselRecord.IsCheckedPartGrb : item.IsLogbookActivated;
                                break;
                            case EnvironmentalManagerLogbookType.ODSRecordBook:
                                item.IsLogbookActivated = vesselRecord.IsCheckboxVisibleRB == true ? vesselRecord.IsCheckedPartRB : item.IsLogbookActivated;
                                break;
                            case EnvironmentalManagerLogbookType.WasteWater:
                                item.IsLogbookActivated = vesselRecord.IsCheckboxVisibleWasteWater == true ? vesselRecord.IsCheckedPartWasteWater : item.IsLogbookActivated;
                                break;
                            case EnvironmentalManagerLogbookType.WaterBallast:
                                // The water ballast entry is keyed on
                                // IsCheckedVisibleWaterBallastLogBook, the visibility flag set for
                                // WaterBallast during load.
                                item.IsLogbookActivated = vesselRecord.IsCheckedVisibleWaterBallastLogBook == true ? vesselRecord.IsCheckedWaterBallastLogBook : item.IsLogbookActivated;
                                break;
                        }
                    });
                    requestList.AddRange(vesselwithLogbookTypeInfo);
                });

                try
                {
                    // The false argument is passed as is; a token cancelled by a newer load or
                    // save ends in OperationCanceledException, which is swallowed.
                    response = await VMService.DataService.VesselEnvManService.SaveEnvironmentOfficeLogbookSetup(requestList, false, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // After a cancellation response is still null, so this path shows the failure
                // warning.
                if (response != null && response.Result)
                {
                    // Clears the dirty flags of the rows that were sent and of the navigation
                    // context before the success message and CloseAfterSave.
                    listOfDirtyRecords.ForEach(x => x.RemoveIsDirty());
                    if (NavigationContext != null)
                    {
                        NavigationContext.ClearIsDirty();
                    }

                    VMService.DialogService.AlertOnUI(MessageType.Success, "Log Book Setup saved successfully.");
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to save data.");
                }
            }
            else
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Shows the warning when nothing is dirty; otherwise asks for confirmation, and only a
        /// definite yes cancels any running operation, creates a fresh token and starts SaveAsync
        /// without awaiting it.
        /// </summary>
        private void ExecuteSave()
        {
            if (CanExecuteSave())
            {
                VMService.DialogService.Confirm("Are you sure, you want to allow vessel to start using Applicable Logbook?"
                    +"\nOnce you click on \"Yes\", you wont be able to Deactivate the logbook.", result =>
                {
                    // A closed dialog gives a null result, which is treated the same as no.
                    if (result.HasValue && result.Value)
                    {
                        ReleaseCurrentCancelationToken();
                        CancellationToken token = CreateCurrentCancelationToken();
                        SaveAsync(token);
                    }
                });
            }
            else
            {

                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please updata any record to save.");
            }
        }

        /// <summary>
        /// Also used by the save command's CanExecute, so the button is enabled under exactly the
        /// condition that lets ExecuteSave go past the warning.
        /// </summary>
        private bool CanExecuteSave()
        {
            return NavigationContext != null && LogBookSetupList != null
                        && (NavigationContext.IsDirty
                            || LogBookSetupList.Any(x => x.IsDirty));
        }

        /// <summary>
        /// Handler for the side view's ApplyFilterAction. It creates the list on first use or calls
        /// Cleanup on it when it has rows, sets the header, collapses the vessels pane and reloads
        /// with a new cancellation token that supersedes any earlier load.
        /// </summary>
        private async void GetData(LogbookSetupStartParameter parameter)
        {
            if (LogBookSetupList == null)
            {
                LogBookSetupList = new SpecialisedObservableCollection<EnvironmentOfficeLogbookSetupResponseViewModel>(NavigationContext);
            }
            else if (LogBookSetupList.Any())
            {
                LogBookSetupList.Cleanup();
            }

            if (parameter.MenuItem != null)
            {
                // The menu item's display text wins; a blank one falls back to the description of
                // its UserMenuItemType.
                _header = !string.IsNullOrWhiteSpace(parameter.MenuItem.DisplayText)
                            ? parameter.MenuItem.DisplayText
                            : parameter.MenuItem.UserMenuItemType.GetDescription();
                RaisePropertyChanged(() => Header);
                SideView.IsVesselsOpen = false;
                // The previous token is released before the new one is created, so an earlier load
                // still in flight is cancelled.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                await GetLogbookSetupDetailAsync(parameter, token);
                // Refreshes command states once the rows exist, since export needs a non-empty
                // list.
                RaiseCommandChanges();
            }

        }

        /// <summary>
        /// Sends the request to the service, then turns the flat per-logbook entries into one row
        /// per vessel. If the call is cancelled or returns nothing, _fetchResponse stays null or
        /// empty and no rows are added.
        /// </summary>
        private async Task GetLogbookSetupDetailAsync(LogbookSetupStartParameter parameter, CancellationToken token)
        {
            AddIsBusy();
            // Reset before the call so a cancelled or failed load leaves no stale entries for
            // SaveAsync to send.
            _fetchResponse = null;
            EnvironmentOfficeLogbookSetupRequest request = new EnvironmentOfficeLogbookSetupRequest()
            {
                Identifier = parameter.MenuItem.Identifier,
                MenuType = SideView.GetMenuType(),
                VesselId = SideView.IsSelectedType(UserMenuItemType.Vessel) ? parameter.MenuItem.Identifier : null
            };

            try
            {
                _fetchResponse = await VMService.DataService.VesselEnvManService.GetEnvironmentOfficeLogbookSetupDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_fetchResponse != null && _fetchResponse.Any())
            {
                // Distinct keeps the first-seen order, so rows appear in the order in which each
                // vessel id first occurs in the response.
                List<string> distinctVesselId = _fetchResponse.Select(x => x.VesselId).Distinct().ToList();
                if (distinctVesselId != null)
                {
                    distinctVesselId.ForEach((string vesId) =>
                    {
                        var itemModel = new EnvironmentOfficeLogbookSetupResponseViewModel(NavigationContext, false);

                        // Entries are paired with their index within the vessel so that only the
                        // first one fills the row's shared values.
                        _fetchResponse.Where(x => x.VesselId == vesId).Select((value, index) =>
                        new
                        {
                            value,
                            index
                        }).ToList().ForEach(item =>
                        {
                            if (item.index == 0)
                            {
                                itemModel.SetValuesFromEntity(item.value);
                            }

                            EnvironmentalManagerLogbookType logbookType = item.value.LogbookTypeId.GetEnumById<EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalManagerLogbookType>();
                            switch (logbookType)
                            {
                                case EnvironmentalManagerLogbookType.ORBPartI:
                                    itemModel.IsCheckboxVisiblePartA = !item.value.IsLogbookActivated;
                                    break;
                                case EnvironmentalManagerLogbookType.ORBPartII:
                                    itemModel.IsCheckboxVisiblePartB = !item.value.IsLogbookActivated;
                                    break;
                                case EnvironmentalManagerLogbookType.GarbageRecordBook:
                                    itemModel.IsCheckboxVisibleGrb = !item.value.IsLogbookActivated;
                                    break;
                                case EnvironmentalManagerLogbookType.ODSRecordBook:
                                    itemModel.IsCheckboxVisibleRB = !item.value.IsLogbookActivated;
                                    break;
                                case EnvironmentalManagerLogbookType.WasteWater:
                                    itemModel.IsCheckboxVisibleWasteWater = !item.value.IsLogbookActivated;
                                    break;
                                case EnvironmentalManagerLogbookType.WaterBallast:
                                    itemModel.IsCheckedVisibleWaterBallastLogBook = !item.value.IsLogbookActivated;
                                    break;
                            }

                        });
                        itemModel.IsAuditVCalloutVisible = itemModel.IsLogbookApplicable &&
                                                (itemModel.IsCheckboxVisiblePartA != true ||
                                                itemModel.IsCheckboxVisiblePartB != true ||
                                                itemModel.IsCheckboxVisibleRB != true ||
                                                itemModel.IsCheckboxVisibleWasteWater != true ||
                                                itemModel.IsCheckboxVisibleGrb != true ||
                                                itemModel.IsCheckedVisibleWaterBallastLogBook != true);
                        // Lets the row call back into RaiseCommandChanges so the save and export
                        // commands follow its edits.
                        itemModel.RaiseCommandChangeAction = RaiseCommandChanges;
                        // Called after all loaded values are applied and before the row joins the
                        // list.
                        itemModel.SetStartMarkDirty();
                        LogBookSetupList.Add(itemModel);

                    });
                }
            }
        }

        /// <summary>
        /// Any parameter that is not a UserMenuItem, null included, clears the stored item.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter != null && parameter is UserMenuItem)
            {
                _selectedVesselItem = parameter as UserMenuItem;
            }
            else
            {
                _selectedVesselItem = null;
            }
        }

        /// <summary>
        /// Switches the culture first so that both the file name date and the exported values
        /// follow the grid's language; the old culture is restored after the dialog, whether the
        /// user saved or cancelled.
        /// </summary>
        private void ExportToExcel(RadGridView dataGrid)
        {
            SetCulture(dataGrid);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            SaveFileDialog dialog = new SaveFileDialog()
            {
                FileName = string.Format("OfficeLogBookSetup_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First())
            };
            if (dialog.ShowDialog() != DialogResult.Cancel)
            {
                // The stream from the chosen file is disposed when the workbook export ends.
                using (Stream stream = dialog.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(dataGrid);
                    formatProvider.Export(workbook, stream);
                }
            }
            else
            {
                dialog.FileName = string.Empty;
            }

            if (_cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        private bool CanExportToExcel(RadGridView dataGrid)
        {
            // Export needs a grid and at least one loaded row.
            return dataGrid != null && LogBookSetupList != null && LogBookSetupList.Any();
        }

        /// <summary>
        /// Lays out the sheet top to bottom: the image header from SpreadsheetHelper, the titles in
        /// rows 4 and 5, the column header row at 7 if the grid shows headers, and data from row 8,
        /// or from row 7 when it does not.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Turns off the workbook's undo history so the many cell writes below are not recorded
            // as steps.
            workbook.History.IsEnabled = false;
            IList<GridViewBoundColumnBase> columns = grid.Columns
                                .OfType<GridViewBoundColumnBase>()
                                .OrderBy(c => c.DisplayIndex)
                                .ToList();
            // Removes the entry at index 12 of the display-ordered list, so it needs at least 13
            // bound columns; every later step uses the shortened list, so column positions after
            // it shift left by one.
            columns.RemoveAt(12);
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);


            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            int rowIndex = 4;
            // The row index passed here is not used inside SetFleetHeaders, which writes to fixed
            // rows.
            SetFleetHeaders(worksheet, rowIndex, 0, grid.Items, columns);
            rowIndex = 7;
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, rowIndex, columns);
                rowIndex = 8;
            }
            AddDataRows(workbook, worksheet, rowIndex, 0, grid.Items, columns);
            return workbook;
        }

        /// <summary>
        /// Sets fixed heights for rows 4 to 9, merges and styles cells 0 to 2 of row 4 as the
        /// title, and writes the row count in row 5. Row 7's height is overwritten by AddHeaderRow
        /// when the grid shows headers.
        /// </summary>
        private void SetFleetHeaders(Worksheet worksheet, int startRowIndex,
                                     int startColumnIndex, System.Collections.IList items,
                                     IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(15.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(20.75), true));
            worksheet.Rows[9].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(35.5), true));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(SpreadsheetHelper.PointToPixelConverter(13));
            // Example: with header "Responsibilities" the title reads "Env Manager - Log Book
            // Setup | Responsibilities"; a blank header leaves only the first part.
            var headerText = "Env Manager - Log Book Setup";
            if (!string.IsNullOrWhiteSpace(_header))
            {
                headerText += " | " + _header;
            }

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(headerText);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            //Excel Log Book heading Bold Cell
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(SpreadsheetHelper.PointToPixelConverter(13));
            // Counts the screen's list rather than the grid's items, so three loaded vessels give
            // "Log Book Setup (3)", and a null list gives 0.
            var FleetManager = "Log Book Setup (" + (Convert.ToString(_logBookSetupList != null ? _logBookSetupList.Count() : 0)) +")";
            // Row 5 is not merged like row 4; the text goes into column 0 only, while bold, size
            // and alignment cover columns 0 to 2.
            worksheet.Cells[new CellIndex(5, 0)].SetValue(FleetManager);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
        }

        /// <summary>
        /// Writes one header cell per exported column in the given row, taking a TextBlock header's
        /// Text and calling ToString on any other header.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex,
            IList<GridViewBoundColumnBase> columns)
        {
            int startColumnIndex = 0;
            //Set Header Height
            worksheet.Rows[rowindex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(30.75), true));

            CellStyle cellStyle;
            // The named style is reused if the workbook already has it, so calling this twice on
            // one workbook does not add it again.
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                cellStyle = workbook.Styles.Add("GridHeaderRowStyle");
            }
            else
            {
                cellStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

            // The style is applied by name to each cell below, so the returned object is kept only
            // for this assignment.
            cellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(cellStyle);
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, startColumnIndex + i].SetValue(
                    (columns[i].Header as TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, startColumnIndex + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[rowindex, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes one row per grid item starting at startRowIndex and one cell per column. For the
        /// five status columns the shown text is derived from the row instead of the bound value.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex,
            int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {

            // Added without checking for an existing style, unlike AddHeaderRow; CreateWorkbook
            // calls this once on a new workbook each time.
            CellStyle cellStyle = workbook.Styles.Add("GridDataRowStyle");
            cellStyle = SpreadsheetHelper.SetGridDataRowStyle(cellStyle);

            for (int i = 0; i < items.Count; i++)
            {
                worksheet.Rows[i + startRowIndex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(20), true));
                // Rows come from the grid's Items in their current order, each cast to the row
                // view model.
                EnvironmentOfficeLogbookSetupResponseViewModel dataItem = items[i] as EnvironmentOfficeLogbookSetupResponseViewModel;
                int rowIndex = startRowIndex + i;
                for (int j = 0; j < columns.Count; j++)
                {
                    object value = columns[j].GetValueForItem(dataItem);
                    int columnIndex = startColumnIndex + j;
                    // Header objects are compared with exact strings, line break included for the
                    // ODS column; a column whose Header is not equal to one of these strings goes
                    // through the plain value branch.
                    if (columns[j].Header.Equals("ORB PART I") ||
                        columns[j].Header.Equals("ORB PART II") ||
                        columns[j].Header.Equals("GARBAGE RECORD BOOK") ||
                        columns[j].Header.Equals("WASTE WATER") ||
                        columns[j].Header.Equals("ODS\nRECORD BOOK"))
                    {
                        string statusValue = null;
                        // A vessel whose logbook is not applicable shows "Not Applicable" in every
                        // status column, whatever its flags.
                        if (dataItem.IsLogbookApplicable == false)
                        {
                            statusValue = "Not Applicable";
                        }
                        else
                        {
                            if (columns[j].Header.Equals("ORB PART I"))
                            {
                                // A visible checkbox means the logbook was not active at load
                                // time, so true maps to "Not Activated" and false or unset to
                                // "Activated"; the four blocks below follow the same rule.
                                if (dataItem.IsCheckboxVisiblePartA == true)
                                {
                                    statusValue = "Not Activated";
                                }
                                else
                                {
                                    statusValue = "Activated";
                                }
                            }

                            if (columns[j].Header.Equals("ORB PART II"))
                            {
                                if (dataItem.IsCheckboxVisiblePartB == true)
                                {
                                    statusValue = "Not Activated";
                                }
                                else
                                {
                                    statusValue = "Activated";
                                }
                            }
                            if (columns[j].Header.Equals("GARBAGE RECORD BOOK"))
                            {
                                if (dataItem.IsCheckboxVisibleGrb == true)
                                {
                                    statusValue = "Not Activated";
                                }
                                else
                                {
                                    statusValue = "Activated";
                                }
                            }
                            if (columns[j].Header.Equals("WASTE WATER"))
                            {
                                if (dataItem.IsCheckboxVisibleWasteWater == true)
                                {
                                    statusValue = "Not Activated";
                                }
                                else
                                {
                                    statusValue = "Activated";
                                }
                            }
                            if (columns[j].Header.Equals("ODS\nRECORD BOOK"))
                            {
                                if (dataItem.IsCheckboxVisibleRB == true)
                                {
                                    statusValue = "Not Activated";
                                }
                                else
                                {
                                    statusValue = "Activated";
                                }
                            }
                        }
                        worksheet.Cells[rowIndex, columnIndex].SetValue(statusValue);
                    }
                    else
                    {
                        // Other columns take the bound value as text, with an empty cell for null.
                        worksheet.Cells[rowIndex, columnIndex].SetValue(value != null ? value.ToString() : string.Empty);
                    }

                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Changes the culture only when the grid respects its localization language and the names
        /// differ, compared without regard to case. When they already match, _cultureToRestore
        /// stays null and ExportToExcel leaves the thread culture as it is.
        /// </summary>
        private void SetCulture(RadGridView dataGrid)
        {
            // The thread culture is switched to the grid's language so that exported values format
            // the same way as on screen. The earlier culture is kept in _cultureToRestore.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                System.Windows.Markup.XmlLanguage language = dataGrid.Language;
                CultureInfo culture = language.GetSpecificCulture();

                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name,
                    culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Unsubscribes GetData before cleaning up the side view, so no more filter applications
        /// reach this view model. It then drops the cached parameters, entries, rows and commands
        /// before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_sideView != null)
            {
                _sideView.ApplyFilterAction -= GetData;
                _sideView.Cleanup();
                _sideView = null;
            }

            if (_selectedVesselItem != null)
            {
                _selectedVesselItem = null;
            }

            if (_param != null)
            {
                _param = null;
            }

            if (_fetchResponse != null)
            {
                _fetchResponse.Clear();
                _fetchResponse = null;
            }

            if (LogBookSetupList != null)
            {
                LogBookSetupList.Cleanup();
                LogBookSetupList = null;
            }
            // Nulling the command fields makes the command getters build new commands on their
            // next access.
            _saveCommand = null;
            _exportToExcelCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
