/*
 * Loads and acts on the fleets of one fleet kind, chosen by the FleetType given at construction or
 * later through SetFilters. Refresh picks the service call for that kind and fills the list from
 * the stored name, owner id and active filters. Edit and Map User are gated twice by per-kind
 * security keys, once in the context menu and once in the command checks. Each kind uses the same
 * key in both places for Map User, and Office, User, Client, Technical and Payroll do so for Edit.
 * ExecuteEdit opens the matching editor dialog, and MapUser navigates to the user mapping screen
 * for the selected fleet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Security;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Security.ViewModel.Fleet
{
    public class FleetCollectionViewModel : BaseEntityCollection<FleetDetailViewModel>
    {
        /// <summary>
        /// Decides which service Refresh calls, which editor ExecuteEdit opens and which keys gate
        /// the commands; SetFilters can replace it after construction.
        /// </summary>
        protected FleetType _fleetType;

        /// <summary>
        /// Owner id, sent to the service as OfficeId, UserId or ClientId depending on the fleet
        /// kind; the accounts managers and claims managers calls do not send it.
        /// </summary>
        protected string _fleetTypeId;

        /// <summary>
        /// Fleet name filter, sent in every search request.
        /// </summary>
        protected string _fleetDescription;

        /// <summary>
        /// Active filter; null is passed through to the request unchanged.
        /// </summary>
        protected bool? _isActive;

        #region Command

        private RelayCommand _mapUserCommand;

        public RelayCommand MapUserCommand
        {
            // The command is created on first access; until then RaiseCommandChanges skips it.
            get { return _mapUserCommand ?? (_mapUserCommand = new RelayCommand(MapUser, CanMapUser)); }
        }

        #endregion

        #region Constructor
        public FleetCollectionViewModel(INavigationContext navigationContext, FleetType fleetType) : base(navigationContext)
        {
            _fleetType = fleetType;
        }
        #endregion

        protected virtual bool CanMapUser()
        {
            // Each branch needs both the fleet kind and its key's permission. If the key is
            // denied, the chain falls through to later branches, none of which match that kind,
            // and ends at false. Accounts managers need no key. User, UsersFleet, Request and any
            // other kind return false.
            if (_fleetType == FleetType.Office && VMService.ModuleService.GetSecurityKey("Security", "2645FE9B-252A-4177-A3F9-3026BE30E833").Permission)
            {
                return SelectedItem != null;
            }
            else if (_fleetType == FleetType.Client && VMService.ModuleService.GetSecurityKey("Security", "53E44DDB-E97C-47EE-8C2B-88FAA1672D2A").Permission)
            {
                return SelectedItem != null;
            }
            else if (_fleetType == FleetType.Technical && VMService.ModuleService.GetSecurityKey("Security", "727A9E42-BBB6-4C74-A55C-34B5CE7DA39B").Permission)
            {
                return SelectedItem != null;
            }
            else if (_fleetType == FleetType.Payroll && VMService.ModuleService.GetSecurityKey("Security", "5EAA8823-290B-403D-A8AB-49F69098A743").Permission)
            {
                return SelectedItem != null;
            }
            else if (_fleetType == FleetType.ClaimsManagers && VMService.ModuleService.GetSecurityKey("Security", "E157F931-B210-41F2-8315-875A8407F2A2").Permission)
            {
                return SelectedItem != null;
            }
            else if (_fleetType == FleetType.AccountsManagers)
            {
                return SelectedItem != null;
            }

            return false;
        }

        /// <summary>
        /// Reads the fleet kind held when it runs; an entry is added only when its kind matches and
        /// its key grants permission, so the menu can come back empty.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menu = new List<MenuItem>();

            ////Allows edit fleet
            if (((_fleetType == FleetType.Technical && VMService.ModuleService.GetSecurityKey("Security", "275EF206-D7F5-483D-A5C8-37DF8684DEB7").Permission)
                || (_fleetType == FleetType.Office && VMService.ModuleService.GetSecurityKey("Security", "3E0668EF-1CC2-4507-9F28-FAC0AB090200").Permission)
                || (_fleetType == FleetType.User && VMService.ModuleService.GetSecurityKey("Security", "E238AA19-1BD4-4AC2-9FFE-393ABD1EE4CF").Permission)
                || (_fleetType == FleetType.Client && VMService.ModuleService.GetSecurityKey("Security", "968FBFED-E95A-4F44-8062-96DE992454BC").Permission)
                || (_fleetType == FleetType.Payroll && VMService.ModuleService.GetSecurityKey("Security", "B6C2F8AF-4FCE-4FEF-93D7-F22CE2598BE7").Permission)
                || _fleetType == FleetType.AccountsManagers))
            {
                // Accounts managers get Edit without a key check; claims managers get no Edit
                // entry here.
                menu.Add(new MenuItem { Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry") });
            }

            ////Allows map user
            if (((_fleetType == FleetType.Technical && VMService.ModuleService.GetSecurityKey("Security", "727A9E42-BBB6-4C74-A55C-34B5CE7DA39B").Permission)
                || (_fleetType == FleetType.Office && VMService.ModuleService.GetSecurityKey("Security", "2645FE9B-252A-4177-A3F9-3026BE30E833").Permission)
                || (_fleetType == FleetType.Client && VMService.ModuleService.GetSecurityKey("Security", "53E44DDB-E97C-47EE-8C2B-88FAA1672D2A").Permission)
                || (_fleetType == FleetType.Payroll && VMService.ModuleService.GetSecurityKey("Security", "5EAA8823-290B-403D-A8AB-49F69098A743").Permission)
                || (_fleetType == FleetType.ClaimsManagers && VMService.ModuleService.GetSecurityKey("Security", "E157F931-B210-41F2-8315-875A8407F2A2").Permission)
                || _fleetType == FleetType.AccountsManagers) && _fleetType != FleetType.User)
            {
                // The User kind never gets this entry.
                menu.Add(new MenuItem { Label = "Map User", Command = MapUserCommand, Icon = new ResourceIcon("MapGeometry") });
            }

            return menu;
        }

        protected override async Task Refresh(CancellationToken token)
        {
            // Stays null for kinds with no branch below, such as UsersFleet or Request, and then
            // nothing is added.
            List<FleetDetail> fleetList = null;

            if (_fleetType == FleetType.Office)
            {
                fleetList = await VMService.DataService.VesselServiceCoreAPI.GetOfficeFleets(new GetOfficeFleetsRequest { FleetName = _fleetDescription, OfficeId = _fleetTypeId, IsActive = _isActive }, token);
            }
            else if (_fleetType == FleetType.User)
            {
                fleetList = await VMService.DataService.VesselServiceCoreAPI.GetUserFleets(new GetUserFleetsRequest { FleetName = _fleetDescription, UserId = _fleetTypeId, IsActive = _isActive }, token);
            }
            else if (_fleetType == FleetType.Client)
            {
                fleetList = await VMService.DataService.VesselServiceCoreAPI.GetClientFleets(new GetClientFleetsRequest { FleetName = _fleetDescription, ClientId = _fleetTypeId, IsActive = _isActive }, token);
            }
            else if (_fleetType == FleetType.Technical)
            {
                // Technical and payroll lists send the owner id as OfficeId, like the office list.
                fleetList = await VMService.DataService.VesselServiceCoreAPI.GetTechnicalFleetList(new GetTechnicalFleetListRequest { FleetName = _fleetDescription, OfficeId = _fleetTypeId, IsActive = _isActive }, token);
            }
            else if (_fleetType == FleetType.Payroll)
            {
                fleetList = await VMService.DataService.VesselServiceCoreAPI.GetPayrollFleetList(new GetPayrollFleetListRequest { FleetName = _fleetDescription, OfficeId = _fleetTypeId, IsActive = _isActive }, token);
            }
            else if (_fleetType == FleetType.AccountsManagers)
            {
                // Accounts managers send no owner id at all.
                fleetList = await VMService.DataService.VesselServiceCoreAPI.GetAccountsFleetList(new GetAccountsFleetListRequest { FleetName = _fleetDescription, IsActive = _isActive }, token);
            }
            else if (_fleetType == FleetType.ClaimsManagers)
            {
                // Claims managers go through the general fleet search, with the kind set inside
                // the request.
                fleetList = await VMService.DataService.VesselServiceCoreAPI.GetFleetList(new FleetSearchRequest { FleetName = _fleetDescription, FleetType = FleetType.ClaimsManagers, IsActive = _isActive }, token);
            }

            // A null or empty result leaves the list untouched; each FleetDetail is wrapped in its
            // own FleetDetailViewModel.
            if (fleetList != null && fleetList.Any())
            {
                AddRange(fleetList.Select(x => new FleetDetailViewModel(x, NavigationContext)).ToList());
            }

            // Runs even when nothing came back, so the Edit and Map User enablement is
            // re-evaluated after every load.
            IsInitialLoad = false;

            RaiseCommandChanges();
        }

        #region CanMethods

        /// <summary>
        /// Follows the same pattern as CanMapUser but with the edit keys: the selection is only
        /// tested once the kind's key grants permission. Claims managers here use the same key as
        /// their Map User check.
        /// </summary>
        protected override bool CanEdit()
        {
            if (_fleetType == FleetType.Office && VMService.ModuleService.GetSecurityKey("Security", "3E0668EF-1CC2-4507-9F28-FAC0AB090200").Permission)
            {
                return SelectedItem != null;
            }
            else if (_fleetType == FleetType.User && VMService.ModuleService.GetSecurityKey("Security", "E238AA19-1BD4-4AC2-9FFE-393ABD1EE4CF").Permission)
            {
                return SelectedItem != null;
            }
            else if (_fleetType == FleetType.Client && VMService.ModuleService.GetSecurityKey("Security", "968FBFED-E95A-4F44-8062-96DE992454BC").Permission)
            {
                return SelectedItem != null;
            }
            else if (_fleetType == FleetType.Technical && VMService.ModuleService.GetSecurityKey("Security", "275EF206-D7F5-483D-A5C8-37DF8684DEB7").Permission)
            {
                return SelectedItem != null;
            }
            else if (_fleetType == FleetType.Payroll && VMService.ModuleService.GetSecurityKey("Security", "B6C2F8AF-4FCE-4FEF-93D7-F22CE2598BE7").Permission)
            {
                return SelectedItem != null;
            }
            else if (_fleetType == FleetType.ClaimsManagers && VMService.ModuleService.GetSecurityKey("Security", "E157F931-B210-41F2-8315-875A8407F2A2").Permission)
            {
                return SelectedItem != null;
            }
            else if (_fleetType == FleetType.AccountsManagers || _fleetType == FleetType.UsersFleet || _fleetType == FleetType.Request)
            {
                return SelectedItem != null;
            }
            // Any unhandled type, or a denied key, disables Edit. The accounts and fund request
            // tabs (UsersFleet, Request) offer Edit only under their own keys.
            return false;
        }
        #endregion

        /// <summary>
        /// Opens the editor of the list's fleet kind with the keys it reads; a save there reloads
        /// this list. Claims managers fleets have no editor.
        /// </summary>
        protected override void ExecuteEdit(FleetDetailViewModel item)
        {
            // SelectedId carries the fleet's FleetIdentifier for every editor; extra keys are
            // added below for some kinds.
            var parameters = new Dictionary<string, object> { { "SelectedId", item.FleetIdentifier }, { "Action", new Action(Refresh) } };
            string viewName = null;
            if (_fleetType == FleetType.Office)
            {
                viewName = "AddEditFleetView";
            }
            else if (_fleetType == FleetType.User)
            {
                viewName = "AddEditUserFleetView";
                // The user fleet editor also receives the owning user's id.
                parameters.Add("SelectedUserId", item.UserId);
            }
            else if (_fleetType == FleetType.Client)
            {
                viewName = "AddEditFleetClientView";
            }
            else if (_fleetType == FleetType.Technical)
            {
                viewName = "AddEditTechnicalFleetView";
            }
            else if (_fleetType == FleetType.Request)
            {
                viewName = "AddEditFundRequestFleetView";
                // Fund request lists hand the editor FundRequestFleet rather than their own kind.
                parameters.Add("FleetType", FleetType.FundRequestFleet);
            }
            else if (_fleetType == FleetType.Payroll || _fleetType == FleetType.AccountsManagers || _fleetType == FleetType.UsersFleet)
            {
                // The payroll editor saves an accounts fleet when handed AccountsFleet.
                viewName = "AddEditPayrollFleetView";
                // For example, Payroll passes Payroll, while AccountsManagers and UsersFleet both
                // pass AccountsFleet.
                parameters.Add("FleetType", _fleetType == FleetType.Payroll ? FleetType.Payroll : FleetType.AccountsFleet);
            }

            // Any kind without a branch above leaves viewName null, and no dialog opens.
            if (viewName != null)
            {
                VMService.DialogService.ShowInContext("Security", viewName, parameters, NavigationContext);
            }
        }

        protected override void RaiseCommandChanges()
        {
            // Testing the field rather than the property avoids creating the command just to raise
            // its event.
            if (_mapUserCommand != null) MapUserCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Only stores the filters, and nothing reloads until Refresh runs. A new fleetType also
        /// changes which keys CanEdit and CanMapUser test.
        /// </summary>
        public void SetFilters(FleetType fleetType, string fleetDescription, string fleetTypeId, bool? isActive)
        {
            _isActive = isActive;
            _fleetType = fleetType;
            _fleetDescription = fleetDescription;
            _fleetTypeId = fleetTypeId;
        }

        private void MapUser()
        {
            // Rechecks permission and selection at run time, which also ensures SelectedItem is
            // non-null for the call below.
            if (CanMapUser())
            {
                VMService.ModuleNavigationService.Security.SecurityNavigateMapUserToFleet(NavigationContext, SelectedItem.FleetIdentifier, SelectedItem.FleetName, SelectedItem.DepartmentId);
            }
        }

        public override void Cleanup()
        {
            // Drops the cached command; a later access to MapUserCommand builds a new one.
            _mapUserCommand = null;

            base.Cleanup();
        }
    }
}
