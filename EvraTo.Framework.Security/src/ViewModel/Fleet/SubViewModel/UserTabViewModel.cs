/*
 * Backs a tab labelled "USER" that lists user fleets. The list is filtered by a description text,
 * a user picked from a lookup built for six departments, and an All/Yes/No active-status choice.
 * Initialise creates the fleet collection, the status options and the user lookup before the base
 * initialisation. SearchFleetCommand passes the selected user's id, when there is one, into the
 * collection together with the other filters, then refreshes it. Cleanup releases the collection,
 * the status items, the user lookup and the cached command.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Security.ViewModel.Fleet.SubViewModel
{
    public class UserTabViewModel : TabItemViewModel
    {
        #region FIELDS / PROPERTIES
        private UserLookupControlViewModel _userLookupControl;
        private string _fleetDescription;
        private List<LookupViewModel> _fleetActiveStatusList;
        private LookupViewModel _selectedFleetActiveStatus;
        private FleetCollectionViewModel _fleetList;
        private RelayCommand _searchFleetCommand;

        public UserLookupControlViewModel UserLookupControl
        {
            get { return _userLookupControl; }
            set { Set(() => UserLookupControl, ref _userLookupControl, value); }
        }

        public string FleetDescription
        {
            get { return _fleetDescription; }
            set { Set(() => FleetDescription, ref _fleetDescription, value); }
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
                // A null selection falls back to the first option ("All") when the list has items.
                // Otherwise null is stored as given.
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
                // The command is created on first read and then cached. Cleanup clears the field,
                // so a later read builds a new one.
                return _searchFleetCommand ?? (_searchFleetCommand = new RelayCommand(SearchFleet, CanSearchFleet));
            }
        }
        #endregion

        #region CONSTRUCTOR / INITIALISER
        public UserTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "USER", false)
        {
        }

        public UserTabViewModel()
        {
        }

        private void InitialiseFleetActiveStatusList()
        {
            // Only the identifiers matter to SearchFleet. "All" means no status filter, "Yes"
            // means active and "No" means inactive.
            FleetActiveStatusList = new List<LookupViewModel>
            {
                // all
                new LookupViewModel(new Lookup { Identifier = "All", Description = "All" }, NavigationContext),

                // yes
                new LookupViewModel(new Lookup { Identifier = "Yes", Description = "Yes" }, NavigationContext),

                // no
                new LookupViewModel(new Lookup { Identifier = "No", Description = "No" }, NavigationContext)
            };

            SelectedFleetActiveStatus = FleetActiveStatusList.FirstOrDefault();
        }

        public override void Initialise()
        {
            // The collection is created first. SearchFleet returns without doing anything while it
            // is null.
            FleetList = new FleetCollectionViewModel(NavigationContext, FleetType.Users);

            InitialiseFleetActiveStatusList();
            InitialiseUserLookup();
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
                // Maps the choice to a three-state flag. "All" gives null, "Yes" gives true, and
                // any other identifier, such as "No", gives false.
                bool? isActive = SelectedFleetActiveStatus.Identifier == "All" ? null : SelectedFleetActiveStatus.Identifier == "Yes";

                // assign appropriate filters
                string userId = UserLookupControl != null && UserLookupControl.SelectedItem != null && UserLookupControl.SelectedItem.Entity != null ? UserLookupControl.SelectedItem.Entity.UserId : null;
                // userId stays null unless the lookup, its selected item and that item's entity
                // all exist, so with no user picked the search is not narrowed by user. Unlike the
                // other fleet tabs, the text filter here is FleetDescription rather than a name.
                FleetList.SetFilters(FleetType.Users, FleetDescription, userId, isActive);

                // apply filters
                FleetList.Refresh();
            }
        }
        #endregion

        #region CUSTOM CONTROL
        private void InitialiseUserLookup()
        {
            // The lookup is built with exactly these six departments, each wrapped with this tab's
            // navigation context. The list is rebuilt on every call to Initialise.
            var departmentList = new List<UserDepartmentViewModel>
            {
                new UserDepartmentViewModel(Departments.VesselAccountAdministrator, NavigationContext),
                new UserDepartmentViewModel(Departments.ShorebasedAccountAdministrator, NavigationContext),
                new UserDepartmentViewModel(Departments.VesselOfficer, NavigationContext),
                new UserDepartmentViewModel(Departments.ShorebasedOfficer, NavigationContext),
                new UserDepartmentViewModel(Departments.PayrollOfficer, NavigationContext),
                new UserDepartmentViewModel(Departments.ShorebasedManager, NavigationContext)
            };
            // The navigation context must already be set when this runs, because both the
            // department items and the lookup take it.
            UserLookupControl = new UserLookupControlViewModel(NavigationContext, departmentList);
        }
        #endregion

        #region CLEANUP
        public override void Cleanup()
        {
            // fleet tab filter and list
            if (FleetList != null)
            {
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

            // custom control
            if (UserLookupControl != null)
            {
                // The lookup is cleaned before its reference is dropped. After Cleanup,
                // SearchFleet reads null for the user id, but it has already stopped because
                // FleetList is null by then.
                UserLookupControl.Cleanup();
                UserLookupControl = null;
            }

            // reset RelayCommands
            _searchFleetCommand = null;

            // The base cleanup runs after every child of this tab has been released.
            base.Cleanup();
        }
        #endregion
    }
}
