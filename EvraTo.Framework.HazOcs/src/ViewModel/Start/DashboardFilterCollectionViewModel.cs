/*
 * Wraps a vessel/office filter tree for the dashboard and passes each selection to a callback
 * supplied by the owner. InitialiseItems and Refresh both rebuild the VesselFilters instance and
 * hook its ValueChanged event. When a node is picked, the handler works out an office identifier
 * and passes it, with the selected node, to RefreshDashboardList, then raises this collection's
 * own ValueChanged. Cleanup unhooks and disposes the tree and drops the callback.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Forms;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    public class DashboardFilterCollectionViewModel : BaseFilterCollection<VoyageListPreviewViewModel>
    {
        public delegate void RefreshInspectionDashboard(FilterItemTree<UserMenuItem> item, string office);
        /// <summary>
        /// Public delegate field that the owner assigns; it is null until set, and Cleanup resets
        /// it to null, after which selections no longer reach the dashboard.
        /// </summary>
        public RefreshInspectionDashboard RefreshDashboardList;

        private bool _type;
        private VesselFilters _vesselFilters;

        public bool Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        public VesselFilters VesselFilters
        {
            get => _vesselFilters;
        }

        public DashboardFilterCollectionViewModel(INavigationContext navigationContext)
          : base(navigationContext)
        {
        }

        protected override void InitialiseItems(CancellationToken token)
        {
            InitialiseVesselFilters();
        }

        protected override void Refresh(VoyageListPreviewViewModel parameter)
        {
            InitialiseVesselFilters();
        }

        private void InitialiseVesselFilters()
        {
            // A new instance is built on every call, so the VesselFilters property returns
            // whichever tree was built most recently.
            _vesselFilters = new VesselFilters(NavigationContext, true, UserMenuItemType.Vessel);
            _vesselFilters.IsVesselWithoutCoyRequired = 1;
            _vesselFilters.ValueChanged += VesselFiltersOnValueChanged;
            _vesselFilters.Initialise();
        }

        private void VesselFiltersOnValueChanged(object sender, EventArgs eventArgs)
        {
            if (VesselFilters != null && VesselFilters.SelectedItem != null)
            {
                // Fixed default office identifier, used for any selection that is not an office
                // node, such as a vessel or fleet.
                var office = "SYST00000001";
                FilterItemTree<UserMenuItem> filter = null;
                if (VesselFilters.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Office)
                {
                    office = VesselFilters.SelectedItem.Entity.Identifier;
                }

                filter = VesselFilters.SelectedItem;
                // This is false only when an office node's Identifier is null, and the callback is
                // then skipped.
                if (office != null)
                {
                    if (RefreshDashboardList != null)
                    {
                        RefreshDashboardList(filter, office);
                    }
                }
            }
            // Raised whether or not a node is selected, so listeners hear about every tree change.
            RaiseValueChanged();
        }

        public override void Cleanup()
        {
            if (_vesselFilters != null)
            {
                _vesselFilters.ValueChanged -= VesselFiltersOnValueChanged;
                _vesselFilters.Cleanup();
                _vesselFilters = null;
            }

            if (RefreshDashboardList != null)
            {
                RefreshDashboardList = null;
            }

            base.Cleanup();
        }
    }
}
