/*
 * Kinds of vessel hull, propeller and water survey maintenance work.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum VesselMaintenanceType
    {
        HullCleaning,
        HullInspection,
        Propeller_Polishing,
        WaterSurvey,
    }
}
