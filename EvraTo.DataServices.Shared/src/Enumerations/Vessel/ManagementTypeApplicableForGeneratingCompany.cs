namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The vessel management types that decide whether a change of management type regenerates the
    /// managing company; compared with a management detail's VmoId by key value.
    /// </summary>
    public enum ManagementTypeApplicableForGeneratingCompany
    {
        ManagingVessel,
        ManagingOwner,
        VesselManagementType_OfficeManagement,
        VesselManagementType_ManagingOwner,
    }
}
