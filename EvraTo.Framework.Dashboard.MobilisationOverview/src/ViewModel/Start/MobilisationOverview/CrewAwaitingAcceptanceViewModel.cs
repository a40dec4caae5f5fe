/*
 * Drives a screen that lists crew awaiting mobilisation acceptance for one chosen mobilisation
 * cell. RefreshAsync loads the cell list from the crewing data service and picks a cell, either
 * the one remembered in _oldMobilisationCell or the pool flagged as default. It then loads that
 * cell's coordinators and points the CrewPlanningDetails collection at the cell before refreshing
 * it. Accept validates the rows, asks for confirmation, saves rows that have a MobilisedById,
 * broadcasts an EntityChangedMessage and reloads. While the NavigationContext is dirty, cell
 * changes are rolled back. Initialise must run before any selection or refresh, because it creates
 * CrewPlanningDetails, and Cleanup undoes its event subscription.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    /// <summary>
    /// Derives from BaseNavigationViewModel, whose NavigationContext supplies the dirty flag, the
    /// IsDirtyChanged event and the ID sent with the accepted message.
    /// </summary>
    public class CrewAwaitingAcceptanceViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Last cell the setter accepted while nothing was dirty. It is the rollback target when
        /// edits are pending and the cell reselected after the list reloads. RefreshAsync also
        /// overwrites it from its parameter.
        /// </summary>
        private Lookup _oldMobilisationCell;

        /// <summary>
        /// Rebuilt by GetMobilisationCellList on every refresh. Its Lookup items are copies of the
        /// pool id and description.
        /// </summary>
        private List<Lookup> _mobilisationCellList;

        private Lookup _selectedMobilisationCell;

        /// <summary>
        /// Replaced only when the service returns a non-empty list, so an empty or cancelled load
        /// keeps the previous cell's coordinators.
        /// </summary>
        private List<Lookup> _coordinatorList = null;

        /// <summary>
        /// Created in Initialise with the NavigationContext. The selection setter, Cancel and
        /// RefreshAsync all reach it through the same pair of steps: assign CrewPoolId, then call
        /// Refresh.
        /// </summary>
        private CrewAwaitingAcceptanceCollectionViewModel _crewPlanningDetails = null;

        private RelayCommand _acceptCommand;

        private RelayCommand _cancelCommand;

        private RelayCommand _exportCommand;

        private RelayCommand _refreshCommand;

        #endregion Fields

        #region Properties

        public List<Lookup> MobilisationCellList
        {
            get { return _mobilisationCellList; }
            // MvvmLight's Set raises PropertyChanged only when the reference differs, so assigning
            // the same list instance is silent.
            set { Set(() => MobilisationCellList, ref _mobilisationCellList, value); }
        }

        public Lookup SelectedMobilisationCell
        {
            get { return _selectedMobilisationCell; }
            set
            {
                // Set has already stored the new value and raised the change notice before the
                // dirty check, so when edits are pending the field is rolled back and the change
                // notice is raised again.
                if (Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value))
                {
                    if (NavigationContext != null && NavigationContext.IsDirty == true)
                    {
                        _selectedMobilisationCell = _oldMobilisationCell;
                        RaisePropertyChanged(() => SelectedMobilisationCell);
                        VMService.DialogService.AlertOnUI(MessageType.WarningMessage, "The current record has changes! Accept or cancel to proceed.");
                    }
                    else
                    {
                        // A null selection loads nothing, so the collection keeps showing the
                        // previous pool's rows.
                        if (SelectedMobilisationCell != null)
                        {
                            // Recorded before loading so a later dirty rollback returns to this
                            // cell.
                            _oldMobilisationCell = SelectedMobilisationCell;
                            var cancellationToken = GetCurrentCancellationToken();
                            // The setter cannot await, so the coordinator load runs on while the
                            // collection refresh starts, and CoordinatorList may change after it.
                            Task.WhenAll(GetCoordinators(cancellationToken));
                            CrewPlanningDetails.CrewPoolId = SelectedMobilisationCell.Identifier;
                            CrewPlanningDetails.Refresh();
                        }
                    }
                }
            }
        }

        public List<Lookup> CoordinatorList
        {
            get { return _coordinatorList; }
            set { Set(() => CoordinatorList, ref _coordinatorList, value); }
        }

        public CrewAwaitingAcceptanceCollectionViewModel CrewPlanningDetails
        {
            get { return _crewPlanningDetails; }
            set { Set(() => CrewPlanningDetails, ref _crewPlanningDetails, value); }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Passes the screen caption twice, plus a ResourceIcon keyed by a geometry resource name,
        /// to the base.
        /// </summary>
        public CrewAwaitingAcceptanceViewModel()
          : base("Crew Awaiting Acceptance", "Crew Awaiting Acceptance", new ResourceIcon("CrewAwaitingAcceptanceGeometry"))
        {
        }

        #endregion Constructor

        #region Commands

        /// <summary>
        /// Each command is created lazily on first read. Cleanup nulls the backing fields, so a
        /// later read builds a new instance. AcceptCommand is the only one with a CanExecute
        /// predicate.
        /// </summary>
        public RelayCommand AcceptCommand
        {
            get
            {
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

        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPage));
            }
        }

        #endregion Commands

        #region Private Methods

        /// <summary>
        /// Accept is enabled only while the context reports pending edits.
        /// NavigationContext_IsDirtyChanged calls RaiseCommandChanges so bound buttons re-query
        /// this.
        /// </summary>
        private bool CanAccept()
        {
            return NavigationContext != null && NavigationContext.IsDirty == true;
        }

        /// <summary>
        /// Silently does nothing when the collection is missing or empty, or when any row fails
        /// Validate. All stops at the first row whose Validate returns false.
        /// </summary>
        private void Accept()
        {
            if (CrewPlanningDetails != null)
            {
                if (CrewPlanningDetails.Any() && CrewPlanningDetails.All(x => x.Validate()))
                {
                    VMService.DialogService.Confirm("Note: Only those records having responsible for mobilisation and est. readiness will be accepted.\nAre you sure you want to continue?",
                        async (confirmed) =>
                        {
                            // The dialog result is a nullable bool, so a dismissed dialog (null)
                            // counts the same as a refusal.
                            if (confirmed.HasValue && confirmed.Value)
                            {
                                await ExecuteAccept();
                            }
                        });
                }
            }
        }

        /// <summary>
        /// Builds one request per row whose MobilisedById is not blank. For example, three rows
        /// where one has MobilisedById set to whitespace give two requests. Each request copies
        /// ExtId, ServiceId, MobilisedById and CrewReadyOn.
        /// </summary>
        private async Task ExecuteAccept()
        {
            List<SaveMobilisationAcceptanceRequest> lstAcceptance = CrewPlanningDetails.Where(x => !string.IsNullOrWhiteSpace(x.MobilisedById)).Select(x => new SaveMobilisationAcceptanceRequest
            {
                ExtId = x.ExtId,
                ServiceId = x.ServiceId,
                MobilisedById = x.MobilisedById,
                CrewReadyOn = x.CrewReadyOn
            }).ToList();

            bool IsSuccess = false;

            // ToList never returns null, so this branch is decided by whether any row qualified.
            if (lstAcceptance != null && lstAcceptance.Any())
            {
                // AddIsBusy is balanced by RemoveIsBusy in the finally block, so the busy
                // indicator clears even when the call throws.
                AddIsBusy();

                try
                {
                    IsSuccess = await VMService.DataService.CrewingDataserviceAPI.SaveMOAcceptanceDetails(
                        new Framework.Common.Model.Crew.SaveMOAcceptanceDetailsRequest()
                        {
                            ListSaveMobilisationAcceptanceRequest = lstAcceptance,
                            ServiceLOCDetail = null
                        }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                // With no qualifying rows nothing is sent, yet this still counts as success. Dirty
                // flags are cleared, the success alert shows and the page reloads.
                IsSuccess = true;
            }

            if (IsSuccess)
            {
                if (CrewPlanningDetails != null)
                {
                    if (CrewPlanningDetails.Any())
                    {
                        // Clears the flag row by row, only on rows that are dirty.
                        CrewPlanningDetails.Where(x => x.IsDirty).ToList().ForEach(x => x.ClearIsDirty());
                    }
                }
                VMService.DialogService.AlertOnUI(MessageType.InformationMessage, "Details saved successfully.");
                // Listeners receive an empty request object, so only the Accepted change type and
                // the context ID, or an empty string without a context, carry information.
                Messenger.Default.Send(new EntityChangedMessage<SaveMobilisationAcceptanceRequest>(new SaveMobilisationAcceptanceRequest(), ChangeTypes.Accepted, NavigationContext != null ? NavigationContext.ID : string.Empty));
                // A null parameter leaves _oldMobilisationCell unchanged, so the reload reselects
                // the same cell.
                await RefreshAsync(null);
            }
            else
                VMService.DialogService.AlertOnUI(MessageType.InformationMessage, "An error occured while saving the data.");
        }

        /// <summary>
        /// Discards edits by reloading the collection for the current cell. Unlike RefreshAsync, it
        /// neither reloads the cell list nor the coordinators.
        /// </summary>
        private void Cancel()
        {
            if (SelectedMobilisationCell == null || CrewPlanningDetails == null)
            {
                return;
            }
            CrewPlanningDetails.CrewPoolId = SelectedMobilisationCell.Identifier;
            CrewPlanningDetails.Refresh();
        }

        /// <summary>
        /// Reads SelectedMobilisationCell when the call starts, so the caller must have set a
        /// non-null cell. Cancellation is swallowed, and a null or empty result leaves
        /// CoordinatorList as it was.
        /// </summary>
        private async Task GetCoordinators(System.Threading.CancellationToken token)
        {
            List<Lookup> ListLookup = null;

            try
            {
                ListLookup = await VMService.DataService.CrewingDataserviceAPI.GetCrewPoolMembersByPoolID(SelectedMobilisationCell.Identifier, token);
            }
            catch (OperationCanceledException)
            { }

            if (ListLookup != null && ListLookup.Any())
            {
                CoordinatorList = ListLookup.ToList();
            }
        }

        /// <summary>
        /// Requests only pools of type MobilisationCell. Cancellation is swallowed, leaving
        /// CrewPoolDetails null, and the busy counter is released either way.
        /// </summary>
        private async Task GetMobilisationCellList()
        {
            var token = GetCurrentCancellationToken();

            List<Contracts.Custom.Crew.CrewPoolDetails> CrewPoolDetails = null;

            AddIsBusy();

            try
            {
                CrewPoolDetails = await VMService.DataService.CrewingDataserviceAPI.GetCellMaintainerDetailsByType(new List<CrewPoolType> { CrewPoolType.MobilisationCell }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (MobilisationCellList != null && MobilisationCellList.Any())
            {
                // Clear empties the old list in place, and a plain List raises no change notice
                // for it. A bound view therefore only learns of the emptied list when a new list
                // is assigned below, which happens only when results came back.
                MobilisationCellList.Clear();
            }

            if (CrewPoolDetails != null && CrewPoolDetails.Any())
            {
                MobilisationCellList = new List<Lookup>();
                // Pools missing an id or description are left out. This also guarantees that every
                // Identifier is non-null for the Equals call below.
                MobilisationCellList.AddRange(
                    CrewPoolDetails.Where(x => x.CrewPoolId != null && x.CrewPoolDescription != null)
                    .Select(x => new Lookup()
                    {
                        Identifier = x.CrewPoolId,
                        Description = x.CrewPoolDescription
                    }).ToList());

                if (_oldMobilisationCell != null && !string.IsNullOrWhiteSpace(_oldMobilisationCell.Identifier))
                {
                    // Matches by identifier because the Lookup objects are new on every load. If
                    // the remembered cell is gone, FirstOrDefault yields null and the setter then
                    // loads nothing.
                    SelectedMobilisationCell = MobilisationCellList.Where(x => x.Identifier.Equals(_oldMobilisationCell.Identifier)).FirstOrDefault();
                }
                else
                {
                    // The default flag is read from the raw pool details, so a default pool
                    // dropped by the filter above yields no selection.
                    var defaultPlanningCell = CrewPoolDetails.Where(x => x.IsDefaultCell).FirstOrDefault();
                    if (defaultPlanningCell != null)
                    {
                        SelectedMobilisationCell = MobilisationCellList.Where(x => x.Identifier == defaultPlanningCell.CrewPoolId).FirstOrDefault();
                    }
                }
            }
        }

        private void NavigationContext_IsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Must be async void to fit RelayCommand's Action. Passing the current cell makes
        /// RefreshAsync remember it before reloading, and nothing happens when no cell is selected.
        /// </summary>
        private async void RefreshPage()
        {
            if (SelectedMobilisationCell != null)
            {
                await RefreshAsync(SelectedMobilisationCell);
            }
        }

        #endregion Private Methods

        #region Initialisation & Cleanup

        /// <summary>
        /// Subscribes before creating the collection and only then runs the base initialise.
        /// Without a NavigationContext, the dirty event is never hooked and Accept stays disabled.
        /// </summary>
        protected override void Initialise()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
            CrewPlanningDetails = new CrewAwaitingAcceptanceCollectionViewModel(NavigationContext);
            base.Initialise();
        }

        /// <summary>
        /// A non-null parameter that is not a Lookup sets _oldMobilisationCell to null through the
        /// as cast. The reload then falls back to the default cell. Unlike the setter, this path
        /// awaits the coordinators before refreshing the collection.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                _oldMobilisationCell = parameter as Lookup;
            }
            await GetMobilisationCellList();
            if (SelectedMobilisationCell != null)
            {
                await GetCoordinators(GetCurrentCancellationToken());
                CrewPlanningDetails.CrewPoolId = SelectedMobilisationCell.Identifier;
                CrewPlanningDetails.Refresh();
            }
        }

        /// <summary>
        /// Re-queries CanAccept on AcceptCommand first, then lets the base raise its own command
        /// updates.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AcceptCommand != null)
            {
                AcceptCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Converts points to pixels at 96 pixels per 72 points, i.e. divides by 0.75. For example,
        /// 8 gives about 10.67 and 120 gives 160.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            var dim = (point) / 0.75;
            return dim;
        }

        /// <summary>
        /// Formats columns 0 through columns inclusive, so passing 9 covers ten columns. Each pass
        /// also bolds header row 0.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, int columns)
        {
            for (int i = 0; i <= columns; i++)
            {
                worksheet.Rows[0].SetIsBold(true);
                worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                worksheet.Columns[i].SetIsLocked(true);
            }
        }

        /// <summary>
        /// The "@" format makes cells text. The date columns override it afterwards in
        /// CreateWorkbook, so that override must come after this call.
        /// </summary>
        private void SetFormatForColumn(SelectionBase column)
        {
            column.SetFormat(new CellValueFormat("@"));
            column.SetIsWrapped(true);
            column.SetFontSize(PointToPixelConverter(8));
            column.SetHorizontalAlignment(RadHorizontalAlignment.Center);
            column.SetIsLocked(true);
        }

        private void ExportExcel()
        {
            Export(CrewPlanningDetails);
        }

        /// <summary>
        /// Reads the chosen path straight after SaveFileDialog returns, so this relies on the
        /// callback having run by then. A cancelled dialog leaves the path empty, and nothing is
        /// written or opened.
        /// </summary>
        private void Export(CrewAwaitingAcceptanceCollectionViewModel crewPlanningDetails)
        {
            // create a provider for exporting and save a file at a custom location
            IWorkbookFormatProvider provider = new XlsxFormatProvider();

            string customFilePath = string.Empty;
            // The timestamp suffix has 17 digits down to milliseconds, so repeated exports get
            // distinct default names. string.Format renders the null argument as empty, so the
            // filter text starts with a space before "Excel Files".
            FileDialogParameters parameters = new FileDialogParameters() { FileName = "Crew Awaiting Acceptance Report_" + DateTime.Now.ToString("yyyyMMddHHmmssfff"), Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First()) };
            VMService.DialogService.SaveFileDialog(parameters, (result, parameter) =>
            {
                if (result == true)
                {
                    customFilePath = parameter.FileName;
                }
            });

            if (!string.IsNullOrWhiteSpace(customFilePath))
            {
                try
                {
                    // Create truncates an existing file, so no trailing bytes from it remain.
                    using (var stream = File.Create(customFilePath))
                    {
                        var workbook = CreateWorkbook(crewPlanningDetails);
                        provider.Export(workbook, stream);
                    }
                }
                catch (IOException ex)
                {
                    // Only IOException is caught. It is logged, and the method returns with no
                    // alert and without opening the file, while other exceptions propagate.
                    ServiceLocator.Current.GetInstance<ILoggerService>().Error("The process cannot access the file because it is being used by another process.", ex.Message, ex);
                    return;
                }
            }
            else
            {
                customFilePath = string.Empty;
            }

            if (customFilePath != null && !string.IsNullOrEmpty(customFilePath))
            {
                VMService.DialogService.AlertOnUI(MessageType.InformationMessage, "Data exported succesfully");
                // Opens the exported file with the application associated with its extension.
                System.Diagnostics.Process.Start(customFilePath);
            }
        }

        /// <summary>
        /// Writes a bold-free header in row 0 across ten columns, indices 0 to 9, whose order
        /// AddDataRows must match. Each width is given in points and converted. When the collection
        /// is null, the workbook holds one empty sheet.
        /// </summary>
        private Workbook CreateWorkbook(CrewAwaitingAcceptanceCollectionViewModel crewPlanningDetails)
        {
            var workbook = new Workbook();
            var sheet = workbook.Worksheets.Add();
            int columns = 0;

            if (crewPlanningDetails != null)
            {
                sheet.Cells[0, columns].SetValue("VESSEL");
                SetFormatForColumn(sheet.Columns[columns]);
                sheet.Columns[columns].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));

                sheet.Cells[0, ++columns].SetValue("RANK");
                SetFormatForColumn(sheet.Columns[columns]);
                sheet.Columns[columns].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));

                sheet.Cells[0, ++columns].SetValue("CREW NAME");
                SetFormatForColumn(sheet.Columns[columns]);
                sheet.Columns[columns].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));

                sheet.Cells[0, ++columns].SetValue("JOINING DATE");
                SetFormatForColumn(sheet.Columns[columns]);
                sheet.Columns[columns].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
                // Set after SetFormatForColumn so the date format replaces the text format for
                // this column.
                sheet.Columns[columns].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                sheet.Cells[0, ++columns].SetValue("LOC");
                SetFormatForColumn(sheet.Columns[columns]);
                sheet.Columns[columns].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));

                sheet.Cells[0, ++columns].SetValue("PLANNING CELL");
                SetFormatForColumn(sheet.Columns[columns]);
                sheet.Columns[columns].SetWidth(new ColumnWidth(PointToPixelConverter(230), false));

                sheet.Cells[0, ++columns].SetValue("PLANNING CELL MANAGER");
                SetFormatForColumn(sheet.Columns[columns]);
                sheet.Columns[columns].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));

                sheet.Cells[0, ++columns].SetValue("LINE UP");
                SetFormatForColumn(sheet.Columns[columns]);
                sheet.Columns[columns].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));

                sheet.Cells[0, ++columns].SetValue("APPROVED BY");
                SetFormatForColumn(sheet.Columns[columns]);
                sheet.Columns[columns].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));

                sheet.Cells[0, ++columns].SetValue("APPROVED ON");
                SetFormatForColumn(sheet.Columns[columns]);
                sheet.Columns[columns].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                sheet.Columns[columns].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));

                int startRow = 1;
                // Data starts at row 1 directly under the header, and the start column 0 matches
                // the header's first column.
                AddDataRows(workbook, sheet, startRow, 0, crewPlanningDetails);
            }

            return workbook;
        }

        /// <summary>
        /// Writes one row per item, mapping LOC to ContractDuration, APPROVED BY to
        /// ContractUpdatedBy and APPROVED ON to ContractUpdatedOn. Null text fields become empty
        /// strings.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, CrewAwaitingAcceptanceCollectionViewModel items)
        {
            if (items != null)
            {
                // Registers the named style once per export so every data cell can refer to it by
                // name.
                var rowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
                rowStyle = SpreadsheetHelper.SetGridDataRowStyle(rowStyle);

                for (int rowgroup = 0; rowgroup < items.Count; ++rowgroup)
                {
                    int j = 0;
                    worksheet.Rows[rowgroup].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                    CrewPlanningDetailsViewModel crewlist = items[rowgroup];
                    var currentRowIndex = startRowIndex + rowgroup;
                    worksheet.Cells[currentRowIndex, j].SetValue(crewlist.VesselName != null ? crewlist.VesselName.ToString() : string.Empty);
                    worksheet.Cells[currentRowIndex, j += 1].SetValue(crewlist.Rank != null ? crewlist.Rank.ToString() : string.Empty);
                    worksheet.Cells[currentRowIndex, j += 1].SetValue(crewlist.CrewFullName != null ? crewlist.CrewFullName.ToString() : string.Empty);
                    // A missing date still advances j so later values stay under their headers.
                    // For example, with no sign-on date j goes from 2 to 3, and the contract
                    // duration lands in column 4 (LOC).
                    if (crewlist.EstimatedSignOnDate.HasValue)
                    {
                        // Only the Date part is written, so the time of day is dropped.
                        worksheet.Cells[currentRowIndex, j += 1].SetValue(crewlist.EstimatedSignOnDate.Value.Date);
                        worksheet.Cells[currentRowIndex, j].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                    }
                    else
                    {
                        j += 1;
                    }
                    worksheet.Cells[currentRowIndex, j += 1].SetValue(crewlist.ContractDuration != null ? crewlist.ContractDuration.ToString() : string.Empty);
                    worksheet.Cells[currentRowIndex, j += 1].SetValue(crewlist.CrewPoolDescription != null ? crewlist.CrewPoolDescription.ToString() : string.Empty);
                    worksheet.Cells[currentRowIndex, j += 1].SetValue(crewlist.CrewPoolManager != null ? crewlist.CrewPoolManager.ToString() : string.Empty);
                    worksheet.Cells[currentRowIndex, j += 1].SetValue(crewlist.LineUpName != null ? crewlist.LineUpName.ToString() : string.Empty);
                    worksheet.Cells[currentRowIndex, j += 1].SetValue(crewlist.ContractUpdatedBy != null ? crewlist.ContractUpdatedBy.ToString() : string.Empty);
                    if (crewlist.ContractUpdatedOn.HasValue)
                    {
                        worksheet.Cells[currentRowIndex, j += 1].SetValue(crewlist.ContractUpdatedOn.Value.Date);
                        worksheet.Cells[currentRowIndex, j].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                    }
                    else
                    {
                        j += 1;
                    }

                    // Both date branches leave j at 9, so all ten cells of the row get the style,
                    // including empty ones.
                    for (int column = 0; column <= j; ++column)
                    {
                        worksheet.Cells[currentRowIndex, column].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes first so later dirty changes no longer touch this instance.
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
                // When the context is not dirty, the setter just stores null and reloads nothing,
                // since it only loads for a non-null cell.
                SelectedMobilisationCell = null;
            }
            if (CoordinatorList != null)
            {
                CoordinatorList.Clear();
                CoordinatorList = null;
            }
            if (CrewPlanningDetails != null)
            {
                // The collection cleans itself up before the reference is dropped.
                CrewPlanningDetails.Cleanup();
                CrewPlanningDetails = null;
            }

            _refreshCommand = null;
            _oldMobilisationCell = null;
            _acceptCommand = null;
            _exportCommand = null;
            _cancelCommand = null;

            // base.Cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion Initialisation & Cleanup
    }
}
