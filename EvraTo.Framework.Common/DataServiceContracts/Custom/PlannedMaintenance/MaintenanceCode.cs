/*
 * Two codes, implicitly numbered 0 and 1 in declaration order.
 */
namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    public enum MaintenanceCode
    {
        SYST00000004,
        SYST00000005,
    }
}
