namespace EvraTo.Contracts.Custom.Office.Update
{
    public enum MaintenanceCode
    {
        SYST00000004,
        SYST00000005,
    }
}
