/*
 * Maps lube oil grades to consumables for one component of one vessel as a two-step wizard.
 * RefreshAsync takes the vessel id, component id and a save callback from the navigation
 * parameter. It loads the component hierarchy and component details in parallel, then the vessel
 * header, and packs them into a fresh shared data object with a nearly empty save request. It then
 * rebuilds the select grades and map consumables steps around that object and selects the first.
 * Finish sends the save request the steps have filled, reports the outcome, runs the callback on
 * success and closes the wizard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil
{
    public class LubeOilMapGradesWizardViewModel : WizardViewModel<LubeOilSetupSharedData>
    {
        #region Private Members
        /// <summary>
        /// Callback taken from the navigation parameter and invoked only after a save that reports
        /// success.
        /// </summary>
        private Action _saveAction;
        private LubeOilSelectGradesWizardStepViewModel _selectGradesStep;
        private LubeOilMapConsumablesWizardStepViewModel _mapConsumablesStep;
        private string _ptrId;
        private string _vesselId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentMainViewModel _componentDetails;
        #endregion

        public LubeOilMapGradesWizardViewModel() : base("Map Grades", "Map Grades", null)
        {

        }

        #region Public Methods
        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter leaves the wizard untouched; a parameter of another type becomes
            // null through the cast and ExtractParameter ignores it, so the ids from the previous
            // run remain.
            if (parameter is not null)
            {
                ExtractParameter(parameter as PMSNavigationParameter);

                AddIsBusy();

                try
                {
                    ReleaseCurrentCancelationToken();

                    CancellationToken token = GetCurrentCancellationToken();

                    // Hierarchy and details do not depend on each other and run together; the
                    // header load follows and does not take the token.
                    await Task.WhenAll(
                        GetComponentHierarchyPath(token),
                        GetComponentDetails(token));

                    await GetVesselHeaderDetail();
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled load is swallowed, so the shared data is still built from whatever
                // finished; the hierarchy may be null, while the component details are set on
                // every path that reaches here. The save request starts with only PtrId and VesId;
                // the consumables step adds the inventory entries later.
                SharedData = new LubeOilSetupSharedData()
                {
                    VesselHeaderDetail = _vesselHeaderDetail,
                    ComponentHierarcy = _componentHierarchy,
                    ComponentDetails = _componentDetails,
                    PtrId = _ptrId,
                    SaveLubeOilMapGradesRequest = new Common.Model.Marine.PMSComponent.SaveLubeOilComponentGradeMappingReq()
                    {
                        PtrId = _ptrId,
                        VesId = _vesselId
                    }
                };

                // The old steps hold the previous shared data, so they are cleaned and replaced by
                // steps built around the object just created.
                if (Steps is not null)
                {
                    Steps.Cleanup();
                    Steps.AddRange(CreateItems(NavigationContext));
                    RaisePropertyChanged(() => Steps);
                }

                CurrentStep = Steps.FirstOrDefault();
                CurrentStep.IsSelected = true;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds the two steps in order, select grades then map consumables, both holding the same
        /// SharedData instance; with no shared data it returns an empty list. The step fields are
        /// kept so Cleanup can clean them.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<LubeOilSetupSharedData>> CreateItems(INavigationContext navigationContext)
        {
            List<WizardStepViewModel<LubeOilSetupSharedData>> steps = new List<WizardStepViewModel<LubeOilSetupSharedData>>();

            if (SharedData is not null)
            {
                _selectGradesStep = new LubeOilSelectGradesWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData);

                _mapConsumablesStep = new LubeOilMapConsumablesWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData);

                steps.Add(_selectGradesStep);
                steps.Add(_mapConsumablesStep);
            }

            return steps;
        }
        protected override async Task Finish()
        {
            // Unless the shared data, its request and the component id are all present, nothing
            // happens: no save, no alert and no close.
            if (SharedData is not null && SharedData.SaveLubeOilMapGradesRequest is not null && _ptrId is not null)
            {
                AddIsBusy();

                UpdateResponse<bool> response = null;
                try
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    // The request includes the inventory list appended by the consumables step's
                    // GoNext.
                    response = await VMService.DataService.VesselPMSService.SaveLubeOilComponentGradeMapping(SharedData.SaveLubeOilMapGradesRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves response null and counts as a failure, as does a false
                // Result.
                if (response is not null && response.Result)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Grades mapped successfully.");
                    if (_saveAction is not null)
                    {
                        _saveAction.Invoke();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Grade mapping failed.");
                }

                // Runs after either alert, so the wizard closes whether the save succeeded or not.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Copies the ids and callback; a null parameter leaves the earlier values in place.
        /// </summary>
        private void ExtractParameter(PMSNavigationParameter parameter)
        {
            if (parameter is not null)
            {
                _vesselId = parameter.VesselId;
                _ptrId = parameter.PtrId;
                _saveAction = parameter.SaveAction;
            }
        }
        /// <summary>
        /// The header view model is created once and reused across refreshes; only its vessel id is
        /// reset before reloading.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            _vesselHeaderDetail.VesselId = _vesselId;

            await _vesselHeaderDetail.RefreshDetail();
        }

        private async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // Both ids are needed; if either is blank no request is made and the result stays
                // an empty list.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_ptrId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _ptrId,
                        SystemAreaId = null
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentHierarchy is not null && componentHierarchy.Any())
            {
                // Sorted by Index from highest to lowest before wrapping: entries with Index 0, 1
                // and 2 end up as 2, 1, 0. An empty or failed result sets the field to null rather
                // than to an empty list.
                _componentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.OrderByDescending(sya => sya.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
            }
            else
            {
                _componentHierarchy = null;
            }
        }

        private async Task GetComponentDetails(CancellationToken token)
        {
            Contracts.Custom.PlannedMaintenance.ComponentMain componentDetail = null;
            // Nested inside the busy marker that RefreshAsync already holds.
            AddIsBusy();
            try
            {

                if (!string.IsNullOrWhiteSpace(_ptrId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentDetailForEdit(_ptrId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on every completion and balances the AddIsBusy at the start of this
                // method.
                RemoveIsBusy();
            }

            // When no id was given, the call was cancelled or nothing came back, an empty view
            // model bound only to the context is used, so ComponentDetails is not left null.
            if (componentDetail is not null)
            {
                _componentDetails = new ComponentMainViewModel(componentDetail, NavigationContext);
            }
            else
            {
                _componentDetails = new ComponentMainViewModel(NavigationContext);
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {

            // The steps are cleaned first, and the shared data last, just before the base.
            if (_selectGradesStep is not null)
            {
                _selectGradesStep.Cleanup();
                _selectGradesStep = null;
            }
            if (_mapConsumablesStep is not null)
            {
                _mapConsumablesStep.Cleanup();
                _mapConsumablesStep = null;
            }
            if (_vesselHeaderDetail is not null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy is not null)
            {
                _componentHierarchy = null;
            }
            if (_componentDetails is not null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (SharedData is not null)
            {
                SharedData.Cleanup();
                SharedData = null;
            }
            base.Cleanup();
        }
        #endregion
    }


}
