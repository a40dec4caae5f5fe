/*
 * Drives a screen that postpones a work order by raising a management-of-change request.
 * RefreshAsync first reads the vessel, component and work order IDs from the navigation parameter.
 * It then loads the header data in parallel, creates the shared reschedule detail once, and lists
 * the associated jobs under the component's top parent. The current work order and any jobs chosen
 * earlier come first in that list and are selected. CreateMoc validates the shared detail, copies
 * the selected jobs into it, hands everything to the MOC navigation, clears dirty flags and
 * closes. The refresh order matters: GetTopParentComponent supplies the parent ID for the job
 * query, and InitialiseSharedData reads HeaderDetails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleViaMOC
{
    public class RescheduleViaMocViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _componentId;
        private string _workOrderId;
        private string _parentId;
        private string _parentComponentId;
        /// <summary>
        /// Raw job list from the last successful query; it is not cleared before a new query, so a
        /// skipped or cancelled call leaves the previous list in place.
        /// </summary>
        private List<RescheduleViaMocAssociatedJobsResponse> _associatedJobs;
        private List<string> _workOrderIds;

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

        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        /// <summary>
        /// Rebuilt on every job load from _associatedJobs, keeping only jobs that can be
        /// rescheduled; each item reports selection changes back through
        /// RaiseOnAssociateJobSelectionChange.
        /// </summary>
        private SpecialisedObservableCollection<RescheduleViaMocAssociatedJobsResponseViewModel> _associatedJobsToReschedule = null;

        public SpecialisedObservableCollection<RescheduleViaMocAssociatedJobsResponseViewModel> AssociatedJobsToReschedule
        {
            get { return _associatedJobsToReschedule; }
            set { Set(() => AssociatedJobsToReschedule, ref _associatedJobsToReschedule, value); }
        }


        /// <summary>
        /// Created only once by InitialiseSharedData and kept across refreshes, so the user's
        /// entries survive; its Entity.AssociatedJobsToReschedule also decides which jobs are
        /// preselected on the next load.
        /// </summary>
        private RescheduleWorkOrderViaMocDetailViewModel _sharedData = null;

        public RescheduleWorkOrderViaMocDetailViewModel SharedData
        {
            get { return _sharedData; }
            set { Set(() => SharedData, ref _sharedData, value); }
        }
        private RelayCommand _navigateComponentDetailCommand;
        private RelayCommand _createMocCommand;

        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));

        /// <summary>
        /// Enabled only while SharedData is dirty; the state is re-evaluated from
        /// RaiseCommandChanges, which runs on every SharedData property change and every job
        /// selection change.
        /// </summary>
        public RelayCommand CreateMocCommand => _createMocCommand ?? (_createMocCommand = new RelayCommand(CreateMoc, CanCreateMoc));


        public RescheduleViaMocViewModel()
            : base("Postpone Via MOC", "Postpone Via MOC", null)
        {
            if (this.IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        /// <summary>
        /// Order is required: parameters feed every request, GetHeaderDetails fills HeaderDetails
        /// and _parentComponentId, InitialiseSharedData reads HeaderDetails.JobName, and the job
        /// query sends _parentComponentId as PtrId.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);
            await GetHeaderDetails();
            InitialiseSharedData();
            await GetAssociatedJobsToRescheduleViaMoc();
        }

        /// <summary>
        /// Re-queries CanCreateMoc so the create button follows the dirty state of SharedData.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (CreateMocCommand != null)
            {
                CreateMocCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Any other parameter type leaves the IDs from the previous refresh unchanged.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter navigationParameter)
            {
                _vesselId = navigationParameter.VesselId;
                _componentId = navigationParameter.ComponentId;
                _workOrderId = navigationParameter.WorkOrderId;
                _parentId = navigationParameter.ParentId;
            }
        }

        private async Task GetHeaderDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // One new token is shared by the four service-backed loads; the vessel header load
            // does not take it.
            var cancellationToken = CreateCurrentCancelationToken();
            try
            {
                // All five loads run concurrently and each writes a different property or field,
                // so none depends on another's result. Every load except the vessel header
                // swallows OperationCanceledException, so a cancellation only leaves its own data
                // unset.
                await Task.WhenAll(GetVesselHeaderDetail(), GetComponentHierarchy(cancellationToken),
                    GetComponentDetails(cancellationToken), GetWorkOrderHeaderDetails(cancellationToken), GetTopParentComponent(cancellationToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // The header view model is created once and reused; later refreshes only update
                // its VesselId and reload it.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            // Starts as an empty list, so blank IDs or a cancelled call fall through to the else
            // branch and set ComponentHierarchy to null.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Reverses by Index, so entries with indexes 0, 1 and 2 end up ordered 2, 1, 0.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        private async Task GetComponentDetails(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            // When nothing is returned, the previous ComponentDetails stays as it was.
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        private async Task GetWorkOrderHeaderDetails(CancellationToken token)
        {
            AddIsBusy();
            WorkOrderRescheduleHeaderDetail headerDetails = null;
            try
            {
                // A blank work order ID skips the call and yields an empty header view model
                // below.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    headerDetails = await VMService.DataService.VesselServiceCoreAPI.GetWORescheduleHeaderDetail(_workOrderId, token);

                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (headerDetails != null)
            {
                // Only surrounding whitespace is removed, for example " X " becomes "X"; a null or
                // blank value is left as it is.
                if (!string.IsNullOrWhiteSpace(headerDetails.IntervalTypeShortName))
                {
                    headerDetails.IntervalTypeShortName = headerDetails.IntervalTypeShortName.Trim();
                }
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(headerDetails, NavigationContext);
            }
            else
            {
                // HeaderDetails is never null after this method, which InitialiseSharedData relies
                // on when it reads JobName.
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(NavigationContext);
            }
        }

        private async Task GetTopParentComponent(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Called even when the IDs are blank; after a cancellation the field keeps its
                // previous value, and that value becomes PtrId in the associated jobs request.
                _parentComponentId = await VMService.DataService.VesselServiceCoreAPI.GetTopParentComponent(new GetTopParentComponentRequest() { VesselId = _vesselId, ComponentId = _componentId }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void NavigateComponentDetail()
        {
            // Does nothing without a component ID; the vessel ID and, when loaded, its name go
            // along as the selected menu item.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                UserMenuItem selectedVesselData = new UserMenuItem
                {
                    Identifier = this._vesselId,
                    DisplayText = this._vesselHeaderDetail != null && this._vesselHeaderDetail.VesselDetail != null
                    ? this._vesselHeaderDetail.VesselDetail.Name : null
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, null, _componentId, null, selectedVesselData, null, true, false, false, null, false);
            }
        }

        public async Task GetAssociatedJobsToRescheduleViaMoc()
        {
            AddIsBusy();
            // A second fresh token is created here, separate from the one used for the header
            // loads, because this method is also public and can run on its own.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new RescheduleViaMocAssociatedJobsRequest() { PtrId = _parentComponentId, VesselId = _vesselId };
            try
            {
                // Only the vessel ID is checked; a null PtrId is still sent.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    _associatedJobs = await VMService.DataService.SSMarineWorkBasketAPI.GetRescheduleViaMocAssociatedJobs(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (_associatedJobs != null && _associatedJobs.Any())
            {
                // IDs of jobs stored in the shared entity by an earlier CreateMoc, so that a
                // return to this screen shows them selected again.
                List<string> pwoIds = new List<string>();
                if (SharedData != null && SharedData.Entity != null && SharedData.Entity.AssociatedJobsToReschedule != null && SharedData.Entity.AssociatedJobsToReschedule.Any())
                {
                    pwoIds.AddRange(SharedData.Entity.AssociatedJobsToReschedule.Select(x => x.WorkOrderId).ToList());
                }
                // Sorting puts the current work order first, then the earlier choices, and the
                // rest keep the service order. For example, service order A, B, C with B as the
                // current order and C chosen before gives B, C, A. Jobs with CanRescheduleWO false
                // are dropped.
                this.AssociatedJobsToReschedule = new SpecialisedObservableCollection<RescheduleViaMocAssociatedJobsResponseViewModel>(this.NavigationContext, _associatedJobs.Where(x => x.CanRescheduleWO)
                    .OrderByDescending(z => z.WorkOrderId == _workOrderId)
                    .ThenByDescending(p => pwoIds != null && pwoIds.Any() && pwoIds.Contains(p.WorkOrderId))
                    .Select(x => new RescheduleViaMocAssociatedJobsResponseViewModel(x, this.NavigationContext)
                    {
                        VesselId = _vesselId,
                        VesselName = this._vesselHeaderDetail != null && this._vesselHeaderDetail.VesselDetail != null ? this._vesselHeaderDetail.VesselDetail.Name : null,
                        OnSelectionChanged = RaiseOnAssociateJobSelectionChange,
                    }));
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    // The work order being postponed is always selected and locked, so it cannot
                    // be left out of the request.
                    var workOrderToSelect = this.AssociatedJobsToReschedule.FirstOrDefault(x => x.WorkOrderId == this._workOrderId);
                    if (workOrderToSelect != null)
                    {
                        workOrderToSelect.SetIsSelected(true);
                        workOrderToSelect.IsEnabledForSelection = false;
                    }
                }
                // Earlier choices are reselected but stay enabled, so the user can deselect them.
                if (pwoIds != null && pwoIds.Any())
                {
                    foreach (var item in pwoIds)
                    {
                        var selectedWorkOrder = this.AssociatedJobsToReschedule.FirstOrDefault(x => x.WorkOrderId == item);
                        if (selectedWorkOrder != null)
                        {
                            selectedWorkOrder.SetIsSelected(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The argument is not used; any selection change only refreshes the command state.
        /// </summary>
        private void RaiseOnAssociateJobSelectionChange(RescheduleViaMocAssociatedJobsResponseViewModel selectedWorkOrder)
        {
            RaiseCommandChanges();
        }

        private void InitialiseSharedData()
        {
            // The null check keeps later refreshes from replacing the user's entries or attaching
            // a second PropertyChanged handler.
            if (SharedData == null)
            {
                SharedData = new RescheduleWorkOrderViaMocDetailViewModel(NavigationContext)
                {
                    VesselId = _vesselId,
                    WorkOrderId = this._workOrderId,
                    ComponentId = this._componentId,
                    WorkOrderName = HeaderDetails.JobName,
                    NextDueDateChanged = SetAssociatedJobsSelectionEnability
                };
                SharedData.SetStartMarkDirty();
                // Any property change on the shared detail, including its dirty flag, re-evaluates
                // CreateMocCommand.
                SharedData.PropertyChanged += SharedData_PropertyChanged;
            }
        }

        private void SharedData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void SetAssociatedJobsSelectionEnability()
        {
            if (AssociatedJobsToReschedule != null && AssociatedJobsToReschedule.Any())
            {
                // ToList takes a snapshot so the loop does not run over the observable collection
                // itself.
                AssociatedJobsToReschedule.ToList().ForEach(job =>
                {
                    // The current work order is skipped because it stays locked once selected.
                    if (SharedData != null && job.WorkOrderId != _workOrderId)
                    {
                        // A cleared new due date leaves the job unavailable for selection.
                        job.IsEnabledForSelection = (SharedData.NextDueDate > job.DueDate);
                    }
                });
            }
        }

        private bool CanCreateMoc()
        {
            return SharedData != null && SharedData.IsDirty;
        }
        private void CreateMoc()
        {
            // Validate gates the whole action; if it fails, nothing is sent and the screen stays
            // open.
            if (SharedData != null && SharedData.Validate())
            {
                // With no job selected, the entity keeps whatever list it had before.
                if (AssociatedJobsToReschedule != null && AssociatedJobsToReschedule.Any(x => x.IsSelected == true))
                {
                    SharedData.Entity.AssociatedJobsToReschedule = AssociatedJobsToReschedule.Where(x => x.IsSelected == true).Select(y => y.Entity).ToList();
                }
                INavigationContext mocRootContext = (NavigationContext != null && NavigationContext.ParentNavigationContext != null) ? NavigationContext.ParentNavigationContext : NavigationContext;
                // The dictionary is passed unchanged to the MOC navigation, carrying the vessel
                // name and ID, a flag set to true and the shared reschedule entity.
                var mocData = new Dictionary<string, object>
                {
                    { "VesselName", this._vesselHeaderDetail != null && this._vesselHeaderDetail.VesselDetail != null ? this._vesselHeaderDetail.VesselDetail.Name : null },
                    { "VesselId", this._vesselId },
                    { "IsVesselClickedKey", true },
                    { "RescheduleViaMocDetail", SharedData.Entity }
                };

                VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(mocData);
                // Dirty flags are cleared on this view model, its context and the parent context,
                // so none of them is still marked dirty when CloseAfterSave runs.
                ClearIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                    if (NavigationContext.ParentNavigationContext != null)
                    {
                        NavigationContext.ParentNavigationContext.ClearIsDirty();
                    }
                }
                CloseAfterSave();
            }

        }

        /// <summary>
        /// Releases the child view models and drops the cached commands; the lazy getters would
        /// build new commands if they were read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }
            _navigateComponentDetailCommand = null;
            _createMocCommand = null;
            base.Cleanup();
        }
    }
}
