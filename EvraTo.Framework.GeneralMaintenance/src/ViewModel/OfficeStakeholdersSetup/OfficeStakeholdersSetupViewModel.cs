/*
 * Hosts the office stakeholders list and a single filter menu that narrows it by assignment.
 * Initialise creates the collection first and then builds the filter, which holds a multi-select
 * "All" entry plus one checkbox for each lookup (Assigned, Unassigned). A filter selection runs
 * RaiseFilterChange, which turns the checkbox state into a nullable IsAssigned flag through
 * FetchIsAssigned and reloads the collection. The "All" entry and the single checkboxes keep each
 * other in step: checking "All" checks every listed item, unchecking an item clears "All", and
 * checking the last unchecked item checks "All" again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GeneralMaintenance.ViewModel.Data;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.OfficeStakeholdersSetup
{
    /// <summary>
    /// View model class representing the Office Stakeholders Setup module.
    /// </summary>
    public class OfficeStakeholdersSetupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// These lookups are what the filter checkboxes are built from; the list must be set before
        /// SetupOfficeStakeholderFilter runs.
        /// </summary>
        private List<Lookup> _filterOfficeStakeholderList;
        /// <summary>
        /// The filter menu shared by the lambdas below; its Items hold the per-lookup checkboxes
        /// and its MultiSelectItems hold the "All" entry.
        /// </summary>
        private MenuItemMultiSelection _officeStakeholderFilterList;
        private SpecialisedObservableCollection<object> _filters;
        private OfficeStakeholdersSetupCollectionViewModel _officeStakeholders;
        /// <summary>
        /// Gets a collection of filters to be applied.
        /// </summary>
        public SpecialisedObservableCollection<object> Filters => _filters;

        /// <summary>
        /// Gets or sets the collection of office stakeholders.
        /// </summary>
        public OfficeStakeholdersSetupCollectionViewModel OfficeStakeholders
        {
            get => _officeStakeholders;
            set => Set(() => OfficeStakeholders, ref _officeStakeholders, value);
        }

        #region Constructors

        public OfficeStakeholdersSetupViewModel() : base("Office Stakeholders Setup", "Office Stakeholders Setup", new ResourceIcon("WorkAndRestAdminGeometry"))
        {
        }

        #endregion

        /// <summary>
        /// Initialises the view model by creating necessary instances and setting up filters.
        /// </summary>
        protected override void Initialise()
        {
            // Stakeholders are created before the filters, so RaiseFilterChange has a collection
            // to update once filter callbacks fire.
            InitialiseStakeholders();
            SetupFilters();
        }

        private void RaiseSelectedItemChanged(OfficeStakeholdersSetupResponseViewModel model)
        {
            // The selected model is not used; only command availability is recomputed.
            RaiseCommandChanges();
        }

        private void InitialiseStakeholders()
        {
            // The guard keeps a repeated Initialise from replacing the collection and its
            // selection handler.
            if (OfficeStakeholders == null)
            {
                OfficeStakeholders = new OfficeStakeholdersSetupCollectionViewModel(NavigationContext)
                {
                    OnSelectedItemChanged = RaiseSelectedItemChanged,
                };
            }
        }

        /// <summary>
        /// Asynchronously refreshes the view model by refreshing the office stakeholders collection.
        /// </summary>
        /// <param name="parameter">An optional parameter.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            if (OfficeStakeholders != null)
            {
                await OfficeStakeholders.RefreshAsync();
            }
        }

        private void RaiseFilterChange()
        {
            if (OfficeStakeholders != null)
            {
                // The flag is set before Refresh so that the reload uses the current filter.
                OfficeStakeholders.SetIsAssigned(FetchIsAssigned());
                OfficeStakeholders.Refresh();
            }
        }

        private bool? FetchIsAssigned()
        {
            if (_officeStakeholderFilterList != null)
            {
                // A checked "All" means no filter, so null is returned whatever the single items
                // show.
                if (_officeStakeholderFilterList.MultiSelectItems != null && _officeStakeholderFilterList.MultiSelectItems.Any(x => x.Label == "All" && x.IsChecked))
                {
                    return null;
                }

                // With at least one item checked, the result is whether "Assigned" is among them:
                // only Unassigned checked gives false, and Assigned alone or with Unassigned gives
                // true. With nothing checked, the result is null, the same as no filter.
                return _officeStakeholderFilterList.Items?.Any(x => x.IsChecked) == true ? _officeStakeholderFilterList.Items.Any(x => x.IsChecked && x.Label == "Assigned") : null;
            }

            return null;
        }

        private void SetupFilters()
        {
            _filters = new SpecialisedObservableCollection<object>();
            // FetchIsAssigned compares labels with "Assigned", and the checkboxes are built from
            // these descriptions, so the text has to match.
            _filterOfficeStakeholderList = new List<Lookup> { new Lookup { Description = "Assigned", LookupCode = "1" }, new Lookup { Description = "Unassigned", LookupCode = "2" } };
            // The lookup list must already be set here; otherwise CreateAll returns an "All" entry
            // that does nothing and no checkboxes are added.
            SetupOfficeStakeholderFilter();
            Filters.Add(_officeStakeholderFilterList);
            // Filters is a getter with no notification of its own, so a change is raised
            // explicitly once the new collection is filled.
            RaisePropertyChanged(() => Filters);
        }

        private void SetupOfficeStakeholderFilter()
        {
            // Selecting any entry of the menu reloads the list through RaiseFilterChange.
            _officeStakeholderFilterList = new MenuItemMultiSelection("Office Stakeholder Assignment",
            item =>
            {
                RaiseFilterChange();
            }, CreateAll())
            { DisplaySize = DisplaySize.Normal, Icon = "FilterGeometry" };
            if (_filterOfficeStakeholderList != null)
                foreach (var cat in _filterOfficeStakeholderList)
                {
                    // Each lookup gets a checkbox that starts checked, matching the "All" entry
                    // that starts checked; its entity is the same Lookup object that
                    // CreateTypeMultiCheckBoxItemFilter later searches for.
                    _officeStakeholderFilterList.Items.Add(
                        new MenuItemCheckbox<Lookup>(cat.Description, null,
                            (item, boolValue) =>
                            {
                                if (_officeStakeholderFilterList != null)
                                {
                                    if (boolValue)
                                    {
                                        // Once every item is checked again, the first multi-select
                                        // entry, the "All" item from CreateAll, is checked too.
                                        if (_officeStakeholderFilterList.Items.All(x => x.IsChecked))
                                        {
                                            var menuItem = _officeStakeholderFilterList.MultiSelectItems.FirstOrDefault();
                                            menuItem?.Check();
                                        }
                                    }
                                    else
                                    {
                                        // Unchecking any single item means not everything is
                                        // selected, so the multi-select "All" state is cleared.
                                        _officeStakeholderFilterList.UnSelectMulti();
                                    }
                                }
                            })
                        { Entity = cat, IsChecked = true });
                }
        }


        #region Create Nature Menu Items

        private MenuItemCheckbox CreateAll()
        {
            if (_filterOfficeStakeholderList != null)
            {
                // The "All" entry carries the whole lookup list and starts checked, so
                // FetchIsAssigned first returns null and the list is unfiltered.
                var item= CreateTypeMultiCheckBoxItemFilter("All", _filterOfficeStakeholderList);
                item.Check();
                return item;
            }

            // Without lookups, this entry does nothing when toggled.
            return new MenuItemCheckbox("All", null, (menuItem, isChecked) =>
            {
            });
        }

        private MenuItemCheckbox CreateTypeMultiCheckBoxItemFilter(string name, List<Lookup> categories)
        {
            var checkboxItem = new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
            {
                var menuItems = _officeStakeholderFilterList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                // The other multi-select entries are unchecked, so only the toggled one stays
                // selected.
                var otherMenuItems = _officeStakeholderFilterList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var selectedEntity = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;

                if (isChecked)
                {
                    if (otherMenuItems != null && otherMenuItems.Any())
                    {
                        foreach (var i in otherMenuItems)
                        {
                            i.UnCheck();
                        }
                    }

                    if (selectedEntity != null && menuItems != null && menuItems.Any())
                    {
                        foreach (var typeItem in menuItems)
                        {
                            // An item is checked only if its Lookup is in this entry's list; with
                            // the full list from CreateAll, every item ends up checked.
                            if (selectedEntity.Contains(typeItem.Entity))
                            {
                                typeItem.Check();
                            }
                            else
                            {
                                typeItem.UnCheck();
                            }
                        }
                    }

                }
                else
                {
                    // Unchecking "All" unchecks every single item, which leaves FetchIsAssigned
                    // returning null.
                    if (menuItems != null && menuItems.Any())
                    {
                        foreach (var typeItem in menuItems)
                        {
                            typeItem.UnCheck();
                        }
                    }
                }
            })
            { Entity = categories };

            return checkboxItem;
        }

        #endregion

        /// <summary>
        /// Cleans up the resources and removes event handlers.
        /// </summary>
        public override void Cleanup()
        {
            // Cleans the stakeholder collection before dropping it, then runs the base cleanup.
            if (_officeStakeholders != null)
            {
                _officeStakeholders.Cleanup();
                _officeStakeholders = null;
            }

            base.Cleanup();
        }
    }
}
