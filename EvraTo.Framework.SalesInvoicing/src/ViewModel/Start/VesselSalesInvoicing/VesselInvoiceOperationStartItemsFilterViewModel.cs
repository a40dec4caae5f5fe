/*
 * Drives the filter panel of the vessel invoice start list, writing the user's choices into the
 * shared SalesInvoicingStartParameter, whose inner Filter carries a MenuItem and a SearchString. A
 * vessel or vessel group can come from the VesselFilters tree, which loads the first time the
 * panel is opened, or from the vessel lookup. Choosing from the tree also clears the search text
 * and the lookup's selection. Every change ends in RaiseFilterChange, which passes the parameter
 * to the callback given at construction. Refresh swaps in a new parameter object without raising a
 * change.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing
{
    public class VesselInvoiceOperationStartItemsFilterViewModel : BaseFilterViewModel
    {
        private SalesInvoicingStartParameter _filter = null;
        private VesselFilters _vessels = null;
        private bool _isVesselsOpen;
        private VesselLookupControlViewModel _vesselLookup;

        private Action<SalesInvoicingStartParameter> _applyFilterAction;



        public SalesInvoicingStartParameter Filter => _filter;
        public VesselFilters Vessels => _vessels;

        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                // Set returns true only when the value actually changes, so the open handler runs
                // once per real toggle.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                    OnIsVesselsOpenChanged();
            }
        }

        public VesselLookupControlViewModel VesselLookup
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


        public VesselInvoiceOperationStartItemsFilterViewModel(INavigationContext navigationContext,
            SalesInvoicingStartParameter filter, System.Action<SalesInvoicingStartParameter> applyFilterAction) : base(navigationContext)
        {
            this._filter = filter;

            _applyFilterAction = applyFilterAction;

            // Vessels are listed under their groups. Unpicking the group leaves MenuItem null.
            _vessels = new VesselFilters(navigationContext, includeVessels: true
                , UserMenuItemType.VesselGroup);
            _vessels.ValueChanged += VesselsOnValueChanged;

            // The lookup reports its selection through VesselLookup_SelectedItemChanged.
            VesselLookup = new VesselLookupControlViewModel(this.NavigationContext, VesselLookup_SelectedItemChanged, true);
        }


        private void OnIsVesselsOpenChanged()
        {
            // Loads the tree lazily on its first opening; IsInitialised stops it from reloading
            // when the panel is opened again.
            if (_vessels != null && !_vessels.IsInitialised)
                _vessels.Initialise();
        }

        private void VesselsOnValueChanged(object sender, EvraTo.Framework.Common.Events.EventArgs<IFilterItem> eventArgs)
        {
            if(Vessels != null)
            {
                SearchText = null;
                Filter.Filter.MenuItem = Vessels.SelectedItem?.Entity; // we select a menu item and make search null

                if (VesselLookup != null)
                {
                    // Clearing the lookup keeps its old vessel from sitting beside the tree's
                    // choice. If this reaches VesselLookup_SelectedItemChanged, that handler's
                    // null check stops it from overwriting MenuItem.
                    VesselLookup.SelectedItem = default;
                }
                RaiseFilterChange();
            }  
        }



        protected override void OnSearch(string searchText)
        {
            // The search text goes into the same parameter object as the menu item, so both reach
            // the callback together.
            if (Filter != null)
                Filter.Filter.SearchString = searchText;

            base.OnSearch(searchText);
        }

        protected override void OnClearSearch()
        {
            if (Filter != null)
                Filter.Filter.SearchString = "";

            base.OnClearSearch();
        }

        protected override void RaiseFilterChange()
        {
            // With no callback supplied, filter changes go nowhere.
            if (_applyFilterAction != null)
                _applyFilterAction(Filter);
        }


        public void Refresh(SalesInvoicingStartParameter filter)
        {
            // Only the reference is replaced, and no change is raised. Later edits from this panel
            // write into the new object.
            _filter = filter;
        }



        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
           
            // Runs only when the lookup holds a selection, so a cleared lookup leaves MenuItem
            // untouched.
            if (VesselLookup != null && VesselLookup.SelectedItem != null) // vessel lookup selected
            {
                Dictionary<string, object> temp = new Dictionary<string, object>(); // the the menu identifier as vessel, we need the coyid in the other ids
                temp.Add("CoyId", VesselLookup.SelectedItem.Entity.AccountingCompanyId);

                // Builds a Vessel-type menu item with the vessel name as display text and the
                // vessel id as Identifier, replacing any group or vessel picked in the tree.
                Filter.Filter.MenuItem = VesselLookup.SelectedItem.Entity != null
                    ? new UserMenuItem()
                    {
                        DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                        Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel,
                        OtherIdentifiers = temp
                    }
                    : null;
                RaiseFilterChange();
            }

        }

        private void Vessels_ValueChanged(object sender, EvraTo.Framework.Common.Events.EventArgs<IFilterItem> e)
        {
            if (VesselLookup != null)
            {
                VesselLookup.Clear();
            }
        }
    }
}
