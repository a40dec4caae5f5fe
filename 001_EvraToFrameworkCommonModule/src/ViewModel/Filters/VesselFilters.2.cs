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
  /// <summary>
  /// Tree of fleets and vessels; a single ship or a whole fleet can be selected, and the selection
  /// is reported as ship identifiers.
  /// </summary>
  public class VesselFilters : FilterGroupTree<UserMenuItem> {

    private readonly bool _includeVessels;
    private readonly UserMenuItemType[] _topLevelExclusions;

    private UserMenuItem _selectionItem;
    private bool _isInitialised;
    public bool IsInitialised {
      get { return _isInitialised; }
    }

    private VesselFilterItem _fleetFilters;
    public VesselFilterItem FleetFilters {
      get { return _fleetFilters; }
    }

    private bool _isEnabled;
    public bool IsEnabled {
      get { return _isEnabled; }
      set { Set(() => IsEnabled, ref _isEnabled, value); }
    }

    public event EventHandler<EventArgs> Initialised = (s, e) => { };

    private Action<FilterItemTree<UserMenuItem>> _applyCustomFilteringToVesselTree;
    private readonly bool _fromNavigation;

    private int _isVesselWithoutCoyRequired;
    public int IsVesselWithoutCoyRequired {
      get { return _isVesselWithoutCoyRequired; }
      set { Set(() => IsVesselWithoutCoyRequired, ref _isVesselWithoutCoyRequired, value); }
    }

    private bool? _isVesselWithPostFixture;
    public bool? IsVesselWithPostFixture {
      get { return _isVesselWithPostFixture; }
      set { Set(() => IsVesselWithPostFixture, ref _isVesselWithPostFixture, value); }
    }

    public VesselFilters(INavigationContext context, bool includeVessels, params UserMenuItemType[] topLevelExclusions) : base(context, "Vessels", new ResourceIcon("VesselGeometry"), "Vessel Selection") {
      _includeVessels = includeVessels;
      _topLevelExclusions = topLevelExclusions;
    }

    public VesselFilters(INavigationContext context, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringToVesselTree, params UserMenuItemType[] topLevelExclusions) : this(context, includeVessels, topLevelExclusions) {
      _applyCustomFilteringToVesselTree = applyCustomFilteringToVesselTree;
    }

    public VesselFilters(INavigationContext context, bool includeVessels, Action<FilterItemTree<UserMenuItem>> applyCustomFilteringToVesselTree, bool fromNavigation, params UserMenuItemType[] topLevelExclusions) : this(context, includeVessels, applyCustomFilteringToVesselTree, topLevelExclusions) {
      _fromNavigation = fromNavigation;
    }

    /// <summary>
    /// Each call cancels any load still running, so only the latest load fills the tree. If the
    /// service returns null, nothing is added and the panel stays uninitialised.
    /// </summary>
    public async void Initialise() {
      AddIsBusy();
      try {
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();

        var topLevel = await getTopLevelTree(token);

        if (topLevel != null) {
          // IsVesselWithoutCoyRequired is copied into each item here, so it must be set before
          // Initialise to take effect.
          var filters = topLevel.Select(x => new VesselFilterItem(NavigationContext, null, x, _includeVessels, _applyCustomFilteringToVesselTree, _fromNavigation, IsVesselWithoutCoyRequired)).ToList();
          // A null IsVesselWithPostFixture counts as false. In post-fixture mode only the single
          // "Fleets" node is shown.
          if (IsVesselWithPostFixture.HasValue && IsVesselWithPostFixture.Value) {
            Add(filters.FirstOrDefault(x => x.Entity.UserMenuItemType == UserMenuItemType.FleetGroup));
          } else {
            AddRange(filters);
          }

          _fleetFilters = filters.FirstOrDefault(x => x.Entity.UserMenuItemType == UserMenuItemType.Fleet);
          // In post-fixture mode the default selection is the "Fleets" node rather than the user's
          // preloaded fleet.
          if (IsVesselWithPostFixture.HasValue && IsVesselWithPostFixture.Value) {
            _fleetFilters = filters.FirstOrDefault(x => x.Entity.UserMenuItemType == UserMenuItemType.FleetGroup);
          }

          if (_fleetFilters != null) {
            // Selects the default without raising change notifications, so loading does not count
            // as a user choice.
            _fleetFilters.SetSelectedWithoutRaise(true);
            SetSelectedWithoutRaise(_fleetFilters);
            _applyCustomFilteringToVesselTree?.Invoke(_fleetFilters);
          }

          // This is set before replaying the queued selection, so SelectFilterByMenuItem applies
          // it instead of queuing it again.
          _isInitialised = true;
          Initialised.Invoke(this, EventArgs.Empty);

          if (_selectionItem != null) {
            SelectFilterByMenuItem(_selectionItem);
            _selectionItem = null;
          }
        }
      } catch (OperationCanceledException) {
        // If an operation is canceled for any reason we ignore and the user can try again.
      } finally {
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
        // The top-level exclusions only apply in this branch; post-fixture mode ignores them.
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

    /// <summary>
    /// A null result stays null, so Initialise adds nothing. An empty list still gives one "Fleets"
    /// node, with HasChildren false and Children null.
    /// </summary>
    private List<UserMenuItem> buildParentForPFFleets(List<UserMenuItem> pfFleet) {
      List<UserMenuItem> pfFleetRoot = null;
      if (pfFleet != null) {
        List<UserMenuItem> pfParentChildren = null;
        bool hasChildren = pfFleet.Any();
        if (hasChildren) {
          pfParentChildren = pfFleet.OrderBy(x => x.DisplayText).ToList();
        }
        pfFleetRoot = new List<UserMenuItem>() {
          new UserMenuItem() {
            DisplayText = "Fleets",
            UserMenuItemType = UserMenuItemType.FleetGroup,
            HasChildren = hasChildren,
            Children = pfParentChildren,
          }
        };
      }

      return pfFleetRoot;
    }

    public object[] SelectedVesselIds() {
      if (SelectedItem != null && SelectedItem.Entity != null) {
        switch (SelectedItem.Entity.UserMenuItemType) {
          case UserMenuItemType.FleetGroup:
            // Any other selected type, such as a plain Fleet, returns an empty array.
            return SelectedItem.Items.Select(x => x.Entity.Identifier).Cast<object>().ToArray();
          case UserMenuItemType.Vessel:
            return new object[] { SelectedItem.Entity.Identifier };
        }
      }

      return new object[0];
    }

    public List<string> SelectedVesselIdsList() {
      if (SelectedItem != null && SelectedItem.Entity != null) {
        if (SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel) {
          return new List<string>() { SelectedItem.Entity.Identifier };
        }

        // Unlike SelectedVesselIds, any non-vessel node with children reports the identifiers of
        // its direct children.
        if (SelectedItem.Items != null) {
          return SelectedItem.Items.Select(x => x.Entity.Identifier).ToList();
        }
      }

      return new List<string>();
    }

    public void SelectFilterByMenuItem(UserMenuItem item) {
      if (_isInitialised) {
        var fleet = FleetFilters;
        if (fleet != null) {
          // Only direct children of the default fleet are searched. If no identifier matches, the
          // whole fleet is selected.
          var vessel = fleet.Items.OfType<VesselFilterItem>().FirstOrDefault(x => Equals(x.Entity.Identifier, item.Identifier)) ?? fleet;

          if (SelectedItem != null) {
            SelectedItem.SetSelectedWithoutRaise(false);
          }

          // Select this vessel.
          vessel.SetSelectedWithoutRaise(true);
          SetSelectedWithoutRaise(vessel);
        }
      }
      else {
        // Before initialisation only the latest request is kept, and it is applied once loading
        // finishes.
        _selectionItem = item;
      }
    }

    public void FilterByMenuItem(UserMenuItem item) {
      if (_isInitialised) {
        // The item is built on the spot and is not part of the tree. Calls made before
        // initialisation are dropped, not queued.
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
