/*
 * Builds a dashboard side filter made of a vessel tree, a vessel lookup search box and a VOI
 * rating checkbox group loaded from the marine data service, and calls ApplyFilterAction whenever
 * any of them changes. InitialiseAsync creates the tree and lookup and wires their events. It then
 * runs SetupFilters, GetAllFilters, GetVoiRatingFilterAsync and SetupVOIFilter in turn, so that
 * Filters ends up holding the VOI group. Picking a vessel in either place sets SelectedMenuItem,
 * and a lookup pick also resets every VOI rating to checked. Cleanup detaches the tree's
 * Initialised handler and releases each child before the base cleanup.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Events;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public class DefectManagerDashboardSideFilterViewModel : BaseFilterViewModel
    {
        #region Fields
        /// <summary>
        /// Callback run by RaiseFilterChange; the owner assigns it, and while it is null, filter
        /// changes reach no one.
        /// </summary>
        public Action? ApplyFilterAction;
        /// <summary>
        /// Ratings returned by GetVoiRatings; stays null when that call is cancelled, and then the
        /// VOI group gets only an inert All entry.
        /// </summary>
        private List<VoiRatingResponse>? _filterVOIList;
        /// <summary>
        /// VOI group: Items holds one checkbox per rating, and MultiSelectItems holds the single
        /// All entry.
        /// </summary>
        private MenuItemMultiSelection? _voiRatingList;
        private VesselFilters? _vessels;
        private CommonVesselLookupControlViewModel? _vesselLookup;
        private bool _isVesselsOpen;
        private UserMenuItem? _selectedMenuItem;
        private SpecialisedObservableCollection<object>? _filters;
        #endregion

        #region Properties
        public VesselFilters? Vessels
        {
            get
            {
                return _vessels;
            }

            set
            {
                Set(() => Vessels, ref _vessels, value);
            }
        }
        public CommonVesselLookupControlViewModel? VesselLookup
        {
            get
            {
                return _vesselLookup;
            }

            set
            {
                Set(() => VesselLookup, ref _vesselLookup, value);
            }
        }
        public bool IsVesselsOpen
        {
            get
            {
                return _isVesselsOpen;
            }

            set
            {
                // Set returns true only when the value actually changes, so repeating the same
                // value does not re-check initialisation.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }
        public UserMenuItem? SelectedMenuItem
        {
            get
            {
                return _selectedMenuItem;
            }

            set
            {
                Set(() => SelectedMenuItem, ref _selectedMenuItem, value);
            }
        }

        /// <summary>
        /// Null until SetupFilters runs; after InitialiseAsync it holds only the VOI group.
        /// </summary>
        public SpecialisedObservableCollection<object>? Filters => _filters;

        #endregion

        #region Constructor
        public DefectManagerDashboardSideFilterViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Used for design view
        /// </summary>
        public DefectManagerDashboardSideFilterViewModel() : base(NavigationContext.DesignContext())
        {
            // Outside design mode this constructor leaves Vessels null.
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(NavigationContext.DesignContext(), true, UserMenuItemType.Shore);
                _vessels.Initialise();
            }
        }
        #endregion

        #region Protected / Internal
        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke();
        }

        #endregion

        #region Method
        private void OnIsVesselsOpenChanged()
        {
            // The tree is loaded lazily the first time it is opened, and only once; finishing that
            // load raises Initialised, which is handled by VesselTreeInitialised.
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }
        private void VesselTreeInitialised(object? sender, EventArgs eventArgs)
        {
            // The event handler is synchronous, so the async work is started and its task
            // discarded; the busy counter marks it as running.
            _ = VesselTreeInitialisedAsync();
        }
        private async Task VesselTreeInitialisedAsync()
        {
            // Busy add and remove are paired through finally, so the counter stays balanced even
            // if fetching the extra tree node throws.
            AddIsBusy();
            try
            {
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private void VesselsOnValueChanged(object? sender, EventArgs<IFilterItem> eventArgs)
        {
            // Used when selecting a vessel from the searchBox, Office etc... and NOT from the lookup search box
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                // By De Morgan this is true when the type is Technical, Procurement,
                // IMRFSuperintendent, HSQE, Vessel or Fleet, so picking a Shore node, for example,
                // changes nothing.
                if (!(Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.Technical
                    && Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.Procurement
                    && Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.IMRFSuperintendent
                    && Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.HSQE
                    && Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.Vessel)
                    || Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Fleet)
                {
                    // Clearing the lookup keeps only one selection source active;
                    // VesselLookup_SelectedItemChanged returns without effect for null.
                    VesselLookup!.SelectedItem = null;
                    SelectedMenuItem = Vessels.SelectedItem.Entity;
                    RaiseFilterChange();
                }
            }

        }
        // Used when selecting a vessel from the lookup search box
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper>? selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedMenuItem = null;

                // Wraps the lookup hit as a Vessel-type menu item, so consumers receive the same
                // shape as a vessel picked in the tree.
                SelectedMenuItem = new UserMenuItem
                {
                    Identifier = selectedItem.Entity.VesselId,
                    DisplayText = selectedItem.Entity.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                // Resetting the VOI checkboxes before raising the change makes the new vessel's
                // filter include every rating.
                SetFilterToDefault();
                RaiseFilterChange();
            }
        }
        private void SetFilterToDefault()
        {
            if (Filters != null && Filters.Any())
            {
                // Finds the group whose label is VOIFilterName, which is the one added by
                // GetAllFilters.
                var firstCheckboxItem = (MenuItemMultiSelection?)Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.VOIFilterName).FirstOrDefault();

                if (firstCheckboxItem != null && firstCheckboxItem.Items != null && firstCheckboxItem.Items.Any())
                    firstCheckboxItem.Items.ForEach(x => x.Check());

                // check all item
                if (firstCheckboxItem != null && firstCheckboxItem.MultiSelectItems != null &&
                firstCheckboxItem.MultiSelectItems.Any(m => m.Label == Constant.All))
                    firstCheckboxItem.MultiSelectItems.FirstOrDefault(m => m.Label == Constant.All)?.Check();

            }
        }
        #endregion

        #region Public
        public async Task InitialiseAsync()
        {
            AddIsBusy();
            Vessels = new VesselFilters(NavigationContext, true, UserMenuItemType.Shore, UserMenuItemType.FileTransferAdministration);
            // Subscribed before anything can initialise the tree, so the Initialised event cannot
            // be missed.
            _vessels!.Initialised += VesselTreeInitialised;
            Vessels.IsVesselWithoutCoyRequired = 1;
            // The lookup reports its picks through VesselLookup_SelectedItemChanged.
            VesselLookup = new CommonVesselLookupControlViewModel(base.NavigationContext, VesselLookup_SelectedItemChanged, true);
            Vessels.ValueChanged += VesselsOnValueChanged;
            try
            {
                //Setup Filters
                await SetupFilters();
                
                // Filters is a getter over _filters, so replacing the collection raises no
                // notification by itself; this call supplies it.
                this.RaisePropertyChanged(() => Filters);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs even after cancellation, so the owner always applies the initial filter
                // once, with all VOI ratings checked.
                RaiseFilterChange();
                RemoveIsBusy();
            }
        }

        async Task SetupFilters()
        {
            // A fresh collection on each call, so a repeated setup does not duplicate the VOI
            // group.
            _filters = new SpecialisedObservableCollection<object>();
            await GetAllFilters();
        }
        private async Task GetAllFilters()
        {
            // Replaces the current cancellation token before the VOI load starts.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                await GetVoiRatingFilterAsync(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Reached after a cancelled load too, since GetVoiRatingFilterAsync always builds
            // _voiRatingList once cancellation is caught.
            _filters!.Add(_voiRatingList!);
        }

        private async Task GetVoiRatingFilterAsync(CancellationToken token)
        {
            try
            {
                _filterVOIList = await base.VMService.DataService.SSMarineAPI.GetVoiRatings(token);
            }
            catch (OperationCanceledException)
            {
            }

            // Runs even when the fetch was cancelled, leaving _filterVOIList null or unchanged.
            SetupVOIFilter();
        }
        private void SetupVOIFilter()
        {
            // Any selection change in the group re-applies the filter, and the All entry is its
            // only multi-select item.
            _voiRatingList = new MenuItemMultiSelection(Constant.VOIFilterName.ToString(), (item) =>
            {
                RaiseFilterChange();
            }, new MenuItemCheckbox[] { CreateAllVOI() })
            {
                DisplaySize = DisplaySize.Large,
                Icon = "FilterGeometry"
            };

            if (_filterVOIList != null)
            {
                foreach (var prd in _filterVOIList)
                {
                    // Each rating starts checked and is labelled "VOI " plus its value. Example
                    // with ratings 1, 2 and 3: unchecking 2 calls UnSelectMulti, which clears All;
                    // checking 2 again leaves nothing unchecked, so All is checked.
                    _voiRatingList.Items.Add(new MenuItemCheckbox<VoiRatingResponse>("VOI " + prd.RatingValue.ToString(), null, (MenuItem item, bool boolValue) =>
                    {
                        if (_voiRatingList is not null && boolValue)
                        {

                            if (!_voiRatingList.Items.Any(x => !x.IsChecked))
                            {
                                // The first multi-select item is the All entry, because
                                // SetupVOIFilter adds only that one.
                                var firstMultiSelectItem = _voiRatingList?.MultiSelectItems.FirstOrDefault();
                                if (firstMultiSelectItem != null) firstMultiSelectItem.Check();
                            }
                        }
                        else
                            _voiRatingList?.UnSelectMulti();
                    })
                    { Entity = prd, IsChecked = true });
                }
            }

        }
        private MenuItemCheckbox CreateAllVOI()
        {
            if (_filterVOIList != null)
            {
                var item = CreateTypeMultiCheckBoxItemVOIFilter(Constant.All, _filterVOIList);

                // Created checked because every rating checkbox also starts checked.
                item.Check();
                return item;

            }
            else
            {
                // With no ratings loaded, All does nothing when toggled.
                return new MenuItemCheckbox(Constant.All, null, (menuItem, isChecked) => { });
            }
        }

        private MenuItemCheckbox CreateTypeMultiCheckBoxItemVOIFilter(string name, List<VoiRatingResponse> categories)
        {
            // The All entry's Entity is the whole rating list it was given.
            return new MenuItemCheckbox<List<VoiRatingResponse>>(name, null, (menuItem, isChecked) =>
            {
                // All VOIFilter
                var fleets = _voiRatingList!.Items.OfType<MenuItemCheckbox<VoiRatingResponse>>().ToList();
                // Excludes the clicked entry; with only All present, this list is empty.
                var multiSelects = _voiRatingList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var voiRating = ((MenuItemCheckbox<List<VoiRatingResponse>>)menuItem).Entity;
                if (isChecked)
                {
                    if (multiSelects != null && multiSelects.Any())
                    {
                        foreach (var item in multiSelects)
                        {
                            item.UnCheck();
                        }
                    }

                    if (voiRating != null && fleets != null && fleets.Any())
                    {
                        foreach (var item in fleets)
                        {
                            // List.Contains compares with Equals against the same objects taken
                            // from _filterVOIList, so when the entity is the full list, every
                            // rating gets checked.
                            if (voiRating.Contains(item.Entity))
                            {
                                item.Check();
                            }
                            else
                            {
                                item.UnCheck();
                            }
                        }
                    }

                }
                else
                {

                    // Unchecking All unchecks every rating, for example 1, 2 and 3 all become
                    // unchecked.
                    if (fleets != null && fleets.Any())
                    {
                        foreach (var item in fleets)
                        {
                            item.UnCheck();
                        }
                    }

                }
            })
            { Entity = categories };
        }

        #endregion

        public override void Cleanup()
        {
            if (_vessels != null)
            {
                // The handler is removed before the tree is cleaned up and released.
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }
            if (_selectedMenuItem != null)
            {
                _selectedMenuItem = null;
            }
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }
            if (_voiRatingList != null)
            {
                _voiRatingList.Cleanup();
                _voiRatingList = null;
            }
            if (_filterVOIList != null)
            {
                _filterVOIList.Clear();
                _filterVOIList = null;
            }
            if (_filters != null)
            {
                _filters.Cleanup();
                _filters = null;
            }
            // Base cleanup runs last, after every child has been released.
            base.Cleanup();
        }
    }
}
