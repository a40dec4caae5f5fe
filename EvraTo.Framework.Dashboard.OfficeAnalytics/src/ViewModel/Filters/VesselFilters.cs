/*
 * Builds a vessel selection tree from the top level of the navigation tree. Initialise fetches the
 * nodes asynchronously, wraps each one in a VesselFilterItem, preselects the first Fleet node and
 * raises Initialised. A selection requested before loading finishes is held in _selectionItem and
 * applied afterwards. SelectedVesselIds and SelectedVesselIdsList turn the current selection into
 * identifiers, and Cleanup drops the fleet and callback references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel.Filters
{
    public class VesselFilters : FilterGroupTree<UserMenuItem>
    {
        private readonly bool _includeVessels;
        private readonly UserMenuItemType[] _topLevelExclusions;

        private UserMenuItem _selectionItem;

        private bool _isInitialised;
        private VesselFilterItem _fleetFilters;
        private bool _isEnabled;
        /// <summary>
        /// Passed to each VesselFilterItem created in Initialise and also invoked directly on the
        /// preselected fleet node.
        /// </summary>
        private Action<FilterItemTree<UserMenuItem>> _applyCustomFilteringToVesselTree;
        private readonly bool _fromNavigation;

        public bool IsInitialised
        {
            get { return _isInitialised; }
        }
        public VesselFilterItem FleetFilters
        {
            get { return _fleetFilters; }
        }
        public bool IsEnabled
        {
            get => _isEnabled;
            set => Set(() => IsEnabled, ref _isEnabled, value);
        }
        /// <summary>
        /// Starts with an empty delegate, so it can be raised without a null check.
        /// </summary>
        public event EventHandler<EventArgs> Initialised = delegate { };

        public VesselFilters(INavigationContext context, bool includeVessels, params UserMenuItemType[] topLevelExclusions)
            : base(context, "Vessels", new ResourceIcon("VesselGeometry"), "Vessel Selection")
        {
            this._includeVessels = includeVessels;
            this._topLevelExclusions = topLevelExclusions;
        }
        public VesselFilters(INavigationContext context, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringToVesselTree, params UserMenuItemType[] topLevelExclusions)
           : this(context, includeVessels, topLevelExclusions)
        {
            this._applyCustomFilteringToVesselTree = applyCustomFilteringToVesselTree;
        }
        public VesselFilters(INavigationContext context, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringToVesselTree, bool fromNavigation, params UserMenuItemType[] topLevelExclusions)
           : this(context, includeVessels, applyCustomFilteringToVesselTree, topLevelExclusions)
        {
            _fromNavigation = fromNavigation;
        }

        /// <summary>
        /// Async void, so callers cannot await it. Every exception is swallowed, and the busy
        /// marker added at the start is removed after the try on every path.
        /// </summary>
        public async void Initialise()
        {
            AddIsBusy();
            try
            {
                // Releases the previous call's token before creating one for this request; if the
                // request is cancelled, the OperationCanceledException is swallowed.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var topLevel = await VMService.DataService.VesselServiceCoreAPI.GetNavigationTreeTopLevel(new GetNavigationTreeTopLevelRequest { PreloadUserFleet = true, ShowVessels = _includeVessels, Exclusions = _topLevelExclusions.ToList() }, token);
                // A null result leaves _isInitialised false, so later selection requests keep
                // being queued.
                if (topLevel != null)
                {
                    var filters = topLevel.Select(x => new VesselFilterItem(NavigationContext, null, x, _includeVessels, this._applyCustomFilteringToVesselTree, _fromNavigation)).ToList();
                    this.AddRange(filters);
                    _fleetFilters = filters.FirstOrDefault(x => x.Entity.UserMenuItemType == UserMenuItemType.Fleet);
                    if (_fleetFilters != null)
                    {
                        _fleetFilters.SetSelectedWithoutRaise(true);
                        this.SetSelectedWithoutRaise(_fleetFilters);
                        this._applyCustomFilteringToVesselTree?.Invoke(_fleetFilters);
                    }
                    // The flag is set before the event fires, so handlers see IsInitialised true,
                    // and any SelectFilterByMenuItem call they make is applied at once.
                    _isInitialised = true;
                    Initialised(this, EventArgs.Empty);
                    // Only the latest request made before loading finished is kept.
                    if (_selectionItem != null)
                    {
                        SelectFilterByMenuItem(_selectionItem);
                        _selectionItem = null;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // A failed request also leaves the tree uninitialised.
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Only Project and Vessel selections yield identifiers: a Project returns its children's
        /// identifiers, a Vessel its own, and any other type, such as Fleet, returns an empty
        /// array.
        /// </summary>
        public object[] SelectedVesselIds()
        {
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                if (SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Project)
                {
                    return SelectedItem.Items.Select(x => x.Entity.Identifier).Cast<object>().ToArray();
                }
                else if (SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    return new object[] { SelectedItem.Entity.Identifier };
                }
            }
            return new object[] { };
        }

        /// <summary>
        /// Unlike SelectedVesselIds, any non-vessel selection with child items returns the
        /// children's identifiers. A selected Fleet with three children yields three identifiers
        /// here but none from SelectedVesselIds.
        /// </summary>
        public List<string> SelectedVesselIdsList()
        {
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                if (SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    return new List<string>() { SelectedItem.Entity.Identifier };
                }
                else if (SelectedItem.Items != null)
                {
                    return SelectedItem.Items.Select(x => x.Entity.Identifier).ToList();
                }
            }
            return new List<string>();
        }

        public void SelectFilterByMenuItem(UserMenuItem item)
        {
            if (_isInitialised)
            {
                var fleet = FleetFilters;
                if (fleet != null)
                {
                    // Searches only the fleet node's direct children, comparing identifiers with
                    // object Equals, and falls back to the fleet node itself when nothing matches.
                    var match = fleet.Items.OfType<VesselFilterItem>().FirstOrDefault(x => Equals(x.Entity.Identifier, item.Identifier)) ?? fleet;
                    this.SelectedItem?.SetSelectedWithoutRaise(false);
                    match.SetSelectedWithoutRaise(true);
                    this.SetSelectedWithoutRaise(match);
                }
            }
            else
            {
                _selectionItem = item;
            }
        }

        public void FilterByMenuItem(UserMenuItem item)
        {
            // Before initialisation the request is dropped rather than queued, unlike in
            // SelectFilterByMenuItem.
            if (_isInitialised)
            {
                // The new item becomes the selection without being added to the tree, and the
                // fromNavigation flag is not passed on.
                this.SetSelectedWithoutRaise(new VesselFilterItem(NavigationContext, null, item, _includeVessels, this._applyCustomFilteringToVesselTree));
            }
        }

        public override void Cleanup()
        {
            _fleetFilters = null;
            _applyCustomFilteringToVesselTree = null;
            base.Cleanup();
        }
    }
}
