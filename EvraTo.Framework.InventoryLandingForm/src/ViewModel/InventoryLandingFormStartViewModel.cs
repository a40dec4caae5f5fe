/*
 * Builds a start parameter for a list-detail landing form screen and passes it to the base class
 * refresh, which drives the side list and detail view models that the two factory overrides
 * create. RefreshAsync first normalizes its argument through ParameterTransform. In vessel view it
 * takes the vessel id from the module service and awaits a vessel header lookup to get the display
 * name; otherwise it copies the fields of the transformed parameter. The lookup uses the base busy
 * counter and cancellation token. Cleanup drops the stored parameter before the base cleanup runs.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel
{
    public class InventoryLandingFormStartViewModel : ListDetailViewModel<LandingFormDetailResponseViewModel>
    {
        /// <summary>
        /// The last parameter built. It is kept when a later refresh builds none, and it is set to
        /// null in Cleanup.
        /// </summary>
        private LandingFormNavigationParameter _startParameter;
        /// <summary>
        /// Set only by GetVesselHeaderDetail. It keeps its earlier value when a lookup is skipped,
        /// cancelled or returns nothing.
        /// </summary>
        string _vesselName;
        string _vesselId;
        public InventoryLandingFormStartViewModel() : base("Landing Form",
                                                           "Landing Form View",
                                                           new ResourceIcon("LandingFormGeometry"))
        {
        }
        public async override Task RefreshAsync(object parameter)
        {
            // Transform returns null for any argument that is neither a string nor a
            // LandingFormNavigationParameter, so the code below must allow for a null param.
            var param = ViewModelLocator.ParameterTransform.Transform(parameter);
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    // The lookup is awaited before the parameter is built so that DisplayText
                    // below carries the fetched name rather than a stale one.
                    await GetVesselHeaderDetail();
                    _startParameter = new LandingFormNavigationParameter()
                    {
                        VesselId = _vesselId,
                        LandingItems = param?.LandingItems,
                        SelectedVessel = new UserMenuItem
                        {
                            Identifier = VMService.ModuleService.VesselDetails.VesselId,
                            UserMenuItemType = UserMenuItemType.VslView,
                            DisplayText = _vesselName
                        },
                        LfdId = param?.LfdId,
                        IsNavigationFromDifferentView = param != null ? param.IsNavigationFromDifferentView : default,
                    };
                }
            }
            else
            {
                // When param is null, _startParameter stays as the previous refresh left it, or
                // null on the first refresh.
                if (param != null)
                {
                    _startParameter = new LandingFormNavigationParameter()
                    {
                        VesselId = param.VesselId,
                        SelectedVessel = param.SelectedVessel,
                        LandingItems = param.LandingItems,
                        LfdId = param.LfdId,
                        IsNavigationFromDifferentView = param.IsNavigationFromDifferentView,
                        SearchText = param.SearchText,
                        IsAllTypeSelected = param.IsAllTypeSelected,
                        IsAllStatusSelected = param.IsAllStatusSelected,
                        GetLandingFormsWithPort = param.GetLandingFormsWithPort,
                        GetLandingFormsWithoutPort = param.GetLandingFormsWithoutPort
                    };
                }
            }           
            RaiseCommandChanges();
            // Calling base.Refresh runs the base implementation directly, skipping the empty
            // override below, so a refresh that builds no parameter still passes along the old
            // _startParameter.
            base.Refresh(_startParameter);
        }

        /// <summary>
        /// The side list starts from the start parameter that RefreshAsync builds, not from the raw argument.
        /// </summary>
        protected override void Refresh(object parameter)
        {
        }

        protected override INavigationChildCollection CreateSideList() => new InventoryLandingFormStartItemsViewModel(base.NavigationContext, ID);
        protected override INavigationChild CreateDetail() => new InventoryLandingFormStartItemViewModel(base.NavigationContext, ID);

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }
        private async Task GetVesselHeaderDetail()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so each lookup runs
            // under a fresh token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            VesselPreview vesselDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // This call is in finally so it balances AddIsBusy even when the service call
                // throws or is cancelled.
                RemoveIsBusy();
            }
            // After a cancellation, or when _vesselId is blank, vesselDetail is still null, so the
            // name is left unchanged.
            if (vesselDetail != null)
            {
                _vesselName = vesselDetail.Name;
            }
        }

        public override void Cleanup()
        {
            if (_startParameter != null)
            {
                // Clearing the parameter means a refresh after cleanup in non-vessel view with no
                // argument passes null to the base refresh.
                _startParameter = null;
            }
            base.Cleanup();
        }
    }
}
