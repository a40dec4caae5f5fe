/*
 * Lists post-fixture fleets, reusing the base fleet list's Edit and Map User commands, its MapUser
 * navigation and its filter fields. Unlike the base, it checks two fixed security keys, and only
 * when building the context menu. The commands themselves need only a selected fleet, whatever the
 * fleet kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Security.ViewModel.Fleet
{
    public class PFFleetCollectionViewModel : FleetCollectionViewModel
    {
        // Constructors
        public PFFleetCollectionViewModel(INavigationContext navigationContext, FleetType fleetType) : base(navigationContext, fleetType)
        {
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            // Each entry depends only on its own key, not on the fleet kind.
            List<MenuItem> menu = new List<MenuItem>();

            ////Allows edit fleet
            if (VMService.ModuleService.GetSecurityKey("Security", "7A78BA4C-22B3-4CA0-90FC-6EB6271F7C96").Permission)
                menu.Add(new MenuItem { Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry") });

            ////Allows map user
            if (VMService.ModuleService.GetSecurityKey("Security", "38B74FA7-1D0D-44E0-BC5D-CBA1EBC2C8B3").Permission)
                menu.Add(new MenuItem { Label = "Map User", Command = MapUserCommand, Icon = new ResourceIcon("MapGeometry") });

            return menu;
        }

        protected override async Task Refresh(CancellationToken token)
        {
            // Only the name and active filters are sent; the owner id stored by SetFilters is not
            // used.
            PFFleetSearchRequest request = new PFFleetSearchRequest { FleetName = _fleetDescription, IsActive = _isActive };
            var data = await VMService.DataService.SSSharedAPI.GetPostFixtureFleets(request);

            if (data != null && data.Result.Any())
            {
                // Copies five fields into a FleetDetail so the base item view model can be reused;
                // the other FleetDetail fields keep their defaults.
                List<FleetDetail> fleetList = data.Result.Select(d => new FleetDetail { FleetName = d.FleetName, IsActive = d.IsActive, UpdatedBy = d.UpdatedBy, UpdatedOn = d.UpdatedOn, FleetIdentifier = d.FleetIdentifier }).ToList();
                AddRange(fleetList.Select(x => new FleetDetailViewModel(x, NavigationContext)).ToList());
            }
            
            // Runs whether or not any fleets came back.
            IsInitialLoad = false;

            RaiseCommandChanges();
        }

        #region CanMethods

        protected override bool CanEdit()
        {
            // Only a selection is needed here; the key check happens only in the context menu.
            return SelectedItem != null;
        }

        protected override bool CanMapUser()
        {
            // The base MapUser calls this override, so navigation also needs only a selected
            // fleet.
            return SelectedItem != null;
        }

        /// <summary>
        /// Opens the post-fixture fleet editor for the fleet; a save there reloads this list.
        /// </summary>
        protected override void ExecuteEdit(FleetDetailViewModel item)
        {
            // PostFixtureFleet is always passed as the fleet kind, whatever kind the list was
            // built with.
            VMService.DialogService.ShowInContext("Security", "AddEditPostFixtureFleetView", new Dictionary<string, object> { { "SelectedId", item.FleetIdentifier }, { "Action", new Action(Refresh) }, { "FleetType", FleetType.PostFixtureFleet } }, NavigationContext);
        }
        #endregion

    }
}
