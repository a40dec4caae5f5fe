/*
 * Loads and edits an already reported rounds work order in a dialog. RefreshAsync first copies the
 * navigation dictionary into private id fields, then runs two loading branches at once: header
 * data (work order header, vessel header, component header, then the system area hierarchy) and
 * the reported work order itself. SetWorkOrderDetails wraps the loaded order in child view models
 * and wires their change notifications to RaiseCommandChanges, so Save is enabled only while
 * something is dirty. Saving goes through RoundScheduleTask, whose SaveExecuted event clears dirty
 * state and closes the dialog, and Cleanup releases every child view model.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class RoundsReportWorkDoneDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the last dictionary passed to RefreshAsync; it is kept only when the parameter
        /// really is a Dictionary&lt;string, object&gt;.
        /// </summary>
        private Dictionary<string, object> _parameter;

        /// <summary>
        /// These ids are filled by ExtractParameters and read by every loader, except
        /// _systemAreaId, which is taken from the loaded work order header and is needed before
        /// component navigation can run.
        /// </summary>
        private string _vesselId;
        private string _workOrderId;
        private string _workOrderHistoryId;
        private string _scheduleTaskId;
        private string _componentId;
        private string _jobId;
        private string _systemAreaId;

        private UserMenuItem _selectedVessel;

        private WorkOrderHeaderDetailViewModel _headerDetails;
        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        private RoundsReportWorkOrderViewModel _workOrderDetails;
        public RoundsReportWorkOrderViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set { Set(() => WorkOrderDetails, ref _workOrderDetails, value); }
        }

        private RoundsScheduleTaskViewModel _roundScheduleTask;
        public RoundsScheduleTaskViewModel RoundScheduleTask
        {
            get { return _roundScheduleTask; }
            set { Set(() => RoundScheduleTask, ref _roundScheduleTask, value); }
        }

        private SpecialisedObservableCollection<RoundsJobParameterViewModel> _parameterList;
        public SpecialisedObservableCollection<RoundsJobParameterViewModel> ParameterList
        {
            get { return _parameterList; }
            set { Set(() => ParameterList, ref _parameterList, value); }
        }

        /// <summary>
        /// Has no setter, so SetWorkOrderDetails writes the field and raises the change
        /// notification itself.
        /// </summary>
        private bool _isParameterAvailable;
        public bool IsParameterAvailable
        {
            get { return _isParameterAvailable; }
        }

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // The command is created on first read and then reused.
                return _navigateComponentDetailCommand
                    ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanReportWorkDone is checked again each time RaiseCommandChanges raises
                // CanExecuteChanged.
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(ReportWorkDone, CanReportWorkDone));
            }
        }

        public RoundsReportWorkDoneDialogViewModel() : base("Edit Report Work Done", "Edit Report Work Done")
        {

        }

        public override async Task RefreshAsync(object parameter)
        {
            // Must run before the loaders start, because they read the id fields it sets.
            ExtractParameters(parameter);

            // The token taken after releasing the current one is shared by both loading branches
            // below.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            // Both branches run at the same time and catch their own OperationCanceledException;
            // any other exception still surfaces through Task.WhenAll.
            Task[] finalTasks =
                   {
                    GetHeaderDetails(token),
                    GetScheduleTaskDetails(token)
                   };

            await Task.WhenAll(finalTasks);
        }

        public override void RaiseCommandChanges()
        {
            // Raising CanExecuteChanged makes bound controls re-query CanReportWorkDone after any
            // child change.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            // If the parameter is not a dictionary, the id fields keep whatever values an earlier
            // refresh gave them.
            _parameter = parameter as Dictionary<string, object>;
            if(_parameter != null)
            {
                // The dictionary indexer throws KeyNotFoundException when a key is missing, and
                // Convert.ToString turns a null value into an empty string, which the
                // IsNullOrWhiteSpace checks later treat as absent.
                _workOrderId = Convert.ToString(_parameter["WorkOrderId"]);
                _workOrderHistoryId = Convert.ToString(_parameter["WorkOrderHistoryId"]);
                _scheduleTaskId = Convert.ToString(_parameter["ScheduleTaskId"]);
                _componentId = Convert.ToString(_parameter["ComponentId"]);
                _jobId = Convert.ToString(_parameter["JobId"]);
                _selectedVessel = _parameter["VesselDetail"] as UserMenuItem;
                // With no UserMenuItem under VesselDetail, _vesselId becomes null and the
                // vessel-based loads are skipped.
                _vesselId = _selectedVessel?.Identifier;
            }
           
        }

        /// <summary>
        /// Fetches the reported order only when both the vessel id and the history id are present;
        /// on cancellation or a missing id the result stays null, and SetWorkOrderDetails still
        /// runs after the busy count is released.
        /// </summary>
        private async Task GetScheduleTaskDetails(CancellationToken token)
        {
            AddIsBusy();
            RoundsReportWorkOrder workOrderDetails = null;
            try
            {
                if(!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    workOrderDetails = await VMService.DataService.VesselPMSService.GetReportedRoundWOForEdit(_vesselId, _workOrderHistoryId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            SetWorkOrderDetails(workOrderDetails);
        }

        private void SetWorkOrderDetails(RoundsReportWorkOrder workOrderDetails)
        {
            // A null order still gets empty child view models, so bindings have objects to work
            // with, but no change handlers are attached to them.
            if (workOrderDetails == null)
            {
                WorkOrderDetails = new RoundsReportWorkOrderViewModel(NavigationContext);
                RoundScheduleTask = new RoundsScheduleTaskViewModel(NavigationContext);
                ParameterList = new SpecialisedObservableCollection<RoundsJobParameterViewModel>(NavigationContext);
                return;
            }
            WorkOrderDetails = new RoundsReportWorkOrderViewModel(workOrderDetails, NavigationContext);

            // Only the first schedule task of the order is shown and edited.
            if(workOrderDetails.ScheduleTasks != null && workOrderDetails.ScheduleTasks.Any())
            {
                RoundScheduleTask = new RoundsScheduleTaskViewModel(workOrderDetails.ScheduleTasks.FirstOrDefault(), NavigationContext);
                RoundScheduleTask.PropertyChanged += RoundScheduleTask_PropertyChanged;
                RoundScheduleTask.SaveExecuted += RoundScheduleTask_SaveExecuted;
                // True only when the task entity carries at least one parameter; for example, an
                // entity with two parameters gives two RoundsJobParameterViewModel rows below.
                _isParameterAvailable = RoundScheduleTask != null && RoundScheduleTask.Entity != null && RoundScheduleTask.Entity.Parameters != null && RoundScheduleTask.Entity.Parameters.Any();
                RaisePropertyChanged(() => IsParameterAvailable);
                // When there are no parameters, ParameterList is not reassigned and keeps its
                // earlier value.
                if (_isParameterAvailable)
                {
                    ParameterList = new SpecialisedObservableCollection<RoundsJobParameterViewModel>(NavigationContext);
                    RoundScheduleTask.Entity.Parameters.ForEach(param =>
                    {
                        var model = new RoundsJobParameterViewModel(param, NavigationContext);
                        // An edit to any parameter row re-evaluates whether Save can run.
                        model.PropertyChanged += (sender, e) =>
                          {
                              RaiseCommandChanges();
                          };
                        ParameterList.Add(model);

                    });
                }
            }
            else
            {
                // With no schedule tasks, an empty task view model reports its changes through the
                // ExternalChanges callback instead of a PropertyChanged subscription.
                RoundScheduleTask = new RoundsScheduleTaskViewModel(NavigationContext)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }
          
        }

        /// <summary>
        /// Runs when the task view model finishes saving; dirty state is cleared on both the
        /// navigation context and this view model before CloseAfterSave is called, and the event's
        /// bool value is not read.
        /// </summary>
        private void RoundScheduleTask_SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> e)
        {
            NavigationContext?.ClearIsDirty();
            base.ClearIsDirty();
            CloseAfterSave();
        }

        private void RoundScheduleTask_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Holds one busy count around three loaders that run at the same time; a cancellation in
        /// any of them is swallowed here.
        /// </summary>
        private async Task GetHeaderDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                Task[] finalTasks =
                 {
                    GetWorkOrderHeaderDetails(token),
                    GetVesselHeaderDetail(),
                    GetComponentDetails(token)
                 };

                await Task.WhenAll(finalTasks);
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
        /// Leaves ComponentDetails unchanged when there is no component id, the call is cancelled,
        /// or the service returns null.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            try
            {
                if(!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if(componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// The vessel header view model is created once and reused on later refreshes, with only
        /// its VesselId updated; no cancellation token is passed to it.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        /// <summary>
        /// Picks the service from the schedule task id: with WorkOrderId and ScheduleTaskId both
        /// set, the scheduled header comes from VesselServiceCoreAPI, while a WorkOrderId with an
        /// empty ScheduleTaskId is treated as unplanned work and read from VesselPMSService.
        /// </summary>
        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            WorkOrderHeaderDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    //check if it is scheduled or unplanned wo
                    //scheduled is scheduleTaskId is present
                    if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                    {
                        data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                    }
                    else
                    {
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_workOrderId, cancelToken);
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }

            // The hierarchy lookup waits for the header because it needs the header's
            // SystemAreaId, so within this branch the two calls run one after the other.
            if (data != null)
            {
                HeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
                _systemAreaId = data.SystemAreaId;
                await GetSystemAreaPath(data.SystemAreaId, cancelToken);
            }
        }

        /// <summary>
        /// The argument is the header's system area id; the request is made either by component,
        /// when both vessel and component ids are present, or else by system area with ComponentId
        /// null.
        /// </summary>
        private async Task GetSystemAreaPath(string componentCategoryId, CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace((_componentId)))
                {
                    // For example, vessel "V1" with component "C9" sends VesselId V1, ComponentId
                    // C9 and SystemAreaId null, so the system area argument is ignored.
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                        new Framework.Common.Model.VesselDetails.GetComponentHierarchyRequest()
                        {
                            VesselId = _vesselId,
                            ComponentId = _componentId,
                            SystemAreaId = null
                        },
                        cancelToken);
                }
                else
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                        new Framework.Common.Model.VesselDetails.GetComponentHierarchyRequest()
                        {
                            VesselId = _vesselId,
                            ComponentId = null,
                            SystemAreaId = componentCategoryId
                        },
                        cancelToken);
                }

            }
            catch (OperationCanceledException)
            {
            }

            // A cancelled call leaves the empty list created above, so ComponentHierarchy becomes
            // null just as it does for an empty or null service result.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Items are ordered by Index from highest to lowest; for indexes 0, 1 and 2 the
                // order is 2, 1, 0.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }
        /// <summary>
        /// Does nothing until the header has supplied a system area id and both a component id and
        /// a vessel are known.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if(!string.IsNullOrWhiteSpace(_systemAreaId) && !string.IsNullOrWhiteSpace(_componentId) && _selectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, null, _selectedVessel);
            }
        }

        /// <summary>
        /// Save is enabled when the schedule task is dirty or at least one parameter row is dirty;
        /// it is disabled while both are untouched or still null.
        /// </summary>
        private bool CanReportWorkDone()
        {
            return (RoundScheduleTask != null && RoundScheduleTask.IsDirty)  ||
                (ParameterList != null && ParameterList.Any(x=> x.IsDirty));
        }

        private void ReportWorkDone()
        {
            // Validation runs first, and the save is started without being awaited, so this method
            // returns before the save ends; completion is handled through SaveExecuted.
            if (RoundScheduleTask != null && RoundScheduleTask.Validate())
            {
                var save = SaveRoundScheduleTask();
            }

        }

        /// <summary>
        /// The finally block releases the busy count even when Save throws.
        /// </summary>
        private async Task SaveRoundScheduleTask()
        {
            AddIsBusy();
            try
            {
                await RoundScheduleTask.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
           
        }

        /// <summary>
        /// Releases children through their backing fields, so no property change notifications are
        /// raised. Parameter rows are cleared from the list without a per-item Cleanup call, while
        /// each hierarchy entry is cleaned up before its list is cleared.
        /// </summary>
        public override void Cleanup()
        {
            if(_parameterList != null)
            {
                _parameterList.Clear();
                _parameterList = null;
            }
            if(_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            if(_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if(_componentHierarchy != null)
            {
                _componentHierarchy.ForEach(component => component.Cleanup());
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if(_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if(_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }

            if(_roundScheduleTask != null)
            {
                _roundScheduleTask.Cleanup();
                _roundScheduleTask = null;
            }

            _navigateComponentDetailCommand = null;
            base.Cleanup();

        }

    }
}
