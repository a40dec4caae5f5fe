/*
 * Turns the browse page's filter menus and side filter into query values, and keeps the current
 * vessel, its display name and the logbook activation flag in step with what the user picks. The
 * private getters read `_otherFilters`, find menu entries by their label text ("Events", "Status",
 * "Active", "Inactive") and turn the checked boxes into codes, ids or a nullable flag.
 * `InitialiseFilter` builds the side filter once and hooks its apply action, which updates
 * `_startParameter.MenuItem`, `_vesselId`, `IsVesselSelected` and `VesselName` before calling
 * `Refresh`. `GetElectronicLogBookDate` then depends on `_vesselId` being set by that path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel :
        SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        /// <summary>
        /// Builds the handler for one checkbox inside a multi-selection menu, so that the summary
        /// entry in `MultiSelectItems` whose `Label` equals `label` follows the state of the child
        /// items.
        /// </summary>
        private Action<MenuItem, bool> GetCheckUncheckAction(string label, MenuItemMultiSelection multiSelction)
        {
            return (item, b) =>
            {
                if (multiSelction != null)
                {
                    // `b` is the new checked state. The summary entry is checked only once every
                    // child is checked. For example, with three children, checking the third one
                    // when the other two are already checked checks the summary entry.
                    if (b)
                    {
                        if (multiSelction.Items.All(x => x.IsChecked))
                        {
                            var multiSelectItem = multiSelction.MultiSelectItems.FirstOrDefault(obj => obj.Label == label);
                            if (multiSelectItem != null)
                            {
                                multiSelectItem.Check();
                            }
                        }
                    }
                    else
                    {
                        // On uncheck, the summary entry is cleared as soon as any child is
                        // unchecked, so it never shows checked over a partial selection.
                        if (multiSelction.Items.Any(x => !x.IsChecked))
                        {
                            var multiSelectItem = multiSelction.MultiSelectItems.FirstOrDefault(obj => obj.Label == label);
                            if (multiSelectItem != null)
                            {
                                multiSelectItem.UnCheck();
                            }
                        }
                    }
                }
                else
                {
                    multiSelction?.UnSelectMulti();
                }
            };
        }

        /// <summary>
        /// Returns the `DischargeEventCode` of each checked child of the "Events" menu. If no child
        /// is checked, it returns the codes of all children, so an untouched menu means every event
        /// type. For example, with three events and one checked you get one code, and with none
        /// checked you get three codes. If the menu is missing or has no children, the list is
        /// empty.
        /// </summary>
        private List<int> GetSelectetDischargeTypes()
        {
            if (_otherFilters != null && _otherFilters.Any())
            {
                // The menu is matched by its exact label text, so renaming the "Events" entry
                // makes this method return an empty list. Each child must be a
                // `MenuItemCheckbox<EnvironmentLogbookDischargeEvent>` for the cast to succeed.
                if (_otherFilters
                    .Where(x => x is MenuItem)
                    .FirstOrDefault(obj => ((MenuItem)obj).Label == "Events") is MenuItem itemMenu &&
                    itemMenu != null && itemMenu.Items.Any())
                {
                    if (itemMenu.Items.Any(obj => obj.IsChecked))
                    {
                        return itemMenu.Items
                            .Where(obj => obj.IsChecked)
                            .Select(obj => (MenuItemCheckbox<EnvironmentLogbookDischargeEvent>)obj)
                            .Select(obj => obj.Entity.DischargeEventCode)
                            .ToList();
                    }

                    return itemMenu.Items
                        .Select(obj => (MenuItemCheckbox<EnvironmentLogbookDischargeEvent>)obj)
                        .Select(obj => obj.Entity.DischargeEventCode)
                        .ToList();
                }
            }
            return new List<int>();
        }

        /// <summary>
        /// Returns the `EalId` of each checked child of the "Status" menu. The outer condition
        /// already requires at least one checked child, so when nothing is checked, or the menu is
        /// missing, the result is an empty list.
        /// </summary>
        private List<string> GetSelectedStatusIds()
        {
            if (_otherFilters != null && _otherFilters.Any())
            {
                if (_otherFilters
                    .Where(x => x is MenuItem)
                    .FirstOrDefault(obj => ((MenuItem)obj).Label == "Status") is MenuItem itemMenu &&
                    itemMenu != null && itemMenu.Items.Any(obj => obj.IsChecked))
                {
                    if (itemMenu.Items.Any(obj => obj.IsChecked))
                    {
                        return itemMenu.Items
                            .Where(obj => obj.IsChecked)
                            .Select(obj => (MenuItemCheckbox<EnvironmentalManagerAttributeLookup>)obj)
                            .Select(obj => obj.Entity.EalId)
                            .ToList();
                    }

                    return itemMenu.Items
                        .Select(obj => (MenuItemCheckbox<EnvironmentalManagerAttributeLookup>)obj)
                        .Select(obj => obj.Entity.EalId)
                        .ToList();
                }
            }
            return new List<string>();
        }

        /// <summary>
        /// Combines the "Active" and "Inactive" toggle buttons into one nullable flag. Only
        /// Inactive checked gives true, and only Active checked gives false. Both checked, neither
        /// checked, or either button missing gives null, which leaves the status unfiltered.
        /// </summary>
        private bool? GetInactiveStatus()
        {
            if (_otherFilters != null && _otherFilters.Any())
            {
                // Both toggles must be found as `MenuItemToggleButton` for either result to be
                // returned. The lookup is again by exact label.
                if (_otherFilters.Where(x => x is MenuItemToggleButton).FirstOrDefault(obj => ((MenuItem)obj).Label == "Inactive") is MenuItemToggleButton itemInactive &&
                    _otherFilters.Where(x => x is MenuItemToggleButton).FirstOrDefault(obj => ((MenuItem)obj).Label == "Active") is MenuItemToggleButton itemActive)
                {
                    if (!itemActive.IsChecked && itemInactive.IsChecked)
                    {
                        return true;
                    }
                    else if (itemActive.IsChecked && !itemInactive.IsChecked)
                    {
                        return false;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Maps the two location checkboxes to a discharge method. Exactly one checked selects
        /// `AtSea` or `InPort`, and both or neither checked returns null, which applies no location
        /// constraint.
        /// </summary>
        private DischargeMethod? GetDischargeMethod(bool isAtSeaCheck, bool isAtPortCheck)
        {
            if ((isAtSeaCheck && isAtPortCheck) ||
                (!isAtSeaCheck && !isAtPortCheck))
            {
                return null;
            }
            else if (isAtSeaCheck)
            {
                return DischargeMethod.AtSea;
            }
            else if (isAtPortCheck)
            {
                return DischargeMethod.InPort;
            }
            return null;
        }

        
        /// <summary>
        /// Calls `Check` or `UnCheck` on `menuItem` to match its current `IsChecked` value,
        /// re-applying the state it already has. `menu` is not read.
        /// </summary>
        private void SetActiveInactiveMenu(MenuItem menuItem, MenuItem menu)
        {
            if (menuItem.IsChecked)
            {
                menuItem.Check();
            }
            else if (!menuItem.IsChecked)
            {
                menuItem.UnCheck();
            }
        }

        /// <summary>
        /// Initializes the filter.
        /// </summary>
        private void InitialiseFilter(DateTime? fromDate, DateTime? toDate)
        {
            // The side filter and its apply handler are created only on the first call. Later
            // calls only reset the dates, so the handler is subscribed once.
            if (SideFilter == null)
            {
                SideFilter = new SideFilterViewModel(NavigationContext);

                SideFilter.ApplyFilterAction += new Action(() =>
                {
                    if (SideFilter != null)
                    {
                        // The first branch applies only when a vessels entry is selected and its
                        // `UserMenuItemType` is none of the listed grouping or region types. A
                        // group, fleet or country entry therefore never becomes the current vessel
                        // here.
                        if (SideFilter.Vessels != null &&
                            SideFilter.Vessels.SelectedItem != null &&
                            SideFilter.Vessels.SelectedItem.Entity != null &&
                            (!SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Group) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Fleet) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Flag) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.VesselLocation) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.VesselManager) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.VesselPersonnel) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.VesselDetails) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.TankDetails) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Peru) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.China) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Colombia) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.SouthKorea) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Indonesia) &&
                            !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.VesselGroup)))
                        {
                            SideFilter.IsVesselsOpen = false;
                            // A selection in `VesselLookup` takes precedence. It is wrapped in a
                            // new `UserMenuItem` of type `Vessel`, whose display text is the
                            // vessel name and accounting company id joined by " - ", and whose
                            // identifier is the vessel id.
                            if (SideFilter.VesselLookup.SelectedItem != null)
                            {
                                _startParameter.MenuItem = new UserMenuItem
                                {
                                    DisplayText =
                                    SideFilter.VesselLookup.SelectedItem.Entity.VesselName + " - " +
                                    SideFilter.VesselLookup.SelectedItem.Entity.AccountingCompanyId,
                                    Identifier = SideFilter.VesselLookup.SelectedItem.Entity.VesselId,
                                    UserMenuItemType = UserMenuItemType.Vessel
                                };
                                IsVesselSelected = true;
                                _vesselId = SideFilter.VesselLookup.SelectedItem.Entity.VesselId;
                            }
                            else
                            {
                                // An entry with a blank `Identifier` clears `IsVesselSelected` but
                                // leaves `_startParameter.MenuItem` and `_vesselId` unchanged. The
                                // following `VesselName` assignment then shows the previously
                                // stored item's text.
                                if (!string.IsNullOrWhiteSpace(SideFilter.Vessels.SelectedItem.Entity.Identifier))
                                {
                                    _startParameter.MenuItem = SideFilter.Vessels.SelectedItem.Entity;
                                    _vesselId = _startParameter.MenuItem.Identifier;
                                    IsVesselSelected = true;
                                }
                                else
                                {
                                    IsVesselSelected = false;
                                }
                            }

                            VesselName = _startParameter.MenuItem.DisplayText;
                            Refresh();
                        }
                        else if (SideFilter.SelectedMenuItem != null
                            && object.Equals(SideFilter.SelectedMenuItem.UserMenuItemType, UserMenuItemType.Vessel))
                        {
                            SideFilter.IsVesselsOpen = false;
                            if (!object.Equals(SideFilter.SelectedMenuItem.Identifier, _vesselId))
                            {
                                if (!string.IsNullOrWhiteSpace(SideFilter.SelectedMenuItem.Identifier))
                                {
                                    _startParameter.MenuItem = SideFilter.SelectedMenuItem;
                                    _vesselId = _startParameter.MenuItem.Identifier;
                                    IsVesselSelected = true;
                                }
                                else
                                {
                                    IsVesselSelected = false;
                                }
                                VesselName = _startParameter.MenuItem.DisplayText;
                                Refresh();
                            }
                        }

                        // A changed date range triggers its own `Refresh`, independent of the
                        // vessel branches above. It therefore runs even when one of those branches
                        // has already refreshed.
                        if (SideFilter != null && SideFilter.IsDateRangeChanged)
                        {
                            Refresh();
                        }
                    }
                    // Both menus are closed on every apply, including when `SideFilter` is null or
                    // nothing changed.
                    IsMenuOpen = false;
                    IsGroupedEventMenuOpen = false;
                });
            }

            // The range is widened to whole days: the from-date is cut to midnight and the to-date
            // is set to 23:59:59. For example, a to-date at 10:30 becomes 23:59:59 on the same
            // day, so that day's entries are included. Both dates must be present, otherwise the
            // side filter keeps its current range.
            if (SideFilter != null && fromDate.HasValue && toDate.HasValue)
            {
                SideFilter.FromDate = new DateTime(fromDate.Value.Year, fromDate.Value.Month, fromDate.Value.Day);
                SideFilter.ToDate = new DateTime(toDate.Value.Year, toDate.Value.Month, toDate.Value.Day, 23, 59, 59);
            }
        }

        private async Task GetElectronicLogBookDate(EnvironmentalManagementParameter startParameter, string navigateView = null, Framework.Common.Model.DialogParameters dialogParameters = null, object sharedObject = null)
        {
            // Nothing is requested without a vessel, so `IsLogbookActivated` keeps its previous
            // value when `_vesselId` is blank.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    LogbookTypeId = startParameter.LogbookTypeId,
                    EalIdAnnexure = startParameter.LogbookTypeId == EnvironmentalManagerLogbookType.OilRecordBookPartI.GetKeyValue() ? ODSAnnexure.AnnexureIand2.GetKeyValue() : null,
                    StatusId = EnvironmentalStatus.Electronic.GetKeyValue()
                };

                EnvironmentalLogbookDetail response = null;
                // `AddIsBusy` is paired with `RemoveIsBusy` in the `finally` block, so the busy
                // indicator is released on success, cancellation or error. Exceptions other than
                // cancellation propagate after it is released.
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled call leaves `response` null, which reads as not activated. The
                // logbook counts as activated only when the service returns a lock date.
                IsLogbookActivated = response != null && response.LogbookLockDate != null;
            }
        }
    }
}
