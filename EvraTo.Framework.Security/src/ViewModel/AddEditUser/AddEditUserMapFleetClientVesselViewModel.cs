using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    /// <summary>
    /// This is the class that implements all calls use to manage the users fleet, client and vessel 
    /// </summary>
    public class AddEditUserMapFleetClientVesselViewModel : BaseNavigationViewModel
    {
        private string _selectedFleetId;
        private string _officeName;
        private string _fleetName;
        private bool _isActive;
        private SpecialisedObservableCollection<ManagementVesselDetailViewModel> _mappedVesselList;

        /// <summary>
        /// Gets or sets OfficeName value.
        /// </summary>
        public string OfficeName
        {
            get { return _officeName; }
            set
            {
                Set(() => OfficeName, ref _officeName, value);
            }
        }

        /// <summary>
        /// Gets or sets FleetName value.
        /// </summary>
        public string FleetName
        {
            get { return _fleetName; }
            set
            {
                Set(() => FleetName, ref _fleetName, value);
            }
        }

        /// <summary>
        /// Gets or sets IsActive value.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                Set(() => IsActive, ref _isActive, value);
            }
        }

        /// <summary>
        /// Gets or sets MappedVesselList value.
        /// </summary>
        public SpecialisedObservableCollection<ManagementVesselDetailViewModel> MappedVesselList
        {
            get { return _mappedVesselList; }
            set
            {
                Set(() => MappedVesselList, ref _mappedVesselList, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the AddEditUserMapFleetClientVesselViewModel class.
        /// </summary>
        public AddEditUserMapFleetClientVesselViewModel()
            : base("View", "View")
        {
            // Design-time sample data only; at runtime the collection is created in Initialise
            // instead.
            if (IsInDesignMode)
            {
                var navigationContext = NavigationContext.DesignContext();

                FleetName = "Fleet Name";
                OfficeName = "Office Name";
                IsActive = true;

                var mappedVesselList = new List<ManagementVesselDetail>();
                mappedVesselList.Add(new ManagementVesselDetail() { AccountingCompanyId = "1234", VesselName = "SICHEM FALCON" });
                MappedVesselList = new SpecialisedObservableCollection<ManagementVesselDetailViewModel>();
                MappedVesselList.AddRange(mappedVesselList.Select(x => new ManagementVesselDetailViewModel(x, navigationContext)));

            }
        }

        /// <summary>
        /// Initialize all necessary pre request information.
        /// </summary>
        protected override void Initialise()
        {
            // Created here so RefreshAsync can append to it without a null check; Cleanup sets it
            // back to null.
            MappedVesselList = new SpecialisedObservableCollection<ManagementVesselDetailViewModel>();
        }

        /// <summary>
        /// Refresh all visible data in the current view.
        /// </summary>
        /// <param name="parameter">The object containing any parameter values to be used in the refresh.</param>
        /// <returns>A refresh task.</returns>
        public async override Task RefreshAsync(object parameter)
        {
            // A null parameter leaves the fleet fields and vessel list untouched.
            if (parameter != null)
            {
                // The parameter must be a dictionary holding FleetIdentifier, FleetName,
                // OfficeName and IsActive; a missing key throws, and IsActive must hold a boxed
                // bool or the cast throws.
                var input = parameter as Dictionary<string, object>;
                _selectedFleetId = input["FleetIdentifier"].ToString();
                FleetName = input["FleetName"].ToString();
                OfficeName = input["OfficeName"].ToString();
                IsActive = (bool)input["IsActive"];

                // Without a fleet identifier there is nothing to load, so only the header fields
                // are shown.
                if (!string.IsNullOrWhiteSpace(_selectedFleetId))
                {
                    AddIsBusy();
                    // Releases the previous request's token before creating a new one, so only the
                    // latest refresh owns the current token.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    List<ManagementVesselDetail> mappedVesselList = null;

                    // A cancelled load is swallowed and leaves the list null, so nothing is added;
                    // other exceptions still propagate after the busy flag is removed.
                    try
                    {
                        mappedVesselList = await this.VMService.DataService.VesselServiceCoreAPI.GetMappedVesselsByFleetId(_selectedFleetId, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // The existing collection is cleared after a completed load, so repeated
                    // refreshes replace the rows rather than adding them again.
                    if (mappedVesselList != null)
                    {
                        MappedVesselList.Clear();
                    }

                    if (mappedVesselList != null && mappedVesselList.Any())
                    {
                        MappedVesselList.AddRange(mappedVesselList.Select(x => new ManagementVesselDetailViewModel(x, this.NavigationContext)));
                    }
                }
            }
        }

        /// <summary>
        /// Method to clean up all the resources
        /// </summary>
        public override void Cleanup()
        {
            // Guards against Cleanup running after the list has already been released.
            if (MappedVesselList != null)
            {
                MappedVesselList.Cleanup();
                MappedVesselList = null;
            }

            base.Cleanup();
        }
    }
}
