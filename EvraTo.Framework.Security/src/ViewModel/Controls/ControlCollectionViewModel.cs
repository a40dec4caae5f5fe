/*
 * Holds the list of controls shown on the controls screen, loaded from the shared API with a name
 * and module filter stored through SetFilters. Refresh fetches the filtered list and adds a
 * wrapper for each entry. Edit opens the add/edit dialog with the selected control's identifier
 * and this list's Refresh as the after-save callback, so a save reloads the list. A second command
 * opens role-access mapping for the selected control. The context menu offers each action only
 * when its security key grants permission.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.EntityWrapper;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.SharedAPI;
using System.Threading;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Security.ViewModel.Controls
{
    public class ControlCollectionViewModel : BaseEntityCollection<ControlDetailsViewModel>
    {
        #region Members

        /// <summary>
        /// Filter values stored by SetFilters and read on the next Refresh; both stay null until
        /// SetFilters is first called.
        /// </summary>
        string _moduleIdentifier;
        string _controlName;
        #endregion Members

        #region Commands

        RelayCommand _mapRolesAccessCommand;
        public RelayCommand MapRolesAccessCommand
        {
            get
            {
                return _mapRolesAccessCommand ?? (_mapRolesAccessCommand = new RelayCommand(MapRoleAccess, CanMapRoleAccess));
            }
        }

        #endregion Commands

        #region Constructor
        public ControlCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {

        }
        #endregion Constructor

        #region InitialiseViewModel
        /// <summary>
        /// Mapping needs a selected item because MapRoleAccess reads
        /// SelectedItem.ControlIdentifier.
        /// </summary>
        bool CanMapRoleAccess()
        {
            return SelectedItem != null;
        }

        void MapRoleAccess()
        {
            // Only the control identifier is passed on, not the wrapper.
            VMService.ModuleNavigationService.Security.SecurityNavigateMapRoleAccessToControl(NavigationContext, SelectedItem.ControlIdentifier);
        }
        #endregion InitialiseViewModel

        #region Logic
        /// <summary>
        /// Only stores the values; the caller must trigger a reload afterwards, as
        /// ControlListViewModel.SearchControl does.
        /// </summary>
        public void SetFilters(string controlName, string moduleIdentifier)
        {
            _controlName = controlName;
            _moduleIdentifier = moduleIdentifier;
        }
        #endregion Logic

        #region Overrides
        protected override async Task Refresh(CancellationToken token)
        {
            var controlList = await VMService.DataService.SSSharedAPI.GetControlList(new ControlListRequest() { ControlName = _controlName, ModuleIdentifier=_moduleIdentifier }, token);

            if (controlList != null)
            {
                // Each entity is wrapped with the list's navigation context; a null result adds
                // nothing.
                AddRange(controlList.Select(x => new ControlDetailsViewModel(x, base.NavigationContext)).ToList());
            }

            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }

            RaiseCommandChanges();
        }

        protected override bool CanEdit()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Opens the control editor for the control; a save there reloads this list.
        /// </summary>
        protected override void ExecuteEdit(ControlDetailsViewModel item)
        {
            // The dictionary keys must match those read by AddEditControlViewModel.Refresh, and
            // the Action is this list's reload, run after a successful save.
            VMService.DialogService.ShowInContext("Security", "AddEditControlView", new Dictionary<string, object> { { "SelectedId", item.ControlIdentifier }, { "Action", new System.Action(Refresh) } }, NavigationContext);
        }

        protected override void RaiseCommandChanges()
        {
            // The getter creates the command on first use, so this works even before the context
            // menu has been built.
            MapRolesAccessCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        protected override List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menuItemList = null;

            // If neither key grants permission, the menu is empty rather than null.
            menuItemList = new List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem>();
            //Permission Required for Edit
            if (VMService.ModuleService.GetSecurityKey("Security", "412C8C2A-10CF-450E-BE79-B36E9B1899B6").Permission)
            {
                menuItemList.Add(
                                new EvraTo.Framework.Common.ViewModel.Menu.MenuItem()
                                {
                                    Label = "Edit",
                                    Command = EditCommand,
                                    Icon = new ResourceIcon("EditGeometry"),
                                    EllipseSize = 15.0
                                });
            }

            // A separate key gates the mapping entry, so a user may get Edit, Map, both or
            // neither.
            if (VMService.ModuleService.GetSecurityKey("Security", "62B84F55-45FD-4D7C-8B70-A70B2D8655A8").Permission)
            {
                menuItemList.Add(
                                new EvraTo.Framework.Common.ViewModel.Menu.MenuItem()
                                {
                                    Label = "Map Roles Rights",
                                    Command = MapRolesAccessCommand,
                                    Icon = new ResourceIcon("MapGeometry")
                                });
            }
            return menuItemList;
        }
        #endregion Overrides

        public override void Cleanup()
        {
            // Drops the cached command; the getter would create a new one if it were read again.
            _mapRolesAccessCommand = null;


            base.Cleanup();
        }
    }
}
