/*
 * Runs the merge purchase basket wizard. RefreshAsync reads a PMSNavigationParameter, loads the
 * vessel header, component hierarchy and component details concurrently, builds a new shared
 * request with the vessel and component ids, and then creates two steps (component selection, then
 * spares) that all share that request. The order matters: the loaders read the ids set by
 * ExtractNavigationParameters, and the steps copy the loaded fields when they are created. Finish
 * starts the merge call; when it reports changed records, the wizard shows an info alert, invokes
 * OnPurchaseBasketItemsMerged with the component id, clears all dirty flags and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PurchaseBasket
{
    public class MergePurchaseBasketItemViewModel : WizardViewModel<MergePurchaseBasketRequestViewModel>
    {
        #region [  Local variables  ]
        string _vesselId;
        string _componentId;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        ComponentSearchResponseViewModel _componentDetail;
        
        PMSNavigationParameter _navigationParameter;
        MergePurchaseBasketRequestViewModel _sharedObject;
        #endregion

        #region [  Properties  ]
        public MergePurchaseBasketRequestViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        /// <summary>
        /// Callback copied from the navigation parameter; it receives the wizard's component id
        /// after a successful merge.
        /// </summary>
        public Action<string> OnPurchaseBasketItemsMerged;

        #endregion
        public MergePurchaseBasketItemViewModel() : base("Merge Purchase Basket Items", "Merge Purchase Basket Items", null)
        {
            if (IsInDesignMode)
            {
                
            }
        }

        #region [  Methods  ]
        public override async Task RefreshAsync(
         object parameter)
        {
            // Must run first, because every loader below reads _vesselId and _componentId.
            ExtractNavigationParameters(parameter);
            // Awaited before CreateItems so the steps are built with the loaded header, hierarchy
            // and detail rather than nulls.
            await GetWizardHeaderDataAsync();
            // A new request is created on every refresh, so selections from an earlier run are
            // dropped.
            SharedData = new MergePurchaseBasketRequestViewModel(NavigationContext)
            {
                VesselId = _vesselId,
                ComponentId = _componentId
            };
            SharedData.SetStartMarkDirty();
            // With Steps null, no steps are built and CurrentStep is left unset.
            if (Steps != null)
            {
                Steps.Clear();
                Steps.AddRange(CreateItems(NavigationContext));

                RaisePropertyChanged(() => Steps);

                // CreateItems always returns the component step first, so that step is the one
                // selected.
                CurrentStep = Steps.FirstOrDefault();
                CurrentStep.IsSelected = true;
            }
        }

        protected override IEnumerable<WizardStepViewModel<MergePurchaseBasketRequestViewModel>> CreateItems(
            INavigationContext navigationContext)
        {
            // Both steps receive the same navigation parameter, command callback and SharedData,
            // plus references to the same hierarchy, detail and header objects. Loads that run
            // after this point do not reach the steps.
            var _steps = new List<WizardStepViewModel<MergePurchaseBasketRequestViewModel>>()
            {
                new MergePurchaseBasketComponentStepViewModel(NavigationContext, _navigationParameter, this.RaiseCommandChanges, SharedData)
                {
                    ComponentHierarchy = _componentHierarchy,
                    ComponentDetail = _componentDetail,
                    VesselHeaderDetail = _vesselHeaderDetail
                },
                new MergePurchaseBasketSparesStepViewModel(NavigationContext, _navigationParameter, this.RaiseCommandChanges, SharedData)
                {
                    ComponentHierarchy = _componentHierarchy,
                    ComponentDetail = _componentDetail,
                    VesselHeaderDetail = _vesselHeaderDetail
                }

            };
            return _steps;
        }

        protected override Task Finish()
        {
            // The merge is started without awaiting, so the returned completed task lets Finish
            // end before the service answers; closing happens later inside
            // MergePurchaseBasketItem.
            var _ = MergePurchaseBasketItem();
            return Task.FromResult<dynamic>(null);
        }

        public override void PrepareCancel()
        {
            // Clears the dirty flags on the request, the steps, the wizard and the navigation
            // context.
            ClearDirty();
        }

        public override bool CanClose()
        {
            // The wizard never blocks closing.
            return true;
        }

        void ExtractNavigationParameters(object parameter)
        {
            // A null parameter, or one of another type, leaves the ids and callback from the
            // previous refresh in place.
            _navigationParameter = parameter as PMSNavigationParameter;

            if (_navigationParameter != null)
            {
                _vesselId = _navigationParameter.VesselId;
                _componentId = _navigationParameter.ComponentId;
                OnPurchaseBasketItemsMerged = _navigationParameter.OnPurchaseBasketItemsMerged;
            }
        }

        async Task GetWizardHeaderDataAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var cancellationToken = CreateCurrentCancelationToken();

            try
            {
                // The three loads run at the same time; only the hierarchy and detail loads
                // receive the token. Each one writes to its own field.
                await Task.WhenAll(
                   GetVesselHeaderDetail(),
                   GetComponentHierarchy(cancellationToken),
                   GetComponentDetails(cancellationToken)
                );
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes, with only its
            // vessel id updated.
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            _vesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await _vesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        //Get Component Hierarchy
        async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                // Both ids are required; when either is blank, the empty default list leaves
                // _componentHierarchy unchanged.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                _componentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorted by Index from highest to lowest; indexes 0, 1, 2 become 2, 1, 0.
                _componentHierarchy = _componentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
        }

        //Get Component details
        async Task GetComponentDetails(CancellationToken cancelToken)
        {
            ComponentSearchResponse componentDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // A null or cancelled result keeps any earlier _componentDetail.
            if (componentDetail != null)
            {
                _componentDetail = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        // Merge Purchase Basket Item
        async Task MergePurchaseBasketItem()
        {
            UpdateResponse<bool> response = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Without SharedData or its Entity no call is made, response stays null, and the
                // wizard stays open with no message.
                if (SharedData != null && SharedData.Entity != null)
                {
                    response = await VMService.DataService.VesselPMSService.MergePurchaseBasketItem(SharedData.Entity, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Zero records affected, or a cancelled call, gives no alert, no callback and no
            // close.
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Purchase basket items merged successfully.");
                if (OnPurchaseBasketItemsMerged != null)
                    OnPurchaseBasketItemsMerged(_componentId);
                // Dirty flags are cleared before CloseAfterSave, so the close sees no pending
                // changes.
                ClearDirty();
                CloseAfterSave();
            }
        }

        void ClearDirty()
        {
            // Step flags are cleared only when SharedData exists; the wizard and navigation
            // context flags are cleared in either case.
            if (SharedData != null)
            {
                SharedData.ClearIsDirty();

                foreach (var item in Steps)
                {
                    item.ClearIsDirty();
                }
            }

            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        //Cleanup
        public override void Cleanup()
        {
            // The header, hierarchy and detail objects are also held by the steps, so cleaning
            // them here affects the steps too.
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
