/*
 * Drives the "AWAITING ACCEPTANCE" tab. Choosing a mobilisation cell loads that cell's crew pool
 * members as coordinators and reloads the crew grid for the pool, but unsaved changes in the
 * shared navigation context block any switch. The IsDirtyChanged handler wired in Initialise keeps
 * the Accept command's enabled state in step with the dirty flag. Accept validates every row, asks
 * for confirmation and saves only rows that have a MobilisedById; it then clears dirty flags,
 * broadcasts a refresh message and reloads through Refresh. Cancel reloads the current cell,
 * Export writes the grid to an xlsx file chosen in a save dialog, and Cleanup removes the
 * subscription and drops all state.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    internal class MobilisationOverviewCrewAwaitingAcceptanceTabViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        #region Backing Fields

        /// <summary>
        /// Last cell that was loaded. The selection setter puts it back when a change is refused
        /// because of unsaved edits.
        /// </summary>
        private Lookup _oldMobilisationCell;
        private List<Lookup> _mobilisationCellList;
        private Lookup _selectedMobilisationCell;
        private List<Lookup> _coordinatorList;
        /// <summary>
        /// Grid rows for the selected pool. This is created in Initialise and read by Accept,
        /// Cancel and Export, so those paths expect Initialise to have run first.
        /// </summary>
        private CrewAwaitingAcceptanceCollectionViewModel _crewPlanningDetails;

        /// <summary>
        /// Each command is built on the first read of its property and nulled in Cleanup, so a
        /// later read creates a fresh one.
        /// </summary>
        private RelayCommand _acceptCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _exportCommand;

        #endregion

        #region Properties

        public List<Lookup> MobilisationCellList
        {
            get => _mobilisationCellList;
            set => Set(() => MobilisationCellList, ref _mobilisationCellList, value);
        }

        public Lookup SelectedMobilisationCell
        {
            get => _selectedMobilisationCell;
            set
            {
                // Set returns false when the value is unchanged, so selecting the same cell again
                // does nothing.
                if (Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value))
                {
                    // Unsaved edits in the shared navigation context veto the switch.
                    if (NavigationContext != null && NavigationContext.IsDirty)
                    {
                        // Set has already stored and announced the new cell, so this rewinds
                        // the backing field and announces the rollback, so the bound selector
                        // shows the restored cell.
                        _selectedMobilisationCell = _oldMobilisationCell;
                        RaisePropertyChanged(() => SelectedMobilisationCell);
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "The current record has changes! Accept or cancel to proceed.");
                    }
                    else if (SelectedMobilisationCell != null)
                    {
                        // Only a non-null cell that goes on to load becomes the rollback target. A
                        // null selection leaves the previous target in place.
                        _oldMobilisationCell = SelectedMobilisationCell;
                        var token = GetCurrentCancellationToken();
                        Task.WhenAll(GetCoordinators(token));
                        // The grid uses the cell's Identifier as its crew pool id before it
                        // reloads.
                        CrewPlanningDetails.CrewPoolId = SelectedMobilisationCell.Identifier;
                        CrewPlanningDetails.Refresh();
                    }
                }
            }
        }

        public List<Lookup> CoordinatorList
        {
            get => _coordinatorList;
            set => Set(() => CoordinatorList, ref _coordinatorList, value);
        }

        public CrewAwaitingAcceptanceCollectionViewModel CrewPlanningDetails
        {
            get => _crewPlanningDetails;
            set => Set(() => CrewPlanningDetails, ref _crewPlanningDetails, value);
        }

        public RelayCommand AcceptCommand
        {
            get
            {
                // CanAccept is the guard. It is re-evaluated whenever RaiseCommandChanges runs
                // after IsDirtyChanged.
                return _acceptCommand ?? (_acceptCommand = new RelayCommand(Accept, CanAccept));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        public RelayCommand ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand(ExportExcel));
            }
        }

        #endregion

        public MobilisationOverviewCrewAwaitingAcceptanceTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "AWAITING ACCEPTANCE", false)
        {

        }

        #region Command Handlers

        /// <summary>
        /// Accept is enabled only while the navigation context reports unsaved changes. Without a
        /// context it stays disabled.
        /// </summary>
        private bool CanAccept()
        {
            return NavigationContext != null && NavigationContext.IsDirty == true;
        }

        private void Accept()
        {
            // Nothing happens unless there is at least one row and every row passes Validate. All
            // stops at the first row that fails.
            if (CrewPlanningDetails != null && CrewPlanningDetails.Any() && CrewPlanningDetails.All(x => x.Validate()))
            {
                VMService.DialogService.Confirm("Note: Only those records having responsible for mobilisation and est. readiness will be accepted.\nAre you sure you want to continue?", async (obj) =>
                {
                    // Only an explicit yes saves. A null result or a no leaves the edits in place.
                    if (obj.HasValue && obj.Value)
                    {
                        await ExecuteAccept();
                    }
                });
            }
        }

        private async Task ExecuteAccept()
        {
            // Rows without a MobilisedById are left out of the request, as the confirmation note
            // warns. For example, five rows where two have one produce a request with two entries.
            var crewDetails = CrewPlanningDetails.Where(x => !string.IsNullOrWhiteSpace(x.MobilisedById))
                                              .Select(x => new SaveMobilisationAcceptanceRequest()
                                              {
                                                  ExtId = x.ExtId,
                                                  ServiceId = x.ServiceId,
                                                  MobilisedById = x.MobilisedById,
                                                  CrewReadyOn = x.CrewReadyOn
                                              }).ToList();
            bool result = false;
            // With nothing to send, no call is made and result is set to true, so the flow
            // continues as if the save had succeeded.
            if (crewDetails != null && crewDetails.Any())
            {
                // AddIsBusy is paired with RemoveIsBusy in finally, so the busy indicator is
                // released even when the call throws.
                AddIsBusy();
                try
                {
                    // A cancelled call is swallowed and leaves result false, which leads to the
                    // error alert below.
                    result = await VMService.DataService.CrewingDataserviceAPI.SaveMOAcceptanceDetails(new Framework.Common.Model.Crew.SaveMOAcceptanceDetailsRequest
                    {
                        ListSaveMobilisationAcceptanceRequest = crewDetails,
                        ServiceLOCDetail = null
                    }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                result = true;
            }
            if (result)
            {
                if (CrewPlanningDetails != null && CrewPlanningDetails.Any())
                {
                    // Dirty flags are cleared only on the rows that were marked dirty.
                    CrewPlanningDetails.Where(x => x.IsDirty).ToList().ForEach(x => x.ClearIsDirty());
                }
                VMService.DialogService.AlertOnUI(MessageType.Information, "Details saved successfully.");
                // Listeners for this message type receive a Refresh change tagged with this
                // context's ID, or an empty string when there is no context. The request object it
                // carries is empty.
                Messenger.Default.Send(new EntityChangedMessage<SaveMobilisationAcceptanceRequest>(new SaveMobilisationAcceptanceRequest(), ChangeTypes.Refresh, NavigationContext != null ? NavigationContext.ID : string.Empty));
                // Refresh gets a new Lookup copied from the current cell, and that value goes
                // through the SelectedMobilisationCell setter.
                var parameter = new MobilisationTabRefreshParameter
                {
                    MobilisationCell = new Lookup { Identifier = SelectedMobilisationCell.Identifier, Description = SelectedMobilisationCell.Description }
                };
                Refresh(parameter);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "An error occured while saving the data.");
            }
        }

        private void Cancel()
        {
            // Without a selected cell there is no pool to reload.
            if (SelectedMobilisationCell == null)
                return;
            // Repeats the setter's grid-loading steps for the same cell. It leaves the
            // coordinators and the rollback cell untouched.
            CrewPlanningDetails.CrewPoolId = SelectedMobilisationCell.Identifier;
            CrewPlanningDetails.Refresh();
        }

        /// <summary>
        /// Fetches the members of the selected cell's pool into CoordinatorList. It reads
        /// SelectedMobilisationCell when called, so that cell must be non-null.
        /// </summary>
        private async Task GetCoordinators(CancellationToken token)
        {
            List<Lookup> crewPoolMembers = null;
            try
            {
                crewPoolMembers = await VMService.DataService.CrewingDataserviceAPI.GetCrewPoolMembersByPoolID(SelectedMobilisationCell.Identifier, token);


            }
            catch (OperationCanceledException) { }
            // A cancelled, null or empty result keeps whatever CoordinatorList already held.
            if (crewPoolMembers != null && crewPoolMembers.Any())
            {
                CoordinatorList = crewPoolMembers.ToList();
            }
        }

        private void ExportExcel()
        {
            Export(CrewPlanningDetails);
        }

        private void Export(CrewAwaitingAcceptanceCollectionViewModel crewPlanningDetails)
        {
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            string customFilePath = string.Empty;
            // The suggested name ends with the local time to the millisecond (yyyyMMddHHmmssfff,
            // 17 digits), so each export offers a different name.
            var file = new FileDialogParameters(false)
            {
                FileName = "Crew Awaiting Acceptance Report_" + DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                Filter = $"{null} Excel Files|*{formatProvider.SupportedExtensions.First()}"
            };

            // customFilePath is set only if the dialog callback has run by the time this call
            // returns. A cancelled dialog leaves it empty.
            VMService.DialogService.SaveFileDialog(file, (res, param) =>
            {
                if (res.HasValue && res.Value)
                {
                    customFilePath = param.FileName;
                }
            });

            if (!string.IsNullOrWhiteSpace(customFilePath))
            {
                try
                {
                    // Create truncates an existing file, so no old trailing bytes remain after
                    // the new content.
                    using (FileStream output = File.Create(customFilePath))
                    {
                        // The workbook is built only after the target file has been created.
                        Workbook workbook = CreateWorkbook(crewPlanningDetails);
                        formatProvider.Export(workbook, output);
                    }
                }
                catch (IOException ex)
                {
                    // An IOException, for example a file locked by another process, is logged and
                    // ends the export. No success alert is shown and no file is opened.
                    ServiceLocator.Current.GetInstance<ILoggerService>().Error("The process cannot access the file because it is being used by another process.", ex.Message, ex, false, "");
                    return;
                }
            }
            else
            {
                customFilePath = string.Empty;
            }
            // On success the user is told, and the saved path is passed to Process.Start.
            if (customFilePath != null && !string.IsNullOrEmpty(customFilePath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                System.Diagnostics.Process.Start(customFilePath);
            }
        }

        /// <summary>
        /// Builds one worksheet. Row 0 holds ten header captions, each column gets the shared
        /// formatting and a width, and data starts at row 1. With a null collection the sheet stays
        /// empty. The header order must match the order AddDataRows fills cells, because each data
        /// cell is placed by counting columns.
        /// </summary>
        private Workbook CreateWorkbook(CrewAwaitingAcceptanceCollectionViewModel crewPlanningDetails)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            int colno = 0;

            if (crewPlanningDetails != null)
            {
                worksheet.Cells[0, colno].SetValue("VESSEL");
                SetFormatForColumn(worksheet.Columns[colno]);
                // Widths are given in points and converted, so 120 becomes 160.
                worksheet.Columns[colno].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
                worksheet.Cells[0, ++colno].SetValue("RANK");
                SetFormatForColumn(worksheet.Columns[colno]);
                worksheet.Columns[colno].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
                worksheet.Cells[0, ++colno].SetValue("CREW NAME");
                SetFormatForColumn(worksheet.Columns[colno]);
                worksheet.Columns[colno].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));
                worksheet.Cells[0, ++colno].SetValue("JOINING DATE");
                SetFormatForColumn(worksheet.Columns[colno]);
                worksheet.Columns[colno].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
                // This date format is applied after SetFormatForColumn's text format "@", so it
                // replaces that format for JOINING DATE. Swapping the two calls would leave the
                // dates formatted as text.
                worksheet.Columns[colno].SetFormat(new CellValueFormat(Framework.Resource.Helpers.Constants.ApplicationDateFormat));
                worksheet.Cells[0, ++colno].SetValue("LOC");
                SetFormatForColumn(worksheet.Columns[colno]);
                worksheet.Columns[colno].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));
                worksheet.Cells[0, ++colno].SetValue("PLANNING CELL");
                SetFormatForColumn(worksheet.Columns[colno]);
                worksheet.Columns[colno].SetWidth(new ColumnWidth(PointToPixelConverter(230), false));
                worksheet.Cells[0, ++colno].SetValue("PLANNING CELL MANAGER");
                SetFormatForColumn(worksheet.Columns[colno]);
                worksheet.Columns[colno].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));
                worksheet.Cells[0, ++colno].SetValue("LINE UP");
                SetFormatForColumn(worksheet.Columns[colno]);
                worksheet.Columns[colno].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                worksheet.Cells[0, ++colno].SetValue("APPROVED BY");
                SetFormatForColumn(worksheet.Columns[colno]);
                worksheet.Columns[colno].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                worksheet.Cells[0, ++colno].SetValue("APPROVED ON");
                SetFormatForColumn(worksheet.Columns[colno]);
                worksheet.Columns[colno].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                // Same override for APPROVED ON, the tenth column (index 9).
                worksheet.Columns[colno].SetFormat(new CellValueFormat(Framework.Resource.Helpers.Constants.ApplicationDateFormat));

                var rowno = 1;

                AddDataRows(workbook, worksheet, rowno, 0, crewPlanningDetails);
            }
            return workbook;
        }

        /// <summary>
        /// Divides by 0.75 because a point is three quarters of a pixel at 96 pixels per inch. For
        /// example, 8 points gives about 10.67 and 20 gives about 26.67.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        private void SetFormatForColumn(Worksheet worksheet, int columns)
        {
            for (int i = 0; i <= columns; i++)
            {
                worksheet.Rows[0].SetIsBold(true);
                worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                RadHorizontalAlignment alignment = RadHorizontalAlignment.Left;
                worksheet.Columns[i].SetHorizontalAlignment(alignment);
                worksheet.Columns[i].SetIsLocked(true);
            }
        }

        /// <summary>
        /// Applies text format "@", wrapping, font size 8 (converted to about 10.67), left
        /// alignment and the locked flag to a whole column. Any format that should win must be set
        /// after this call.
        /// </summary>
        private void SetFormatForColumn(SelectionBase column)
        {
            column.SetFormat(new CellValueFormat("@"));
            column.SetIsWrapped(true);
            column.SetFontSize(PointToPixelConverter(8));
            RadHorizontalAlignment alignment = RadHorizontalAlignment.Left;
            column.SetHorizontalAlignment(alignment);
            column.SetIsLocked(true);
        }

        /// <summary>
        /// Writes one row per item, fills the ten columns in header order, then applies
        /// GridDataRowStyle to the cells of that row.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, CrewAwaitingAcceptanceCollectionViewModel items)
        {
            if (items != null)
            {
                // The style is added under a fixed name and configured by SpreadsheetHelper. Cells
                // refer to it only by that name.
                CellStyle style1 = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
                style1 = Framework.Resource.Helpers.SpreadsheetHelper.SetGridDataRowStyle(style1);

                for (int i = 0; i < items.Count; i++)
                {
                    int colno = 0;
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                    var item = items[i];
                    // Data rows are offset by startRowIndex. With the 1 passed from
                    // CreateWorkbook, item 0 lands in row 1 below the header.
                    int rowno = startRowIndex + i;
                    worksheet.Cells[rowno, colno].SetValue(item.VesselName != null ? item.VesselName.ToString() : string.Empty);
                    worksheet.Cells[rowno, ++colno].SetValue(item.Rank != null ? item.Rank.ToString() : string.Empty);
                    worksheet.Cells[rowno, ++colno].SetValue(item.CrewFullName != null ? item.CrewFullName.ToString() : string.Empty);
                    // A missing date still advances colno, so LOC and the later values stay under
                    // their own headers instead of shifting left.
                    if (item.EstimatedSignOnDate.HasValue)
                    {
                        worksheet.Cells[rowno, ++colno].SetValue(item.EstimatedSignOnDate.Value.Date);
                        worksheet.Cells[rowno, colno].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                        ++colno;
                    worksheet.Cells[rowno, ++colno].SetValue(item.ContractDuration != null ? item.ContractDuration.ToString() : string.Empty);
                    worksheet.Cells[rowno, ++colno].SetValue(item.CrewPoolDescription != null ? item.CrewPoolDescription.ToString() : string.Empty);
                    worksheet.Cells[rowno, ++colno].SetValue(item.CrewPoolManager != null ? item.CrewPoolManager.ToString() : string.Empty);
                    worksheet.Cells[rowno, ++colno].SetValue(item.LineUpName != null ? item.LineUpName.ToString() : string.Empty);
                    worksheet.Cells[rowno, ++colno].SetValue(item.ContractUpdatedBy != null ? item.ContractUpdatedBy.ToString() : string.Empty);
                    if (item.ContractUpdatedOn.HasValue)
                    {
                        worksheet.Cells[rowno, ++colno].SetValue(item.ContractUpdatedOn.Value.Date);
                        worksheet.Cells[rowno, colno].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                        ++colno;

                    // colno ends at 9 after the last column, so the style covers cells 0 to 9 of
                    // the row, including empty date cells.
                    for (int j = 0; j <= colno; j++)
                    {
                        worksheet.Cells[rowno, j].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Re-queries CanAccept so the Accept button's enabled state follows the dirty flag.
        /// </summary>
        private void NavigationContext_IsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            if (AcceptCommand != null)
                AcceptCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The handler is attached only when there is a context, and the grid collection is built
        /// from that same context before base.Initialise runs.
        /// </summary>
        public override void Initialise()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }

            CrewPlanningDetails = new CrewAwaitingAcceptanceCollectionViewModel(NavigationContext);
            base.Initialise();
        }

        /// <summary>
        /// A null parameter is ignored. Otherwise the cell, which may be null, goes through the
        /// SelectedMobilisationCell setter, which runs the dirty check and does the loading.
        /// </summary>
        public override void Refresh(MobilisationTabRefreshParameter parameter)
        {
            if (parameter != null)
            {
                SelectedMobilisationCell = parameter.MobilisationCell != null ? parameter.MobilisationCell : null;
            }
        }

        /// <summary>
        /// Detaches the IsDirtyChanged handler, then clears and drops the lists, the grid
        /// collection and the cached commands before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
            }

            if (MobilisationCellList != null)
            {
                MobilisationCellList.Clear();
                MobilisationCellList = null;
            }
            if (SelectedMobilisationCell != null)
            {
                SelectedMobilisationCell = null;
            }
            if (CoordinatorList != null)
            {
                CoordinatorList.Clear();
                CoordinatorList = null;
            }
            if (CrewPlanningDetails != null)
            {
                CrewPlanningDetails.Cleanup();
                CrewPlanningDetails = null;
            }

            _oldMobilisationCell = null;
            _acceptCommand = null;
            _exportCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
