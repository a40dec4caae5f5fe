namespace EvraTo.Framework.Common.Model
{
    public enum MarineVesselMapping
    {
        Folder,
        OverdueMCJob,
        PMSAuditAndDraftJobs,
        PMSHold,
        PMSLVD,
        PMSOperationToolInspectionRepair,
        PendingJob,
        PlannedMaintenanceJob,
        PortOfRegistry,
    }
}
