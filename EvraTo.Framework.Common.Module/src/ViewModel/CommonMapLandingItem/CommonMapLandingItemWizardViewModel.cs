/*
 * Runs a two-step wizard that maps a landing form item and hands the chosen identifiers back
 * through the navigation parameter's save callback. RefreshAsync stores the parameter. When the
 * popup comes from the work basket, it first loads vessel header, component, component hierarchy
 * and work order data in parallel. It then rebuilds the shared data and the steps. CreateItems
 * builds both step view models over one shared data object and copies the loaded header data into
 * them for the work basket case. Finish invokes the callback and closes, and Cleanup releases the
 * loaded view models, the steps and the parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.LandingForm;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.LandingForm;
using System.Threading;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapLandingItem
{
    public class CommonMapLandingItemWizardViewModel : WizardViewModel<CommonMapLandingItemSharedData>
    {
        #region Attributes

        /// <summary>
        /// Parameter from the last RefreshAsync. CreateItems and Finish do nothing while it is
        /// null, and it supplies the vessel, component and work order ids the loaders use.
        /// </summary>
        private CommonViewNavigationParameter _refreshParameter;

        /// <summary>
        /// Header data loaded only for work basket popups and passed to both steps by
        /// SetHeaderDetailsForWorkBasket.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private ComponentSearchResponseViewModel _componentDetails;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ReportWorkOrder _jobDetails;
       
        /// <summary>
        /// Both steps are kept so SetHeaderDetailsForWorkBasket can fill them and Cleanup can
        /// release them.
        /// </summary>
        private SelectLandingFormWizardStepViewModel _landingFormWizardStep;
        private SelectLandingItemWizardStepViewModel _landingItemWizardStep;

        /// <summary>
        /// Set once a work basket refresh is seen and never reset here. It makes CreateItems copy
        /// header data into the steps and Finish send a trimmed copy of the shared data.
        /// </summary>
        private bool _isFromWorkBasket;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Steps are not built here. InitialiseData creates them once RefreshAsync receives a
        /// CommonViewNavigationParameter.
        /// </summary>
        public CommonMapLandingItemWizardViewModel()
            : base("Map Landing Form Item", "Map Landing Form Item", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// A parameter of any other type sets _refreshParameter to null and skips both loading and
        /// step creation.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            _refreshParameter = parameter as CommonViewNavigationParameter;

            if (_refreshParameter != null)
            {
                AddIsBusy();
                // Replaces the previous refresh's token with a new one, which is passed to the
                // loaders that accept a token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                try
                {
                    if (_refreshParameter.PopupOrigin == "WorkBasket")
                    {
                        _isFromWorkBasket = true;
                        // The four loads run concurrently. A cancellation surfacing here is
                        // swallowed, so InitialiseData still runs with whatever data was loaded.
                        await Task.WhenAll(GetVesselHeaderDetail(), GetComponentDetails(token), GetComponentHierarchy( token), GetWorkOrderDetails(token));
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Runs after the busy indicator is removed and for every origin, so popups not
                // from the work basket get their steps without header data.
                InitialiseData();
            }
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Returns an empty list until both the refresh parameter and SharedData exist, which is
        /// why InitialiseData assigns SharedData first. Both steps receive the same SharedData
        /// instance, so what step one stores is visible to step two.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<CommonMapLandingItemSharedData>> CreateItems(INavigationContext navigationContext)
        {
            var items = new List<WizardStepViewModel<CommonMapLandingItemSharedData>>();

            if (_refreshParameter != null && SharedData != null)
            {
                _landingFormWizardStep = new SelectLandingFormWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _refreshParameter, 1);
                _landingItemWizardStep = new SelectLandingItemWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _refreshParameter, 2);


                if (_isFromWorkBasket)
                {
                    // Must follow the creation of both steps, because it only fills steps that are
                    // not null.
                    SetHeaderDetailsForWorkBasket();
                }

                items.Add(_landingFormWizardStep);
                items.Add(_landingItemWizardStep);
            }

            return items;
        }

        /// <summary>
        /// Without a save callback nothing happens and the wizard stays open. For work basket
        /// popups the callback gets a new object carrying only LfdId and LfiIds, for example a form
        /// id and the one-id list written by the items step. Otherwise it gets the live SharedData.
        /// </summary>
        protected override async Task Finish()
        {
            if (_refreshParameter != null && _refreshParameter.OnDataSaveAction != null && SharedData != null)
            {
                if (_isFromWorkBasket)
                {
                    var mappedData = new CommonMapLandingItemSharedData(NavigationContext) { LfdId = SharedData.LfdId, LfiIds = SharedData.LfiIds };
                    _refreshParameter.OnDataSaveAction.Invoke(mappedData);
                }
                else
                {
                    _refreshParameter.OnDataSaveAction.Invoke(SharedData);
                }

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Resets the dirty state of every step, of the wizard and of the navigation context, then
        /// defers to the base cancel.
        /// </summary>
        public override void PrepareCancel()
        {
            if (Steps != null && Steps.Any())
            {
                foreach (var item in Steps)
                {
                    item.ClearStepIsDirty();
                }
            }

            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            base.PrepareCancel();
        }

        #endregion Methods

        #region Helpers

        /// <summary>
        /// Replaces SharedData with a fresh object, so a repeated refresh discards earlier
        /// selections. It then cleans up and rebuilds the steps and selects the first one.
        /// </summary>
        private void InitialiseData()
        {
            SharedData = new CommonMapLandingItemSharedData(NavigationContext);
            Steps.CleanupItems();
            Steps.Clear();
            Steps.AddRange(CreateItems(NavigationContext));
            RaisePropertyChanged(() => Steps);

            CurrentStep = Steps.FirstOrDefault();
            CurrentStep.IsSelected = true;

            // Re-evaluates command states because the step set and current step have changed.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The header view model is created once and reused across refreshes. It is refreshed only
        /// when the parameter carries a vessel id.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            if (_refreshParameter != null && !string.IsNullOrWhiteSpace(_refreshParameter.VesselId))
            {
                _vesselHeaderDetail.VesselId = _refreshParameter.VesselId;

                AddIsBusy();
                await _vesselHeaderDetail.RefreshDetail();
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A blank component id, a cancellation or a null response leaves _componentDetails at its
        /// earlier value.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken token)
        {
            EvraTo.Contracts.Custom.PlannedMaintenance.ComponentSearchResponse componentDetail = null;

            try
            {
                if (_refreshParameter != null && !string.IsNullOrWhiteSpace(_refreshParameter.ComponentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_refreshParameter.ComponentId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentDetail != null)
            {
                _componentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Needs both vessel and component ids. SystemAreaId is sent as null.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken) 
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                if (_refreshParameter != null && !string.IsNullOrWhiteSpace(_refreshParameter.VesselId) && !string.IsNullOrWhiteSpace(_refreshParameter.ComponentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _refreshParameter.VesselId, ComponentId = _refreshParameter.ComponentId ,SystemAreaId= null}, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // An empty or missing result sets the field to null rather than to an empty list.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                _componentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext))).ToList();
                // Sorts by Index descending, so indexes 0, 1, 2 come out as 2, 1, 0.
                _componentHierarchy = _componentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                _componentHierarchy = null;
            }
        }

        /// <summary>
        /// A blank work order id or a cancellation leaves _jobDetails at its earlier value.
        /// </summary>
        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            try
            {
                if (_refreshParameter != null && !string.IsNullOrWhiteSpace(_refreshParameter.WorkOrderId))
                {
                    _jobDetails = await VMService.DataService.VesselPMSService.GetWorkOrdDetailForReportJob(_refreshParameter.WorkOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Both steps receive the same instances the wizard holds, so each step shows identical
        /// header data.
        /// </summary>
        private void SetHeaderDetailsForWorkBasket()
        {
            if(_landingFormWizardStep != null)
            {
                _landingFormWizardStep.VesselHeaderDetail = _vesselHeaderDetail;
                _landingFormWizardStep.ComponentDetails = _componentDetails;
                _landingFormWizardStep.ComponentHierarchy = _componentHierarchy;
                _landingFormWizardStep.JobDetails = _jobDetails;
            }

            if(_landingItemWizardStep != null)
            {
                _landingItemWizardStep.VesselHeaderDetail = _vesselHeaderDetail;
                _landingItemWizardStep.ComponentDetails = _componentDetails;
                _landingItemWizardStep.ComponentHierarchy = _componentHierarchy;
                _landingItemWizardStep.JobDetails = _jobDetails;
            }
        }
        #endregion Helpers

        /// <summary>
        /// Releases the loaded view models, then the steps, then clears the parameter before the
        /// base cleanup. A later RefreshAsync recreates the header view model and the steps.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.ForEach(x => x.Cleanup());
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_jobDetails != null)
            {
                _jobDetails = null;
            }           

            if(_landingFormWizardStep != null)
            {
                _landingFormWizardStep.Cleanup();
                _landingFormWizardStep = null;
            }

            if (_landingItemWizardStep != null)
            {
                _landingItemWizardStep.Cleanup();
                _landingItemWizardStep = null;
            }

            _refreshParameter = null;

            base.Cleanup();
        }
    }
}
