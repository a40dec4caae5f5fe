/*
 * Lets the user choose a vessel filter in two ways: a tree of fleet and vessel menu items, or a
 * vessel lookup control. Initialise must run first to build both. When the tree signals it is
 * initialised, an async step rewrites its office node and adds another node. A choice in either
 * control sets SelectedVesselFilter, clears the other control's selection and raises a filter
 * change.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PositionList.ViewModel.Start
{
    public class VesselSideListFilterViewModel : SideListFilterViewModel
    {
        public VesselSideListFilterViewModel(INavigationContext navigationContext, Action filterAction)
            : base(navigationContext, filterAction)
        {
        }

        /// <summary>
        /// Design-time constructor; it sets up nothing.
        /// </summary>
        public VesselSideListFilterViewModel()
        {
            if (IsInDesignMode)
            {
            }
        }

        public override void Initialise()
        {
            AddIsBusy();

            Vessels = new VesselFilters(NavigationContext, true, new[] { UserMenuItemType.Fleet, UserMenuItemType.Vessel });
            // Handlers are attached before Initialise is called, so events raised during that call
            // are seen.
            Vessels.Initialised += VesselTreeInitialised;
            Vessels.ValueChanged += Vessels_ValueChanged;
            Vessels.Initialise();

            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            RemoveIsBusy();
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The task is not awaited; this handler returns at once while the async work keeps its
            // own busy state until its finally block.
            VesselTreeInitialisedAsync();
        }

        private async System.Threading.Tasks.Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();

            try
            {
                // The office node is replaced synchronously before the awaited fetch of the extra
                // tree node.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void Vessels_ValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            // A change without a selected entity, such as a deselection, leaves
            // SelectedVesselFilter as it was and raises nothing.
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                SelectedVesselFilter = Vessels.SelectedItem.Entity;

                if (VesselLookup != null && VesselLookup.SelectedItem != null)
                {
                    // If clearing this selection calls the lookup callback, that callback's null
                    // check stops it from overwriting the filter just set.
                    VesselLookup.SelectedItem = null;
                }

                RaiseFilterChange();
            }
        }

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // The lookup entity becomes a Vessel-type UserMenuItem, so both sources give
                // SelectedVesselFilter the same shape.
                SelectedVesselFilter = new UserMenuItem
                {
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                };

                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    // The tree item is unselected so only the lookup choice stays active.
                    Vessels.SelectedItem.IsSelected = false;
                }

                RaiseFilterChange();
            }
        }
    }
}
