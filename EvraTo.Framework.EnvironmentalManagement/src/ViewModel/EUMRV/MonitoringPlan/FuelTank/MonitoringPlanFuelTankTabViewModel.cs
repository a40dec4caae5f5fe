/*
 * Hosts the fuel tank listing tab. It builds a collection view model on the navigation context,
 * points the collection at a vessel when Refresh receives a vessel id string, and reloads it
 * whenever a "RefreshFuelTank" message arrives, such as the one sent after a fuel tank save.
 * Cleanup unregisters that message before cleaning up and releasing the collection.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.FuelTank
{
    public class MonitoringPlanFuelTankTabViewModel : TabItemViewModel
    {
        private MonitoringPlanFuelTankCollectionViewModel _fuelTankList;

        public MonitoringPlanFuelTankCollectionViewModel FuelTankList
        {
            get => _fuelTankList;
            set
            {
                Set(() => FuelTankList, ref _fuelTankList, value);
            }
        }

        public MonitoringPlanFuelTankTabViewModel(INavigationContext context) : base(context, "FUEL TANKS")
        {
            // Registered for the whole life of the tab and undone in Cleanup.
            Messenger.Default.Register<bool>(this, "RefreshFuelTank", RefreshListing);
            FuelTankList = new MonitoringPlanFuelTankCollectionViewModel(NavigationContext);
        }

        /// <summary>
        /// Design-time constructor; it builds the collection only when running in the designer.
        /// </summary>
        public MonitoringPlanFuelTankTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "FUEL TANKS")
        {
            if (IsInDesignMode)
            {
                FuelTankList = new MonitoringPlanFuelTankCollectionViewModel(NavigationContext);
            }
        }

        public override void Refresh(object parameter)
        {
            var vesselId = parameter as string;
            // A null, blank or non-string parameter is ignored, so the collection keeps its
            // previous VesselId.
            if (!string.IsNullOrWhiteSpace(vesselId) && FuelTankList != null)
            {
                FuelTankList.VesselId = vesselId;
                FuelTankList.Refresh();
            }
        }

        private void RefreshListing(bool result)
        {
            // The bool payload is ignored; the reload uses whatever VesselId was last set by
            // Refresh.
            if (FuelTankList != null)
            {
                FuelTankList.Refresh();
            }
        }

        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshFuelTank", RefreshListing);
            if (FuelTankList != null)
            {
                FuelTankList.Cleanup();
                FuelTankList = null;
            }
            base.Cleanup();
        }
    }
}
