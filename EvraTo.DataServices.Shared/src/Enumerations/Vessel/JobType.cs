/*
 * Maintenance job types, valued 0 to 17 by declaration order. Certificates (2), CertificatesSurvey
 * (3) and Certificate (7) are separate members, so matching by name needs the exact form.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum JobType
    {
        ConditionMonitoringTask,
        CertificateRenewalJob,
        Certificates,
        CertificatesSurvey,
        Defect,
        Overhaul,
        AMCR,
        Certificate,
        MachineryCertParticular,
        PlannedMaintenanceCertificate,
        Statutory,
        CBM,
        CalenderBased,
        CondMonitoring,
        Maintenance,
        Planned,
        RunningHours,
        VesselClassCertificate,
    }
}
