using System;
using System.Threading;
using System.Threading.Tasks;
using IDataService = EvraTo.Framework.Common.DataServices.IDataService;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DataServices = EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;


namespace EvraTo.Framework.Inspection.ViewModel.Start

{
    /// <summary>
    /// The Dashboard filter group
    /// </summary>
    public class DashboardFilterCollectionViewModel : BaseFilterCollection<InspectionsStartParameters>
    {
        /// <summary>
        /// The Dashboard refresh delegate
        /// </summary>
        public RefreshInspectionDashboard RefreshDashboardList;

        private bool _type;
        private VesselFilters _vesselFilters;

        /// <summary>
        /// The Type
        /// </summary>
        public bool Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        /// <summary>
        /// The Vessel filters
        /// </summary>
        public VesselFilters VesselFilters => _vesselFilters;

        /// <summary>
        /// Constructor for a new instance of the class <see cref="DashboardFilterCollectionViewModel"/>
        /// </summary>
        /// <param name="navigationContext">The navigation context to use for all services, not null</param>
        public DashboardFilterCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Initialise the items
        /// </summary>
        protected override void InitialiseItems(CancellationToken token)
        {
            InitialiseVesselFilters();
        }

        /// <summary>
        /// Refresh the entity
        /// </summary>
        protected override void Refresh(InspectionsStartParameters parameter)
        {
            InitialiseVesselFilters();
        }

        /// <summary>
        /// Initialise the Vessel filters
        /// </summary>
        private void InitialiseVesselFilters()
        {
            var userMenuItemType=new UserMenuItemType[2]
            {
                UserMenuItemType.Institution,
                UserMenuItemType.StructuralVessel
            };
            if (_vesselFilters != null)
            {
                _vesselFilters.Initialised -= VesselTreeInitialised;
                _vesselFilters.ValueChanged -= VesselFiltersOnValueChanged;
                _vesselFilters.Cleanup();
            }
            // A new filter object replaces the old one on every initialise and refresh, so the
            // tree is rebuilt from scratch each time.
            _vesselFilters = new VesselFilters(NavigationContext,true,userMenuItemType);
            // Both handlers are attached before Initialise is called, so any Initialised or
            // ValueChanged event raised during initialisation is handled.
            _vesselFilters.Initialised += VesselTreeInitialised;
            _vesselFilters.IsVesselWithoutCoyRequired = 1;
            _vesselFilters.ValueChanged += VesselFiltersOnValueChanged;
            _vesselFilters.Initialise();
        }

        /// <summary>
        /// Process the vessel filters on value changed event
        /// </summary>
        private void VesselFiltersOnValueChanged(object sender, EventArgs e)
        {
            if (VesselFilters != null && VesselFilters.SelectedItem != null)
            {
                // Default office passed to the dashboard when the selected node is not an office
                // node.
                string office = "SYST00000001";
                FilterItemTree<UserMenuItem> selectedItem = null;
                // Only an office node supplies its own identifier as the office; vessel and
                // institution nodes keep the default.
                if (VesselFilters.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Office)
                {
                    office = VesselFilters.SelectedItem.Entity.Identifier;
                }
                selectedItem = VesselFilters.SelectedItem;
                // The office can be null only when an office node has a null identifier; in that
                // case the dashboard is not refreshed.
                if (office != null)
                {
                    RefreshDashboardList?.Invoke(selectedItem,office);
                }
            }
           // Listeners of this collection are notified even when nothing is selected and the
           // dashboard was not refreshed.
           RaiseValueChanged();
        }

        /// <summary>
        /// Process the vessel tree initialised event
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The returned task is not awaited, so the event handler returns at once while the
            // extra tree nodes are added in the background.
            Task task = VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// Process the vessel tree initialised 
        /// </summary>
        private async Task VesselTreeInitialisedAsync()
        {
            // The busy count is raised for the whole update, and the finally block lowers it even
            // if adding the nodes throws.
            AddIsBusy();
            try
            {
                // The office nodes are replaced before the extra vessel nodes are fetched, so the
                // added nodes see the rebuilt office structure.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, VesselFilters);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, VesselFilters);
            }
            finally
            {
                RemoveIsBusy();
                
            }
          
        }


        /// <summary>
        /// Cleanup the instance of the class <see cref="BaseFilterCollection{TType}" />
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselFilters != null)
            {
                // Handlers are detached before the filters are cleaned up, so no callbacks reach
                // this instance during or after teardown.
                _vesselFilters.Initialised -= VesselTreeInitialised;
                _vesselFilters.ValueChanged -= VesselFiltersOnValueChanged;
                _vesselFilters.Cleanup();
                _vesselFilters = null;
            }

            if (RefreshDashboardList != null)
            {
                // The delegate is cleared so the dashboard that set it is no longer referenced
                // from here.
                RefreshDashboardList = null;
            }
            base.Cleanup();
            
        }

        /// <summary>
        /// Represent the method that will handle the event the refresh Dashboards
        /// </summary>
        /// <param name="office">The office</param>
        /// <param name="item">The filter item</param>
        public delegate void RefreshInspectionDashboard(FilterItemTree<UserMenuItem> item, string office);
    }
}
