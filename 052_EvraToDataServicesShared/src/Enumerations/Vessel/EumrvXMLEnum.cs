namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum EumrvXMLEnum
    {
        DescriptionAttribute,
        Json,
        MonitoringPlan,
        PostMonitoringPlan,
    }
}
