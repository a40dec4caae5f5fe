/*
 * Loads, edits and saves which controls, menus and quick links a role can reach. RefreshAsync
 * takes the role's identifier and name, fetches the role's current mapping and splits it across
 * three tab view models, which are grouped in TabItems. Each tab is given AddIsDirty, and IsDirty
 * alone decides whether SaveMapAccessCommand can run. SaveMapAccessAsync walks the tabs, gathers
 * only items marked dirty into one request, sends it, shows a success or error alert, then cleans
 * up the tabs and closes the view. Saving reads the tab properties that RefreshAsync assigns, so a
 * refresh must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Data;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Security.ViewModel.Role
{
    public class MapAccessViewModel : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// Set from the first entry of the RefreshAsync parameter and sent as the role identifier
        /// in the save request; it is null if that entry is not a string.
        /// </summary>
        string _roleIdentifier;

        TabCollectionViewModel _tabItems;
        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set { Set(() => TabItems, ref _tabItems, value); }
        }

        MapAccessControlsTabViewModel _mapAccessControlsTab;
        public MapAccessControlsTabViewModel MapAccessControlsTab
        {
            get { return _mapAccessControlsTab; }
            set { Set(() => MapAccessControlsTab, ref _mapAccessControlsTab, value); }
        }


        MapAccessMenusTabViewModel _mapAccessMenusTab;
        public MapAccessMenusTabViewModel MapAccessMenusTab
        {
            get { return _mapAccessMenusTab; }
            set { Set(() => MapAccessMenusTab, ref _mapAccessMenusTab, value); }
        }


        MapAccessQuickLinksTabViewModel _mapAccessQuickLinksTab;
        public MapAccessQuickLinksTabViewModel MapAccessQucikLinksTab
        {
            get { return _mapAccessQuickLinksTab; }
            set { Set(() => MapAccessQucikLinksTab, ref _mapAccessQuickLinksTab, value); }
        }
        string _roleName;
        public string RoleName
        {
            get { return _roleName; }
            set
            {
                Set(() => RoleName, ref _roleName, value);

            }
        }
        RelayCommand _saveMapAccessCommand;
        public RelayCommand SaveMapAccessCommand
        {
            get
            {
                // The command is created on first access; Cleanup clears the field, so a later
                // access builds a new one.
                return _saveMapAccessCommand
                       ?? (_saveMapAccessCommand = new RelayCommand(SaveMapAccess, CanSaveMapAccess));
            }
        }

        RelayCommand _cancelMapAccessCommand;
        public RelayCommand CancelMapAccessCommand
        {
            get
            {
                return
                    _cancelMapAccessCommand ?? (_cancelMapAccessCommand = new RelayCommand(CancelMapAccess));
            }
        }
        #endregion Properties
        #region Constructor
        public MapAccessViewModel()
            : base("Map Access", string.Empty, null)
        {
            // Gives the designer a sample role name; at run time the name comes from RefreshAsync.
            if (IsInDesignMode)
            {
                RoleName = "Buyer";
            }

        }
        #endregion Constructor
        #region Methods

        /// <summary>
        /// The parameter holds the role's identifier and name (see NavigateMapAccessView); the role's
        /// controls, menus and quick links are loaded into the three tabs.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var role = parameter as object[];
            // The parameter must be an object array with at least two entries, identifier then
            // name; anything else returns early and leaves the tabs as they were.
            if (role == null || role.Length < 2)
            {
                return;
            }

            _roleIdentifier = role[0] as string;
            RoleName = role[1] as string;
            // The token from any earlier refresh is released before a new one is created for this
            // load.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            MenuControlRoleMappingDetailRequest mapping = null;
            try
            {
                // If the call is canceled, mapping stays null and the tabs below are built from
                // empty lists instead.
                mapping = await VMService.DataService.SSSharedAPI.GetMenuAndControlMappingForRole(new AccessRoleRequest { RoleIdentifier = _roleIdentifier }, token);
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();

            // Menus and quick links come back in one list; IsQuickLink decides which tab each
            // entry goes to.
            var menus = mapping?.MenuMappingList ?? new List<MenuDetailsForMapping>();
            MapAccessControlsTab = new MapAccessControlsTabViewModel(NavigationContext, mapping?.ControlsMappingList ?? new List<ControlModuleMappingDetail>(), AddIsDirty);
            MapAccessMenusTab = new MapAccessMenusTabViewModel(NavigationContext, menus.Where(x => !x.IsQuickLink).ToList(), AddIsDirty);
            MapAccessQucikLinksTab = new MapAccessQuickLinksTabViewModel(NavigationContext, menus.Where(x => x.IsQuickLink).ToList(), AddIsDirty);
            // The collection is built last, once all three tab properties hold their new view
            // models.
            TabItems = new TabCollectionViewModel(NavigationContext, MapAccessControlsTab, MapAccessMenusTab, MapAccessQucikLinksTab);
        }

        /// <summary>
        ///To Save the Role Mapping Details against Role 
        /// </summary>
        void SaveMapAccess()
        {
            // The returned task is kept in a local and not awaited, so this command handler
            // returns right away.
            var r = SaveMapAccessAsync();
        }
        async Task SaveMapAccessAsync()
        {
            AddIsBusy();
            CancellationToken token = CreateCurrentCancelationToken();

            var request = new MenuControlRoleMappingDetailRequest
            {
                RoleIdentifier = _roleIdentifier,
                ControlsMappingList = new List<ControlModuleMappingDetail>(),
                MenuMappingList = new List<MenuDetailsForMapping>
                {

                }
            };
            // Only child items that are controls and are dirty are sent; the module items
            // themselves add nothing, and HasAccess takes the control's IsSelected state.
            foreach(var module in MapAccessControlsTab.ControlList)
            {
                foreach(var control in module.ChildItems)
                {
                    if (control.IsControl && control.IsDirty)
                    {
                        var newItem = new ControlModuleMappingDetail
                        {
                            ControlId = control.ControlId,
                            ControlIdentifier = control.Identifier,
                            ControlName = control.Name,
                            HasAccess = control.IsSelected
                        };

                        request.ControlsMappingList.Add(newItem);

                    }
                }
            }

            var quickLinksList = new List<MenuDetailsForMapping>();


            // Menu-tab items are gathered with the quick-link flag off, so each is sent whatever
            // its parent identifier.
            request.MenuMappingList.AddRange(GetAllMenuToSave(MapAccessMenusTab.MenuList.ToList(), false));

            quickLinksList.AddRange(GetAllMenuToSave(MapAccessQucikLinksTab.QuickLinkList.ToList(), true));

            foreach (var quickLinks in quickLinksList)
            {
                if (!request.MenuMappingList.Any() || request.MenuMappingList.Any(x => x.SMNId != quickLinks.SMNId))
                {
                    request.MenuMappingList.Add(quickLinks);
                }
            }

            // Stays false when the call is canceled, so a canceled save shows the error alert.
            bool result = false;
            try
            {
                result = await VMService.DataService.SSSharedAPI.MapMenuAndControlToRole(request, token);

            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Mapping successfully done.");
            }
            else
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to Map Controls and Menu.");

            // Tabs are cleaned and IsDirty cleared before closing, whether the save succeeded or
            // not.
            CleanTabItems();
            ClearIsDirty();
            Close();
        }

        /// <summary>
        /// Walks the tree depth first and places each qualifying item before its descendants.
        /// Children are visited even when their parent is not dirty or is filtered out. With the
        /// quick-link flag on, items with a blank parent identifier are skipped: a dirty root with
        /// an empty parent identifier and one dirty child whose parent is "A" yields only the
        /// child.
        /// </summary>
        List<MenuDetailsForMapping> GetAllMenuToSave(List<MapMenuControlToRoleData> request, bool isMappingForQuickLink)
        {
            List<MenuDetailsForMapping> filteredMenuInfo = new List<MenuDetailsForMapping>();

            foreach (MapMenuControlToRoleData item in request)
            {
                // HasAccess is taken from IsSelected, and IsQuickLink records which tab the entry
                // came from.
                if (item.IsDirty && ((!isMappingForQuickLink) || ( isMappingForQuickLink && !string.IsNullOrWhiteSpace(item.MenuParentIdentifier))))
                {
                    var filteredMenu = new MenuDetailsForMapping
                    {
                        SMNId = item.Identifier,
                        ParentSMNId = item.MenuParentIdentifier,
                        MenuName = item.Name,
                        HasAccess = item.IsSelected,
                        MenuSequenceDec = item.MenuSequence,
                        IsQuickLink = isMappingForQuickLink
                    };
                    filteredMenuInfo.Add(filteredMenu);
                }

                if (item.ChildItems != null && item.ChildItems.Any())
                {
                    filteredMenuInfo.AddRange(GetAllMenuToSave(item.ChildItems.ToList(), isMappingForQuickLink));
                }
            }

            return filteredMenuInfo;
        }
        /// <summary>
        /// Every change to IsDirty re-evaluates whether the save command can run.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (SaveMapAccessCommand != null)
                SaveMapAccessCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Can execute, when property its true
        /// </summary>
        /// <returns></returns>
        bool CanSaveMapAccess()
        {

            // Saving is enabled only after some edit has marked the view model dirty.
            return IsDirty;

        }

        #region Cancel

        /// <summary>
        /// To Cancel action
        /// </summary>
        void CancelMapAccess()
        {

            Close();

        }

        #endregion Cancel

        /// <summary>
        /// Each tab is checked for null because the tabs exist only after RefreshAsync has built
        /// them.
        /// </summary>
        void CleanTabItems()
        {
            if (MapAccessControlsTab != null)
                MapAccessControlsTab.Cleanup();
            if (MapAccessMenusTab !=null)
                MapAccessMenusTab.Cleanup();
            if (MapAccessQucikLinksTab != null)
                MapAccessQucikLinksTab.Cleanup();

        }

        /// <summary>
        /// Tabs are cleaned before the collection that holds them, then the command fields are
        /// cleared so a later access builds new commands, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            CleanTabItems();
            if (TabItems != null)
                TabItems.Cleanup();
            _saveMapAccessCommand = null;
            _cancelMapAccessCommand = null;
            base.Cleanup();
        }

        #endregion Methods
    }
}
