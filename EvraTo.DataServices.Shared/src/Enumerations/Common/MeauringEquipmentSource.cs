/*
 * Sources measuring equipment is listed from; MonitoringPlan is 0, the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum MeauringEquipmentSource
    {
        MonitoringPlan,
        MonitoringPlanFuelTank,
        Vessel,
    }
}
