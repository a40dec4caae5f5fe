/*
 * Backs a tab labelled "PAYROLL FLEET" that lists payroll fleets. The list is filtered by a name
 * text and an All/Yes/No active-status choice. Initialise builds the fleet collection and the
 * three status options. SearchFleetCommand then turns the current name and status into filters on
 * that collection and refreshes it. Cleanup releases the collection, the status items and the
 * cached command, so Initialise has to run again before the tab is used again.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Security.ViewModel.Fleet.SubViewModel
{
	public class PayrollFleetTabViewModel : TabItemViewModel
    {
        #region FIELDS / PROPERTIES
        private string _fleetName;
        private List<LookupViewModel> _fleetActiveStatusList;
        private LookupViewModel _selectedFleetActiveStatus;
        private FleetCollectionViewModel _fleetList;
        private RelayCommand _searchFleetCommand;

        public string FleetName
        {
            get { return _fleetName; }
            set { Set(() => FleetName, ref _fleetName, value); }
        }

        public List<LookupViewModel> FleetActiveStatusList
        {
            get { return _fleetActiveStatusList; }
            set { Set(() => FleetActiveStatusList, ref _fleetActiveStatusList, value); }
        }

        public LookupViewModel SelectedFleetActiveStatus
        {
            get { return _selectedFleetActiveStatus; }
            set
            {
                // A null selection falls back to the first option when the list has items, so
                // clearing the selection leaves "All" selected. Before the list exists, or when it
                // is empty, null is stored.
                if (value == null)
                {
                    if (FleetActiveStatusList != null && FleetActiveStatusList.Any())
                    {
                        value = FleetActiveStatusList.FirstOrDefault();
                    }
                }

                Set(() => SelectedFleetActiveStatus, ref _selectedFleetActiveStatus, value);
            }
        }

        public FleetCollectionViewModel FleetList
        {
            get { return _fleetList; }
            set { Set(() => FleetList, ref _fleetList, value); }
        }

        public RelayCommand SearchFleetCommand
        {
            get
            {
                // The command is created on first read and then cached. Cleanup drops the cache,
                // so a read after it builds a new command.
                return _searchFleetCommand ?? (_searchFleetCommand = new RelayCommand(SearchFleet, CanSearchFleet));
            }
        }
        #endregion

        #region CONSTRUCTOR / INITIALISER
        public PayrollFleetTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "PAYROLL FLEET", false)
        {
        }

        public PayrollFleetTabViewModel()
        {
        }

        private void InitialiseFleetActiveStatusList()
        {
            // SearchFleet reads the identifiers, not the descriptions. "All" means no status
            // filter, "Yes" means active and "No" means inactive.
            FleetActiveStatusList = new List<LookupViewModel>
            {
                // all
                new LookupViewModel(new Lookup { Identifier = "All", Description = "All" }, NavigationContext),

                // yes
                new LookupViewModel(new Lookup { Identifier = "Yes", Description = "Yes" }, NavigationContext),

                // no
                new LookupViewModel(new Lookup { Identifier = "No", Description = "No" }, NavigationContext)
            };

            // Starts on "All", so the first search does not filter by status.
            SelectedFleetActiveStatus = FleetActiveStatusList.FirstOrDefault();
        }

        public override void Initialise()
        {
            // The collection is created here and nowhere else in this class. SearchFleet does
            // nothing while it is null, for example before Initialise or after Cleanup.
            FleetList = new FleetCollectionViewModel(NavigationContext, FleetType.Payroll);

            InitialiseFleetActiveStatusList();
            base.Initialise();
        }
        #endregion

        #region ACTIONS
        /// <summary>
        /// To determine if the search/refresh command can be executed
        /// </summary>
        private bool CanSearchFleet() => true;

        /// <summary>
        /// Search/Refresh the fleet list
        /// </summary>
        private void SearchFleet()
        {
            if (FleetList != null)
            {
                // Maps the choice to a three-state flag. "All" gives null (no status filter),
                // "Yes" gives true, and any other identifier, such as "No", gives false.
                bool? isActive = SelectedFleetActiveStatus.Identifier == "All" ? null : SelectedFleetActiveStatus.Identifier == "Yes";

                // assign appropriate filters
                FleetList.SetFilters(FleetType.Payroll, FleetName, null, isActive);

                // apply filters
                FleetList.Refresh();
            }
        }
        #endregion

        #region CLEANUP
        public override void Cleanup()
        {
            // fleet tab filter and list
            if (FleetList != null)
            {
                // Each child is cleaned before its reference is dropped, and the base cleanup runs
                // only after all of this tab's own references are released.
                FleetList.Cleanup();
                FleetList = null;
            }

            // fleet tab status
            if (SelectedFleetActiveStatus != null)
            {
                SelectedFleetActiveStatus.Cleanup();
                SelectedFleetActiveStatus = null;
            }
            if (FleetActiveStatusList != null)
            {
                FleetActiveStatusList.ForEach(x => x.Cleanup());
                FleetActiveStatusList.Clear();
                FleetActiveStatusList = null;
            }

            // reset RelayCommands
            _searchFleetCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
