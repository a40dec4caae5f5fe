/*
 * Provides the scrolling work-history list of one vessel and the commands that act on the selected
 * row. The commands let the user edit reported work done, view a work order's history, open the
 * report e-form tab of that history, or export a work order cost report as PDF. Each command is
 * created on first use and shared by the context menu and the view. Each command's can-execute
 * state is re-evaluated when the selection changes. The report export and the edit check both set
 * the base class's busy state and call the base class's cancellation-token helpers. The export
 * creates a progress indicator and removes it again when it finishes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Rows are WorkHistoryResponseViewModel items held by the base scroll collection, and
    /// SelectedItem is the row every command reads.
    /// </summary>
    public class WorkHistoryScrollCollectionViewModel : BaseScrollCollection<WorkHistoryResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Holds a value only while a cost report export runs; it is created by CreateProgess and
        /// removed by CleanupProgess.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Rebuilt by every read of ContextMenu and emptied in Cleanup.
        /// </summary>
        private List<MenuItem> _contextMenu;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Its CategoryId and ParentComponentId are passed to the defect editor; Cleanup calls its
        /// own Cleanup, so whatever is assigned here is cleaned up along with this view model.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private bool _hasWorkPlanningAccess;
        #endregion

        #region Commands
        /// <summary>
        /// Each of these is null until its public property is first read; OnSelectedItemChanged
        /// relies on that by using null-conditional calls.
        /// </summary>
        private RelayCommand _editReportWorkDoneCommand;
        private RelayCommand _viewWorkOrderCommand;
        private RelayCommand _printWorkCostReportCommand;
        private RelayCommand<WorkHistoryResponseViewModel> _viewReportEformWorkHistoryCommand;

        #endregion

        #region Events
        /// <summary>
        /// Raised after the commands have re-evaluated their can-execute state, so a listener sees
        /// the updated enabled state; Cleanup clears it.
        /// </summary>
        public Action OnSelectionChaged;
        #endregion

        #region Properties
        /// <summary>
        /// Set raises a property change, so a bound view sees the indicator appear when an export
        /// starts and disappear when it is cleaned up.
        /// </summary>
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }
        /// <summary>
        /// Each read builds a new list and stores it, but the items reuse the same lazily created
        /// command instances, so enabled state stays consistent across rebuilds.
        /// </summary>
        public List<MenuItem> ContextMenu => _contextMenu = InitialiseContextMenu();

        /// <summary>
        /// Must be set before the edit or print commands run, because those paths read its
        /// Identifier.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// May be null; ViewWorkOrderHistory then passes null category and parent component ids.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value);
            }
        }

        public bool HasWorkPlanningAccess
        {
            get
            {
                return _hasWorkPlanningAccess;
            }
            set
            {
                Set(() => HasWorkPlanningAccess, ref _hasWorkPlanningAccess, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The base constructor receives false as its second argument, the same value the
        /// design-time constructor passes.
        /// </summary>
        public WorkHistoryScrollCollectionViewModel(INavigationContext context)
            : base(context, false)
        {
            // Building the menu here creates the edit and view commands at once, so they exist
            // before the first selection change tries to refresh them.
            _contextMenu = InitialiseContextMenu();
            RaisePropertyChanged(() => ContextMenu);
        }

        /// <summary>
        /// Parameterless constructor for the designer, which always uses the design navigation
        /// context.
        /// </summary>
        public WorkHistoryScrollCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            // Sample rows are added only in design mode; a runtime call of this constructor yields
            // an empty list with no context menu built.
            if (IsInDesignMode)
            {
                // A separate design context is taken here because the one given to the base
                // constructor is not reachable from this scope.
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                // The three samples cover a row with a schedule task id and no indication id, one
                // critical row with neither, and one critical row with an indication id set.
                AddRange(new List<WorkHistoryResponseViewModel>
                {
                     new WorkHistoryResponseViewModel(
                     new WorkHistoryResponse
                     {
                         WOCompletedDate = new DateTime(2017, 10, 3),
                         WOClosedDate = new DateTime(2017, 10, 4),
                         ComponentName = "Main Engine",
                         JobName = "Check Fuel Oil (New)",
                         DepartmentShortCode = "Engr",
                         ResponsibleRankShortCode = "1/Engr",
                         ScheduleTaskId = "GLAS00000001",
                         JobTypeShortCode = "CHK",
                         Interval = "4000H",
                         HasReportForm = false,
                         NoOfDays = -727,
                         IsCritical = false
                     }, context),
                     new WorkHistoryResponseViewModel(
                     new WorkHistoryResponse
                     {
                         WOCompletedDate = new DateTime(2017, 9, 3),
                         WOClosedDate = new DateTime(2017, 9, 3),
                         ComponentName = "Main Engine",
                         JobName = "Ships Work Order Test",
                         DepartmentShortCode = "Engr",
                         ResponsibleRankShortCode = "1/Engr",
                         JobTypeShortCode = "CHK",
                         HasReportForm = false,
                         NoOfDays = 25,
                         IsCritical = true
                     }, context),
                     new WorkHistoryResponseViewModel(
                     new WorkHistoryResponse
                     {
                         WOCompletedDate = new DateTime(2017, 8, 3),
                         WOClosedDate = new DateTime(2017, 8, 3),
                         ComponentName = "Main Engine",
                         JobName = "Defect Work Order Test",
                         DepartmentShortCode = "Engr",
                         ResponsibleRankShortCode = "1/Engr",
                         JobTypeShortCode = "CHK",
                         HasReportForm = false,
                         NoOfDays=25 ,
                         IsCritical = true,
                         WorkOrderIndicationId = "SYST00000036"
                     }, context),
                });
            }
        }
        #endregion

        #region Methods

        protected override Task<ScrollResult<List<WorkHistoryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            return null;
        }

        /// <summary>
        /// Called by the base class when SelectedItem changes.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // The e-form command is not refreshed here because it has no can-execute check and
            // always runs with the row passed as its parameter.
            _editReportWorkDoneCommand?.RaiseCanExecuteChanged();
            _viewWorkOrderCommand?.RaiseCanExecuteChanged();
            _printWorkCostReportCommand?.RaiseCanExecuteChanged();
            OnSelectionChaged?.Invoke();
        }

        #endregion

        #region Context Menu
        /// <summary>
        /// Initialise Context Menu
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            // Reading the command properties here creates any command that does not exist yet, so
            // the menu and the view bind to the same instances.
            return new List<MenuItem>
            {
                new MenuItem
                    {
                        // Only edit and view are offered in the menu; printing the cost report is
                        // reached through PrintWorkCostReportCommand.
                        Label= "Edit Report Work Done",
                        Command = EditReportWorkDoneCommand,
                        Icon = new ResourceIcon("EditGeometry")
                    },
                new MenuItem
                    {
                        Label = "View WO Detail",
                        Command = ViewWorkOrderCommand,
                        Icon = new ResourceIcon("ViewWorkOrderGeometry")
                    }
            };
        }

        #endregion

        #region Commands

        #region EditReportWorkDoneCommand
        /// <summary>
        ///Gets the EditReportWorkDoneCommand.
        /// </summary>
        public RelayCommand EditReportWorkDoneCommand
        {
            // Created on first read and rebuilt after Cleanup has set the field to null.
            get
            {
                return _editReportWorkDoneCommand
                    ?? (_editReportWorkDoneCommand = new RelayCommand(NavigateEditReportWorkDone, CanEditReportWorkDone));
            }
        }

        /// <summary>
        /// Disable command if selected item is broken in passage unsubmitted work order
        /// </summary>
        /// <returns></returns>
        private bool CanEditReportWorkDone()
        {
            // Example: no selection gives false; a blank indication id gives true; an indication
            // id that matches the BreakinPassageWO key gives false; any other id gives true.
            return (SelectedItem != null && (string.IsNullOrWhiteSpace(SelectedItem.WorkOrderIndicationId) || SelectedItem.WorkOrderIndicationId != WorkOrderIndicationType.BreakinPassageWO.GetKeyValue()));
        }

        /// <summary>
        /// Runs only after the service confirms the work order may be edited; a cancelled or false
        /// check leaves the user where they are.
        /// </summary>
        private async void NavigateEditReportWorkDone()
        {
            bool result = await ValidateEditClosedWorkOrder();
            // SelectedItem is checked again after the await because the selection can change while
            // the validation runs.
            if (result && SelectedItem != null)
            {
                string workOrderId = SelectedItem.WorkOrderId;
                string componentId = SelectedItem.ComponentId;
                string workOrderHistoryId = SelectedItem.WorkOrderHistoryId;
                string jobId = SelectedItem.JobId;
                string scheduleTaskId = SelectedItem.ScheduleTaskId;
                // SelectedVessel is read here without a null check, so it must be set before the
                // command is used.
                string vesselId = SelectedVessel.Identifier;
                // Branches on the indication id: fluid analysis, rounds and certificates each open
                // their own editor; any other value goes to the general report-work-done flow.
                if (SelectedItem.WorkOrderIndicationId == WorkOrderIndicationType.FluidAnalysisWO.GetKeyValue())
                {
                    // IsInEditMode is true so the fluid analysis view opens the existing record
                    // rather than a new completion; ID passes this view model as the parent.
                    var navigationParameter = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
                    {
                        VesselId = vesselId,
                        WorkOrderId = workOrderId,
                        ScheduleTaskId = scheduleTaskId,
                        ComponentId = componentId,
                        ParentId = ID,
                        WorkOrderHistoryId = workOrderHistoryId,
                        IsInEditMode = true
                    };

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToCompleteFluidAnalysisWorkOrderView(NavigationContext, navigationParameter);
                }
                else if (SelectedItem.WorkOrderIndicationId == WorkOrderIndicationType.RoundsWO.GetKeyValue())
                {
                    // Rounds editing takes the ids as separate arguments in place of a parameter
                    // object.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsReportWorkDoneDialog(
                         NavigationContext, _selectedVessel, workOrderId, workOrderHistoryId, scheduleTaskId, componentId, jobId);
                }
                else if (SelectedItem.WorkOrderIndicationId == WorkOrderIndicationType.CertificatesWO.GetKeyValue())
                {
                    // The certificates editor is the only branch here that receives ID as a
                    // separate argument.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesReportWorkOrder(NavigationContext, ID, _selectedVessel, workOrderId, componentId, workOrderHistoryId);
                }
                else
                {
                    // A null IsOffHireLinked counts as false, so such rows go to the
                    // dictionary-based report-work-done flow.
                    if (SelectedItem.IsOffHireLinked.GetValueOrDefault())
                    {
                        // Off-hire linked rows open the ship work order dialog with
                        // IsFromBreakInPassage set; this parameter object carries no history id.
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToShipWorkOrderRWDDialogView(NavigationContext,
                            new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter()
                            {
                                ParentId = ID,
                                WorkOrderId = workOrderId,
                                ComponentId = componentId,
                                VesselId = SelectedVessel != null ? SelectedVessel.Identifier : null,
                                IsFromBreakInPassage = true
                            });
                    }
                    else
                    {
                        // The keys are read by the receiving view by name, so renaming one here
                        // breaks that hand-off; EditReportWorkDone true opens the existing entry
                        // in edit mode.
                        Dictionary<string, object> reportWorkDoneParameters = new Dictionary<string, object>
                        {
                            {"ParentId", ID},
                            {"WorkOrderId", SelectedItem.WorkOrderId },
                            {"WorkOrderHistoryId", SelectedItem.WorkOrderHistoryId},
                            {"EditReportWorkDone", true },
                            {"VesselDetail", _selectedVessel },
                            {"ScheduleTaskId", SelectedItem.ScheduleTaskId },
                        };


                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(reportWorkDoneParameters);
                    }
                }
            }
        }

        #region ProgressIndicator
        /// <summary>
        /// Create Progress Indicator
        /// </summary>
        private void CreateProgess()
        {
            // Reuses an existing indicator so the completion handler is never attached twice.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// ProgressIndicatorOnProgressComplete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Either this handler or the finally block of PrintWorkCostReportAsync can run first;
            // CleanupProgess ignores a second call because Progress is null by then.
            CleanupProgess();
        }

        #endregion

        #endregion

        #region PrintWorkCostReportCommand
        /// <summary>
        /// Gets the PrintWorkCostReportCommand.
        /// </summary>
        public RelayCommand PrintWorkCostReportCommand
        {
            get
            {
                // Created on first read; OnSelectedItemChanged refreshes it when the selection
                // changes.
                return _printWorkCostReportCommand
                    ?? (_printWorkCostReportCommand = new RelayCommand(PrintWorkCostReport, CanPrintWorkCostReport));
            }
        }

        private bool CanPrintWorkCostReport()
        {
            // Entity is required because the report parameter "@PWH_ID" is filled from
            // Entity.WorkOrderHistoryId.
            return (SelectedItem != null && SelectedItem.Entity != null);
        }

        private void PrintWorkCostReport()
        {
            // The task is started and not awaited, so the command returns at once; busy state and
            // cleanup are handled inside the task.
            Task t = PrintWorkCostReportAsync();
        }

        /// <summary>
        /// PrintWorkCostReport
        /// </summary>
        /// <returns></returns>
        private async Task PrintWorkCostReportAsync()
        {
            // Marks the view busy before any await; the finally block removes it on every path,
            // including cancellation.
            AddIsBusy();
            // The same release-then-create pair is used by ValidateEditClosedWorkOrder, so both
            // operations go through the same base-class token helpers.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // The report definition is looked up by the key of
                // ReportMaster.WorkOrderCostReport; a null result shows an error alert instead of
                // exporting.
                ReportLight reportRequest =
                   await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                       ReportMaster.WorkOrderCostReport.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    // The format is forced to PDF whatever the stored definition says.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Parameters are matched by exact, case-sensitive name; any parameter with
                    // another name keeps the value it already had.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Equals("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _selectedVessel.Identifier };

                        }

                        // Takes the history id from Entity, the same object CanPrintWorkCostReport
                        // checks for null.
                        if (reportParameter.ParameterName.Equals("@PWH_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedItem.Entity.WorkOrderHistoryId };

                        }
                    }
                    // The progress indicator is created only after the definition is found, so the
                    // not-found path never shows one.
                    CreateProgess();

                    // A new export service is created for each print; it reports through Progress
                    // and stops when the token is cancelled.
                    VesselReportServices vrService = new VesselReportServices();
                    await vrService.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // A missing definition is reported to the user; cancellation, by contrast, is
                    // swallowed silently by the catch below.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
                // Removes the indicator even if the export ended without raising ProgressComplete.
                CleanupProgess();
            }
        }
        #endregion

        #region ViewWorkOrderCommand
        /// <summary>
        /// Gets the ViewWorkOrderCommand.
        /// </summary>
        public RelayCommand ViewWorkOrderCommand
        {
            get
            {
                // Created on first read; it is one of the two commands placed in the context menu.
                return _viewWorkOrderCommand
                    ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder, CanNavigateViewWorkOrder));
            }
        }

        private bool CanNavigateViewWorkOrder()
        {
            // Only a selection is required; ViewWorkOrderHistory decides which dialog fits the
            // row.
            return (SelectedItem != null);
        }

        private void NavigateViewWorkOrder()
        {
            // Passes false so the history detail opens on its default tab.
            ViewWorkOrderHistory(SelectedItem, false);
        }

        /// <summary>
        /// ViewWorkOrderHistory
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <param name="selectReportEformTab"></param>
        private void ViewWorkOrderHistory(WorkHistoryResponseViewModel selectedItem, bool selectReportEformTab)
        {
            // Every id stays null when selectedItem is null.
            string jobId = null;
            string workOrderId = null;
            string workOrderCategoryId = null;
            string scheduleTaskId = null;
            string componentId = null;
            string defectWorkOrderId = null;
            string workOrderIndicationId = null;
            // The category and parent component ids are used only by the defect editor branch.
            string selectedCategoryComponent = SelectedCategoryComponent != null ? SelectedCategoryComponent.CategoryId : null;
            string selectedParentComponentId = SelectedCategoryComponent != null ? SelectedCategoryComponent.ParentComponentId : null;
            if (selectedItem != null)
            {
                jobId = selectedItem.JobId;
                workOrderId = selectedItem.WorkOrderId;
                // The history id is kept in workOrderCategoryId and passed on wherever a history
                // id is expected.
                workOrderCategoryId = selectedItem.WorkOrderHistoryId;
                scheduleTaskId = selectedItem.ScheduleTaskId;
                componentId = selectedItem.ComponentId;
                defectWorkOrderId = selectedItem.DefectWorkOrderId;
                workOrderIndicationId = selectedItem.WorkOrderIndicationId;
            }
            // A row opens the defect editor only when all four conditions hold: a defect work
            // order id, an indication id, that id matching the BreakinPassageWO key, and a set
            // vessel; otherwise it goes to the history views below.
            if (!string.IsNullOrWhiteSpace(defectWorkOrderId) && !string.IsNullOrWhiteSpace(workOrderIndicationId) && workOrderIndicationId == WorkOrderIndicationType.BreakinPassageWO.GetKeyValue() && _selectedVessel != null)
            {
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, selectedCategoryComponent, componentId, _selectedVessel.Identifier, _selectedVessel.DisplayText, defectWorkOrderId, null, selectedParentComponentId, false, true, "", null, true, false, false);
            }
            else
            {
                // A break-in-passage row without a defect id or vessel falls through to here and,
                // matching neither check, reaches the general history detail.
                if (workOrderIndicationId == WorkOrderIndicationType.RoundsWO.GetKeyValue())
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsHistoryDialog(NavigationContext, _selectedVessel, workOrderId, workOrderCategoryId, scheduleTaskId, componentId, jobId);
                }
                else if (workOrderIndicationId == WorkOrderIndicationType.CertificatesWO.GetKeyValue())
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesHistoryDialog(NavigationContext, _selectedVessel, workOrderId, workOrderCategoryId, scheduleTaskId, componentId, jobId);
                }
                else
                {
                    // SelectReportEformTab carries the flag from the caller, so the e-form command
                    // and the view command share this path and differ only in the tab that opens.
                    EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter pmsNavigationParameter = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
                    {
                        SelectedVessel = _selectedVessel,
                        WorkOrderId = workOrderId,
                        WorkOrderHistoryId = workOrderCategoryId,
                        ScheduleTaskId = scheduleTaskId,
                        ComponentId = componentId,
                        JobId = jobId,
                        IsRejectRWDView = false,
                        IsRWDRejected = false,
                        IsFromBreakInPassage = selectedItem.IsOffHireLinked.GetValueOrDefault(),
                        SelectReportEformTab = selectReportEformTab
                    };
                    // Unlike the edit flow, this passes the vessel object itself rather than its
                    // Identifier.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewWorkHistoryDetail(NavigationContext, pmsNavigationParameter);
                }
            }
        }

        /// <summary>
        /// checks if there is already a work done for selected work order
        /// </summary>
        private async Task<bool> ValidateEditClosedWorkOrder()
        {
            // Marks the view busy for the length of the server check.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // Stays false when the check is cancelled, so a cancelled check blocks the edit.
            Boolean result = false;
            try
            {
                // The service receives the selected row's work order id and history id together.
                result = await VMService.DataService.VesselPMSService.ValidateEditClosedWorkOrder(SelectedItem.WorkOrderId, SelectedItem.WorkOrderHistoryId, cancelToken);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            return result;
        }
        #endregion

        #region ViewReportEformWorkHistoryCommand
        /// <summary>
        /// Gets the ViewReportEformWorkHistoryCommand
        /// View Report eform/form History form History grid Report eform/form column click
        /// </summary>
        public RelayCommand<WorkHistoryResponseViewModel> ViewReportEformWorkHistoryCommand
        {
            get
            {
                // Has no can-execute check; the row comes from the command parameter, not from
                // SelectedItem, so it can act on a row that is not selected.
                return _viewReportEformWorkHistoryCommand
                    ?? (_viewReportEformWorkHistoryCommand = new RelayCommand<WorkHistoryResponseViewModel>(NavigateViewReportEformWorkOrderHistory));
            }
        }

        /// <summary>
        /// Call to View Report Eform/Form History
        /// </summary>
        /// <param name="selectedHistory">selected Report Eform/Form History</param>
        private void NavigateViewReportEformWorkOrderHistory(WorkHistoryResponseViewModel selectedHistory)
        {
            // Passes true so the history detail opens on its report e-form tab.
            ViewWorkOrderHistory(selectedHistory, true);
        }
        #endregion

        #endregion

        #region Dispose Objects
        private void CleanupProgess()
        {
            // The null check makes repeated calls harmless, which matters because both the
            // completion handler and the export's finally block call this.
            if (Progress != null)
            {
                // Detaches the handler before dropping the reference so the indicator keeps no
                // link back to this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        /// <summary>
        /// Dispose Objectss
        /// </summary>
        public override void Cleanup()
        {
            //Context Menu
            if (_contextMenu != null)
            {
                // Clearing the list also empties any view still holding it; a later read of
                // ContextMenu builds a new one.
                _contextMenu.Clear();
                _contextMenu = null;
            }

            //Events
            if (OnSelectionChaged != null)
            {
                // Dropping the delegate stops selection changes from calling listeners after
                // cleanup.
                OnSelectionChaged = null;
            }

            //SelectedItem
            if (_selectedCategoryComponent != null)
            {
                // The selected category component is cleaned up here as well.
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }

            //Commands
            _editReportWorkDoneCommand = null;
            // Nulling the command fields makes their properties build fresh commands on the next
            // read.
            _viewWorkOrderCommand = null;
            _printWorkCostReportCommand = null;
            _viewReportEformWorkHistoryCommand = null;

            //Base
            base.Cleanup();
        }
        #endregion
    }
}
