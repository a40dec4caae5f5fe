/*
 * Holds the menu item chosen for the logbook setup filter and lets a subscriber listen through
 * FilterChanged. In vessel view, the constructor pre-fills a Vessel-type item from the module's
 * vessel details without a display text. SetVesselName later loads the vessel header and fills
 * that text in.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement.LogbookSetup
{
    public class LogbookSetupStartParameter : BaseViewModel
    {
        public Action FilterChanged;

        private UserMenuItem _menuItem;

        public UserMenuItem MenuItem
        {
            get => _menuItem;
            set
            {
                // OnMenuItemChanged runs only when Set reports an actual change.
                if (Set(() => MenuItem, ref _menuItem, value)) OnMenuItemChanged();
            }
        }


        public LogbookSetupStartParameter(INavigationContext context) : base(context)
        {
            SetVesselIfVesselView();
        }

        private void SetVesselIfVesselView()
        {
            if (IsVesselView && VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
            {
                // Writes the field directly, bypassing the setter, so no change notification fires
                // during construction.
                _menuItem = new UserMenuItem()
                {
                    Identifier = VMService.ModuleService.VesselDetails.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }
        }

        public async Task SetVesselName()
        {
            AddIsBusy();

            DataServices.Shared.Contracts.Vessel.VesselPreview vesselDetail = null;

            // Each call gets a fresh cancellation token from the base class.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // Reads the vessel id from the module's vessel details, not from _menuItem. A
                // cancelled call is swallowed and leaves vesselDetail null.
                vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(VMService.ModuleService.VesselDetails.VesselId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // The name is applied only after a successful load and only if a menu item exists.
            // DisplayText is set on the item itself, so the MenuItem setter does not run.
            if (vesselDetail != null && _menuItem != null)
                _menuItem.DisplayText = vesselDetail.Name;
        }

        private void RaiseFilterChanged()
        {
            if (FilterChanged != null) FilterChanged();
        }

        private void OnMenuItemChanged()
        {
        }

        public override void Cleanup()
        {
            // Subscribers such as the side filter are detached before the menu item is reset.
            FilterChanged = null;

            MenuItem = null;

            base.Cleanup();
        }
    }
}
