/*
 * Holds a multi-select fleet filter. OpenFleetSelectionDialog opens a selection dialog, passing
 * this view model's ID as ParentId together with the current selection. A list of checked menu
 * items sent on the messenger under that ID replaces the stored selection. Callers read the
 * selection split by menu item type into three id lists: vessels; templates, component locations
 * and component types; and component parts and PMS items. LookupText shows the count for display,
 * and Cleanup clears the list and unregisters from the messenger.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class FleetMultiSelectLookup : BaseViewModel
    {
        #region Properties and fields

        /// <summary>
        /// Holds the received list by reference, so clearing it here also empties that list for
        /// anyone else still holding it, including the dialog it is passed to.
        /// </summary>
        private List<CommonCheckableUserMenuItem> _selectedMenuItems;
        /// <summary>
        /// Example: three received items read "3 item(s) selected"; before any list arrives, the
        /// count reads 0.
        /// </summary>
        public string LookupText => $"{_selectedMenuItems?.Count ?? 0} item(s) selected";

        #endregion

        #region Commands

        private RelayCommand _openFleetSelectionDialogCommand;
        public RelayCommand OpenFleetSelectionDialogCommand => _openFleetSelectionDialogCommand ??
                                                               (_openFleetSelectionDialogCommand = new RelayCommand(OpenFleetSelectionDialog, CanOpenFleetSelectionDialog));

        #endregion

        #region Constructers

        public FleetMultiSelectLookup(INavigationContext context) : base(context)
        {
            // Registered under this view model's own ID, the same value passed to the dialog as
            // ParentId.
            Messenger.Default.Register<List<CommonCheckableUserMenuItem>>(this, ID, OnFleetSelected);
        }

        #endregion

        #region Methods

        private void OnFleetSelected(List<CommonCheckableUserMenuItem> items)
        {
            // The incoming list replaces the whole selection rather than being merged with it.
            _selectedMenuItems = items;
            RaisePropertyChanged(() => LookupText);
        }

        /// <summary>
        /// The dialog opens while the lookup is not busy.
        /// </summary>
        private bool CanOpenFleetSelectionDialog()
        {
            return !IsBusy;
        }

        private void OpenFleetSelectionDialog()
        {
            var param = new PMSNavigationParameter()
            {
                ParentId = ID,
                SelectedMenuItem = _selectedMenuItems,
            };

            VMService.ModuleNavigationService.Common.NavigateMultipleFleetSelectionDialog(NavigationContext, param);
        }

        private bool IsOfMenuType(CommonCheckableUserMenuItem item, UserMenuItemType type)
        {
            // Null items, or items with a null MenuItem, never match, so they drop out of every id
            // list.
            return item != null && item.MenuItem != null && item.MenuItem.UserMenuItemType == type;
        }

        public List<string> GetDCLIds()
        {
            // Returns null, not an empty list, when nothing is selected or no item is a Template,
            // ComponentLocation or ComponentType. Example: two vessels and one template give one
            // id here, two from GetFleetIds and null from GetSitIds.
            return _selectedMenuItems != null && _selectedMenuItems.Any(i => IsOfMenuType(i, UserMenuItemType.Template) || IsOfMenuType(i, UserMenuItemType.ComponentLocation) || IsOfMenuType(i, UserMenuItemType.ComponentType))
                ? _selectedMenuItems.Where(i => IsOfMenuType(i, UserMenuItemType.Template) || IsOfMenuType(i, UserMenuItemType.ComponentLocation) || IsOfMenuType(i, UserMenuItemType.ComponentType)).Select(i => i.MenuItem.Identifier).ToList()
                : null;
        }

        public List<string> GetSitIds()
        {
            // Only ComponentPart and PMSItem entries count; the result is null when none are
            // selected.
            return _selectedMenuItems != null && _selectedMenuItems.Any(i => IsOfMenuType(i, UserMenuItemType.ComponentPart) || IsOfMenuType(i, UserMenuItemType.PMSItem))
                ? _selectedMenuItems.Where(i => IsOfMenuType(i, UserMenuItemType.ComponentPart) || IsOfMenuType(i, UserMenuItemType.PMSItem)).Select(i => i.MenuItem.Identifier).ToList()
                : null;
        }

        public List<string> GetFleetIds()
        {
            // Only Vessel entries count; the result is null when none are selected.
            return _selectedMenuItems != null && _selectedMenuItems.Any(i => IsOfMenuType(i, UserMenuItemType.Vessel))
                ? _selectedMenuItems.Where(i => IsOfMenuType(i, UserMenuItemType.Vessel)).Select(i => i.MenuItem.Identifier).ToList()
                : null;
        }

        public void ClearMenuItems()
        {
            // The list is emptied in place and kept, so LookupText then reads 0 and every id
            // getter returns null.
            if (_selectedMenuItems != null && _selectedMenuItems.Any())
            {
                _selectedMenuItems.Clear();
            }
            RaisePropertyChanged(() => LookupText);
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            _openFleetSelectionDialogCommand = null;
            if(_selectedMenuItems != null)
            {
                _selectedMenuItems.Clear();
                _selectedMenuItems = null;
            }
           
            // Same token and handler as the constructor, so later selections no longer reach this
            // instance.
            Messenger.Default.Unregister<List<CommonCheckableUserMenuItem>>(this, ID, OnFleetSelected);

            base.Cleanup();
        }

        #endregion
    }

}
