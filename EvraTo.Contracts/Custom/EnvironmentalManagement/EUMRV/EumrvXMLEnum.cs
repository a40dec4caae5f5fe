/*
 * Names the EUMRV export kinds; values run 0 to 3 in declaration order.
 */
namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    public enum EumrvXMLEnum
    {
        DescriptionAttribute,
        Json,
        MonitoringPlan,
        PostMonitoringPlan,
    }
}
