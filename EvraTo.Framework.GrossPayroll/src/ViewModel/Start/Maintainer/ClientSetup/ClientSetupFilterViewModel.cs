/*
 * Builds the status filter menu for the client setup list and forwards each checkbox change to
 * ApplyFilterAction. The constructor turns on text search and builds one group holding a
 * multi-selection menu: an "All" checkbox plus one checkbox per ClientSetupStatus value, with
 * Active checked at start. Checkbox handlers keep "All" in step with the status items in both
 * directions. Cleanup releases the group, the menu and the callback before the base cleanup.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    public class ClientSetupFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Set by the owner and invoked on every filter change; while it is unset, a change does
        /// nothing.
        /// </summary>
        public Action ApplyFilterAction;
        MenuItemMultiSelection _multiSelection;
        MenuItemGroup _status;
        public MenuItemGroup Status
        {
            get
            {
                return _status;
            }
            set
            {
                Set(() => Status, ref _status, value);
            }
        }
        private bool _isSearchVisible;
        public bool IsSearchVisible
        {
            get
            {
                return _isSearchVisible;
            }
            set
            {
                Set(() => IsSearchVisible, ref _isSearchVisible, value);
            }
        }
        public ClientSetupFilterViewModel(INavigationContext context) : base(context)
        {
            IsTextSearch = true;
            IsSearchVisible = true;
            Status = CreateActions();
        }

        /// <summary>
        /// The status menu's change handler calls this, so the owner re-applies the filter through
        /// ApplyFilterAction.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke();
        }

        protected override void OnSearch(string searchText)
        {
            SearchText = searchText;
        }

        private MenuItemGroup CreateActions()
        {
            MenuItemGroup menuItemGroup = new MenuItemGroup("");
            var multiSelectionMenu = GetMultiSelectionMenuItems<ClientSetupStatus>("Status");
            multiSelectionMenu.IsChecked = false;
            menuItemGroup.Items.Add(multiSelectionMenu);
            // The menu is found by its "Status" label and the Active item by its enum description,
            // so a change to either breaks this lookup.
            var subMenuActive = menuItemGroup.Items.FirstOrDefault(x => x.Label == "Status").Items.FirstOrDefault(y => y.Label ==
                EnumsHelper.GetDescription(ClientSetupStatus.Active));
            // Checking Active fires its item handler, but "All" stays unchecked unless Active is
            // the only status.
            subMenuActive.Check();
           
            return menuItemGroup;
        }

        /// <summary>
        /// Builds a multi-selection menu whose "All" entry is passed to its constructor and whose
        /// items are one checkbox per value of T, optionally narrowed by filterCondition, each
        /// labelled by its description and carrying the value as Entity.
        /// </summary>
        MenuItemMultiSelection GetMultiSelectionMenuItems<T>(string label, Func<T, bool> filterCondition = null) where T : struct, IConvertible
        {
            // CreateMenu fills this delegate so the "All" handler can learn the menu, which exists
            // only after the "All" checkbox has been passed to its constructor.
            Action<MenuItemMultiSelection> update = null;

            _multiSelection = new MenuItemMultiSelection(label, (menuItem) =>
            {
                RaiseFilterChange();
            }, new MenuItemCheckbox[] { CreateMenu("All", null, ref update) })
            {
                DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.LargeIcon,
                Icon = "FilterGeometry",
            };
            // Hands the finished menu to the "All" handler; before this call that handler sees
            // null and ignores clicks.
            update(_multiSelection);
            T[] arr = null;
            if (filterCondition != null)
            {
                arr = Enum.GetValues(typeof(T)).Cast<T>().Where(obj => filterCondition(obj)).ToArray();
            }
            else
            {
                arr = Enum.GetValues(typeof(T)).Cast<T>().ToArray();
            }
            foreach (T item in arr)
            {
                _multiSelection.Items.Add(new MenuItemCheckbox<T>(EnumsHelper.GetDescription(item), null, GetCheckUncheckAction("All", _multiSelection))
                {
                    Entity = item,
                    IsChecked = false
                });
            }

            return _multiSelection;
        }

        /// <summary>
        /// The lambda captures the multiSelection parameter, which starts as null here and is
        /// replaced through updateReference once the menu exists.
        /// </summary>
        private MenuItemCheckbox CreateMenu(string label, MenuItemMultiSelection multiSelection, ref Action<MenuItemMultiSelection> updateReference)
        {
            updateReference = (multiSelect) =>
            {
                multiSelection = multiSelect;
            };

            MenuItemCheckbox checkboxMenuItem = new MenuItemCheckbox(label, null, (menuItem, isChecked) =>
            {
                if (multiSelection != null)
                {
                    // Checking "All" checks every status item and unchecking it while every status
                    // is still checked clears them all, each firing its own handler.
                    if (isChecked)
                    {
                        foreach (var item in multiSelection.Items)
                        {
                            item.Check();
                        }
                    }
                    else if (multiSelection.Items.All(x => x.IsChecked))
                    {
                        foreach (var item in multiSelection.Items)
                        {
                            item.UnCheck();
                        }
                    }
                }
            });
            return checkboxMenuItem;
        }

        /// <summary>
        /// Returns the handler for a status item: checking the last unchecked item checks "All",
        /// and unchecking any item unchecks it. For example, with statuses A and B and only A
        /// checked, checking B leaves every item checked, so "All" is checked.
        /// </summary>
        private Action<MenuItem, bool> GetCheckUncheckAction(string label, MenuItemMultiSelection multiSelction)
        {
            return (item, b) =>
            {
                if (multiSelction != null)
                {
                    if (b)
                    {
                        if (multiSelction.Items.All(x => x.IsChecked))
                        {
                            // The "All" entry lives in MultiSelectItems rather than Items, so it
                            // is looked up there by label.
                            MenuItem all = multiSelction.MultiSelectItems.FirstOrDefault(obj => obj.Label == label);
                            if (all != null)
                            {
                                all.Check();
                            }
                        }
                    }
                    else
                    {
                        if (multiSelction.Items.Any(x => !x.IsChecked))
                        {
                            MenuItem all = multiSelction.MultiSelectItems.FirstOrDefault(obj => obj.Label == label);
                            if (all != null)
                            {
                                all.UnCheck();
                            }
                        }
                    }
                }
                else
                {
                    multiSelction.UnSelectMulti();
                }
            };
        }

        public override void Cleanup()
        {
            if (Status != null)
            {
                Status.Cleanup();
                Status = null;
            }
            if (_multiSelection != null)
            {
                _multiSelection.Cleanup();
                _multiSelection = null;
            }
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            base.Cleanup();
        }
    }
}
