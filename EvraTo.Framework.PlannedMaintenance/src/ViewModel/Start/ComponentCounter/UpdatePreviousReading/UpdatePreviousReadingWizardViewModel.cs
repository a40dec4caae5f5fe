/*
 * Hosts a three-step wizard that submits an update of historical counter readings for one vessel
 * component. RefreshAsync reads the navigation parameter, loads the vessel header, component
 * hierarchy and component detail concurrently, and builds a fresh shared request. It then rebuilds
 * the steps so they all hold that same request and the same header objects. Finish only opens a
 * confirmation dialog. A positive answer submits the request entity; a non-empty response runs the
 * caller's callback, clears dirty flags across the shared data, the steps, this wizard and the
 * navigation context, and then closes the wizard.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter.UpdatePreviousReading
{
    public class UpdatePreviousReadingWizardViewModel : WizardViewModel<UpdateHistoricalCounterReadingRequestViewModel>
    {
        #region Fields
        /// <summary>
        /// Taken from the navigation parameter and called with the service response string only
        /// after the update has been queued.
        /// </summary>
        private Action<String> OnUpdateHistoricalCounterReadingQueued;
        private String _vesselId;
        private String _componentId;
        private String _componentRuntimeId;
        // Header Details
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        // Navigation Parameters
        private PMSNavigationParameter _navigationParameter;
        private UpdateHistoricalCounterReadingRequestViewModel _sharedObject;
        #endregion

        #region Public Properties
        public UpdateHistoricalCounterReadingRequestViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                // Set stores the value and raises the change notification for SharedObject.
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }
        #endregion

        #region Constructor
        public UpdatePreviousReadingWizardViewModel() : base("Update Previous Reading", "Update Previous Reading", null)
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The order matters: the ids must be extracted before the header fetch uses them. The
        /// header data must be loaded and SharedData created before CreateItems, because each step
        /// copies those references when it is built.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);
            await GetWizardHeaderDataAsync();
            // PprId comes from the component runtime id and PtrId from the component id. PjiId is
            // null when no PMSNavigationParameter was passed.
            SharedData = new UpdateHistoricalCounterReadingRequestViewModel(NavigationContext, false)
            {
                VesselId = _vesselId,
                PprId = _componentRuntimeId,
                PtrId = _componentId,
                PjiId = _navigationParameter?.IntervalTypeId
            };
            SharedData.SetStartMarkDirty();

            // When Steps is null, no steps are built and no step is selected.
            if (Steps != null)
            {
                Steps.Clear();
                Steps.AddRange(CreateItems(NavigationContext));
                RaisePropertyChanged(() => Steps);
                // CreateItems always returns three steps, so the first step here is the counter
                // history step and is never null.
                CurrentStep = Steps.FirstOrDefault();
                CurrentStep.IsSelected = true;
            }
        }

        /// <summary>
        /// All three steps receive the same SharedData instance, so edits made in one step are seen
        /// by the others and by the final submission. The list order is the order of the wizard
        /// pages.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<UpdateHistoricalCounterReadingRequestViewModel>> CreateItems(INavigationContext navigationContext)
        {
            List<WizardStepViewModel<UpdateHistoricalCounterReadingRequestViewModel>> steps = new List<WizardStepViewModel<UpdateHistoricalCounterReadingRequestViewModel>>
            {
                new CounterHistoryWizardStepViewModel(NavigationContext, _navigationParameter , RaiseCommandChanges,SharedData)
                {
                    ComponentHierarchy = _componentHierarchy,
                    ComponentDetail = _componentDetail,
                    VesselHeaderDetail = _vesselHeaderDetail
                },
                 new UpdateCounterReadingWizardStepViewModel(NavigationContext, _navigationParameter , RaiseCommandChanges,SharedData)
                {
                    ComponentHierarchy = _componentHierarchy,
                    ComponentDetail = _componentDetail,
                    VesselHeaderDetail = _vesselHeaderDetail
                },
                 new RecentWorkOrderHistoryWizardStepViewModel(NavigationContext, _navigationParameter , RaiseCommandChanges,SharedData)
                {
                    ComponentHierarchy = _componentHierarchy,
                    ComponentDetail = _componentDetail,
                    VesselHeaderDetail = _vesselHeaderDetail
                }
            };
            return steps;
        }

        /// <summary>
        /// Returns an already completed task, so the wizard does not wait for the dialog or the
        /// update. The submission starts later from the Confirm callback.
        /// </summary>
        protected override Task Finish()
        {
            VMService.DialogService.Confirm(GetConfirmMessage(), Confirm);
            return Task.FromResult<Object>(null);
        }
        /// <summary>
        /// Resets every dirty flag that ClearDirty reaches before the wizard is cancelled.
        /// </summary>
        public override void PrepareCancel()
        {
            ClearDirty();
        }
        /// <summary>
        /// Closing is never blocked by this wizard.
        /// </summary>
        public override bool CanClose()
        {
            return true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// If the parameter is not a PMSNavigationParameter, _navigationParameter becomes null. The
        /// ids and callback then keep the values from any earlier refresh.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            _navigationParameter = parameter as PMSNavigationParameter;
            if (_navigationParameter != null)
            {
                _vesselId = _navigationParameter.VesselId;
                _componentId = _navigationParameter.ComponentId;
                _componentRuntimeId = _navigationParameter.ComponentRuntimeId;
                OnUpdateHistoricalCounterReadingQueued = _navigationParameter.OnUpdateHistoricalCounterReadingQueued;
            }
        }
        /// <summary>
        /// Get Wizard Header Data
        /// </summary>
        private async Task GetWizardHeaderDataAsync()
        {
            // Busy state is released in finally, so it is removed even when one of the fetches
            // throws. The current token is released before a new one is created for these fetches.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            try
            {
                // All three tasks are started before the await, so they run concurrently. Only the
                // hierarchy and detail fetches take the cancellation token. A failure other than a
                // caught cancellation surfaces through WhenAll.
                Task getVesselHeaderDetail = GetVesselHeaderDetail();
                Task getComponentHierarchy = GetComponentHierarchy(cancellationToken);
                Task getComponentDetails = GetComponentDetails(cancellationToken);
                await Task.WhenAll(getVesselHeaderDetail, getComponentHierarchy, getComponentDetails);
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused across refreshes; only its VesselId
            // is updated each time.
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            _vesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await _vesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            // Starts as an empty list, so when an id is blank or the call is cancelled the Any
            // check fails. _componentHierarchy then keeps its previous value.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_componentId))
                {
                    // Get Component Hierarchy
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            // Guards against a null result from the service as well as an empty one.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                _componentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorts by Index from high to low, so entries with indexes 0, 1, 2 end up ordered
                // 2, 1, 0.
                _componentHierarchy = _componentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
        }
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            // Stays null when the component id is blank or the call is cancelled. _componentDetail
            // then keeps its previous value, which is null on the first load.
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            if (componentDetail != null)
            {
                _componentDetail = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }
        private string GetConfirmMessage()
        {
            return "Do you want to update historical counter readings?";
        }
        private void Confirm(bool? confirmFinish)
        {
            // A null answer from the dialog and a false answer both leave the wizard open without
            // submitting.
            if (confirmFinish.HasValue && confirmFinish.Value == true)
            {
                // The update task is started but not awaited, so the dialog callback returns
                // straight away.
                Task confirmTask = UpdateHistoricalCounterReadings();
            }
        }
        private async Task UpdateHistoricalCounterReadings()
        {
            // Stays null when there is no entity or the call is cancelled, which leads to the
            // warning branch below.
            String response = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                if (SharedData != null && SharedData.Entity != null)
                {
                    response = await VMService.DataService.VesselPMSService.UpdateHistoricalCounterReading(SharedData.Entity, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Any non-blank response counts as success and is passed unchanged to the caller's
            // callback.
            if (!String.IsNullOrWhiteSpace(response))
            {
                VMService.DialogService.AlertOnUI(MessageType.Confirm, "Update of historical counter readings has been added in the queue for processing.");
                if (OnUpdateHistoricalCounterReadingQueued != null)
                {
                    OnUpdateHistoricalCounterReadingQueued(response);
                }
                // Dirty flags are cleared before CloseAfterSave, so the wizard closes with no
                // pending changes recorded.
                ClearDirty();
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Error occured while Update of historical counter readings.");
            }
        }
        /// <summary>
        /// Walks the whole edited graph: the request, the selected reading and its fuel type
        /// details, every reading to update with its fuel type details, and the work orders of the
        /// recent work order step. It then clears this wizard and the navigation context. ToList is
        /// needed because ForEach is only defined on List.
        /// </summary>
        private void ClearDirty()
        {
            if (SharedData != null)
            {
                SharedData.ClearIsDirty();

                if (SharedData.SelectedCounterHistoryReading != null)
                {
                    SharedData.SelectedCounterHistoryReading.ClearIsDirty();
                    if (SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails != null)
                    {
                        SharedData.SelectedCounterHistoryReading.FuelTypeHistoryDetails.ToList().ForEach(x => x.ClearIsDirty());
                    }
                }
                if (SharedData.HistoricalReadingsToUpdate != null && SharedData.HistoricalReadingsToUpdate.Any())
                {
                    SharedData.HistoricalReadingsToUpdate.ToList().ForEach(cnt =>
                    {
                        cnt.ClearIsDirty();
                        if (cnt.FuelTypeHistoryDetails != null)
                        {
                            cnt.FuelTypeHistoryDetails.ToList().ForEach(x => x.ClearIsDirty());
                        }
                    });

                }

                // Only the recent work order step holds items of its own here; the other steps'
                // data lives in SharedData.
                foreach (var step in Steps)
                {
                    if (step is RecentWorkOrderHistoryWizardStepViewModel)
                    {
                        var Rcntwkod = (RecentWorkOrderHistoryWizardStepViewModel)step;
                        if (Rcntwkod != null && Rcntwkod.WorkOrders != null)
                        {
                            // Work orders are cleared only when at least one of them is dirty;
                            // otherwise the loop is skipped.
                            if (Rcntwkod.WorkOrders.Any(x => x.IsDirty))
                            {
                                Rcntwkod.WorkOrders.ToList().ForEach(wo => wo.ClearIsDirty());
                            }
                        }
                    }
                }
            }
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        #endregion

        #region Override Methods
        /// <summary>
        /// Releases the header view models and nulls the fields, so a later RefreshAsync creates a
        /// new vessel header object. base.Cleanup runs last, after this wizard's own state is
        /// released.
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
            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }
            if (_navigationParameter != null)
            {
                _navigationParameter = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
