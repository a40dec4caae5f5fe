namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The vessel management types between which a change does not ask again for the generating
    /// company.
    /// </summary>
    public enum ManagementTypeApplicableForGeneratingCompany
    {
        VesselManagementType_OfficeManagement,
        VesselManagementType_ManagingOwner,
    }
}
