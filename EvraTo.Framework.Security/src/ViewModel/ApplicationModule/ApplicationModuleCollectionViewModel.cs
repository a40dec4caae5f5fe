/*
 * Lists modules as ModuleDetailsViewModel rows and offers Edit and Map Roles Rights on the
 * selected row. The owning search screen stores criteria through SetFilters and then triggers a
 * reload. That reload's Refresh(CancellationToken) sends the criteria to GetModules and adds the
 * wrapped results. Edit opens AddApplicationModuleView with the row's identifier and this
 * collection's Refresh as the after-save callback. Context menu entries appear only for
 * permissions the current user holds.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Security.ViewModel.EntityWrapper;

namespace EvraTo.Framework.Security.ViewModel.ApplicationModule
{
    public class ApplicationModuleCollectionViewModel : BaseEntityCollection<ModuleDetailsViewModel>
    {
        #region Class Variables

        private RelayCommand _mapRolesRightsCommand;
        private string _moduleName;
        /// <summary>
        /// Null is sent for the "All" choice, and true or false for the other two, as set by
        /// ApplicationModuleListViewModel.
        /// </summary>
        private bool? _isAvailable;

        #endregion Class Variables

        #region Commands

        public RelayCommand MapRolesRightsCommand
        {
            get { return _mapRolesRightsCommand ?? (_mapRolesRightsCommand = new RelayCommand(MapRoleRights, CanMapRoleRights)); }
        }

        #endregion Commands

        #region Constructor

        public ApplicationModuleCollectionViewModel(INavigationContext navigationContext)
             : base(navigationContext)
        {
        }

        #endregion Constructor

        #region Methods

        protected override async Task Refresh(CancellationToken token)
        {
            // Criteria come from the last SetFilters call; both are null until a search has set
            // them.
            List<ModuleDetails> moduleList = await VMService.DataService.SSSharedAPI.GetModules(new ModuleRequest() { ModuleName = _moduleName, isAvailable = _isAvailable }, token);
            if (moduleList != null)
            {
                // A null response adds nothing and leaves the rows as they were.
                AddRange(moduleList.Select(x => new ModuleDetailsViewModel(x, NavigationContext)).ToList());
            }
            if (IsInitialLoad) IsInitialLoad = false;
            RaiseCommandChanges();
        }

        protected override bool CanEdit()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Opens the module editor for the module; a save there reloads this list.
        /// </summary>
        protected override void ExecuteEdit(ModuleDetailsViewModel item)
        {
            // The keys "SelectedId" and "Action" are the ones
            // AddApplicationModuleViewModel.Refresh reads; passing Refresh as the action makes a
            // successful save reload this list.
            VMService.DialogService.ShowInContext("Security", "AddApplicationModuleView", new Dictionary<string, object> { { "SelectedId", item.ModuleIdentifier }, { "Action", new Action(Refresh) } }, NavigationContext);
        }

        protected override void RaiseCommandChanges()
        {
            MapRolesRightsCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menu = null;
            menu = new List<MenuItem>();

            // Each entry is added only when its security key grants permission, so the returned
            // menu can be empty.
            if (VMService.ModuleService.GetSecurityKey("Security", "24BC21F8-F2B2-4895-B448-36F2EF3904C5").Permission)
            {
                MenuItem itemEdit = new MenuItem();
                itemEdit.Label = "Edit";
                itemEdit.Command = EditCommand;
                itemEdit.Icon = new ResourceIcon("EditGeometry");
                itemEdit.EllipseSize = 15;
                menu.Add(itemEdit);
            }

            if (VMService.ModuleService.GetSecurityKey("Security", "E5110C5D-C2ED-442D-9F58-31ED50BA5FC2").Permission)
            {
                MenuItem itemMapRoleRights = new MenuItem();
                itemMapRoleRights.Label = "Map Roles Rights";
                itemMapRoleRights.Command = MapRolesRightsCommand;
                itemMapRoleRights.Icon = new ResourceIcon("MapGeometry");
                menu.Add(itemMapRoleRights);
            }

            return menu;
        }

        /// <summary>
        /// Only records the criteria; the caller must trigger the reload that uses them.
        /// </summary>
        public void SetFilters(string moduleName, bool? isAvailable)
        {
            _isAvailable = isAvailable;
            _moduleName = moduleName;
        }

        private bool CanMapRoleRights()
        {
            return SelectedItem != null;
        }

        private void MapRoleRights()
        {
            // SelectedItem is dereferenced directly, relying on CanMapRoleRights having required a
            // selected row.
            VMService.ModuleNavigationService.Security.SecurityNavigateMapRoleRights(NavigationContext, SelectedItem.ModuleIdentifier, SelectedItem.ModuleName);
        }

        public override void Cleanup()
        {
            _mapRolesRightsCommand = null;
            base.Cleanup();
        }
        #endregion Methods
    }
}
