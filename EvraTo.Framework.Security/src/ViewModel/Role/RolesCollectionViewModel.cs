/*
 * Lists roles as RoleDetailsViewModel items, filtered by RoleName and IsApplicableForVessel.
 * Refresh sends those filters to the shared API and appends the returned roles with AddRange.
 * Editing opens the role editor dialog and passes it the parameterless Refresh overload as its
 * callback. The map access and map modules commands navigate for the selected role and are enabled
 * only while an item is selected. The context menu offers each action only when the user holds the
 * matching Security module key, and RaiseCommandChanges updates the two map commands along with
 * the base commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Security;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Security.ViewModel.Role
{
    public class RolesCollectionViewModel : BaseEntityCollection<RoleDetailsViewModel>
    {
        #region Properties
        private bool _isVesselView;
        private string _roleName;
        /// <summary>
        /// The value is passed unchanged as LoadOnlyVesselRoles, null included.
        /// </summary>
        private bool? _isApplicableForVessel;

        private RelayCommand _mapAccessCommand;
        private RelayCommand _mapModulesCommand;

        public string RoleName
        {
            get
            {
                return _roleName;
            }
            set
            {
                Set(() => RoleName, ref _roleName, value);
            }
        }

        public bool? IsApplicableForVessel
        {
            get
            {
                return _isApplicableForVessel;
            }
            set
            {
                Set(() => IsApplicableForVessel, ref _isApplicableForVessel, value);
            }
        }

        public RelayCommand MapAccessCommand
        {
            get
            {
                // CanMapAccess is evaluated again each time RaiseCommandChanges calls
                // RaiseCanExecuteChanged on this command.
                return _mapAccessCommand ?? (_mapAccessCommand = new RelayCommand(MapAccess, CanMapAccess));
            }
        }
        public RelayCommand MapModulesCommand
        {
            get
            {
                return _mapModulesCommand ?? (_mapModulesCommand = new RelayCommand(MapModules, CanMapModules));
            }
        }

        #endregion

        #region Constructor
        public RolesCollectionViewModel(INavigationContext context, bool isVeselView)
            : base(context)
        {
            _isVesselView = isVeselView;
        }
        #endregion

        #region Methods
        protected override async Task Refresh(CancellationToken token)
        {
            ReleaseCurrentCancelationToken();
            // The request uses this newly created current token, not the token parameter.
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                var roleList = await VMService.DataService.SSSharedAPI.GetRoleList(new GetRoleListRequest
                {
                    RoleName = RoleName,
                    LoadOnlyVesselRoles = IsApplicableForVessel,
                }, cancelToken);

                // A null or empty result adds nothing. Otherwise each role is wrapped in its own
                // view model that shares this NavigationContext.
                if (roleList != null && roleList.Any())
                {
                    AddRange(roleList.Select(role => new RoleDetailsViewModel(role, NavigationContext)));
                }
            }
            catch (OperationCanceledException)
            {
            }

            // The flag is cleared after the first refresh, even when the request was cancelled.
            if (IsInitialLoad)
                IsInitialLoad = false;
        }

        protected override bool CanEdit()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Opens the role editor for the role; a save there reloads this list.
        /// </summary>
        protected override void ExecuteEdit(RoleDetailsViewModel item)
        {
            // The dialog receives the role identifier under "SelectedId" and the parameterless
            // Refresh overload under "Action".
            VMService.DialogService.ShowInContext("Security", "AddEditRoleView", new Dictionary<string, object> { { "SelectedId", item.RoleIdentifier }, { "Action", new Action(Refresh) } }, NavigationContext);
        }

        protected override void RaiseCommandChanges()
        {

            // Both commands are null until first accessed, and nothing can be bound to them before
            // then.
            if (_mapAccessCommand != null)
            {
                _mapAccessCommand.RaiseCanExecuteChanged();
            }
            if (_mapModulesCommand != null)
            {
                _mapModulesCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> MenuItemList = null;

            MenuItemList = new List<MenuItem>();
            // Each menu item is added only when its key's Permission is true. A user with none of
            // these keys gets an empty list.
            if (VMService.ModuleService.GetSecurityKey("Security", "5DD44368-D429-4A2C-B17F-099E4529EEE7").Permission)
            {
                MenuItemList.Add(new MenuItem()
                {
                    Label = "Edit",
                    Command = EditCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize = 15
                });
            }
            if (VMService.ModuleService.GetSecurityKey("Security", "FAF71F6F-B105-4890-B31D-E9316F2838C9").Permission)
            {
                MenuItemList.Add(new MenuItem()
                {
                    Label = "Map Module Access",
                    Command = MapModulesCommand,
                    Icon = new ResourceIcon("MapGeometry"),
                });
            }
            if (VMService.ModuleService.GetSecurityKey("Security", "25060D5C-6F7D-4901-86F9-C4FB78CD12D9").Permission)
            {
                MenuItemList.Add(new MenuItem()
                {
                    Label = "Map Access",
                    Command = MapAccessCommand,
                    Icon = new ResourceIcon("MapGeometry"),
                });
            }

            return MenuItemList;


        }

        private bool CanMapModules()
        {
            return SelectedItem != null;
        }

        private void MapModules()
        {
            // SelectedItem is non-null here because CanMapModules keeps the command disabled until
            // an item is selected.
            VMService.ModuleNavigationService.Security.SecurityNavigateMapModules(NavigationContext, SelectedItem.RoleIdentifier);
        }

        private bool CanMapAccess()
        {
            return SelectedItem != null;
        }

        private void MapAccess()
        {
            // Both the identifier and the name of the selected role are passed to the map access
            // view.
            VMService.ModuleNavigationService.Security.NavigateMapAccessView(NavigationContext, SelectedItem.RoleIdentifier, SelectedItem.RoleName);
        }

        public override void Cleanup()
        {
            // The cached commands are released before the base cleanup runs.
            _mapAccessCommand = null;
            _mapModulesCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
