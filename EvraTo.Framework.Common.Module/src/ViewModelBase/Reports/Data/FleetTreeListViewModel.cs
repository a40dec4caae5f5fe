/*
 * Builds a fleet tree filter and keeps track of the node chosen in it. The constructor creates a
 * VesselFilters from the include-vessels flag, a per-node callback and a list of menu item types
 * to exclude at the top level. It initialises the filter and only then subscribes to ValueChanged,
 * so changes raised during set-up reach no handler here. Each later change stores the selected
 * node and calls the callback the owner passed in. Cleanup releases the filter, the selection and
 * that callback.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data
{
    public partial class FleetTreeListViewModel : BaseFilterViewModel
    {
        private bool _includeVessels;
        private Action _raiseCommandChanges;
        private VesselFilters _vesselFilter;
        private VesselFilterItem _selectedTreeItem;

        public FleetTreeListViewModel(INavigationContext navigationContext, bool includeVessels, Action raiseCommandChanges, UserMenuItemType[] userMenuItemTypes) : base(navigationContext)
        {
            AddIsBusy();

            _includeVessels = includeVessels; 

            _vesselFilter = new VesselFilters(NavigationContext, _includeVessels, CustomFilterTreeAction, GetTopLevelExclusions(userMenuItemTypes));
            
            VesselFilter.Initialise();
            VesselFilter.ValueChanged += OnValueChanged;

            _raiseCommandChanges = raiseCommandChanges;

            RemoveIsBusy();
        }

        //Remove vessels from the tree list when vessels are not included.
        private void CustomFilterTreeAction(FilterItemTree<UserMenuItem> item)
        {

            // When vessels are excluded, a vessel node is kept but loses its children in both the
            // tree item and its entity. HasChildren is cleared so the node reports having none.
            if (!_includeVessels  && item.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                if(item.Items != null)
                {
                    item.Items.Clear();
                }

                if(item.Entity.Children != null)
                {
                    item.Entity.Children.Clear();
                }
                item.Entity.HasChildren = false;
            }
        }

        private UserMenuItemType[] GetTopLevelExclusions(UserMenuItemType[] userMenuItemTypes)
        {
            var userMenuItemTypeList = new System.Collections.Generic.List<UserMenuItemType>();

            // Starts from every UserMenuItemType value and removes the types the caller asks for,
            // so the result is everything to exclude. For example, passing only Company excludes
            // every type except Company.
            foreach (var value in Enum.GetValues(typeof(UserMenuItemType)))
            {
                userMenuItemTypeList.Add((UserMenuItemType)value);
            }

            if (userMenuItemTypes != null && userMenuItemTypes.Any())
            {
                foreach(var userMenuItemType in userMenuItemTypes)
                {
                    userMenuItemTypeList.Remove(userMenuItemType);
                }
            }
            else
            {
                // With no types given, only Office, FleetManager and Manager are left out of the
                // exclusion list.
                userMenuItemTypeList.Remove(UserMenuItemType.Office);
                userMenuItemTypeList.Remove(UserMenuItemType.FleetManager);
                userMenuItemTypeList.Remove(UserMenuItemType.Manager);
            }

            return userMenuItemTypeList.ToArray();
        }

        private void OnValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            // The selection is kept only when the filter has a selected item with an entity. The
            // as cast gives null if that item is not a VesselFilterItem, and an empty selection
            // keeps the previous node.
            if (_vesselFilter != null && _vesselFilter.SelectedItem != null && _vesselFilter.SelectedItem.Entity != null)
            {  
                    SelectedTreeItem = _vesselFilter.SelectedItem as VesselFilterItem;  
            }

            // Called on every change, whether or not the selection moved.
            _raiseCommandChanges();
        }
       
        public override void Cleanup()
        {
            // Each reference is cleaned up and then dropped, so a second call finds nulls and does
            // nothing.
            if (VesselFilter != null)
            {
                VesselFilter.Cleanup();
                VesselFilter = null;
            }

            if (SelectedTreeItem != null)
            {
                SelectedTreeItem.Cleanup();
                SelectedTreeItem = null;
            }

            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges = null;
            }
        }

        public VesselFilters VesselFilter
        {
            get { return _vesselFilter; }
            set { _vesselFilter = value; }
        }

        public VesselFilterItem SelectedTreeItem
        {
            get { return _selectedTreeItem; }
            set { _selectedTreeItem = value; }
        }
    }
}
