using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Security.ViewModel.Fleet.SubViewModel
{
    /// <summary>
    /// Represents a Client TabItem view model.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel" />
    public class ClientTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// The client list
        /// </summary>
        private List<LookupViewModel> _clientList;
        /// <summary>
        /// The selected client
        /// </summary>
        private LookupViewModel _selectedClient;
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
        /// Gets or sets the client list.
        /// </summary>
        /// <value>
        /// The client list.
        /// </value>
        public List<LookupViewModel> ClientList
        {
            get { return _clientList; }
            set { Set(() => ClientList, ref _clientList, value); }
        }

        /// <summary>
        /// Gets or sets the selected client.
        /// </summary>
        /// <value>
        /// The selected client.
        /// </value>
        public LookupViewModel SelectedClient
        {
            get { return _selectedClient; }
            set { Set(() => SelectedClient, ref _selectedClient, value); }
        }

        /// <summary>
        /// Gets or sets the name of the fleet.
        /// </summary>
        /// <value>
        /// The name of the fleet.
        /// </value>
        public string FleetName
        {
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
            // There is no can-execute predicate, so searching is always enabled.
            get { return _searchFleetCommand ?? (_searchFleetCommand = new RelayCommand(SearchFleet)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientTabViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public ClientTabViewModel(INavigationContext navigationContext) : base(navigationContext, "CLIENT", false)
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
            SelectedFleetActiveStatus = FleetActiveStatusList.FirstOrDefault();
        }


        /// <summary>
        /// Fills the dropdowns asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task FillDropdownsAsync()
        {
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> result = null;
            // Any earlier token is released before a new one is created, so only the most recent
            // load is tied to the current token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // The busy count is raised and later lowered on every path, including when the call
            // throws an error.
            AddIsBusy();

            try
            {
                result = await
                    VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(
                        new List<CompanyTypeEnum> { CompanyTypeEnum.ShipOwner },
                        cancelToken);
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Results are appended to the entries of the list created in Initialise; a new list
                // is assigned so that views bound before this point are notified.
                ClientList = ClientList.Concat(result.Select(x => new LookupViewModel(x, NavigationContext))).ToList();
            }
        }

        /// <summary>
        /// Searches the fleet.
        /// </summary>
        private void SearchFleet()
        {
            if (FleetList != null)
            {
                bool? active = SelectedFleetActiveStatus.Identifier == "All" ? null : SelectedFleetActiveStatus.Identifier == "Yes";
                // A null owner identifier means the search is not restricted to one client.
                FleetList.SetFilters(FleetType.Clientfleet, FleetName, SelectedClient != null ? SelectedClient.Identifier : null, active);
                FleetList.Refresh();
            }
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        public override void Initialise()
        {
            ClientList = new List<LookupViewModel>();
            FleetList = new FleetCollectionViewModel(NavigationContext, FleetType.Clientfleet);
            InitialiseFleetActiveStatusList();
            // The load is started without being awaited, so Initialise returns before the client
            // list is filled, and any failure surfaces only on the returned task.
            var result = FillDropdownsAsync();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedClient != null)
            {
                SelectedClient.Cleanup();
                // The selected client is one of the ClientList entries, so it is cleaned up here
                // and again in the list loop below.
                SelectedClient = null;
            }
            if (FleetList != null)
            {
                FleetList.Cleanup();
                FleetList = null;
            }

            if (ClientList != null)
            {
                ClientList.ForEach(x => x.Cleanup());
                ClientList.Clear();
                ClientList = null;
            }

            if (SelectedFleetActiveStatus != null)
            {
                SelectedFleetActiveStatus.Cleanup();
                // While FleetActiveStatusList is still populated, the setter swaps null for the
                // first entry, so the field does not end up null here.
                SelectedFleetActiveStatus = null;
            }

            if (FleetActiveStatusList != null)
            {
                FleetActiveStatusList.ForEach(x => x.Cleanup());
                FleetActiveStatusList.Clear();
                FleetActiveStatusList = null;
            }
            _searchFleetCommand = null;
            base.Cleanup();
        }
    }
}
