/*
 * Root list and detail view model of the PC inventory module. Refresh turns the incoming
 * navigation parameter into a dictionary, builds a new PcInventoryStartParameter around an empty
 * vessel menu item, and hands that to the base refresh instead of the raw parameter. In vessel
 * view the vessel comes from the module service's current vessel details and three flags are read
 * from the dictionary. Otherwise the vessel, PC id, search text and device-type flag all come from
 * the dictionary, and the selected vessel is also pushed straight to the detail pane.
 * CreateSideList and CreateDetail supply the list and detail view models, and Cleanup releases the
 * start parameter.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.PCInventory.ViewModel.Data;

namespace EvraTo.Framework.PCInventory.ViewModel.Start
{
    public class PcInventoryStartViewModel : ListDetailViewModel<PcInventorySummaryViewModel>
    {
        #region Private Members
        /// <summary>
        /// Rebuilt from scratch on every Refresh, so values from an earlier navigation do not carry
        /// over.
        /// </summary>
        private PcInventoryStartParameter _startParameter;
        /// <summary>
        /// Set only in the non-vessel branch of Refresh, from the dictionary.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        #endregion

        public PcInventoryStartViewModel() : base("PC Inventory", "PC Inventory",
            new ResourceIcon("InvoiceGeometry"))
        {
            
        }

        /// <summary>
        /// A null parameter skips the transform and leaves param null, so no dictionary values are
        /// applied.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> param = null;
            if(parameter!=null)
                 param = PCInventoryViewModelLocator.ParameterTransform.Transform(parameter);

            _startParameter = new PcInventoryStartParameter
            {
                SelectedVessel = new UserMenuItem()
            };
            if (IsVesselView)
            {
                // Without current vessel details or with a blank VesselId, SelectedVessel stays an
                // empty menu item and every flag keeps its default.
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _startParameter.SelectedVessel.Identifier = VMService.ModuleService.VesselDetails.VesselId;
                    _startParameter.SelectedVessel.UserMenuItemType = UserMenuItemType.Vessel;
                    if (param != null)
                    {
                        _startParameter.IsFromVesselDashboard = param.ContainsKey("IsFromVesselDashboard") ? (bool)param["IsFromVesselDashboard"] : false;
                        // Like the other keys, a missing IsVesselClickedKey falls back to false;
                        // a non-bool value throws InvalidCastException.
                        _startParameter.IsVesselclicked = param.ContainsKey("IsVesselClickedKey") ? (bool)param["IsVesselClickedKey"] : false;
                        _startParameter.AutoScan = param.ContainsKey("ScanPC") ? (bool)param["ScanPC"] : false;
                    }
                }
            }
            else
            {
                if (param != null)
                {

                    // Unlike the optional keys, VesselName and VesselId are read without a
                    // ContainsKey check, so a missing key throws KeyNotFoundException; a null
                    // value becomes an empty string through Convert.ToString. The chained
                    // assignment stores each value both in the field and on the menu item.
                    _startParameter.SelectedVessel.DisplayText = _vesselName = Convert.ToString(param["VesselName"]);
                    _startParameter.SelectedVessel.Identifier = _vesselId = Convert.ToString(param["VesselId"]);
                    _startParameter.SelectedVessel.UserMenuItemType = UserMenuItemType.Vessel;
                    _startParameter.IsFromVesselDashboard = param.ContainsKey("IsFromVesselDashboard") ? (bool)param["IsFromVesselDashboard"] : false;
                    _startParameter.IsVesselclicked = param.ContainsKey("IsVesselClickedKey") ? (bool)param["IsVesselClickedKey"] : false;
                    // A missing PciId or SearchText gives null; a present value must be a string
                    // or null, or the cast throws InvalidCastException.
                    _startParameter.PciId = param.ContainsKey("PciId") ? (string)param["PciId"] : null;
                    _startParameter.SearchText = param.ContainsKey("SearchText")?(string)param["SearchText"]: null;
                    // Convert.ToBoolean accepts a boxed bool or a "True"/"False" string in any
                    // case, so "true" gives true, while a missing key or a null value gives false.
                    _startParameter.IsAllDeviceSelected = Convert.ToBoolean(param.ContainsKey("IsSelectAllType") ? param["IsSelectAllType"] : false);
                }

                ((PcInventoryStartItemViewModel)Detail).SelectedVessel = _startParameter.SelectedVessel;
            }

            // The base receives the typed start parameter, not the original navigation object.
            base.Refresh(_startParameter);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new PcInventoryStartItemsViewModel(NavigationContext);
        }

        /// <summary>
        /// Refresh casts Detail to PcInventoryStartItemViewModel, so this factory must keep
        /// returning that type.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new PcInventoryStartItemViewModel(NavigationContext);
        }

        /// <summary>
        /// The start parameter is cleaned up before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if(_startParameter!=null)
            {
                _startParameter.Cleanup();
                _startParameter = null;
            }
            base.Cleanup();
        }
    }
}
