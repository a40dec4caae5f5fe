/*
 * Lists the statuses a vessel period can carry, each with a display name and the key value it is
 * matched by. CrewDataErrors comes first, so it is value 0 and the type's default.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum APSVesselPeriodStatus
    {
        [EnumValueData(Name = "Crew Data Errors", KeyValue = "OSLO00000801")]
        CrewDataErrors, 
        [EnumValueData(Name = "Pending", KeyValue = "SYST00000251")]
        Pending, 
        [EnumValueData(Name = "In Progress", KeyValue = "SYST00000252")]
        InProgress,
        [EnumValueData(Name = "Completed", KeyValue = "SYST00000253")]
        Completed
    }
}
