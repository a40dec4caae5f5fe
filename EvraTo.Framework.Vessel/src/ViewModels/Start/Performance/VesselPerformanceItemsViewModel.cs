/*
 * Backs a vessel performance side list that shows no rows of its own and instead reports a chosen
 * vessel through the UserMenuItemValueChanged delegate. A vessel can come from the vessel lookup,
 * whose selection callback is VesselLookup_SelectedItemChanged, from the vessel filter through
 * VesselFilter_ValueChanged, or from an entity-changed message through OnEntityUpdated. Picking in
 * the lookup deselects the filter item, and picking a Vessel-type filter item clears the lookup,
 * so only one of the two holds a selection. Cleanup unregisters the message handler, cleans up and
 * drops both child view models, and clears the delegate.
 */
namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Unity;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.ViewModel.Filters;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// View model for the vessel tree
    /// </summary>
    public class VesselPerformanceItemsViewModel : SideListViewModel<BaseScrollItem<VesselFilterItem>>
    {
        #region Property declarations

        /// <summary>
        /// Gets or sets the event to occur when a user menu item is selected or the vessel filter changes
        /// </summary>
        public Action<FilterItemTree<UserMenuItem>> UserMenuItemValueChanged;

        /// <summary>
        /// Backing fields for the properties below. Cleanup reads and nulls these directly, so
        /// clearing them raises no property-changed notification.
        /// </summary>
        private VesselFilters _vesselFilter;
        private VesselLookupControlViewModel _vesselLookup;
        /// <summary>
        /// Gets or sets the vessel filter containing the filter categories
        /// </summary>
        public VesselFilters VesselFilter
        {
            get => _vesselFilter;
            set => Set(() => VesselFilter, ref _vesselFilter, value);
        }

        /// <summary>
        /// Gets or sets the vessel lookup to select the vessel
        /// </summary>
        public VesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Initialises a new instance of the <see cref="VesselPerformanceItemsViewModel"/>
        /// </summary>
        public VesselPerformanceItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Vessel tree")
        {
            // Outside design mode this constructor creates neither the lookup nor the filter, so
            // both properties stay null here. Every handler below checks for that before use,
            // except VesselFilter_ValueChanged.
            if (IsInDesignMode)
            {
                // The lookup is given VesselLookup_SelectedItemChanged as its selection callback,
                // which links lookup choices to the delegate.
                VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>() { Entity = new VesselLookupWrapper(new ManagementVesselDetail()) };

                VesselFilter = new VesselFilters(NavigationContext.DesignContext(), true, UserMenuItemType.VesselReport);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Raises the delegate with a Vessel-type item built from the message entity's Name and Id.
        /// Nothing is raised when there is no subscriber, when the message or entity is null, or
        /// when the Id is null, empty or whitespace.
        /// </summary>
        private void OnEntityUpdated(EntityChangedMessage<VesselPreview> message)
        {
            if (UserMenuItemValueChanged != null && message != null && message.Entity != null && !string.IsNullOrWhiteSpace(message.Entity.Id))
            {
                this.UserMenuItemValueChanged(new VesselFilterItem(this.NavigationContext, null, new UserMenuItem
                {
                    DisplayText = message.Entity.Name,
                    Identifier = message.Entity.Id,
                    UserMenuItemType = UserMenuItemType.Vessel,
                }, true));
            }
        }

        /// <summary>
        /// The selectedItem argument is not used. The vessel is read from
        /// VesselLookup.SelectedItem, so a null lookup or a null selection raises nothing.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (this.VesselLookup != null && this.VesselLookup.SelectedItem != null)
            {
                if (this.VesselFilter != null && this.VesselFilter.SelectedItem != null)
                {
                    // Deselects the current filter item so that the filter and the lookup never
                    // both show a selection.
                    this.VesselFilter.SelectedItem.IsSelected = false;
                }

                if (UserMenuItemValueChanged != null)
                {
                    // Builds the item from the lookup wrapper's VesselName and VesselId and always
                    // marks it with the Vessel type.
                    this.UserMenuItemValueChanged(new VesselFilterItem(this.NavigationContext, null, new UserMenuItem
                    {
                        DisplayText = this.VesselLookup.SelectedItem.Entity.VesselName,
                        Identifier = this.VesselLookup.SelectedItem.Entity.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel,
                    }, true));
                }
            }
        }

        /// <summary>
        /// Method to be overridden in derived classes to retrieve the collection of items
        /// </summary>
        /// <param name="request">The request data</param>
        /// <param name="parameter">The contextual parameter</param>
        /// <param name="token">The cancellation token</param>
        /// <returns>The the body of the filtered result</returns>
        protected override async Task<ScrollResult<List<BaseScrollItem<VesselFilterItem>>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Always returns an empty result, so paging loads no rows into this list. Vessels
            // arrive only through the lookup, the filter and the message handler.
            return ScrollResult<List<BaseScrollItem<VesselFilterItem>>>.EmptyResult();
        }

        private void VesselFilter_ValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            // Only Vessel-type filter selections are acted on; any other category does not clear
            // the lookup or raise the delegate. This line reads VesselFilter.SelectedItem.Entity
            // without a null check.
            if (this.VesselFilter.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                if (this.VesselLookup != null && this.VesselLookup.SelectedItem != null)
                {
                    // Clears the lookup selection so that it does not stay shown next to the
                    // filter selection that has just been made.
                    this.VesselLookup.SelectedItem = null;
                }

                if (this.UserMenuItemValueChanged != null)
                {
                    UserMenuItemValueChanged(this.VesselFilter.SelectedItem);
                }
            }
        }

        #endregion
        public override void Cleanup()
        {
            // Removes the OnEntityUpdated registration so the default messenger no longer calls
            // into this instance after cleanup.
            Messenger.Default.Unregister<EntityChangedMessage<VesselPreview>>(this, OnEntityUpdated);

            if (_vesselFilter != null)
            {
                _vesselFilter.Cleanup();
                _vesselFilter = null;
            }

            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            if (this.UserMenuItemValueChanged != null)
            {
                // Drops the subscriber so this view model no longer holds a reference to it after
                // cleanup.
                this.UserMenuItemValueChanged = null;
            }

            // Runs last, after the child view models have been cleaned up and released.
            base.Cleanup();
        }
    }
}
