/*
 * Builds a vessel filter tree by loading the top level of the navigation tree, wrapping each item
 * in a VesselFilterItem and preselecting the fleet entry. Initialise runs under a busy indicator
 * and a fresh cancellation token. When a load succeeds it marks the tree initialised, raises
 * Initialised and then applies any pending _selectionItem. FilterByMenuItem does nothing until
 * that point, and Cleanup drops the held fleet filter and callback.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.Filters {
  public partial class VesselFilters : FilterGroupTree<UserMenuItem> {

    public VesselFilters(INavigationContext context, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringToVesselTree, params UserMenuItemType[] topLevelExclusions) : this(context, includeVessels, topLevelExclusions) {
      _applyCustomFilteringToVesselTree = applyCustomFilteringToVesselTree;
    }

    /// <summary>
    /// Chains through the callback overload, which in turn chains to the three-argument
    /// constructor, so all earlier assignments happen before _fromNavigation is set.
    /// </summary>
    public VesselFilters(INavigationContext context, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringToVesselTree, bool fromNavigation, params UserMenuItemType[] topLevelExclusions) : this(context, includeVessels, applyCustomFilteringToVesselTree, topLevelExclusions) {
      _fromNavigation = fromNavigation;
    }

    public async void Initialise() {
      AddIsBusy();
      try {
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();

        var topLevel = await getTopLevelTree(token);

        if (topLevel != null) {
          var filters = topLevel.Select(x => new VesselFilterItem(NavigationContext, null, x, _includeVessels, _applyCustomFilteringToVesselTree, _fromNavigation, IsVesselWithoutCoyRequired)).ToList();
          // A null flag counts as false. When it is set, only the first FleetGroup item is shown;
          // otherwise every top-level item is added.
          if (IsVesselWithPostFixture.HasValue && IsVesselWithPostFixture.Value) {
            Add(filters.FirstOrDefault(x => x.Entity.UserMenuItemType == UserMenuItemType.FleetGroup));
          } else {
            AddRange(filters);
          }

          // The preselected entry is the Fleet item, or the FleetGroup item in post-fixture mode,
          // so it matches what was added above.
          _fleetFilters = filters.FirstOrDefault(x => x.Entity.UserMenuItemType == UserMenuItemType.Fleet);
          if (IsVesselWithPostFixture.HasValue && IsVesselWithPostFixture.Value) {
            _fleetFilters = filters.FirstOrDefault(x => x.Entity.UserMenuItemType == UserMenuItemType.FleetGroup);
          }

          if (_fleetFilters != null) {
            // Selection is set quietly on both the item and the group, and then the custom
            // filtering callback runs on the selected subtree.
            _fleetFilters.SetSelectedWithoutRaise(true);
            SetSelectedWithoutRaise(_fleetFilters);
            _applyCustomFilteringToVesselTree?.Invoke(_fleetFilters);
          }

          // The flag is set before the event fires, so handlers can already call FilterByMenuItem.
          _isInitialised = true;
          Initialised.Invoke(this, EventArgs.Empty);

          if (_selectionItem != null) {
            // The pending item is applied once against the built tree and then cleared.
            SelectFilterByMenuItem(_selectionItem);
            _selectionItem = null;
          }
        }
      } catch (OperationCanceledException) {
        // If an operation is canceled for any reason we ignore and the user can try again.
      } catch (Exception) {
        // A failed request also leaves the tree uninitialised.
      } finally {
        // This runs after success, cancellation or failure alike, so the busy count and the token
        // are always released.
        ReleaseCurrentCancelationToken();
        RemoveIsBusy();
      }
    }

    private async Task<List<UserMenuItem>> getTopLevelTree(CancellationToken token) {
      List<UserMenuItem> topLevel;
      if (IsVesselWithPostFixture.HasValue && IsVesselWithPostFixture.Value) {
        topLevel = await getPFFleetTree(token);
      }
      else {
        // The request preloads the user fleet, shows vessels only if requested, and leaves out the
        // excluded top-level item types.
        topLevel = await VMService.DataService.VesselServiceCoreAPI.GetNavigationTreeTopLevel(new GetNavigationTreeTopLevelRequest() {
          PreloadUserFleet = true,
          ShowVessels = _includeVessels,
          Exclusions = _topLevelExclusions.ToList()
        }, token);
      }

      return topLevel;
    }

    private async Task<List<UserMenuItem>> getPFFleetTree(CancellationToken cancelToken) {
      var pfFleet = await VMService.DataService.AccountsServiceCoreAPI.GetPFFleetTree(cancelToken);
      var pfFleetRoot = buildParentForPFFleets(pfFleet);

      return pfFleetRoot;
    }

    public void FilterByMenuItem(UserMenuItem item) {
      if (_isInitialised) {
        SetSelectedWithoutRaise(new VesselFilterItem(NavigationContext, null, item, _includeVessels, _applyCustomFilteringToVesselTree, IsVesselWithoutCoyRequired));
      }
    }

    public override void Cleanup() {
      _fleetFilters = null;
      _applyCustomFilteringToVesselTree = null;
      base.Cleanup();
    }
  }
}
