/*
 * Builds the event-type and status filters of the discharge browse page and keeps them in step
 * with the sea/port discharge-method toggles. GroupEvenTypeByHeader turns the discharge event list
 * into a two-level tree and seeds its check states from the start parameter. It also hooks
 * SetEventTypeIdList, so applying the tree filter recomputes EventTypeIdList and calls Refresh.
 * GetEventFilter and GetStatusFilter build flat multi-selection menus whose "All" checkbox comes
 * from CreateMenu and is bound to its menu through a ref callback once the menu exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Chart;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel : SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        /// <summary>
        /// Headers are the distinct non-blank GroupName values in alphabetical order; a null or
        /// empty input leaves headerTypes null and yields an empty tree.
        /// </summary>
        private void GroupEvenTypeByHeader(List<EnvironmentLogbookDischargeEvent> eventTypeFilterList)
        {
            List<string> headerTypes = null;
            List<TreeViewFilterItem> eventTypes = new List<TreeViewFilterItem>();
            if (eventTypeFilterList != null && eventTypeFilterList.Any())
            {
                headerTypes = eventTypeFilterList.Where(z => !string.IsNullOrWhiteSpace(z.GroupName))
                    .OrderBy(y => y.GroupName)
                    .Select(x => x.GroupName).Distinct().ToList();
            }

            // Events with a blank GroupName become top-level leaf items keyed by their
            // DischargeEventCode as a string, and they are added before any header items.
            if (eventTypeFilterList != null && eventTypeFilterList.Any(x => string.IsNullOrWhiteSpace(x.GroupName)))
            {
                foreach (var item in eventTypeFilterList.Where(x => string.IsNullOrWhiteSpace(x.GroupName)))
                {
                    eventTypes.Add(new TreeViewFilterItem(this.NavigationContext, null, item.DischargeEventName, item.DischargeEventCode.ToString(), null));
                }
            }

            if (headerTypes != null && headerTypes.Any())
            {
                foreach (var headerName in headerTypes)
                {
                    // A header item uses its own name as its identifier, and its children are the
                    // events carrying that exact GroupName.
                    var id = headerName;
                    var children = new List<TreeViewFilterItem>();
                    if (eventTypeFilterList.Where(x => x.GroupName == headerName).Any())
                    {
                        children.AddRange(eventTypeFilterList.Where(x => x.GroupName == headerName).Select(y => (new TreeViewFilterItem(this.NavigationContext, null, y.DischargeEventName, y.DischargeEventCode.ToString(), null))));
                    }
                    eventTypes.Add(new TreeViewFilterItem(this.NavigationContext, children, headerName, id, null));
                }
            }
            // The tree view model is created only on the first call and reused afterwards; Cleanup
            // runs before every CreateFilter.
            if (this.HeaderTypeEventTypeTree == null)
            {
                HeaderTypeEventTypeTree = new PathButtonTreeDropDownFilterViewModel(this.NavigationContext, "Events", "FilterGeometry");
            }
            HeaderTypeEventTypeTree.Cleanup();
            HeaderTypeEventTypeTree.CreateFilter(eventTypes);
            if (this.HeaderTypeEventTypeTree != null && this.HeaderTypeEventTypeTree.FilterItemsSource != null && this.HeaderTypeEventTypeTree.FilterItemsSource.Any())
            {
                foreach (var item in this.HeaderTypeEventTypeTree.FilterItemsSource)
                {
                    bool child;
                    // This default is false only when SelectedEventIds is an empty list; a null
                    // parameter, a null list or a non-empty list all give true. Children fall back
                    // to it when there is no non-empty preselection.
                    child = _startParameter == null || _startParameter.SelectedEventIds == null || (_startParameter != null && _startParameter.SelectedEventIds != null && _startParameter.SelectedEventIds.Any());
                    if (item.ChildItems != null && item.ChildItems.Count() != 0)
                    {
                        foreach (var childItem in item.ChildItems)
                        {
                            // With a non-empty preselection a child is checked only if its
                            // Identifier is in SelectedEventIds; for example, ids {"3"} checks the
                            // child with code 3 and clears every other child.
                            if (_startParameter != null && _startParameter.SelectedEventIds != null && _startParameter.SelectedEventIds.Any())
                            {
                                var isChildSelected = _startParameter.SelectedEventIds.Any(y => y == childItem.Identifier);
                                childItem.UpdateIsCheckedInternally(isChildSelected);
                            }
                            else
                            {
                                childItem.UpdateIsCheckedInternally(child);
                            }
                        }
                    }

                    // A header is checked only when all its children are checked. A leaf is
                    // checked by membership in a non-empty preselection and otherwise set to true,
                    // so an empty SelectedEventIds list still checks leaves while it unchecks
                    // children.
                    child = item.ChildItems != null && item.ChildItems.All(x => Convert.ToBoolean(x.IsChecked));
                    if (item.ChildItems == null || item.ChildItems.Count() == 0)
                    {
                        if (_startParameter != null && _startParameter.SelectedEventIds != null && _startParameter.SelectedEventIds.Any())
                        {
                            child = _startParameter.SelectedEventIds.Any(y => y == item.Identifier);
                        }
                        else
                        {
                            child = true;
                        }
                        item.UpdateIsCheckedInternally(child);
                    }
                    else
                    {
                        item.UpdateIsCheckedInternally(child);
                        item.SetParentCheckState(item);
                    }
                }
            }
            // Applying the tree filter later runs SetEventTypeIdList, which repeats the id
            // computation below and then calls Refresh.
            HeaderTypeEventTypeTree.ApplyFilterAction += this.SetEventTypeIdList;
            // If FilterItemsSource exists but is empty, All returns true, so IsAllSelected is true
            // for an empty tree.
            HeaderTypeEventTypeTree.IsAllSelected = this.HeaderTypeEventTypeTree != null && this.HeaderTypeEventTypeTree.FilterItemsSource != null && this.HeaderTypeEventTypeTree.FilterItemsSource.All(x => Convert.ToBoolean(x.IsChecked));
            if (this.HeaderTypeEventTypeTree != null)
            {
                this.EventTypeIdList = this.HeaderTypeEventTypeTree.GetSelectedFilterIds();
                // After GetSelectedFilterIds, the identifier of the first top-level item without
                // children is appended if that item is checked; any later childless items are not
                // examined here.
                if (this.HeaderTypeEventTypeTree != null && this.HeaderTypeEventTypeTree.FilterItemsSource != null && this.HeaderTypeEventTypeTree.FilterItemsSource.Any(x => x.ChildItems == null || x.ChildItems.Count() == 0))
                {
                    if (this.EventTypeIdList == null)
                    {
                        this.EventTypeIdList = new List<string>();
                    }
                    var isZeroStateChecked = this.HeaderTypeEventTypeTree.FilterItemsSource.FirstOrDefault(x => x.ChildItems == null || x.ChildItems.Count() == 0).IsChecked;
                    if (isZeroStateChecked == true)
                    {
                        this.EventTypeIdList.Add(this.HeaderTypeEventTypeTree.FilterItemsSource.FirstOrDefault(x => x.ChildItems == null || x.ChildItems.Count() == 0).Identifier);
                    }
                }
                // IsZeroItemsSelected is set only for a non-null, empty id list.
                this.HeaderTypeEventTypeTree.IsZeroItemsSelected = this.EventTypeIdList != null && !this.EventTypeIdList.Any();
            }
        }

        /// <summary>
        /// Repeats the id computation from the end of GroupEvenTypeByHeader, then calls Refresh
        /// even when the tree is null.
        /// </summary>
        public void SetEventTypeIdList()
        {
            if (this.HeaderTypeEventTypeTree != null)
            {
                this.EventTypeIdList = this.HeaderTypeEventTypeTree.GetSelectedFilterIds();
                if (this.HeaderTypeEventTypeTree != null && this.HeaderTypeEventTypeTree.FilterItemsSource != null && this.HeaderTypeEventTypeTree.FilterItemsSource.Any(x => x.ChildItems == null || x.ChildItems.Count() == 0))
                {
                    if (this.EventTypeIdList == null)
                    {
                        this.EventTypeIdList = new List<string>();
                    }
                    var isZeroStateChecked = this.HeaderTypeEventTypeTree.FilterItemsSource.FirstOrDefault(x => x.ChildItems == null || x.ChildItems.Count() == 0).IsChecked;
                    if (isZeroStateChecked == true)
                    {
                        this.EventTypeIdList.Add(this.HeaderTypeEventTypeTree.FilterItemsSource.FirstOrDefault(x => x.ChildItems == null || x.ChildItems.Count() == 0).Identifier);
                    }
                }
            }
            Refresh();
        }

        private MenuItem GetEventFilter()
        {
            Action<MenuItemMultiSelection> updateAction = null;
            // The "All" checkbox is built before the menu it controls, so CreateMenu receives a
            // null selection and fills updateAction. Calling updateAction right after construction
            // binds the checkbox to this menu; without that call, toggling "All" would affect
            // nothing. The rebuild delegate calls GetEventFilter again to produce a fresh menu.
            MenuItemMultiSelection parentFilterItem = new MenuItemMultiSelection("Events", (multi) => GetEventFilter(), CreateMenu("All", null, ref updateAction, false))
            {
                DisplaySize = DisplaySize.Medium,
                Icon = "FilterGeometry"
            };
            updateAction(parentFilterItem);

            // Only events with a blank GroupName appear in this menu; grouped events appear only
            // in the tree.
            foreach (var value in this._eventTypeList.Where(x => string.IsNullOrWhiteSpace(x.GroupName)))
            {
                // Items start checked when there is no start parameter or no event list; otherwise
                // only codes found in SelectedEventIds are checked, so an empty list leaves every
                // item unchecked.
                parentFilterItem.Items.Add(new MenuItemCheckbox<EnvironmentLogbookDischargeEvent>(value.DischargeEventName, null, GetCheckUncheckAction("All", parentFilterItem))
                {
                    Entity = value,
                    IsChecked = _startParameter == null || _startParameter.SelectedEventIds == null || (_startParameter != null && _startParameter.SelectedEventIds != null && _startParameter.SelectedEventIds.Any(x => x == value.DischargeEventCode.ToString()))
                });
            }

            if (parentFilterItem != null && parentFilterItem.Items != null)
            {
                // The first multi-select item is set to whether every item is checked, replacing
                // the initial state CreateMenu gave it; with no items, All yields true.
                if (parentFilterItem.MultiSelectItems != null && parentFilterItem.MultiSelectItems.Any())
                {
                    parentFilterItem.MultiSelectItems.FirstOrDefault().IsChecked = parentFilterItem.Items.All(x => x.IsChecked);
                }
            }
            return parentFilterItem;
        }

        private MenuItem GetStatusFilter()
        {
            Action<MenuItemMultiSelection> updateAction = null;
            // Uses the same construction as GetEventFilter; because CreateMenu gets false, the
            // initial "All" check follows SelectedStatusIds.
            MenuItemMultiSelection parentFilterItem = new MenuItemMultiSelection("Status", (multi) => GetStatusFilter(), CreateMenu("All", null, ref updateAction, false))
            {
                DisplaySize = DisplaySize.Medium,
                Icon = "FilterGeometry"
            };
            updateAction(parentFilterItem);

            foreach (var value in this._statusList)
            {
                // Statuses are matched by TypeValue against SelectedStatusIds: a null list checks
                // every status, and an empty list checks none.
                parentFilterItem.Items.Add(new MenuItemCheckbox<EnvironmentalManagerAttributeLookup>(value.Description, null, GetCheckUncheckAction("All", parentFilterItem))
                {
                    Entity = value,
                    IsChecked = _startParameter == null || _startParameter.SelectedStatusIds == null || (_startParameter != null && _startParameter.SelectedStatusIds != null && _startParameter.SelectedStatusIds.Any(x => x == value.TypeValue))
                });
            }

            if (parentFilterItem != null && parentFilterItem.Items != null)
            {
                if (parentFilterItem.MultiSelectItems != null && parentFilterItem.MultiSelectItems.Any())
                {
                    parentFilterItem.MultiSelectItems.FirstOrDefault().IsChecked = parentFilterItem.Items.All(x => x.IsChecked);
                }
            }

            return parentFilterItem;
        }

        /// <summary>
        /// A specific method checks its own toggle and unchecks the other, while null checks both
        /// and clears _dischargeMethod. Each branch calls Refresh only when the toggles actually
        /// change.
        /// </summary>
        private void SetDichargeMethodSyncWithFilter(MenuItemToggleButton seaMenu, MenuItemToggleButton portMenu, DischargeMethod? method = null)
        {
            switch (method)
            {
                case DischargeMethod.SeaTuminal:
                    // Example: with both toggles checked and method SeaTuminal, portMenu is
                    // checked so the branch runs, leaving sea on, port off, and one Refresh.
                    if (!seaMenu.IsChecked || portMenu.IsChecked)
                    {
                        _dischargeMethod = DischargeMethod.SeaTuminal;
                        seaMenu.IsChecked = true;
                        portMenu.IsChecked = false;
                        Refresh();
                    }
                    break;
                case DischargeMethod.PortTerminal:
                    if (seaMenu.IsChecked || !portMenu.IsChecked)
                    {
                        _dischargeMethod = DischargeMethod.PortTerminal;
                        seaMenu.IsChecked = false;
                        portMenu.IsChecked = true;
                        Refresh();
                    }
                    break;
                default:
                    // Only a mismatched pair triggers the reset; if both toggles are already
                    // unchecked they stay unchecked and nothing refreshes.
                    if (seaMenu.IsChecked != portMenu.IsChecked)
                    {
                        _dischargeMethod = null;
                        seaMenu.IsChecked = true;
                        portMenu.IsChecked = true;
                        Refresh();
                    }
                    break;
            }
        }

        /// <summary>
        /// updateReference is a ref so the caller gets a setter that rewrites the captured
        /// multiSelection parameter. The checkbox callback reads that same captured variable, which
        /// is how a menu created after the checkbox becomes the target of check-all and
        /// uncheck-all.
        /// </summary>
        private MenuItemCheckbox CreateMenu(string label, MenuItemMultiSelection multiSelection, ref Action<MenuItemMultiSelection> updateReference, bool isDischargeType)
        {
            updateReference = multiSelect =>
            {
                multiSelection = multiSelect;
            };
            var menu = new MenuItemCheckbox(label, null, (menuItem, isChecked) =>
            {
                // Until the setter runs, multiSelection is null and toggling the checkbox changes
                // no other item.
                if (multiSelection != null)
                {
                    if (isChecked)
                    {
                        // check all
                        foreach (var item in multiSelection.Items)
                        {
                            item.Check();
                        }
                    }
                    else
                    {
                        // uncheck all
                        foreach (var item in multiSelection.Items)
                        {
                            item.UnCheck();
                        }
                    }
                }
            });
            // && binds tighter than ||, so this reads (discharge type and no event preselection)
            // or (not discharge type and no status preselection). A null _startParameter counts
            // as no preselection.
            if (_startParameter == null || isDischargeType == true && _startParameter.SelectedEventIds == null || isDischargeType == false && _startParameter.SelectedStatusIds == null)
                menu.Check();
            return menu;
        }
    }
}
