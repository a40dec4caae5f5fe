namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Marks the view models that show vessel weather routing (alerts, status map, status tile).
    /// </summary>
    public interface IVesselWeatherRoutingViewModel
    {
        void NavigateVesselDashboard(string vesselId);

        void NavigateVesselDetails(string vesselId);

        void NavigateVoyageReporting(string vesselId, string vesselName);
    }
}
