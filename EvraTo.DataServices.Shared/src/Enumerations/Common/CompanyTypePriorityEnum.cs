/*
 * Priorities are numbered by position from 0. The four members with EnumValueData carry a KeyValue
 * equal to that position as text, so PriorityTasks is 8 and "8". Inserting a member above any of
 * them breaks that match.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum CompanyTypePriorityEnum
    {
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(KeyValue = "0")]
        EntityAllAssignedCompanies,
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(Name = "Urgent Tasks", KeyValue = "1")]
        UrgentTasks,
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueData(KeyValue = "2")]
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
