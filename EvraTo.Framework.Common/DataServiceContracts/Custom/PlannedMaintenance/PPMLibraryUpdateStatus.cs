/*
 * Ten statuses with no explicit numbers, so they take 0 to 9 in declaration order and Updated, at
 * 0, is the default value.
 */
namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    public enum PPMLibraryUpdateStatus
    {
        Updated,
        UpdatedinVessel,
        Rejected,
        StatusRejected,
        COMPLETED,
        OnHold,
        PMSBased,
        Request,
        SendForGroupTechnicalReview,
        VesseltoUpdateLibrary,
    }
}
