namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum CompanyTypePriorityEnum
    {
        EntityAllAssignedCompanies,
        UrgentTasks,
        AssignedGroupCompanies,
        Company,
        Creditors,
        Entity,
        OwnerAndOperator,
        Person,
        PriorityTasks,
        ProtasVessel,
        Staff,
        Suppliers,
        TechnicalManager,
        Vessel,
        VesselAccount,
        Vessels,
        Yards,
        Principal
    }
}
