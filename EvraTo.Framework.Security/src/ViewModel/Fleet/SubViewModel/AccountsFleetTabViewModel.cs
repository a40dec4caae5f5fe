using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Security.ViewModel.Fleet.SubViewModel
{
    /// <summary>
    /// Represents an account fleet tab view model.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel" />
    public class AccountsFleetTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// The fleet name
        /// </summary>
        private string _fleetName;
        /// <summary>
        /// The fleet active status list
        /// </summary>
        private List<LookupViewModel> _fleetActiveStatusList;
        /// <summary>
        /// The selected fleet active status
        /// </summary>
        private LookupViewModel _selectedFleetActiveStatus;
        /// <summary>
        /// The fleet list
        /// </summary>
        private FleetCollectionViewModel _fleetList;
        /// <summary>
        /// The account fleet context menu
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _accountFleetContextMenu;

        /// <summary>
        /// Gets or sets the name of the fleet.
        /// </summary>
        /// <value>
        /// The name of the fleet.
        /// </value>
        public string FleetName
        {
            // The fleet name is taken as-is into SetFilters; no trimming or validation happens
            // here.
            get { return _fleetName; }
            set { Set(() => FleetName, ref _fleetName, value); }
        }
        /// <summary>
        /// Gets or sets the fleet active status list.
        /// </summary>
        /// <value>
        /// The fleet active status list.
        /// </value>
        public List<LookupViewModel> FleetActiveStatusList
        {
            get { return _fleetActiveStatusList; }
            set { Set(() => FleetActiveStatusList, ref _fleetActiveStatusList, value); }
        }

        /// <summary>
        /// Gets or sets the selected fleet active status.
        /// </summary>
        /// <value>
        /// The selected fleet active status.
        /// </value>
        public LookupViewModel SelectedFleetActiveStatus
        {
            get { return _selectedFleetActiveStatus; }
            set
            {
                // A null value is replaced by the first option, so once the list is filled the
                // selection cannot become empty and SearchFleet can read Identifier.
                if (value == null && FleetActiveStatusList != null && FleetActiveStatusList.Any())
                {
                    value = FleetActiveStatusList.FirstOrDefault();
                }
                Set(() => SelectedFleetActiveStatus, ref _selectedFleetActiveStatus, value);
            }
        }

        /// <summary>
        /// Gets or sets the fleet list.
        /// </summary>
        /// <value>
        /// The fleet list.
        /// </value>
        public FleetCollectionViewModel FleetList
        {
            get { return _fleetList; }
            set { Set(() => FleetList, ref _fleetList, value); }
        }

        /// <summary>
        /// Gets or sets the account fleet context menu.
        /// </summary>
        /// <value>
        /// The account fleet context menu.
        /// </value>
        public SpecialisedObservableCollection<MenuItem> AccountFleetContextMenu
        {
            get { return _accountFleetContextMenu; }
            set { Set(() => AccountFleetContextMenu, ref _accountFleetContextMenu, value); }
        }

        /// <summary>
        /// The search fleet command
        /// </summary>
        private RelayCommand _searchFleetCommand;

        /// <summary>
        /// Gets the search fleet command.
        /// </summary>
        /// <value>
        /// The search fleet command.
        /// </value>
        public RelayCommand SearchFleetCommand
        {
            get { return _searchFleetCommand ?? (_searchFleetCommand = new RelayCommand(SearchFleet, CanSearchFleet)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsFleetTabViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public AccountsFleetTabViewModel(INavigationContext navigationContext) : base(navigationContext, "ACCOUNTS FLEET", false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsFleetTabViewModel"/> class.
        /// </summary>
        public AccountsFleetTabViewModel()
        {
        }

        /// <summary>
        /// Initialises the fleet active status list.
        /// </summary>
        private void InitialiseFleetActiveStatusList()
        {
            FleetActiveStatusList = new List<LookupViewModel>
            {
                new LookupViewModel(new Lookup{Identifier = "All",Description = "All"},NavigationContext),
                new LookupViewModel(new Lookup{Identifier = "Yes",Description = "Yes"},NavigationContext),
                new LookupViewModel(new Lookup{Identifier = "No",Description = "No"},NavigationContext)
            };
            // Defaults to the "All" entry, so the first search is unfiltered by active state.
            SelectedFleetActiveStatus = FleetActiveStatusList.FirstOrDefault();
        }

        /// <summary>
        /// Determines whether this instance can search fleet.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can search fleet; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSearchFleet()
        {
            // Searching is always enabled, including with blank filters.
            return true;
        }


        /// <summary>
        /// Searches the fleet.
        /// </summary>
        private void SearchFleet()
        {
            if (FleetList != null)
            {
                // The identifier maps to a nullable flag: "All" gives null (no filter), "Yes"
                // gives true, and any other value, such as "No", gives false.
                bool? active = SelectedFleetActiveStatus.Identifier == "All" ? null : SelectedFleetActiveStatus.Identifier == "Yes";
                // The owner argument is null because this tab filters only by name and active
                // state.
                FleetList.SetFilters(FleetType.UsersFleet, FleetName, null, active);
                FleetList.Refresh();
            }
        }

        /// <summary>
        /// Adds the accounts fleet context menu.
        /// </summary>
        private void AddAccountsFleetContextMenu()
        {
            AccountFleetContextMenu = new SpecialisedObservableCollection<MenuItem>();

            // The Edit and Map User entries are shown only with this security permission and only
            // after FleetList exists; otherwise the menu stays empty.
            if (VMService.ModuleService.GetSecurityKey("Security", "83AF0C2F-687A-480D-8618-7E3D39B8CF5C").Permission && FleetList != null)
            {
                AccountFleetContextMenu.Add(new MenuItem
                {
                    Label = "Edit",
                    Command = FleetList.EditCommand,
                    Icon = new ResourceIcon("EditGeometry")
                });
                AccountFleetContextMenu.Add(new MenuItem
                {
                    Label = "Map User",
                    Command = FleetList.MapUserCommand,
                    Icon = new ResourceIcon("MapGeometry")
                });
            }
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        public override void Initialise()
        {
            // FleetList has to be created before the menu is built, because the menu entries bind
            // to its commands.
            FleetList = new FleetCollectionViewModel(NavigationContext, FleetType.UsersFleet);
            InitialiseFleetActiveStatusList();
            AddAccountsFleetContextMenu();
            base.Initialise();
        }


        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (FleetList != null)
            {
                FleetList.Cleanup();
                FleetList = null;
            }

            if (SelectedFleetActiveStatus != null)
            {
                SelectedFleetActiveStatus.Cleanup();
                // Setting null is redirected to the first list entry while the list still exists,
                // so this field is not null at this point; the list is cleared afterwards.
                SelectedFleetActiveStatus = null;
            }

            if (FleetActiveStatusList != null)
            {
                FleetActiveStatusList.ForEach(x => x.Cleanup());
                FleetActiveStatusList.Clear();
                FleetActiveStatusList = null;
            }

            if (AccountFleetContextMenu != null)
            {
                AccountFleetContextMenu.Cleanup();
                AccountFleetContextMenu = null;
            }
            // Dropping the cached command means the next access builds a new one against this
            // instance.
            _searchFleetCommand = null;
            base.Cleanup();
        }
    }
}
