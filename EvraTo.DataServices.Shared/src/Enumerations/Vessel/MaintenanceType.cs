/*
 * Maintenance type names 0 to 16; Planed (7) and Planned (8) are separate members, as are JOBS (5)
 * and Job (15).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum MaintenanceType
    {
        All,
        FormalProcess,
        HD,
        HDM,
        HotelDefect,
        JOBS,
        OnBoard,
        Planed,
        Planned,
        PlannedMaintenance,
        PlannedMaintenanceCalendar,
        Standard,
        VesselPlannedMaintenance,
        WorkOrder,
        PMS,
        Job,
        Both,
    }
}
