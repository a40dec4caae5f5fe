using System;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel
{
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Module.Patterns;

    /// <summary>
    /// Filter panel of the invoice comparator holding two mutually exclusive filters: the vessel
    /// tree and the vessel lookup. Choosing one clears the other, and every change is reported
    /// through ApplyFilterAction.
    /// </summary>
    public class InvoiceComparatorSideViewModel : BaseFilterViewModel
    {
        public Action ApplyFilterAction;
        private VesselFilters _vesselFilter;
        private bool _isVesselsOpen;
        private VesselLookupControlViewModel _vesselLookup;
        private VesselFilterItem _selectedTreeItem;

        public VesselFilters VesselFilter => _vesselFilter;
        public bool IsVesselsOpen { get => _isVesselsOpen; set { if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value)) { OnIsVesselsOpenChanged(); } } }
        public VesselLookupControlViewModel VesselLookup { get => _vesselLookup; set => Set(() => VesselLookup, ref _vesselLookup, value); }

        public VesselFilterItem SelectedTreeItem { get => _selectedTreeItem; set => Set(() => SelectedTreeItem, ref _selectedTreeItem, value); }

        public InvoiceComparatorSideViewModel(INavigationContext context) : base(context)
        {
            // Only the context constructor wires the filters; the design-time constructor leaves
            // VesselFilter and VesselLookup null.
            Initialise();
        }

        public InvoiceComparatorSideViewModel() : base(NavigationContext.DesignContext())
        {
        }

        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke();
        }

        private void Initialise()
        {
            _vesselFilter = new VesselFilters(NavigationContext, true);
            _vesselFilter.ValueChanged += VesselOnValueChanged;
            _vesselFilter.CollectionRangeChanged += OnCollectionRangedChanged;
            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged);
        }

        /// <summary>
        /// When the tree items load with a selected vessel and no vessel looked up, the tree
        /// selection becomes the current filter item.
        /// </summary>
        private void OnCollectionRangedChanged(object sender, NotifyCollectionRangeChangedEventArgs<FilterItemTree<UserMenuItem>> eventArgs)
        {
            if (_vesselFilter != null && _vesselFilter.SelectedItem != null && _vesselFilter.SelectedItem.Entity != null &&
               VesselLookup != null && VesselLookup.SelectedItem == null)
            {
                SelectedTreeItem = (VesselFilterItem)_vesselFilter.SelectedItem;
            }

            RaiseFilterChange();
        }

        /// <summary>
        /// A looked-up vessel replaces the tree selection with a vessel item built from it; the
        /// text is the vessel name and accounting company, for example "Ocean Star - C01".
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null)
            {
                if (VesselFilter != null && VesselFilter.SelectedItem != null)
                {
                    // Deselecting the tree item keeps the two filters from both appearing active.
                    VesselFilter.SelectedItem.IsSelected = false;
                }

                SelectedTreeItem = new VesselFilterItem(NavigationContext, null,
                    new UserMenuItem()
                    {
                        DisplayText = VesselLookup.SelectedItem.Entity.VesselName + " - " +
                                      VesselLookup.SelectedItem.Entity.AccountingCompanyId,
                        Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    }, true);

                RaiseFilterChange();
            }
        }

        private void OnIsVesselsOpenChanged()
        {
            // The tree loads lazily, the first time the section is opened.
            if (_vesselFilter != null && !_vesselFilter.IsInitialised)
            {
                VesselFilter.Initialise();
            }
        }

        private void VesselOnValueChanged(
            object sender, Common.Events.EventArgs<Framework.Common.Model.IFilterItem> eventArgs)
        {
            if (_vesselFilter != null && _vesselFilter.SelectedItem != null && _vesselFilter.SelectedItem.Entity != null)
            {
                // Choosing a tree vessel clears the lookup before SelectedTreeItem is set.
                VesselLookup.SelectedItem = null;
                SelectedTreeItem = (VesselFilterItem)_vesselFilter.SelectedItem;
            }
            RaiseFilterChange();
        }

        public override void Cleanup()
        {
            // Dropping the callback means no refresh reaches the comparator while the filters
            // are being torn down.
            if (ApplyFilterAction != null) { ApplyFilterAction = null; }
            if (_vesselFilter != null)
            {
                _vesselFilter.ValueChanged -= VesselOnValueChanged;
                _vesselFilter.CollectionRangeChanged -= OnCollectionRangedChanged;
                _vesselFilter.Cleanup();
                _vesselFilter = null;
            }
            if (_vesselLookup != null) { _vesselLookup.Cleanup(); _vesselLookup = null; }
            if (_selectedTreeItem != null) { _selectedTreeItem.Cleanup(); _selectedTreeItem = null; }
        }
    }
}
