/*
 * Holds the top-level entity company filter group. It exposes the root company node, its
 * initialised and enabled flags and an Initialised event. Once initialised, SelectFilterByMenuItem
 * moves the selection to the direct child of the root whose identifier matches the given item,
 * falling back to the root itself, and does so through non-raising setters. Before initialisation
 * the item is only stored.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityFilters
{
    public class EntityCompanyFilters : FilterGroupTree<UserMenuItem>
    {
        private UserMenuItem _selectionItem;
        private bool _isInitialised;
        
        private EntityCompanyFilterItem _fleetFilters;
        private bool _isEnabled;
        private readonly bool _fromNavigation;

        public bool IsInitialised => _isInitialised;
        

        public EntityCompanyFilterItem FleetFilters => _fleetFilters;
        

        public bool IsEnabled => _isEnabled;

        /// <summary>
        /// Starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event EventHandler<EventArgs> Initialised = delegate { };
        public EntityCompanyFilters(INavigationContext context)
            : base(context, "Entity Company", new ResourceIcon("FleetGeometry"), "Entity Company Selection")
        {
        }

        /// <summary>
        /// Company filters opened from a navigation that names the node or company to select.
        /// </summary>
        public EntityCompanyFilters(INavigationContext context, bool fromNavigation)
            : this(context)
        {
            _fromNavigation = fromNavigation;
        }
        public void SelectFilterByMenuItem(UserMenuItem item)
        {
            if (_isInitialised)
            {
                var fleetFilters = FleetFilters;
                if (fleetFilters != null)
                {
                    // Only the root's direct children are searched. object.Equals also treats two
                    // null identifiers as a match.
                    var newFilter = fleetFilters.Items.OfType<EntityCompanyFilterItem>().FirstOrDefault(x => Equals(x.Entity.Identifier, item.Identifier)) ?? fleetFilters;
                    // The old item, the new item and the group's own selection are all updated
                    // through the non-raising setters.
                    if(SelectedItem != null)
                        SelectedItem.SetSelectedWithoutRaise(false);
                    newFilter.SetSelectedWithoutRaise(true);
                    SetSelectedWithoutRaise(newFilter);
                }
            }
            else
                _selectionItem = item;
        }
    }
}
