namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// The vessel profile status that decides whether a supporting document is transferred to the
    /// office.
    /// </summary>
    public enum VPFStatus
    {
        PRE_APPROVED = 1,
        FOR_APPROVAL = 2,
        APPROVED = 3
    }
}
