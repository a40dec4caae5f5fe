namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The object the weather routing page script reaches as "vwrBroker": each call is handed on to
    /// the view model that registered it.
    /// </summary>
    public class VesselWeatherRoutingBroker
    {
        private readonly IVesselWeatherRoutingViewModel _viewModel;

        public VesselWeatherRoutingBroker(IVesselWeatherRoutingViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public void NavigateVesselDashboard(string vesselId)
        {
            _viewModel.NavigateVesselDashboard(vesselId);
        }

        public void NavigateVesselDetails(string vesselId)
        {
            _viewModel.NavigateVesselDetails(vesselId);
        }

        public void NavigateVoyageReporting(string vesselId, string vesselName)
        {
            _viewModel.NavigateVoyageReporting(vesselId, vesselName);
        }
    }
}
