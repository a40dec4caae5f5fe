/*
 * Activity categories numbered 0 (Inspections) through 13 (Unknown). Inspections is the default,
 * and similar names such as Defect and Defects are distinct values.
 */
namespace Sdcontracts.Enums.Activities
{
    public enum ActivityType
    {
        Inspections,
        JobSafetyAnalysis,
        PlannedMaintenance,
        Certificates,
        Approvalinspections,
        Certification,
        CriticalMaint,
        Defect,
        Defects,
        Findings,
        InspFinding,
        Inspection,
        Maintenance,
        Unknown,
    }
}
