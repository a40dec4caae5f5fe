/*
 * HazOcc report types, valued 0 to 12 in order; Illness (2) and IllnessReport (12) are separate
 * members.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum HazOccReportType
    {
        Category1,
        HAZARDOUSOCCURRENCES,
        Illness,
        NearMiss,
        OffHire,
        SafeAct,
        SafeCondition,
        UnsafeAct,
        UnsafeCondition,
        VesselHazard,
        Incident,
        Accident,
        IllnessReport
    }
}
