/*
 * Drives the detail pane of an engine logbook for one vessel and one log date. RefreshAsync reads
 * a BaseScrollItem<VesselVoyagePreview> into private fields, then runs five loads in parallel: tab
 * building with lock calculation, the header, the last-active-date message, the vessel header, and
 * the status text. Those fields and results feed the CanExecute checks of relay commands, which
 * lazily built ribbon groups expose. Complete and approve each ask for confirmation, check on the
 * server that the day is filled, call the service, and then refresh again. Initialise has to
 * create the tab collection and equipment list before any refresh appends to them, and
 * RaiseCommandChanges must follow any change to the fields the commands read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.DataServices.Shared.Datacontracts.Custom.Document;


namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    /// <summary>
    /// View model for one logbook day. Every server request it sends carries the _vesselId and
    /// _logDate pair captured in RefreshAsync.
    /// </summary>
    public class EngineLogBookDetailViewModel : DetailViewModel
    {
        /// <summary>
        /// Callback that InitiateLogbook invokes. It is assigned from outside; while it is null the
        /// initiate command does nothing.
        /// </summary>
        public Action SetInitiateLogbook;

        /// <summary>
        /// Vessel taken from the preview entity. When it is empty or whitespace, RefreshAsync skips
        /// all loading and the print, manage, approve and initiate commands stay disabled.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Day the logbook shows. Every check, submit, complete and report request uses it.
        /// CheckDataSubmittedSaved also derives the previous one or two days from it.
        /// </summary>
        private DateTime _logDate;
        /// <summary>
        /// Copied from IsLogDateSelectable. When it is false, RefreshAsync loads nothing and the
        /// print and manage commands are disabled.
        /// </summary>
        private Boolean _isLogbookAvaialable;
        /// <summary>
        /// Day the logbook was initiated. When it is null or default, the initiate command is
        /// enabled. CheckDataSubmittedSaved uses it to decide how many earlier days must be
        /// checked.
        /// </summary>
        private DateTime? _initiatedDate;

        /// <summary>
        /// Visible tabs. Initialise creates the collection, each RefreshAsync resets it,
        /// GetLogBookTabsDetails refills it, and Cleanup releases it.
        /// </summary>
        private TabCollectionViewModel _engineLogBookTabItems;
        public TabCollectionViewModel EngineLogBookTabItems
        {
            get => _engineLogBookTabItems;
            private set => Set(() => EngineLogBookTabItems, ref _engineLogBookTabItems, value);
        }

        /// <summary>
        /// Equipment tabs only, meaning tabs whose structure is not noon counters, remarks or
        /// tanks. The list is cleared on each refresh and then appended to the tab collection.
        /// </summary>
        private List<EngineLogBookEquipmentTabViewModel> _equipmentTabs;
        public List<EngineLogBookEquipmentTabViewModel> EquipmentTabs
        {
            get => _equipmentTabs;
            set => Set(() => EquipmentTabs, ref _equipmentTabs, value);
        }

        /// <summary>
        /// This group and the other menu groups below are built on first read and cached. Cleanup
        /// releases them and sets them to null, so the next read builds new ones.
        /// </summary>
        private MenuItem _functionItems;
        public MenuItem FunctionItems => _functionItems ?? (_functionItems = CreateFunctionItems());

        private MenuItem _reportsGroup;
        public MenuItem ReportsGroup => _reportsGroup ?? (_reportsGroup = CreateReportGroup());

        private MenuItem _manageItems;
        public MenuItem ManageItems => _manageItems ?? (_manageItems = CreateManageItems());

        private MenuItem _navigationItems;
        public MenuItem NavigationItems => _navigationItems ?? (_navigationItems = CreateNavigationItems());

        /// <summary>
        /// Header fetched for the current vessel and day. It is set to null at the start of every
        /// refresh until the server answers.
        /// </summary>
        private EngineLogBookHeader _header;
        public EngineLogBookHeader Header
        {
            get => _header;
            set => Set(() => Header, ref _header, value);
        }

        /// <summary>
        /// Whether the day is closed to edits. Initialise sets it to true, and
        /// CheckDataSubmittedSaved recalculates it. While it is true, status tabs are read-only and
        /// approval is blocked.
        /// </summary>
        private Boolean _isLogbookLocked;
        /// <summary>
        /// Calculated in CheckDataSubmittedSaved as not locked and not yet completed today.
        /// </summary>
        private Boolean _canCompleteLogbook;
        /// <summary>
        /// Fetched once by CheckDataSubmittedSaved and kept afterwards. Its primary role drives
        /// locking, and its id, role and display name are handed to the tabs.
        /// </summary>
        private User _loggedInUser;

        /// <summary>
        /// Exists only while a report export runs. CreateProgess sets it and CleanupProgess clears
        /// it.
        /// </summary>
        private ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }

        /// <summary>
        /// Text built by GetLastActiveLogbookDateAsync. CheckDataSubmittedSaved shows it when an
        /// earlier day is still outstanding.
        /// </summary>
        private String _lastLogbookDateAlertMessage;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Holds "Approved", "Completed" or "Pending" once SetStatus runs. CanApproveLogBook
        /// requires "Completed" and CanCompleteLogBook requires "Pending".
        /// </summary>
        private String _logBookStatus;
        public String LogBookStatus
        {
            get => _logBookStatus;
            set => Set(() => LogBookStatus, ref _logBookStatus, value);
        }

        /// <summary>
        /// Colour paired with the status text. Approved and Completed map to StatusOK, and Pending
        /// maps to StatusAmber.
        /// </summary>
        private KPI _logBookStatusKPI;
        public KPI LogBookStatusKPI
        {
            get => _logBookStatusKPI;
            set => Set(() => LogBookStatusKPI, ref _logBookStatusKPI, value);
        }

        /// <summary>
        /// Copied from the preview entity on each refresh, for display only.
        /// </summary>
        private Boolean _showInitiatedDateText;
        public Boolean ShowInitiatedDateText
        {
            get => _showInitiatedDateText;
            set => Set(() => ShowInitiatedDateText, ref _showInitiatedDateText, value);
        }
        private MenuItem _actionItems;
        /// <summary>
        /// The import item is added only if the permission holds when the group is first built.
        /// Because the group is cached, the permission is not checked again until Cleanup clears
        /// it.
        /// </summary>
        public MenuItem ActionItems => _actionItems ?? (_actionItems = CreateActionItems());
        private RelayCommand _printCommand;
        /// <summary>
        /// Commands are created on first read and set to null in Cleanup. Their enabled state is
        /// re-evaluated only through RaiseCommandChanges.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(PrintEngineLogbookDailyReport, CanPrintReport));
        private RelayCommand _manageCommand;
        public RelayCommand ManageCommand => _manageCommand ?? (_manageCommand = new RelayCommand(ManageParameter, CanManage));

        private RelayCommand _approveLogBookCommand;
        public RelayCommand ApproveLogBookCommand => _approveLogBookCommand ?? (_approveLogBookCommand = new RelayCommand(ApproveLogBook, CanApproveLogBook));

        private RelayCommand _completeLogBookCommand;
        public RelayCommand CompleteLogBookCommand => _completeLogBookCommand ?? (_completeLogBookCommand = new RelayCommand(CompleteLogBook, CanCompleteLogBook));

        private RelayCommand _downloadLobgookReportCommand;
        /// <summary>
        /// Its CanExecute always returns true, so RaiseCommandChanges does not touch it.
        /// </summary>
        public RelayCommand DownloadLobgookReportCommand => _downloadLobgookReportCommand ?? (_downloadLobgookReportCommand = new RelayCommand(DownloadLogbookReport, CanDownloadLogbookReport));

        private RelayCommand _initiateLogbookCommand;
        /// <summary>
        /// Enabled only while the logbook has no initiation date; see CanInitiateLogbook.
        /// </summary>
        public RelayCommand InitiateLogbookCommand => _initiateLogbookCommand ?? (_initiateLogbookCommand = new RelayCommand(InitiateLogbook, CanInitiateLogbook));

        /// <summary>
        /// Runtime constructor. The navigation context is handed to the base and later to every
        /// child tab and dialog.
        /// </summary>
        public EngineLogBookDetailViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {

        }

        /// <summary>
        /// Design-time constructor. It builds a design navigation context and, only in the
        /// designer, refreshes with a preview fifteen days in the past. That preview has no vessel
        /// id, so no data loads.
        /// </summary>
        public EngineLogBookDetailViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Refresh(new BaseScrollItem<VesselVoyagePreview>
                {
                    Entity = new VesselVoyagePreview
                    {
                        LogDate = DateTime.Now.AddDays(-15)
                    }
                });
            }
        }
        #region Menu Items

        /// <summary>
        /// Builds three small buttons in this order: initiate, complete, approve. The initiate
        /// label is a literal, and the other labels come from enum descriptions.
        /// </summary>
        private MenuItem CreateFunctionItems()
        {
            var functionGroup = new MenuItem();

            functionGroup.Items.Add(new MenuItem("Initiate Logbook", "Initiate Logbook", "AttributesGeometry", InitiateLogbookCommand, null)
            {
                DisplaySize = DisplaySize.Small
            });

            functionGroup.Items.Add(new MenuItem(EngineLogBookFuctions.CompleteLogBook.GetDescription(), EngineLogBookFuctions.CompleteLogBook.GetDescription(), "AuthorisedGeometry", CompleteLogBookCommand, null)
            {
                DisplaySize = DisplaySize.Small
            });

            functionGroup.Items.Add(new MenuItem(EngineLogBookFuctions.Approve.GetDescription(), EngineLogBookFuctions.Approve.GetDescription(), "SubmitLogBook", ApproveLogBookCommand, null)
            {
                DisplaySize = DisplaySize.Small
            });

            return functionGroup;
        }

        /// <summary>
        /// Holds the single print button bound to PrintCommand.
        /// </summary>
        private MenuItem CreateReportGroup()
        {
            var reportGroup = new MenuItem();
            reportGroup.Items.Add(new MenuItem(EngineLogBookFuctions.Print.GetDescription(), EngineLogBookFuctions.Print.GetDescription(),
                "PrintGeometry",
                PrintCommand,
                null)
            { DisplaySize = DisplaySize.Small });

            return reportGroup;
        }
        /// <summary>
        /// Builds the action group. The import entry appears only for users holding the matching
        /// security key.
        /// </summary>
        private MenuItem CreateActionItems()
        {
            var actionGroup = new MenuItem();

            // The security key is looked up once here. The result is frozen in the cached group.
            var userSecurityKey = base.VMService.ModuleService.GetSecurityKey("EngineLogBook", "CE3A20F3-1A55-4659-A726-A9C080BB6E9E");
            if (userSecurityKey.Permission)
            {
                // Import LogBook Functionality
                actionGroup.Items.Add(new MenuItem(EngineLogBookFuctions.Import.GetDescription(), EngineLogBookFuctions.Import.GetDescription(), "ImportLogBook",
                    new RelayCommand(() => { base.VMService.ModuleNavigationService.EngineLogBook.EngineLogBookNavigateAcquireData(base.NavigationContext); }),
                    null) { DisplaySize = DisplaySize.Small });
            }

                return actionGroup;
        }

        /// <summary>
        /// Printing needs a saved context, a vessel and a selectable day. Any unsaved edit in the
        /// navigation context disables it.
        /// </summary>
        private Boolean CanPrintReport()
        {
            return !NavigationContext.IsDirty && !string.IsNullOrWhiteSpace(_vesselId) && _isLogbookAvaialable;
        }

        /// <summary>
        /// Fetches the engine logbook report definition and fills its parameters. Cancellation is
        /// swallowed and leaves the result null, so the caller receives null.
        /// </summary>
        private async Task<ReportLight> GetReportParameters(CancellationToken token)
        {
            ReportLight reportRequest = null;
            try
            {

                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.EngineLogBookReport.GetKeyValue(), token);

            }
            catch (OperationCanceledException)
            {

            }
            // A null definition is returned as null without any parameter filling.
            if (reportRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.PDF;

                // Each check tests the parameter name with a substring match and runs
                // independently. For example, a parameter named "@VesselIdList" would also receive
                // the vessel id.
                foreach (var reportParameter in reportRequest.ReportParameters)
                {
                    if (reportParameter.ParameterName.Contains("@VesselId"))
                    {
                        // Each value is wrapped in a one-element list, which is the form
                        // ValueToSet receives here.
                        reportParameter.ValueToSet = new List<object> { _vesselId };
                    }

                    if (reportParameter.ParameterName.Contains("@LogDate"))
                    {
                        reportParameter.ValueToSet = new List<object> { _logDate };
                    }
                    if (reportParameter.ParameterName.Contains("@FuelOilDieselOilAccountId"))
                    {
                        // The remaining parameters receive fixed identifiers passed through as
                        // they are. Only the vessel and log date vary with the current view.
                        reportParameter.ValueToSet = new List<object> { "GLAS00000052" };
                    }
                    if (reportParameter.ParameterName.Contains("@NoonReportId"))
                    {
                        reportParameter.ValueToSet = new List<object> { "GLAS00000060" };
                    }
                    if (reportParameter.ParameterName.Contains("@CylinderOilFreshWaterAccountId"))
                    {
                        reportParameter.ValueToSet = new List<object> { "GLAS00000066" };
                    }
                    if (reportParameter.ParameterName.Contains("@MainEnginePortConsumptionId"))
                    {
                        reportParameter.ValueToSet = new List<object> { "GLAS00000056" };
                    }
                    if (reportParameter.ParameterName.Contains("@FlowMeterReadingId"))
                    {
                        reportParameter.ValueToSet = new List<object> { "GLAS00000063" };
                    }
                    if (reportParameter.ParameterName.Contains("@TankLevelOilId"))
                    {
                        reportParameter.ValueToSet = new List<object> { "GLAS00000039" };
                    }
                    if (reportParameter.ParameterName.Contains("@TankLevelWaterId"))
                    {
                        reportParameter.ValueToSet = new List<object> { "GLAS00000040" };
                    }
                    if (reportParameter.ParameterName.Contains("@TankLevelMarpolId"))
                    {
                        reportParameter.ValueToSet = new List<object> { "GLAS00000041" };
                    }
                    if (reportParameter.ParameterName.Contains("@OperatingHoursId"))
                    {
                        reportParameter.ValueToSet = new List<object> { "GLAS00000071" };
                    }
                }
            }

            return reportRequest;
        }

        /// <summary>
        /// Starts the print without awaiting it. Busy state and errors are handled inside
        /// PrintReport.
        /// </summary>
        private void PrintEngineLogbookDailyReport()
        {
            Task t = PrintReport();
        }

        /// <summary>
        /// Marks the view busy and switches to a fresh cancellation token. It then fetches the
        /// report definition, fills its parameters and exports it as PDF with a progress indicator.
        /// The finally block always clears both the busy state and the indicator.
        /// </summary>
        private async Task PrintReport()
        {
            AddIsBusy();
            // Releases the previous token before creating a new one, so this export runs under its
            // own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // Uses the same report definition and parameter filling as GetReportParameters,
                // with the token created just above.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.EngineLogBookReport.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@LogDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { _logDate };
                        }
                        if (reportParameter.ParameterName.Contains("@FuelOilDieselOilAccountId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000052" };
                        }
                        if (reportParameter.ParameterName.Contains("@NoonReportId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000060" };
                        }
                        if (reportParameter.ParameterName.Contains("@CylinderOilFreshWaterAccountId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000066" };
                        }
                        if (reportParameter.ParameterName.Contains("@MainEnginePortConsumptionId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000056" };
                        }
                        if (reportParameter.ParameterName.Contains("@FlowMeterReadingId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000063" };
                        }
                        if (reportParameter.ParameterName.Contains("@TankLevelOilId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000039" };
                        }
                        if (reportParameter.ParameterName.Contains("@TankLevelWaterId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000040" };
                        }
                        if (reportParameter.ParameterName.Contains("@TankLevelMarpolId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000041" };
                        }
                        if (reportParameter.ParameterName.Contains("@OperatingHoursId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000071" };
                        }
                    }

                    // The indicator has to exist before the export call, because the export
                    // receives it to report progress.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else { base.VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found"); }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs on success, cancellation or a missing report, so each AddIsBusy above is
                // balanced. Clearing progress does nothing if ProgressComplete already cleared it.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Creates the indicator and subscribes the completion handler only if none exists, so the
        /// handler is attached once.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Unsubscribes before clearing the reference, so the old indicator no longer calls back
        /// into this view model.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// When the export signals completion, the indicator is removed without waiting for the
        /// print's finally block.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Builds the same PDF report and stores it as a document against the vessel and log date.
        /// It runs under the token that ApproveLogBookAsync created, because it reads the current
        /// token instead of creating one. Cancellation skips the result messages.
        /// </summary>
        private async Task GenerateReportOnChiefEngineerApproval()
        {
            AddIsBusy();
            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.EngineLogBookReport.GetKeyValue(), GetCurrentCancellationToken());

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@LogDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { _logDate };
                        }
                        if (reportParameter.ParameterName.Contains("@FuelOilDieselOilAccountId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000052" };
                        }
                        if (reportParameter.ParameterName.Contains("@NoonReportId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000060" };
                        }
                        if (reportParameter.ParameterName.Contains("@CylinderOilFreshWaterAccountId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000066" };
                        }
                        if (reportParameter.ParameterName.Contains("@MainEnginePortConsumptionId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000056" };
                        }
                        if (reportParameter.ParameterName.Contains("@FlowMeterReadingId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000063" };
                        }
                        if (reportParameter.ParameterName.Contains("@TankLevelOilId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000039" };
                        }
                        if (reportParameter.ParameterName.Contains("@TankLevelWaterId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000040" };
                        }
                        if (reportParameter.ParameterName.Contains("@TankLevelMarpolId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000041" };
                        }
                        if (reportParameter.ParameterName.Contains("@OperatingHoursId"))
                        {
                            reportParameter.ValueToSet = new List<object> { "GLAS00000071" };
                        }
                    }

                    // The bookmark is the log date formatted as day, abbreviated month and
                    // four-digit year. The record date and vessel tie the document to this logbook
                    // day.
                    var res = await SharedFunctions.GenerateDocumentOnExternalLocation(new ExternalDocumentImplementationRequest
                    {
                        ReportRequest = reportRequest,
                        RecordDate = _logDate,
                        VesselId = _vesselId,
                        EtxId = "GLAS00000174",
                        BookmarkName = $"{_logDate:dd MMM yyyy}"
                    }
                    , GetCurrentCancellationToken());
                    // A null result counts as failure. The success message shows only the month
                    // and year of the log date.
                    if(res != null && res.OperationSuccess)
                    { base.VMService.DialogService.AlertOnUI(MessageType.Info, $"Engine Logbook Report generated for :{_logDate:MMM yyyy}"); }
                    else { base.VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to generated Engine Logbook Report"); }
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Holds the manage-parameters button, which is enabled under the same conditions as
        /// printing.
        /// </summary>
        private MenuItem CreateManageItems()
        {
            var manageGroup = new MenuItem();

            manageGroup.Items.Add(new MenuItem(EngineLogBookFuctions.ManageParameters.GetDescription(), EngineLogBookFuctions.ManageParameters.GetDescription(), "EngineLogManageParameters", ManageCommand, null)
            {
                DisplaySize = DisplaySize.Small
            });

            return manageGroup;
        }

        /// <summary>
        /// Builds three drop-down groups whose entries carry no command. Selecting them does
        /// nothing through this view model.
        /// </summary>
        private MenuItem CreateNavigationItems()
        {
            var navigation = new MenuItem();

            navigation.Items.AddRange(new[]
            {
                new MenuItemDropDownButton(EngineLogBookNavigation.OilyWaterSeparator.GetDescription(), "OilyWaterSeparatorGeometry", new[]
                {
                    new MenuItem(EngineLogBookNavigation.AddDischarge.GetDescription(), EngineLogBookNavigation.AddDischarge.GetDescription(), "ArrowRightGeometry", null, null),
                    new MenuItem(EngineLogBookNavigation.ViewOilyWaterSeparatorDetails.GetDescription(), EngineLogBookNavigation.ViewOilyWaterSeparatorDetails.GetDescription(), "ArrowRightGeometry", null, null)
                })
                {
                    DisplaySize = DisplaySize.Small
                },
                new MenuItemDropDownButton(EngineLogBookNavigation.Incinerator.GetDescription(), "IncineratorGeometry", new[]
                {
                    new MenuItem(EngineLogBookNavigation.AddDischarge.GetDescription(), EngineLogBookNavigation.AddDischarge.GetDescription(), "ArrowRightGeometry", null, null),
                    new MenuItem(EngineLogBookNavigation.ViewIncineratorDetails.GetDescription(), EngineLogBookNavigation.ViewIncineratorDetails.GetDescription(), "ArrowRightGeometry", null, null)
                })
                {
                    DisplaySize = DisplaySize.Small
                },
                new MenuItemDropDownButton(EngineLogBookNavigation.SulphurEmissionControlArea.GetDescription(), "SulphurEmissionControlAreaGeometry", new[]
                {
                    new MenuItem(EngineLogBookNavigation.CalculateChangeOver.GetDescription(), EngineLogBookNavigation.CalculateChangeOver.GetDescription(), "ArrowRightGeometry", null, null),
                    new MenuItem(EngineLogBookNavigation.AddSulphurEmissionControlAreaDetails.GetDescription(), EngineLogBookNavigation.AddSulphurEmissionControlAreaDetails.GetDescription(), "ArrowRightGeometry", null, null),
                    new MenuItem(EngineLogBookNavigation.ViewSulphurEmissionControlAreaDetails.GetDescription(), EngineLogBookNavigation.ViewSulphurEmissionControlAreaDetails.GetDescription(), "ArrowRightGeometry", null, null),
                })
                {
                    DisplaySize = DisplaySize.Small
                }
            });

            return navigation;
        }
        #endregion Menu Items

        /// <summary>
        /// Opens parameter setup for the current vessel. When setup finishes,
        /// RefreshDataAfterSetupManageParameter reloads the tab contents.
        /// </summary>
        public void ManageParameter()
        {
            base.VMService.ModuleNavigationService.EngineLogBook.EngineLogBookNavigateManageParameters(base.NavigationContext, _vesselId, RefreshDataAfterSetupManageParameter);
        }

        /// <summary>
        /// Requires no unsaved edits, a vessel id and a selectable day, the same conditions as
        /// printing.
        /// </summary>
        public Boolean CanManage()
        {
            return !NavigationContext.IsDirty &&
                !string.IsNullOrWhiteSpace(_vesselId) &&
                this._isLogbookAvaialable;
        }

        /// <summary>
        /// Re-evaluates the enabled state of the five commands whose conditions depend on changing
        /// fields. It is also passed to every tab, so a change of tab status re-checks the buttons.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (PrintCommand != null)
                PrintCommand.RaiseCanExecuteChanged();

            if (ManageCommand != null)
            {
                ManageCommand.RaiseCanExecuteChanged();
            }

            if (ApproveLogBookCommand != null)
            {
                ApproveLogBookCommand.RaiseCanExecuteChanged();
            }

            if (CompleteLogBookCommand != null)
            {
                CompleteLogBookCommand.RaiseCanExecuteChanged();
            }

            if(InitiateLogbookCommand != null)
            {
                InitiateLogbookCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Reloads the tab contents with the last parameter without rebuilding the tab list. The
        /// locking and status fields are left as they are.
        /// </summary>
        private void RefreshDataAfterSetupManageParameter()
        {
            this.EngineLogBookTabItems.Refresh(this.Parameter);
        }

        #region Approve Logbook

        /// <summary>
        /// Approval needs the approval security key, a vessel, the status "Completed", and a day
        /// that is not locked. The security key is looked up on every CanExecute evaluation.
        /// </summary>
        private bool CanApproveLogBook()
        {
            return VMService.ModuleService.GetSecurityKey("EngineLogBook", "390CFF2A-D611-4875-A9BE-4EFC4DBCFD9F").Permission
                && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(LogBookStatus) && LogBookStatus == "Completed" && !_isLogbookLocked;
        }

        /// <summary>
        /// Asks for confirmation. Only an explicit yes starts ApproveLogBookAsync; no or closing
        /// the dialog does nothing.
        /// </summary>
        private void ApproveLogBook()
        {
            VMService.DialogService.Confirm(new DialogParameters
            {
                Content = "Are you sure you want to approve the logbook?\nOnce approved logbook cannot be edited.",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    if (value.HasValue && value.Value)
                    {
                        Task t = ApproveLogBookAsync();
                    }
                }
            });
        }

        /// <summary>
        /// Approves the day only when the server reports it fully saved and at least one chief
        /// engineer remark exists. On success it may store the report, and then it refreshes.
        /// Otherwise it shows one message per failed condition.
        /// </summary>
        private async Task ApproveLogBookAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            // Both flags start false, so a cancelled check counts as not filled and not submitted.
            bool isTodaysLogbookCompletelyFilled = false;
            bool isSubmitted = false;

            try
            {
                isTodaysLogbookCompletelyFilled = await VMService.DataService.VesselServiceCoreAPI.CheckEngineLogBookSaved(new EngineLogDetailsRequest
                {
                    VesselId = _vesselId,
                    LogDate = _logDate
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            //Fetch Chief Engineer Remark Tab
            Boolean isCERemarkAdded = false;
            // Remarks are fetched only when a remarks tab is present. Without one, isCERemarkAdded
            // stays false and approval is refused with the blank-remarks warning.
            if(EngineLogBookTabItems != null && EngineLogBookTabItems.Any(x=>x is RemarksTabViewModel))
            {
                RemarksTabViewModel tabItem = EngineLogBookTabItems.FirstOrDefault(x => x is RemarksTabViewModel) as RemarksTabViewModel;
                if (tabItem != null)
                {
                    List<EngineLogBookRemark> remarks = null;
                    try
                    {
                        remarks = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookRemark(new EngineLogDetailsRequest
                        {
                            VesselId = _vesselId,
                            LogDate = _logDate
                        }, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    // A single remark row with non-blank chief engineer text is enough. A null or
                    // empty list leaves the flag false.
                    if(remarks != null && remarks.Any(x=>!string.IsNullOrWhiteSpace(x.ChiefEngineerRemarks)))
                    {
                        isCERemarkAdded = true;
                    }

                }
            }

            if (isTodaysLogbookCompletelyFilled && isCERemarkAdded)
            {
                try
                {
                    // Approval is recorded through the submit call. CheckLogbookApproved later
                    // reads the same state through the submitted check.
                    isSubmitted = await VMService.DataService.VesselServiceCoreAPI.SubmitEngineLogBook(new EngineLogDetailsRequest
                    {
                        VesselId = _vesselId,
                        LogDate = _logDate
                    }, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }

                if (isSubmitted)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Logbook approved successfully.");

                    // The report is stored only in vessel view, and it is awaited before the
                    // refresh, so the refresh sees the busy state cleared.
                    if (IsVesselView)
                    {
                        await GenerateReportOnChiefEngineerApproval();
                    }

                    // Refreshing reloads the status, lock and tabs, which makes the approved day
                    // read-only.
                    Refresh(Parameter);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Logbook approval failed.");
                }
            }
            else
            {
                // Both messages can appear together when the day is unfilled and remarks are
                // missing.
                if (!isTodaysLogbookCompletelyFilled)
                {
                    VMService.DialogService.Alert(string.Format("The logbook for {0} cannot be approved, as the logbook is not completely filled. Please fill the logbook completely to continue.", _logDate.ToShortDateString()));
                }

                if(!isCERemarkAdded)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Chief engineer's remarks cannot be blank");
                }
            }

            // Clears busy before re-evaluating commands, so the buttons reflect the state left by
            // the refresh above.
            RemoveIsBusy();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Stores the server header for the current vessel and day. A cancellation propagates to
        /// the caller.
        /// </summary>
        private async Task GetLogBookHeaderDetails(CancellationToken cancelToken)
        {
            this.Header = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookHeader(new EngineLogDetailsRequest
            {
                VesselId = _vesselId,
                LogDate = _logDate
            }, cancelToken);
        }
        /// <summary>
        /// Calculates locking before building tabs, because tab construction needs _loggedInUser
        /// and the lock must exist before tabs are made read-only. A cancellation skips straight to
        /// applying read-only to whatever tabs exist.
        /// </summary>
        private async Task GetLogBookTabsCheckDataSubmittedSaved(CancellationToken cancelToken, object parameter)
        {
            AddIsBusy();
            try
            {
                await CheckDataSubmittedSaved(cancelToken);
                await this.GetLogBookTabsDetails(cancelToken, parameter);
            }
            catch (OperationCanceledException) { }


            if (this.EngineLogBookTabItems != null)
            {
                // Only tabs that carry a status take the read-only flag. The audit tab and any
                // other tab types are left as they are.
                var tabItems = EngineLogBookTabItems.Where(x => x is TabStatusItemViewModel).ToList();

                tabItems.ForEach(x => ((TabStatusItemViewModel)x).IsTabReadOnly = _isLogbookLocked);
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Builds the tab list in a fixed order: equipment tabs in server order, then noon
        /// counters, tanks and remarks when present, then audit. For example, a server order of
        /// Remarks, Engine A, Tanks, Engine B becomes Engine A, Engine B, Tanks, Remarks, Audit.
        /// The first tab is selected, and all tabs are then refreshed with the parameter.
        /// </summary>
        private async Task GetLogBookTabsDetails(CancellationToken cancelToken, object parameter)
        {
            var tabs = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookTab(new EngineLogDetailsRequest
            {
                VesselId = this._vesselId,
                LogDate = this._logDate
            },
                cancelToken);

            // When the server returns null, no tabs are added, but the collection is still
            // refreshed below.
            if (tabs != null)
            {
                // Equipment tabs receive the user id and role, so _loggedInUser must already be
                // loaded; CheckDataSubmittedSaved does this first.
                tabs.Where(x => !EngineLogBookTabStructure.NoonCounters.GetKeyValue().Equals(x.TabStructureId) && !EngineLogBookTabStructure.Remarks.GetKeyValue().Equals(x.TabStructureId) &&
                !EngineLogBookTabStructure.Tanks.GetKeyValue().Equals(x.TabStructureId)).ToList().ForEach(x => EquipmentTabs.Add(new EngineLogBookEquipmentTabViewModel(this.NavigationContext,
                    x.TabId, x.TabName, RaiseCommandChanges)
                {
                    Status = x.TabCompletionStatus,
                    LoggedInUserId = _loggedInUser.UserId,
                    LoggedInUserRoleId = _loggedInUser.PrimaryRole.RoleId,
                }));

                // Equipment tabs enter the collection first, which places them ahead of the
                // special tabs.
                EngineLogBookTabItems.AddRange(EquipmentTabs);

               

                // If the server lists the same structure more than once, only the first entry is
                // used, for both the name and the status.
                if (tabs.Any(x => x.TabStructureId.Equals(EngineLogBookTabStructure.NoonCounters.GetKeyValue())))
                {
                    EngineLogBookTabItems.Add(new NoonCounterTabViewModel(NavigationContext, tabs.Where(x => x.TabStructureId.Equals(EngineLogBookTabStructure.NoonCounters.GetKeyValue())).FirstOrDefault().TabName, RaiseCommandChanges)
                    {
                        Status = tabs.Where(x => x.TabStructureId.Equals(EngineLogBookTabStructure.NoonCounters.GetKeyValue())).FirstOrDefault().TabCompletionStatus,
                    });
                }
                if (tabs.Any(x => x.TabStructureId.Equals(EngineLogBookTabStructure.Tanks.GetKeyValue())))
                {
                    EngineLogBookTabItems.Add(new TanksTabViewModel(this.NavigationContext, tabs.Where(x => x.TabStructureId.Equals(EngineLogBookTabStructure.Tanks.GetKeyValue())).FirstOrDefault().TabName, RaiseCommandChanges)
                    {
                        Status = tabs.Where(x => x.TabStructureId.Equals(EngineLogBookTabStructure.Tanks.GetKeyValue())).FirstOrDefault().TabCompletionStatus
                    });
                }
                if (tabs.Any(x => x.TabStructureId.Equals(EngineLogBookTabStructure.Remarks.GetKeyValue())))
                {
                    EngineLogBookTabItems.Add(new RemarksTabViewModel(this.NavigationContext, tabs.Where(x => x.TabStructureId.Equals(EngineLogBookTabStructure.Remarks.GetKeyValue())).FirstOrDefault().TabName, RaiseCommandChanges)
                    {
                        Status = tabs.Where(x => x.TabStructureId.Equals(EngineLogBookTabStructure.Remarks.GetKeyValue())).FirstOrDefault().TabCompletionStatus,
                        LoggedInUserId = _loggedInUser.UserId,
                        LoggedInUserRoleId = _loggedInUser.PrimaryRole.RoleId,
                        LoggedInUserDisplayName = _loggedInUser.UserDisplayName,
                    });
                }

                // The audit tab is added whenever the server returned a list, so FirstOrDefault
                // below is never null in this branch.
                EngineLogBookTabItems.Add(new AuditTabViewModel(this.NavigationContext));

                EngineLogBookTabItems.FirstOrDefault().IsSelected = true;
            }

            EngineLogBookTabItems.Refresh(parameter);
        }
        /// <summary>
        /// Decides _isLogbookLocked. A master is never locked. Other roles are checked on today
        /// and, when it is not done, on the previous one or two days back to the initiation date.
        /// The outcome flags start true, so a check that is skipped counts as satisfied.
        /// </summary>
        private async Task CheckDataSubmittedSaved(CancellationToken cancelToken)
        {
            var isDayBeforeYesterdayDataSubmitted = true;

            var isYesterdaysLogbookCompleteApproved = true;
            var isTodaysLogbookCompleteApproved = true;
            var isTodaysLogbookCompleted = true;

            if (_loggedInUser == null)
            {
                // The user is fetched on the first refresh only and reused afterwards.
                _loggedInUser = await VMService.UserSessionData.GetCurrentUser();
            }

            // Role membership is tested by whether the role key value contains the user's role id.
            if (UserSecurityRole.Master.GetKeyValue().Contains(_loggedInUser.PrimaryRole.RoleId))
            {
                _isLogbookLocked = false;
            }
            else
            {
                // Only a chief engineer checks today's completion. Any other role keeps
                // isTodaysLogbookCompleted true.
                if (UserSecurityRole.ChiefEngineer.GetKeyValue().Contains(_loggedInUser.PrimaryRole.RoleId))
                {
                    isTodaysLogbookCompleted = await CheckLogbookCompleted(_logDate, cancelToken);
                }

                isTodaysLogbookCompleteApproved = await CheckLogbookStatusByRole(_logDate, cancelToken);

                // Earlier days are checked only when today is still open and today is not the
                // initiation day. Example: initiation on day D and viewing D+2 checks D+1 by role
                // and D for approval. Viewing D+1 checks only D.
                if (!isTodaysLogbookCompleteApproved && (_initiatedDate.HasValue && _initiatedDate.Value.Date != _logDate.Date))
                {
                    isYesterdaysLogbookCompleteApproved = await CheckLogbookStatusByRole(_logDate.AddDays(-1).Date, cancelToken);

                    if (_initiatedDate.HasValue && (_initiatedDate.Value.AddDays(1).Date != _logDate.Date))
                    {
                        isDayBeforeYesterdayDataSubmitted = await CheckLogbookApproved(_logDate.AddDays(-2).Date, cancelToken);
                    }
                }

                // The alert fires only when a message exists and an earlier day is still
                // outstanding.
                if (!string.IsNullOrWhiteSpace(_lastLogbookDateAlertMessage) && (!isDayBeforeYesterdayDataSubmitted || !isYesterdaysLogbookCompleteApproved))
                {
                    VMService.DialogService.Alert(_lastLogbookDateAlertMessage);
                }

                // This compares full values including time of day, whereas the check above
                // compares only the date parts.
                if ((_initiatedDate.HasValue && _initiatedDate == _logDate))
                {
                    // On the initiation day, earlier days are irrelevant. The day locks once it is
                    // completed and has passed the role check.
                    _isLogbookLocked = isTodaysLogbookCompleted && isTodaysLogbookCompleteApproved;
                }
                else
                {
                    // On other days, the logbook is locked when an earlier day is outstanding or
                    // today has already passed the role check. For example, yesterday outstanding
                    // means locked even if today is open.
                    _isLogbookLocked = (!isDayBeforeYesterdayDataSubmitted || !isYesterdaysLogbookCompleteApproved) || isTodaysLogbookCompleteApproved;
                }

                _canCompleteLogbook = _isLogbookLocked == false && isTodaysLogbookCompleted == false;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Users holding the approval key check whether the day is approved. Everyone else checks
        /// whether it is completed.
        /// </summary>
        private Task<bool> CheckLogbookStatusByRole(DateTime date, CancellationToken cancelToken)
        {
            if (VMService.ModuleService.GetSecurityKey("EngineLogBook", "390CFF2A-D611-4875-A9BE-4EFC4DBCFD9F").Permission)
            {
                return CheckLogbookApproved(date, cancelToken);
            }
            else
            {
                return CheckLogbookCompleted(date, cancelToken);
            }
        }

        /// <summary>
        /// Asks the server whether the given day is completed for the current vessel.
        /// </summary>
        private Task<bool> CheckLogbookCompleted(DateTime date, CancellationToken cancelToken)
        {
            return VMService.DataService.VesselServiceCoreAPI.CheckEngineLogBookCompleted(new EngineLogDetailsRequest
            {
                VesselId = _vesselId,
                LogDate = date
            }, cancelToken);
        }

        /// <summary>
        /// Approval is read through the submitted check, matching SubmitEngineLogBook, which
        /// ApproveLogBookAsync uses to approve.
        /// </summary>
        private Task<bool> CheckLogbookApproved(DateTime date, CancellationToken cancelToken)
        {
            return VMService.DataService.VesselServiceCoreAPI.CheckEngineLogBookSubmitted(new EngineLogDetailsRequest
            {
                VesselId = _vesselId,
                LogDate = date
            }, cancelToken);
        }
        #endregion Approve Logbook

        #region Complete Logbook
        /// <summary>
        /// Completion needs the status "Pending" and the complete security key. The key is looked
        /// up each time CanExecute runs.
        /// </summary>
        private Boolean CanCompleteLogBook()
        {
            return !string.IsNullOrWhiteSpace(LogBookStatus) && LogBookStatus == "Pending" && VMService.ModuleService.GetSecurityKey("EngineLogBook", "727537C0-4F43-4AD4-BEA5-3F4B855E39C1").Permission;
        }
        /// <summary>
        /// Asks for confirmation. Only an explicit yes starts validation, and completion follows
        /// only if validation passes.
        /// </summary>
        private void CompleteLogBook()
        {
            VMService.DialogService.Confirm(new DialogParameters
            {
                Content = "Are you sure you want to complete the logbook?\nOnce completed logbook cannot be edited.",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    if (value.HasValue && value.Value)
                    {
                        Task t = ValidateLogBookAsync();
                    }
                }
            });
        }
        /// <summary>
        /// First asks the server which time slots lack generator run hours for the main engine
        /// counters. Any returned slot blocks completion and is listed in an alert. With no slots,
        /// completion runs under the same token.
        /// </summary>
        private async Task ValidateLogBookAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            List<ValidateELBOnCompleteResponse> validateResponse = null;

            AddIsBusy();
            try
            {
                ValidateELBOnCompleteRequest validateRequest = new ValidateELBOnCompleteRequest
                {
                    VesselId = _vesselId,
                    LogDate = _logDate,
                    VesselTabId = LogBookTabStructure.MainEngineCounters.GetKeyValue(),
                    ParameterId = EngineLogBookParameters.Generator2RunHours.GetKeyValue()
                };

                validateResponse = await VMService.DataService.VesselServiceCoreAPI.ValidateEngineLogbookOnComplete(validateRequest, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response, for example after cancellation, is treated like an empty one and
            // lets completion proceed.
            if (validateResponse != null && validateResponse.Any())
            {
                // Slots are joined with a comma and a space. For example, two returned slots A and
                // B read "A, B" in the alert.
                string timeslots = string.Join(", ", validateResponse.Select(x => x.TimeSlot));
                VMService.DialogService.Alert(string.Format("Kindly add Generator Run Hours in following slots {0}.", timeslots));
            }
            else
            {
                await CompleteLogBookAsync(cancelToken);
            }
        }
        /// <summary>
        /// Completes the day only if the server reports it fully saved. On success it refreshes so
        /// status and lock are recalculated; otherwise it shows a warning or the unfilled alert.
        /// </summary>
        private async Task CompleteLogBookAsync(CancellationToken cancelToken)
        {
            AddIsBusy();
            
            // Both flags start false, so a cancelled call ends in the failure messages instead of
            // completing.
            bool isTodaysLogbookCompletelyFilled = false;
            bool isCompleted = false;

            try
            {
                isTodaysLogbookCompletelyFilled = await VMService.DataService.VesselServiceCoreAPI.CheckEngineLogBookSaved(new EngineLogDetailsRequest
                {
                    VesselId = _vesselId,
                    LogDate = _logDate
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (isTodaysLogbookCompletelyFilled)
            {
                try
                {
                    isCompleted = await VMService.DataService.VesselServiceCoreAPI.CompleteEngineLogBook(new EngineLogDetailsRequest
                    {
                        VesselId = _vesselId,
                        LogDate = _logDate
                    }, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }

                if (isCompleted)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Logbook completed successfully.");
                    Refresh(Parameter);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Logbook complete failed.");
                }
            }
            else
            {
                VMService.DialogService.Alert(string.Format("The logbook for {0} cannot be completed, as the logbook is not completely filled. Please fill the logbook completely to continue.", _logDate.ToShortDateString()));
            }

            // The busy flag set here is separate from the one ValidateLogBookAsync already
            // cleared, so the two calls stay balanced.
            RemoveIsBusy();

            RaiseCommandChanges();
        }

        #endregion Complete Logbook

        #region Download Report
        private void DownloadLogbookReport()
        {
            // Boxes the vessel id for the navigation call and passes null when no vessel is set.
            object vesselId = _vesselId != null ? (object)_vesselId : null;
            base.VMService.ModuleNavigationService.EngineLogBook.NavigateToDownloadEngineLogBookReports(base.NavigationContext, vesselId);
        }

        private Boolean CanDownloadLogbookReport()
        {
            return true;
        }
        #endregion Download Report

        #region Date Alert

        /// <summary>
        /// Builds the alert text that names the logbook day still needing action. When submitted is
        /// earlier than approved, or only approved exists, it asks for approval of the approved
        /// day. When submitted exists otherwise, it asks to complete the day after it. When neither
        /// exists, it names the initiation day. If nothing applies, the previous message is kept.
        /// </summary>
        private async Task GetLastActiveLogbookDateAsync(CancellationToken token)
        {
            VesselDashboardEngineLogbookResponse response = null;
            VesselDashboardRequest request = new VesselDashboardRequest
            {
                VesselId = _vesselId
            };

            AddIsBusy();
            try
            {
                // Without a vessel id the call is skipped, and the null response leaves the
                // message unchanged.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await base.VMService.DataService.SSMarineAPI.GetVesselDashboardEngineLogbookDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }
            if (response != null)
            {
                DateTime? _lastActiveLogbookDate = null;

                //if submitted < approved
                if (response.LastApprovedDate.HasValue && response.LastSubmittedDate.HasValue && response.LastSubmittedDate < response.LastApprovedDate)
                {
                    _lastActiveLogbookDate = response.LastApprovedDate;

                    _lastLogbookDateAlertMessage = string.Format("Please get the required approval for {0} logbook to continue.", string.Format("{0:dd MMM yyyy}", _lastActiveLogbookDate.Value.Date));
                }
                else
                {
                    if (response.LastSubmittedDate.HasValue)
                    {
                        //last submitted is not null
                        _lastActiveLogbookDate = response.LastSubmittedDate.Value.AddDays(1);

                        _lastLogbookDateAlertMessage = string.Format("Please complete the {0} logbook to continue.", string.Format("{0:dd MMM yyyy}", _lastActiveLogbookDate.Value.Date));
                    }
                    else
                    {
                        if (response.LastApprovedDate.HasValue)
                        {
                            //last approved is not null
                            _lastActiveLogbookDate = response.LastApprovedDate;

                            _lastLogbookDateAlertMessage = string.Format("Please get the required approval for {0} logbook to continue.", string.Format("{0:dd MMM yyyy}", _lastActiveLogbookDate.Value.Date));
                        }
                        else if (_initiatedDate.HasValue)
                        {
                            _lastActiveLogbookDate = _initiatedDate;

                            _lastLogbookDateAlertMessage = string.Format("Please complete the {0} logbook to continue.", string.Format("{0:dd MMM yyyy}", _lastActiveLogbookDate.Value.Date));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the vessel header view model once and reuses it. Each refresh points it at the
        /// current vessel before reloading it, and it does not take the refresh token.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }
            this.VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();

            await this.VesselHeaderDetail.RefreshDetail();

            RemoveIsBusy();
        }

        #endregion Date Alert

        /// <summary>
        /// Approval takes precedence. The completion check runs only when the day is not approved,
        /// so an approved day costs one server call.
        /// </summary>
        private async Task SetStatus(CancellationToken cancelToken)
        {
            var date = this._logDate;

            var isLogBookApproved = await this.CheckLogbookApproved(date, cancelToken);

            if (!isLogBookApproved)
            {
                var isLogBookComplete = await this.CheckLogbookCompleted(date, cancelToken);

                if (isLogBookComplete)
                {
                    LogBookStatus = "Completed";
                    LogBookStatusKPI = KPI.StatusOK;
                }
                else
                {
                    LogBookStatus = "Pending";
                    LogBookStatusKPI = KPI.StatusAmber;
                }
            }
            else
            {
                LogBookStatus = "Approved";
                LogBookStatusKPI = KPI.StatusOK;
            }
        }

        /// <summary>
        /// Initiation needs its security key, a vessel, and no initiation date (null or the default
        /// value).
        /// </summary>
        private Boolean CanInitiateLogbook()
        {
            return VMService.ModuleService.GetSecurityKey("EngineLogBook", "DA443F53-9989-4998-B5D6-4AC7B859239B").Permission && (!_initiatedDate.HasValue || _initiatedDate.Value == default) && !string.IsNullOrWhiteSpace(_vesselId);
        }

        /// <summary>
        /// Only raises the callback; the owner performs the initiation and refreshes.
        /// </summary>
        private void InitiateLogbook()
        {
            SetInitiateLogbook?.Invoke();
        }

        /// <summary>
        /// Creates the collections that loading appends to and starts locked, so approval stays
        /// blocked until CheckDataSubmittedSaved runs. base.Initialise runs last.
        /// </summary>
        public override void Initialise()
        {
            this.EquipmentTabs = new List<EngineLogBookEquipmentTabViewModel>();

            this.EngineLogBookTabItems = new TabCollectionViewModel(this.NavigationContext);

            _isLogbookLocked = true;

            base.Initialise();
        }

        public override void Refresh(object parameter)
        {
            // Starts the refresh without awaiting it, to fit the synchronous override.
            Task t = RefreshAsync(parameter);
        }
        /// <summary>
        /// Clears the previous tabs and header first. It then reads the parameter and, when there
        /// is a vessel and a selectable day, runs the five loads concurrently under one fresh
        /// token. Finally it calls the base refresh and re-evaluates commands.
        /// </summary>
        public async Task RefreshAsync(object parameter)
        {
            this.Header = null;

            if (this.EngineLogBookTabItems != null)
            {
                this.EngineLogBookTabItems.Reset();
            }

            if (EquipmentTabs != null)
            {
                EquipmentTabs.Clear();
            }

            // A parameter of any other type, or one with a null entity, skips loading and leaves
            // the fields from the previous refresh.
            if (parameter is BaseScrollItem<VesselVoyagePreview> data && data.Entity != null)
            {
                _vesselId = data.Entity.VesselId;
                _logDate = data.Entity.LogDate;
                _isLogbookAvaialable = data.Entity.IsLogDateSelectable;
                _initiatedDate = data.Entity.InitiatedDate;
                ShowInitiatedDateText = data.Entity.ShowInitiatedDateText;

                if (!string.IsNullOrWhiteSpace(_vesselId) && _isLogbookAvaialable)
                {                    
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();

                    try
                    {
                        // The five loads share fields but do not await one another. WhenAll
                        // completes only when all of them have finished or one has faulted.
                        await Task.WhenAll(new[]
                        {
                            GetLogBookTabsCheckDataSubmittedSaved(cancelToken, parameter),
                            GetLogBookHeaderDetails(cancelToken),
                            GetLastActiveLogbookDateAsync(cancelToken),
                            GetVesselHeaderDetail(),
                            SetStatus(cancelToken)
                        });
                    }
                    catch (OperationCanceledException)
                    {

                    }

                    RemoveIsBusy();
                }
            }

            // Runs for every parameter, including ones that skipped loading.
            base.Refresh(parameter);

            RaiseCommandChanges();
        }

        /// <summary>
        /// Releases child view models and menus and sets them to null, so any later read of the
        /// lazy properties builds new ones. The commands and header are also dropped before base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_engineLogBookTabItems != null)
            {
                _engineLogBookTabItems.Cleanup();
                _engineLogBookTabItems = null;
            }

            if (_equipmentTabs != null)
            {
                _equipmentTabs.ForEach(x => x.Cleanup());
                _equipmentTabs.Clear();
                _equipmentTabs = null;
            }

            if (_functionItems != null)
            {
                _functionItems.Cleanup();
                _functionItems = null;
            }

            if (_manageItems != null)
            {
                _manageItems.Cleanup();
                _manageItems = null;
            }

            if (_navigationItems != null)
            {
                _navigationItems.Cleanup();
                _navigationItems = null;
            }
            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_actionItems != null)
            {
                _actionItems.Cleanup();
                _actionItems = null;
            }

            _printCommand = null;
            _manageCommand = null;
            _approveLogBookCommand = null;
            _completeLogBookCommand = null;
            _initiateLogbookCommand = null;

            _header = null;

            base.Cleanup();
        }
    }
}
