/*
 * Loads the released crew of one mobilisation cell, lets a user with permission acknowledge the
 * selected rows, and exports the list to an xlsx file. Refresh takes the cell from its parameter
 * and calls GetPlanningDetails. That method fetches Released planning rows from the crewing data
 * service, wraps each in a CrewPlanningDetailsViewModel and hooks the collection's selection event
 * to RaiseCommandChanges. Acknowledging sends the selected rows' CphIds and reloads the list on
 * success. Export asks for a path, builds a header row and data rows in matching column order,
 * writes the file and opens it.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Resource.Helpers;
using static CommonServiceLocator.ServiceLocator;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    /// <summary>
    /// Tab view model driven by MobilisationTabRefreshParameter; its grid list is only filled
    /// through Refresh, so it stays empty until a refresh arrives that carries a cell.
    /// </summary>
    public class CrewReleasedDetailsViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        #region private
        private List<Lookup> _mobilisationCellList;
        private Lookup _selectedMobilisationCell;
        /// <summary>
        /// Replaced with a new instance on every successful load rather than changed in place; set
        /// to null when a load returns no rows.
        /// </summary>
        private SpecialisedObservableCollection<CrewPlanningDetailsViewModel> _crewReleasedCrewDetailsList;
        /// <summary>
        /// Set to false when a load starts and to true only when rows came back, so it stays false
        /// after an empty, null or cancelled load.
        /// </summary>
        private bool _isAllDataLoaded;
        /// <summary>
        /// Built on first access and kept, so the permission check behind it runs once until
        /// Cleanup resets the field.
        /// </summary>
        private List<MenuItem> _releasedCrewContextMenu;
        private RelayCommand _exportCommand;
        /// <summary>
        /// Kept as a field so RaiseCommandChanges can notify an existing command without creating
        /// one through the property.
        /// </summary>
        private RelayCommand _acknowledgeReleasedCrewCommand;
        #endregion

        #region public
        public List<Lookup> MobilisationCellList
        {
            get { return _mobilisationCellList; }
            set { Set(() => MobilisationCellList, ref _mobilisationCellList, value); }
        }
        public Lookup SelectedMobilisationCell
        {
            get { return _selectedMobilisationCell; }
            set { Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value); }
        }
        public SpecialisedObservableCollection<CrewPlanningDetailsViewModel> CrewReleasedCrewDetailsList
        {
            get { return _crewReleasedCrewDetailsList; }
            set { Set(() => CrewReleasedCrewDetailsList, ref _crewReleasedCrewDetailsList, value); }
        }
        public bool IsAllDataLoaded
        {
            get { return _isAllDataLoaded; }
            set { Set(() => IsAllDataLoaded, ref _isAllDataLoaded, value); }
        }
        public List<MenuItem> ReleasedCrewContextMenu
        {
            // Lazy creation: the security key is read the first time the view asks for the menu.
            get { return _releasedCrewContextMenu ?? (_releasedCrewContextMenu = GetContextMenuGridAction()); }
        }
        public RelayCommand ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(ExportExcel)); }
        }
        public RelayCommand AcknowledgeReleasedCrewCommand
        {
            // CanExecute is CanAcknowledgeReleasedCrew; re-evaluation is pushed by
            // RaiseCommandChanges when the selection changes and after an acknowledge finishes.
            get { return _acknowledgeReleasedCrewCommand ?? (_acknowledgeReleasedCrewCommand = new RelayCommand(AcknowledgeReleasedCrew, CanAcknowledgeReleasedCrew)); }
        }
        #endregion

        public CrewReleasedDetailsViewModel(INavigationContext navigationContext) : base(navigationContext, "RELEASED CREW", false)
        {
        }


        /// <summary>
        /// Fetches rows of the given planning type for SelectedMobilisationCell.Identifier, so the
        /// cell must be non-null; both callers check it first. The busy counter is raised here and
        /// lowered in finally, so it stays balanced even when the request throws. A cancelled
        /// request is swallowed and treated like an empty result. Other exceptions pass to the
        /// awaiting caller after RemoveIsBusy has run.
        /// </summary>
        private async Task GetPlanningDetails(MOPlanningTypes planningTypes)
        {
            // Starts as an empty list so that a cancelled request falls through to the branch that
            // clears the grid.
            List<CrewPlanningDetails> crewReleasedCrewTempList = new List<CrewPlanningDetails>();
            IsAllDataLoaded = false;
            AddIsBusy();
            try
            {
                CrewMOPlanningDetailRequest request = new CrewMOPlanningDetailRequest()
                {
                    CrewPoolId = SelectedMobilisationCell.Identifier,
                    RequestType = planningTypes
                };
                // The service result can be null; the check below handles both null and empty.
                crewReleasedCrewTempList = await VMService.DataService.CrewingDataserviceAPI.GetMOPlanningDetailByPoolId(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (crewReleasedCrewTempList != null && crewReleasedCrewTempList.Any())
            {
                // The handler is detached from the old collection before it is replaced, so the
                // discarded instance no longer calls RaiseCommandChanges and no longer holds a
                // reference to this view model.
                if (CrewReleasedCrewDetailsList != null)
                {
                    CrewReleasedCrewDetailsList.OnSelectedItemsChanged -= new Action(RaiseCommandChanges);
                }
                CrewReleasedCrewDetailsList = new SpecialisedObservableCollection<CrewPlanningDetailsViewModel>(crewReleasedCrewTempList.Select(x => new CrewPlanningDetailsViewModel(x, base.NavigationContext, false)).ToList());
                // The new collection must be subscribed so that selecting rows re-evaluates
                // whether Acknowledge is enabled.
                CrewReleasedCrewDetailsList.OnSelectedItemsChanged += new Action(RaiseCommandChanges);

                IsAllDataLoaded = true;
            }
            else
            {
                // With no rows the list becomes null, which makes CanAcknowledgeReleasedCrew
                // return false and leaves Export with no data rows.
                CrewReleasedCrewDetailsList = null;
            }
        }

        /// <summary>
        /// Returns either one Acknowledge item or an empty list, depending on the permission
        /// granted by the security key looked up for the dashboard module.
        /// </summary>
        private List<MenuItem> GetContextMenuGridAction()
        {
            List<MenuItem> releasedCrewContextMenu = new List<MenuItem>();

            //Acknowledge Released crew
            ControlPermission deleteMobilisationCellKey = VMService.ModuleService.GetSecurityKey("MobilisationOverviewDashboard", "E4DE48E5-CB5A-44CE-AC18-269E10E20F61");
            if (deleteMobilisationCellKey.Permission)
            {
                string titlecontext = "Acknowledge Release";
                string menulabel = "Acknowledge Release";
                // The item is bound to AcknowledgeReleasedCrewCommand, so its enabled state
                // follows CanAcknowledgeReleasedCrew.
                MenuItem releasedCrew = new MenuItem(titlecontext, menulabel, "ConfirmGeometry", AcknowledgeReleasedCrewCommand) { DisplaySize = DisplaySize.SmallIconAndText };
                releasedCrewContextMenu.Add(releasedCrew);
            }

            return releasedCrewContextMenu;
        }

        /// <summary>
        /// True only when rows are loaded, at least one is selected, no selected row is already
        /// acknowledged (a null IsAcknowledge counts as not acknowledged) and no selected row is
        /// locked. Example: two rows selected, one with IsAcknowledge true, gives false.
        /// </summary>
        private bool CanAcknowledgeReleasedCrew()
        {
            return CrewReleasedCrewDetailsList != null && CrewReleasedCrewDetailsList.Any() &&
                    CrewReleasedCrewDetailsList.SelectedItems != null && CrewReleasedCrewDetailsList.SelectedItems.Any() &&
                    CrewReleasedCrewDetailsList.SelectedItems.All(x => !x.IsAcknowledge.GetValueOrDefault()) &&
                    CrewReleasedCrewDetailsList.SelectedItems.All(x => !x.IsCrewLock);
        }

        /// <summary>
        /// Command handler, hence async void. It sends the CphIds of the selected rows, shows an
        /// information alert and reloads the Released rows when the service returns true. Otherwise
        /// it shows an error alert. A cancelled call leaves newStatus false and so also ends in the
        /// failure alert.
        /// </summary>
        private async void AcknowledgeReleasedCrew()
        {
            bool newStatus = false;
            // The token is captured before the await so the request uses the token that was
            // current when the user clicked.
            var cancelToken = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // Reads the current selection; CanExecute ensures the list is non-null and has a
                // selection before this runs.
                List<string> cphIds = CrewReleasedCrewDetailsList.SelectedItems.Select(x => x.CphId).ToList();
                newStatus = await VMService.DataService.CrewingDataserviceAPI.ReleasedCrewAcknowledgement(cphIds, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // User cancelled operation.
            }
            RemoveIsBusy();
            if (newStatus)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Acknowledge done for selected released crew.");
                if (SelectedMobilisationCell != null)
                {
                    // The reload brings back the rows with their new acknowledged state and a new
                    // collection, which clears the previous selection.
                    await GetPlanningDetails(MOPlanningTypes.Released);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Acknowledge failed for selected released crew.");
            }
            // Re-evaluated last because the collection and its selection may have been replaced by
            // the reload above.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Public because it is the handler subscribed to the collection's selection event. The
        /// null check avoids creating the command through its lazy property just to notify it.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_acknowledgeReleasedCrewCommand != null)
            {
                _acknowledgeReleasedCrewCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A null parameter skips loading but still reaches base.Refresh. A parameter with no cell
        /// overwrites SelectedMobilisationCell with null and leaves the current list as it is.
        /// Because of the await, base.Refresh runs only after the load has finished.
        /// </summary>
        public override async void Refresh(MobilisationTabRefreshParameter parameter)
        {
            if (parameter != null)
            {
                SelectedMobilisationCell = parameter.MobilisationCell;
                if (SelectedMobilisationCell != null)
                {
                    await GetPlanningDetails(MOPlanningTypes.Released);
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Converts points to pixels at 96 pixels per inch, where 1pt equals 96/72 px, which is the
        /// same as dividing by 0.75. Example: 8pt gives 10.67px and 120pt gives 160px.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Formats columns 0 through columns inclusive, so passing 13 covers 14 columns; row 0 is
        /// made bold on each pass of the loop.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, int columns)
        {
            for (int column = 0; column <= columns; column++)
            {
                worksheet.Rows[0].SetIsBold(true);
                // "@" is the text number format; date columns override it after this call.
                worksheet.Columns[column].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[column].SetIsWrapped(true);
                worksheet.Columns[column].SetFontSize(PointToPixelConverter(8));
                RadHorizontalAlignment columnAlignment = RadHorizontalAlignment.Left;
                worksheet.Columns[column].SetHorizontalAlignment(columnAlignment);
                worksheet.Columns[column].SetIsLocked(true);
            }
        }

        /// <summary>
        /// Single-column form that CreateWorkbook calls for each header before it sets the width
        /// and, for date columns, the date format.
        /// </summary>
        private void SetFormatForColumn(SelectionBase column)
        {
            column.SetFormat(new CellValueFormat("@"));
            column.SetIsWrapped(true);
            column.SetFontSize(PointToPixelConverter(8));
            column.SetHorizontalAlignment(RadHorizontalAlignment.Left);
            column.SetIsLocked(true);
        }

        /// <summary>
        /// Exports the whole current list, not only the selected rows; with a null list the
        /// workbook gets no header and no data.
        /// </summary>
        private void ExportExcel()
        {
            Export(CrewReleasedCrewDetailsList);
        }

        /// <summary>
        /// The path is filled only inside the dialog callback, and only when the user confirms. The
        /// code reads customFilePath right after SaveFileDialog, so it expects the callback to have
        /// run by then. An empty path means the dialog was cancelled, and nothing is written or
        /// shown.
        /// </summary>
        private void Export(SpecialisedObservableCollection<CrewPlanningDetailsViewModel> crewReleasedCrewDetails)
        {
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            string customFilePath = string.Empty;
            FileDialogParameters fileParameters = new FileDialogParameters()
            {
                FileName = "Released Crew Report" + "_" + DateTime.Now.ToString(("yyyyMMddHHmmssfff")),
                Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First())
            };

            VMService.DialogService.SaveFileDialog(fileParameters,
                 (res, param) =>
                 {
                     if (res.HasValue && res.Value == true)
                     {
                         customFilePath = param.FileName;
                     }
                 });

            if (!string.IsNullOrWhiteSpace(customFilePath))
            {
                try
                {
                    // File.Create replaces an existing file. An IOException, for example when the
                    // file is open in another program, is logged and ends the export with no
                    // alert. Other exceptions are not caught here.
                    using (var export = File.Create(customFilePath))
                    {
                        Workbook wb = CreateWorkbook(crewReleasedCrewDetails);
                        formatProvider.Export(wb, export);
                    }
                }
                catch (IOException ex)
                {
                    Current.GetInstance<ILoggerService>().Error("The process cannot access the file because it is being used by another process.", ex.Message, ex);
                    return;
                }
            }
            else
            {
                customFilePath = string.Empty;
            }

            if (customFilePath != null && !string.IsNullOrEmpty(customFilePath))
            {
                // Reached only after a successful write: it confirms the export and then hands the
                // path to Process.Start to open the file.
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                System.Diagnostics.Process.Start(string.Format(@"{0}", customFilePath));
            }
        }

        /// <summary>
        /// Writes 14 headers in row 0, columns 0 to 13. Their order must match the order of fields
        /// written in AddDataRows, so a column added or moved here must be changed in both methods.
        /// </summary>
        private Workbook CreateWorkbook(SpecialisedObservableCollection<CrewPlanningDetailsViewModel> crewReleasedCrewDetails)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();

            int columnIndex = 0;

            if (crewReleasedCrewDetails != null)
            {
                worksheet.Cells[0, columnIndex].SetValue("VESSEL");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));

                worksheet.Cells[0, ++columnIndex].SetValue("RANK");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));

                worksheet.Cells[0, ++columnIndex].SetValue("CREW NAME");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));

                worksheet.Cells[0, ++columnIndex].SetValue("EST. READINESS");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                // The date format is applied after SetFormatForColumn so it replaces the "@" text
                // format; reversing these calls would make the column text.
                worksheet.Columns[columnIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                worksheet.Cells[0, ++columnIndex].SetValue("JOINING DATE");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
                worksheet.Columns[columnIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                worksheet.Cells[0, ++columnIndex].SetValue("LOC");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));

                worksheet.Cells[0, ++columnIndex].SetValue("PLANNING CELL");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(230), false));

                worksheet.Cells[0, ++columnIndex].SetValue("PLANNING MANAGER");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));

                worksheet.Cells[0, ++columnIndex].SetValue("LINE UP");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));

                worksheet.Cells[0, ++columnIndex].SetValue("APPROVED BY");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));

                worksheet.Cells[0, ++columnIndex].SetValue("APPROVED ON");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                worksheet.Columns[columnIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                worksheet.Cells[0, ++columnIndex].SetValue("RESPONSIBLE FOR MOBILISATION");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));
                worksheet.Columns[columnIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                worksheet.Cells[0, ++columnIndex].SetValue("ACCEPTED BY");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));

                worksheet.Cells[0, ++columnIndex].SetValue("ACCEPTED ON");
                SetFormatForColumn(worksheet.Columns[columnIndex]);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                worksheet.Columns[columnIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                // Data starts on row 1, directly below the header row.
                int dataStartRowIndex = 1;
                int dataStartColumnIndex = 0;
                AddDataRows(workbook, worksheet, dataStartRowIndex, dataStartColumnIndex, crewReleasedCrewDetails);
            }
            return workbook;
        }

        /// <summary>
        /// Item i goes to row startRowIndex + i. columnIndex moves one cell for each field in the
        /// same order as the headers. An empty date still advances columnIndex, so later fields
        /// keep their columns. Example: with CrewReadyOn null, column 3 stays empty and
        /// EstimatedSignOnDate still lands in column 4.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, SpecialisedObservableCollection<CrewPlanningDetailsViewModel> items)
        {
            if (items != null)
            {
                // The named style is added once per workbook before the loop; each cell later
                // refers to it by name through SetStyleName.
                CellStyle rowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom);
                rowStyle = SpreadsheetHelper.SetGridDataRowStyle(rowStyle);

                for (int row = 0; row < items.Count; row++)
                {
                    int columnIndex = startColumnIndex;
                    worksheet.Rows[row].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                    CrewPlanningDetailsViewModel item = items[row];
                    int rowIndex = startRowIndex + row;
                    worksheet.Cells[rowIndex, columnIndex].SetValue((item.VesselName != null) ? item.VesselName.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++columnIndex].SetValue((item.Rank != null) ? item.Rank.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++columnIndex].SetValue((item.CrewFullName != null) ? item.CrewFullName.ToString() : string.Empty);

                    if (item.CrewReadyOn != null)
                    {
                        // Only the date part is stored; the column's date format controls how it
                        // is shown.
                        worksheet.Cells[rowIndex, ++columnIndex].SetValue(item.CrewReadyOn.Value.Date);
                        worksheet.Cells[rowIndex, columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                    {
                        // Advances past the empty date cell so that the fields after it stay under
                        // the right headers.
                        columnIndex++;
                    }
                    if (item.EstimatedSignOnDate != null)
                    {
                        worksheet.Cells[rowIndex, ++columnIndex].SetValue(item.EstimatedSignOnDate.Value.Date);
                        worksheet.Cells[rowIndex, columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                    }
                    else
                    {
                        columnIndex++;
                    }

                    // Each text field falls back to an empty string when null, so every cell up to
                    // the last column is written.
                    worksheet.Cells[rowIndex, ++columnIndex].SetValue((item.ContractDuration != null) ? item.ContractDuration.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++columnIndex].SetValue((item.CrewPoolDescription != null) ? item.CrewPoolDescription.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++columnIndex].SetValue((item.CrewPoolManager != null) ? item.CrewPoolManager.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++columnIndex].SetValue((item.LineUpName != null) ? item.LineUpName.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++columnIndex].SetValue((item.ContractUpdatedBy != null) ? item.ContractUpdatedBy.ToString() : string.Empty);

                    if (item.ContractUpdatedOn != null)
                    {
                        worksheet.Cells[rowIndex, ++columnIndex].SetValue(item.ContractUpdatedOn.Value.Date);
                        worksheet.Cells[rowIndex, columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                    {
                        columnIndex++;
                    }
                    worksheet.Cells[rowIndex, ++columnIndex].SetValue((item.MobilisedBy != null) ? item.MobilisedBy.ToString() : string.Empty);
                    worksheet.Cells[rowIndex, ++columnIndex].SetValue((item.MobilisationAcceptedBy != null) ? item.MobilisationAcceptedBy.ToString() : string.Empty);

                    if (item.MobilisationAcceptedOn != null)
                    {
                        worksheet.Cells[rowIndex, ++columnIndex].SetValue(item.MobilisationAcceptedOn.Value.Date);
                        worksheet.Cells[rowIndex, columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                    {
                        columnIndex++;
                    }

                    // Styles columns 0 through the final columnIndex inclusive, which is 13 when
                    // startColumnIndex is 0, so the whole data row gets the grid style.
                    for (int column = 0; column <= columnIndex; column++)
                    {
                        worksheet.Cells[rowIndex, column].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }



        /// <summary>
        /// Detaches the selection handler before clearing the list so this view model receives no
        /// more selection notifications. The command and menu fields are nulled, so accessing them
        /// again creates new instances and checks the permission again. base.Cleanup runs last,
        /// after the local state has been released.
        /// </summary>
        public override void Cleanup()
        {
            if (CrewReleasedCrewDetailsList != null)
            {
                CrewReleasedCrewDetailsList.OnSelectedItemsChanged -= new Action(RaiseCommandChanges);
                CrewReleasedCrewDetailsList.Clear();
                CrewReleasedCrewDetailsList = null;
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
            if (_releasedCrewContextMenu != null)
            {
                _releasedCrewContextMenu.Clear();
                _releasedCrewContextMenu = null;
            }

            _acknowledgeReleasedCrewCommand = null;
            _exportCommand = null;
            base.Cleanup();
        }
    }



}
