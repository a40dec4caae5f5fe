/*
 * Side-panel filter view model with two ways to pick vessels: a vessel filter tree and a vessel
 * lookup list. Initialise builds both and wires their events. Picking a vessel in the tree clears
 * the lookup's selection, and picking a lookup item deselects the tree node. Either path then
 * reports to the owner through ApplyFilterAction. Cleanup unhooks the events, empties the callback
 * and releases both controls.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WeeklyMinutes.ViewModel.Start.WeeklyMinutes
{
    public class WeeklyMinutesVesselsSideViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// The owner's callback, invoked by RaiseFilterChange. It is null-checked, so a change
        /// raised before it is set does nothing.
        /// </summary>
        public Action ApplyFilterAction;

        #region Properties

        private VesselFilters _vessels;
        public VesselFilters Vessels
        {
            get { return _vessels; }
            set { Set(() => Vessels, ref _vessels, value); }
        }

        private CommonVesselLookupControlViewModel _vesselLookup;
        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        private bool _isVesselsOpen;
        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set { Set(() => IsVesselsOpen, ref _isVesselsOpen, value); }
        }

        private RelayCommand _closeCommand;
        /// <summary>
        /// Built once on first access and then reused; running it only clears IsVesselsOpen.
        /// </summary>
        public RelayCommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(
                                                () => { IsVesselsOpen = false; })
                                            );

        #endregion

        #region Constructors

        public WeeklyMinutesVesselsSideViewModel(INavigationContext context) : base(context)
        {

        }

        public WeeklyMinutesVesselsSideViewModel() : base(NavigationContext.DesignContext())
        {
            // Outside design mode this constructor returns early and leaves Vessels null, so a
            // runtime instance gets its tree only from Initialise.
            if (!IsInDesignMode) return;

            _vessels = new VesselFilters(NavigationContext.DesignContext(), true, new[] { UserMenuItemType.MasterFleetGroup });
            _vessels.Initialise();
        }

        #endregion

        #region Private Functions

        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke();
        }
        private void VesselsOnValueChanged(object sender, Common.Events.EventArgs<IFilterItem> eventArgs)
        {
            // Only a node whose entity is of type Vessel raises a filter change; selecting a node
            // of any other type raises nothing.
            if (Vessels?.SelectedItem?.Entity != null && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                if (VesselLookup != null)
                    VesselLookup.SelectedItem = null;

                RaiseFilterChange();
            }
        }
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The event handler is synchronous, so the async work is started and its task
            // discarded without awaiting.
            _ = VesselTreeInitialisedAsync();
        }
        private async Task VesselTreeInitialisedAsync()
        {
            // The busy count is released in finally, so it stays balanced even if either tree call
            // throws.
            AddIsBusy();
            try
            {
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally { RemoveIsBusy(); }
        }
        private void VesselLookupSelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
            {
                // Vessels is assigned in Initialise before the lookup that calls this handler is
                // created.
                if (Vessels.SelectedItem != null)
                    Vessels.SelectedItem.IsSelected = false;

                RaiseFilterChange();
            }
        }

        #endregion

        #region Public Functions

        public void Initialise()
        {
            Vessels = new VesselFilters(NavigationContext, true, new[] { UserMenuItemType.MasterFleetGroup, UserMenuItemType.TechnicalOffice });
            // Both handlers are attached before Vessels.Initialise runs, so events raised during
            // initialisation are caught.
            _vessels.Initialised += VesselTreeInitialised;
            Vessels.ValueChanged += VesselsOnValueChanged;
            Vessels.Initialise();

            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookupSelectedItemChanged, true);
            // Raised once after setup so the owner applies the filter with the initial selections.
            RaiseFilterChange();
        }

        public override void Cleanup()
        {
            if (ApplyFilterAction != null)
            {
                // Each delegate in the multicast is removed, then the field is nulled, so the
                // owner's handlers are no longer referenced.
                foreach (Action action in ApplyFilterAction.GetInvocationList())
                {
                    ApplyFilterAction -= action;
                }
                ApplyFilterAction = null;
            }

            // The handlers are removed before the filter's own Cleanup, so it can't call back into
            // this view model while being torn down.
            if (_vessels != null)
            {
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Cleanup();
                _vessels = null;
            }

            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            _closeCommand = null;

            // The base cleanup runs last, after this class has released its own controls.
            base.Cleanup();
        }

        #endregion
    }
}
