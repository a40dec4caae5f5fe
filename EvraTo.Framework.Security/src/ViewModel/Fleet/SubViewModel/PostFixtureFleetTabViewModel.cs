/*
 * Backs a tab labelled "POST FIXTURE FLEET" that lists post-fixture fleets, filtered by name and
 * an All/Yes/No active-status choice, and offers permission-gated actions. Initialise creates the
 * fleet collection first, then the status options, then a context menu. That menu's Edit and Map
 * User entries reuse commands exposed by the collection. Last, Initialise shows the action bar if
 * any of three security keys grants permission. SearchFleetCommand pushes the current filters into
 * the collection and refreshes it. Cleanup releases the collection, the status items and the
 * cached command, but leaves the context menu and the action-bar flag as they are.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Security.ViewModel.Fleet.SubViewModel
{
	public class PostFixtureFleetTabViewModel : TabItemViewModel
    {
        #region FIELDS / PROPERTIES
        private string _fleetDescription;
        private SpecialisedObservableCollection<MenuItem> _accountFleetContextMenu;
        private List<LookupViewModel> _fleetActiveStatusList;
        private LookupViewModel _selectedFleetActiveStatus;
        private string _fleetName;
        private PFFleetCollectionViewModel _fleetList;
        private bool _isActionBarVisible;
        private RelayCommand _searchFleetCommand;

        public string FleetDescription
        {
            get { return _fleetDescription; }
            set { Set(() => FleetDescription, ref _fleetDescription, value); }
        }

        public SpecialisedObservableCollection<MenuItem> AccountFleetContextMenu
        {
            get { return _accountFleetContextMenu; }
            set { Set(() => AccountFleetContextMenu, ref _accountFleetContextMenu, value); }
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
                // Before the list is built, or when it is empty, null is stored.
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

        public string FleetName
        {
            get { return _fleetName; }
            set { Set(() => FleetName, ref _fleetName, value); }
        }
        
        public PFFleetCollectionViewModel FleetList
        {
            get { return _fleetList; }
            set { Set(() => FleetList, ref _fleetList, value); }
        }

        public bool IsActionBarVisible
        {
            get { return _isActionBarVisible; }
            set { Set(() => IsActionBarVisible, ref _isActionBarVisible, value); }
        }

        public RelayCommand SearchFleetCommand
        {
            get
            {
                // The command is created on first read and then cached. Cleanup clears the field,
                // so the next read builds a fresh command.
                return _searchFleetCommand ?? (_searchFleetCommand = new RelayCommand(SearchFleet, CanSearchFleet));
            }
        }
        #endregion

        #region CONSTRUCTOR / INITIALISER
        public PostFixtureFleetTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "POST FIXTURE FLEET", false)
        {
        }

        public PostFixtureFleetTabViewModel()
        {
        }

        private void InitialiseFleetActiveStatusList()
        {
            // SearchFleet compares these identifiers. "All" disables the status filter, "Yes"
            // selects active fleets and "No" selects inactive ones.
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
            // This must run before AddAccountsFleetContextMenu, because the menu items bind to
            // this collection's EditCommand and MapUserCommand. If FleetList were still null,
            // neither item would be added.
            FleetList = new PFFleetCollectionViewModel(NavigationContext, FleetType.PostFixtureFleet);

            InitialiseFleetActiveStatusList();
            AddAccountsFleetContextMenu();

            // True when at least one of the three keys in the "Security" module grants permission.
            // The || operators short-circuit, so later keys are looked up only when earlier ones
            // deny. The first and third keys are the same ones that gate the Edit and Map User
            // menu items. So when only the second key is granted, the bar is visible while the
            // context menu stays empty.
            IsActionBarVisible = VMService.ModuleService.GetSecurityKey("Security",
                                                                    "7A78BA4C-22B3-4CA0-90FC-6EB6271F7C96").Permission || VMService.ModuleService.GetSecurityKey("Security",
                                                                    "DDB1D217-E015-4E3D-9796-A6F73495D787").Permission || VMService.ModuleService.GetSecurityKey("Security",
                                                                    "38B74FA7-1D0D-44E0-BC5D-CBA1EBC2C8B3").Permission;
            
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
                FleetList.SetFilters(FleetType.PostFixture, FleetName, null, isActive);

                // apply filters
                FleetList.Refresh();
            }
        }
        #endregion

        #region AUTHORISATION
        private void AddAccountsFleetContextMenu()
        {
            // Each call replaces any previous menu with a new empty collection. Items are appended
            // only for keys that grant permission and only while FleetList exists, so a user with
            // neither key gets an empty menu. Edit is checked and added before Map User, which
            // fixes their order in the menu.
            AccountFleetContextMenu = new SpecialisedObservableCollection<MenuItem>();

            // authenticate fleet configuration permission
            if (VMService.ModuleService.GetSecurityKey("Security", "7A78BA4C-22B3-4CA0-90FC-6EB6271F7C96").Permission)
            {
                // set menu item action
                if (FleetList != null)
                {
                    // The entry holds the collection's own EditCommand, so whether it can run and
                    // what it does are decided by the fleet collection, not by this tab.
                    AccountFleetContextMenu.Add(new MenuItem
                    {
                        Label = "Edit",
                        Command = FleetList.EditCommand,
                        Icon = new Common.Model.Icons.ResourceIcon("EditGeometry"),
                    });
                }
            }

            // authenticate map user permission
            if (VMService.ModuleService.GetSecurityKey("Security", "38B74FA7-1D0D-44E0-BC5D-CBA1EBC2C8B3").Permission)
            {
                // set menu item action
                if (FleetList != null)
                {
                    // set menu item action
                    AccountFleetContextMenu.Add(new MenuItem
                    {
                        Label = "Map User",
                        Command = FleetList.MapUserCommand,
                        Icon = new Common.Model.Icons.ResourceIcon("MapGeometry"),
                    });
                }
            }
        }
        #endregion

        #region CLEANUP
        public override void Cleanup()
        {
            // fleet tab filter and list
            if (FleetList != null)
            {
                // The collection is cleaned before its reference is dropped. Its commands are also
                // held by the context menu items, and those are not removed here.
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

            // The base cleanup runs last, after this tab's own references have been released.
            base.Cleanup();
        }
        #endregion
    }
}
