namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum CompanyTypePriorityEnum
    {
        EntityAllAssignedCompanies,
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Urgent Tasks", KeyValue = "1")]
        UrgentTasks,
        AssignedGroupCompanies,
        Company,
        Creditors,
        Entity,
        OwnerAndOperator,
        Person,
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Priority Tasks", KeyValue = "8")]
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
