/*
 * Builds and runs the side filter for vessel e-permits. It combines a vessel tree, a vessel lookup
 * and a permit-status menu with one checkbox per status. Initialise starts an async load that
 * creates the two vessel selectors, fetches the permit statuses from the marine API, builds the
 * status menu from them, and then raises a filter change. The vessel tree and the vessel lookup
 * both write SelectedVesselFilter, and picking a vessel in one clears the other. The "All" entry
 * and the per-status checkboxes update each other through their callbacks. Every AddIsBusy call is
 * paired with a RemoveIsBusy call in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

using static EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class VesselEPermitSideFilterViewModel : SideListFilterViewModel
    {
        /// <summary>
        /// Permit status rows returned by the service; stays null when the first request is
        /// cancelled, and both SetupStatusFilter and CreateAllStatus branch on that.
        /// </summary>
        private List<MaintenanceAttributeLookup> _filterStatusList;
        /// <summary>
        /// The status menu; CreateAllStatus supplies its "All" entry, the callbacks below reach
        /// that entry through MultiSelectItems, and the per-status checkboxes live in Items.
        /// </summary>
        private MenuItemMultiSelection _statusMenuItem;
        /// <summary>
        /// Collection bound by the view; SetupFilters recreates it and GetAllFilters adds the
        /// status menu as its only entry.
        /// </summary>
        private SpecialisedObservableCollection<Object> _filters;

        public SpecialisedObservableCollection<Object> Filters => _filters;

        public VesselEPermitSideFilterViewModel(INavigationContext navigationContext, Action filterAction) : base(navigationContext, filterAction)
        {
        }

        public override void Initialise()
        {
            // The task is discarded, so Initialise returns before the statuses load and Filters
            // may still be empty when it does.
            _ = InitialiseAsync();
        }

        private async Task InitialiseAsync()
        {
            AddIsBusy();
            Vessels = new VesselFilters(NavigationContext, includeVessels: true, new[] { UserMenuItemType.ActiveVirtualVesselGroupNode, UserMenuItemType.Fleet });
            // Handlers are attached before Initialise, so an event raised during that call is
            // still handled.
            Vessels.Initialised += VesselTreeInitialised;
            Vessels.ValueChanged += Vessels_ValueChanged;
            Vessels.Initialise();
            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, isSelectedNonActive: true);

            try
            {
                await SetupFilters();
                // Filters reads _filters, which SetupFilters replaced, so the view has to be told
                // to read it again.
                RaisePropertyChanged(() => Filters);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Raised in finally, so the filter action runs even when loading was cancelled.
                RaiseFilterChange();
                RemoveIsBusy();
            }
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // Event handlers return void, so the async work is started here and its task
            // discarded.
            _ = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();

            try
            {
                // Office nodes are replaced before the extra tree node is fetched and added.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void Vessels_ValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            // A change that leaves no selected entity is ignored, so the previous
            // SelectedVesselFilter stays in force.
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                SelectedVesselFilter = Vessels.SelectedItem.Entity;

                if (VesselLookup != null && VesselLookup.SelectedItem != null)
                {
                    // The lookup is cleared so the tree is the only source of the filter; the
                    // lookup handler's null check makes that clearing a no-op if it fires a
                    // callback.
                    VesselLookup.SelectedItem = null;
                }

                RaiseFilterChange();
            }
        }

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // Wraps the looked-up vessel in a UserMenuItem of type Vessel, the same shape the
                // tree supplies.
                SelectedVesselFilter = new UserMenuItem
                {
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                };

                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    // The tree node is deselected so the two selectors never show different
                    // vessels.
                    Vessels.SelectedItem.IsSelected = false;
                }

                RaiseFilterChange();
            }
        }

        private async Task SetupFilters()
        {
            this._filters = new SpecialisedObservableCollection<Object>();
            await GetAllFilters();
        }

        private async Task GetAllFilters()
        {
            // The previous token is released before a new one is made and passed into the request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                await GetPermitStatusFilterAsync(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Runs even after a cancelled fetch; SetupStatusFilter has still built the menu, which
            // then holds only the "All" entry.
            _filters.Add(_statusMenuItem);
        }

        private async Task GetPermitStatusFilterAsync(CancellationToken cancelToken)
        {
            AddIsBusy();
            
            // Asks for a single lookup code, the permit status list.
            var request = new MaintenanceAttributeDetailRequest
            {
                LookupCodes = new List<string> { GetKeyValue(MaintenanceAttributeLookupCode.PermitStatus) }
            };

            try
            {
                // On cancellation this assignment is skipped and _filterStatusList keeps its
                // earlier value.
                _filterStatusList = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Runs whether or not the fetch completed, so _statusMenuItem is always set
            // afterwards.
            SetupStatusFilter();
        }

        private void SetupStatusFilter()
        {
            // CreateAllStatus reads _filterStatusList, so the fetch must finish first; any change
            // in the menu triggers a filter refresh.
            _statusMenuItem = new MenuItemMultiSelection(Constant.StatusFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllStatus())
            {
                DisplaySize = DisplaySize.Large,
                Icon = "FilterGeometry"
            };

            if (_filterStatusList != null)
            {
                foreach (var filterStatus in _filterStatusList)
                {
                    // One checkbox per status row, holding that row as its entity and starting
                    // checked.
                    _statusMenuItem.Items.Add(new MenuItemCheckbox<MaintenanceAttributeLookup>(filterStatus.AttributeName, null, (item, boolValue) =>
                    {
                        if (_statusMenuItem != null)
                        {
                            if (boolValue)
                            {
                                // When checking a status leaves none unchecked, the "All" entry is
                                // checked as well; for example, with three statuses and two
                                // already checked, checking the third also checks "All".
                                if (!_statusMenuItem.Items.Any(x => !x.IsChecked))
                                {
                                    var selectedMultiItem = _statusMenuItem.MultiSelectItems.FirstOrDefault();

                                    if (selectedMultiItem != null)
                                    {
                                        selectedMultiItem.Check();
                                    }
                                }
                            }
                            else
                            {
                                // Unchecking any single status clears the menu's "All" state.
                                _statusMenuItem.UnSelectMulti();
                            }
                        }
                    })
                    {
                        Entity = filterStatus,
                        IsChecked = true
                    });
                }
            }

            // All statuses start checked, and this call narrows the selection to the six default
            // ones; every other status ends up unchecked.
            SetStatusFilter(new List<string>
            {
                GetKeyValue(VesEPermitStatus.Active),
                GetKeyValue(VesEPermitStatus.New),
                GetKeyValue(VesEPermitStatus.Renewal),
                GetKeyValue(VesEPermitStatus.Submitted),
                GetKeyValue(VesEPermitStatus.ReadyForTransfer),
                GetKeyValue(VesEPermitStatus.Issued)
            });
        }

        /// <summary>
        /// Each status whose AttributeId is in the list is checked and every other status is
        /// unchecked; for example, passing Active and New with eight statuses leaves two checked. A
        /// null or empty list changes nothing, and items of any other type are skipped.
        /// </summary>
        public void SetStatusFilter(List<string> statusToBeSelected)
        {
            if (_statusMenuItem != null && _statusMenuItem.Items != null &&
                statusToBeSelected != null && statusToBeSelected.Any())
            {
                foreach (var item in _statusMenuItem.Items)
                {
                    if (item is MenuItemCheckbox<MaintenanceAttributeLookup> selected)
                    {
                        item.IsChecked = statusToBeSelected.Any(x => x == selected.Entity.AttributeId);
                    }
                }
            }
        }

        private MenuItemCheckbox CreateAllStatus()
        {
            if (_filterStatusList != null)
            {
                var menuItem = CreateTypeMultiCheckBoxItemStatusFilter(Constant.All, _filterStatusList);
                return menuItem;
            }
            else
            {
                // Without a status list, "All" is a plain checkbox whose callback does nothing.
                return new MenuItemCheckbox(Constant.All, null, (menuItem, isChecked) => { });
            }
        }

        private MenuItemCheckbox CreateTypeMultiCheckBoxItemStatusFilter(string name, List<MaintenanceAttributeLookup> categories)
        {
            // The entity of "All" is the whole status list; checking it unchecks the other
            // multi-select entries and then checks exactly the statuses in that list, while
            // unchecking it unchecks every status.
            var menu = new MenuItemCheckbox<List<MaintenanceAttributeLookup>>(name, null, (menuItem, isChecked) =>
            {
                var oppositeMultiSelectItems = _statusMenuItem.Items.OfType<MenuItemCheckbox<MaintenanceAttributeLookup>>().ToList();
                var otherMultiSelectItems = _statusMenuItem.MultiSelectItems.Where(x => !object.Equals(x, menuItem)).ToList();
                // The cast holds because the callback receives this same checkbox.
                var menuEntities = ((MenuItemCheckbox<List<MaintenanceAttributeLookup>>)menuItem).Entity;

                if (isChecked)
                {
                    if (otherMultiSelectItems != null && otherMultiSelectItems.Any())
                    {
                        foreach (var item in otherMultiSelectItems)
                        {
                            item.UnCheck();
                        }
                    }

                    if (menuEntities != null && oppositeMultiSelectItems != null && oppositeMultiSelectItems.Any())
                    {
                        foreach (var item in oppositeMultiSelectItems)
                        {
                            // The status entities are the objects taken from _filterStatusList, so
                            // Contains finds them under default equality.
                            if (menuEntities.Contains(item.Entity))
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
                    if (oppositeMultiSelectItems != null && oppositeMultiSelectItems.Any())
                    {
                        foreach (var item in oppositeMultiSelectItems)
                        {
                            item.UnCheck();
                        }
                    }
                }
            })
            {
                Entity = categories
            };

            return menu;
        }

        /// <summary>
        /// Releases the status menu and the filter collection before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_statusMenuItem != null)
            {
                _statusMenuItem.Cleanup();
                _statusMenuItem = null;
            }

            if (_filterStatusList != null)
            {
                _filterStatusList = null;
            }

            if (_filters != null)
            {
                _filters.Cleanup();
                _filters = null;
            }

            base.Cleanup();
        }
    }
}
