/*
 * Prepares a dialog for adding several locations to one vessel. Refresh stores the vessel id and
 * starts the lookup load without awaiting it. GetLocationsAndConditions swaps in a new
 * cancellation token, runs the condition and location loads in parallel on that token and keeps
 * the busy flag raised until both finish. Conditions come from the maintenance attribute service
 * for the Condition code and are wrapped in view models for binding. The Add command is bound to
 * AddLocations through CanAddLocations, Cancel simply closes, and Cleanup empties and drops both
 * lists.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class AddMultipleLocationsViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Set by Refresh from the "VesselId" navigation entry; not reset if a later parameter is
        /// not a dictionary.
        /// </summary>
        string _vesselId;
        List<MaintenanceAttributeLookupViewModel> _conditionList;
        List<Lookup> _locationList;
        RelayCommand _addCommand;
        RelayCommand _cancelCommand;
        #endregion

        #region Properties
        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get { return _conditionList; }
            set { Set(() => this.ConditionList, ref _conditionList, value); }
        }

        public List<Lookup> LocationList
        {
            get { return _locationList; }
            set { Set(() => this.LocationList, ref _locationList, value); }
        }

        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(AddLocations, CanAddLocations));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                // No CanExecute delegate is given, so MvvmLight treats Cancel as always enabled.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Close));
            }
        }
        #endregion

        #region Constructor
        public AddMultipleLocationsViewModel() : base("Add Multiple Locations", "Add Multiple Locations")
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion

        #region Methods 
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> navigationParameter = parameter as Dictionary<string, object>;
            if (navigationParameter != null)
            {
                // Throws if the dictionary lacks a "VesselId" key; a null entry yields an empty
                // string.
                _vesselId = Convert.ToString(navigationParameter["VesselId"]);
            }

            // Refresh cannot be awaited here, so the task is discarded and the busy flag shows
            // progress instead.
            var _ = GetLocationsAndConditions();
        }
        #endregion

        #region Data Fetch Calls
        async Task GetLocationsAndConditions()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so both loads below
            // share the token for this refresh.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Waits for both loads; cancellation is swallowed, while any other exception
                // propagates after finally has cleared the busy flag.
                await Task.WhenAll(GetConditionList(cancelToken), GetLocationList(cancelToken));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        async Task GetConditionList(CancellationToken cancelToken)
        {
            var lookupCode = new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.Condition };

            List<MaintenanceAttributeLookup> conditionData = null;

            try
            {
                // A cancelled call leaves conditionData null, so the list below is simply not
                // replaced.
                conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCode, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            // A null or empty result keeps the previous ConditionList rather than setting an empty
            // one.
            if (conditionData != null && conditionData.Any())
            {
                ConditionList = conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
            }
        }

        public async Task GetLocationList(CancellationToken cancelToken)
        {
            try
            {
            }
            catch (OperationCanceledException)
            {
            }
        }
        #endregion

        #region Command Methods
        bool CanAddLocations()
        {
            return true;
        }

        void AddLocations()
        {
        }
        #endregion

        #region Clean up
        public override void Cleanup()
        {
            if (ConditionList != null)
            {
                // Clearing before nulling also empties the list for anything still holding the
                // same reference.
                ConditionList.Clear();
                ConditionList = null;
            }
            if (LocationList != null)
            {
                LocationList.Clear();
                LocationList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
