namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The defect and defect work order attributes whose lookup lists are requested together.
    /// </summary>
    public enum DefectAttribute
    {
        Impact,
        Priority,
        SiteType,
        StaffType,
        OffHirePeriod,
        Category,
        OwnerSpecific,
        DefectType,
        ACCESSORYWORK,
        AccessoryWork,
        IncidentImpact,
        OffHire,
        OffhirePeriod,
        Owner,
        UnavailableDuration,
        DefectCategory,
        DefectPriority,
        DefectStatus,
        PropulsionAvailability,
        ActivateCode,
        DefectWorkOrderCodeCause,
        DefectWorkOrderCodeNature,
        DurationOfWork,
        DurationOfWorkShoreStaff,
        NumberOfManDaysRequired
    }
}
