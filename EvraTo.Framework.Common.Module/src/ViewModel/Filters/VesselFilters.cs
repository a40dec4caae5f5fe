/*
 * Keeps the vessel filter tree's setup and selection logic: the vessel flag and top-level
 * exclusions given to the constructor, and the fleet filter root. It reads the current selection
 * back as vessel identifiers, either one vessel or every direct child of a selected group. It also
 * moves the selection onto the fleet item matching a menu item. If a selection is requested before
 * `_isInitialised` is true, the menu item is only stored in `_selectionItem` and nothing is
 * selected yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Filters
{
    /// <summary>
    /// Our specialisation of filterGroup. Brings together Fleet and Vessel filters.
    /// </summary>
    public partial class VesselFilters : FilterGroupTree<UserMenuItem>
    {
        private readonly bool _includeVessels;
        private readonly UserMenuItemType[] _topLevelExclusions;

        /// <summary>
        /// Menu item whose selection was requested while the filters were not yet initialised.
        /// </summary>
        private UserMenuItem _selectionItem;
        private bool _isInitialised;
        private VesselFilterItem _fleetFilters;

        private bool _isEnabled;

        private Action<FilterItemTree<UserMenuItem>> _applyCustomFilteringToVesselTree;

        private readonly bool _fromNavigation;

        private int _isVesselWithoutCoyRequired;
        private bool? _isVesselWithPostFixture;
        public bool IsInitialised => _isInitialised;
        public VesselFilterItem FleetFilters => _fleetFilters;
        
        public bool IsEnabled => _isEnabled;
        public int IsVesselWithoutCoyRequired { get { return _isVesselWithoutCoyRequired; } set { _isVesselWithoutCoyRequired = value; } }
        public bool? IsVesselWithPostFixture { get { return _isVesselWithPostFixture; } set { _isVesselWithPostFixture = value; } }

        /// <summary>
        /// Starts with an empty handler so the event can be raised without a null check.
        /// </summary>
        public event EventHandler<EventArgs> Initialised = (a, b) => { };


        /// <summary>
        /// Initializes a new instance of the <see cref="VesselFilters"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="includeVessels">if set to <c>true</c> [include vessels].</param>
        /// <param name="topLevelExclusions">The top level exclusions.</param>
        public VesselFilters(INavigationContext context, bool includeVessels, params UserMenuItemType[] topLevelExclusions) : base(context, "Vessels", new ResourceIcon("VesselGeometry"), "Vessel Selection")
        {
            _includeVessels = includeVessels;
            _topLevelExclusions = topLevelExclusions;
        }

        /// <summary>
        /// builds the parent item for the post fixture fleets
        /// </summary>
        /// <returns></returns>
        private List<UserMenuItem> buildParentForPFFleets(List<UserMenuItem> pfFleet)
        {
            // Returns null when pfFleet is null. Otherwise it returns a one-element list holding a
            // VISE_Type node labelled "Fleets" whose children are pfFleet sorted by DisplayText,
            // so input "B","A" gives children "A","B". For an empty list, Children stays null and
            // HasChildren is false.
            List<UserMenuItem> fleets = null;
            if (pfFleet != null)
            {
                List<UserMenuItem> modifyPfFleet = null;
                bool hasList = pfFleet.Any();
                if (hasList)
                {
                    modifyPfFleet = pfFleet.OrderBy(x => x.DisplayText).ToList();
                }
                fleets = new List<UserMenuItem>
                         {
                             new UserMenuItem
                             {
                                 DisplayText = "Fleets", 
                                 UserMenuItemType = UserMenuItemType.VISE_Type,
                                 HasChildren = hasList, 
                                 Children = modifyPfFleet
                             }
                         };

                return fleets;
            }

            return fleets;
        }

        /// <summary>
        /// Returns the ids of the selected vessel, or of the vessels under the selected group.
        /// </summary>
        /// <returns></returns>

        public object[] SelectedVesselIds()
        {
            // A VISE_Type group yields the identifiers of its direct Items, a Vessel yields its
            // own identifier, and any other type or no selection yields an empty array.
            if(SelectedItem != null && SelectedItem.Entity != null)
            {
                if(SelectedItem.Entity.UserMenuItemType == UserMenuItemType.VISE_Type)
                {
                    return SelectedItem.Items.Select(x => x.Entity.Identifier).Cast<object>().ToArray();
                }
                else if(SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    return new object[] { SelectedItem.Entity.Identifier };
                }
            }

            return new object[] { };
        }

        /// <summary>
        /// for VISE users,  multiple vessels can be selected
        /// </summary>
        /// <returns></returns>
        public List<string> SelectedVesselIdsList()
        {
            // Differs from SelectedVesselIds: any non-vessel selection with non-null Items, not
            // only VISE_Type, returns its children's identifiers.
            if(SelectedItem != null && SelectedItem.Entity != null)
            {
                if(SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    return new List<string>() { SelectedItem.Entity.Identifier };
                }
                else if(SelectedItem.Items != null)
                {
                    return SelectedItem.Items.Select(x => x.Entity.Identifier).ToList();
                }
            }

            return new List<string>() { };
        }

        public void SelectFilterByMenuItem(UserMenuItem item)
        {
            if (_isInitialised)
            {
                var filters = FleetFilters;
                if (filters != null)
                {
                    // Looks only among direct VesselFilterItem children for an Identifier match.
                    // Equals is the static overload, so null identifiers compare without throwing.
                    // With no match, the fleet root itself is selected.
                    var toSelect = filters.Items.OfType<VesselFilterItem>().FirstOrDefault(x => Equals(x.Entity.Identifier, item.Identifier)) ?? filters;
                    if (SelectedItem != null)
                    {
                        // The old item is deselected first so only the new target stays marked as
                        // selected.
                        SelectedItem.SetSelectedWithoutRaise(false);
                    }

                    toSelect.SetSelectedWithoutRaise(true);
                    SetSelectedWithoutRaise(toSelect);
                }
            }
            else
            {
                // Kept until initialisation; no selection is applied at this point.
                _selectionItem = item;
            }
        }
    }
}
