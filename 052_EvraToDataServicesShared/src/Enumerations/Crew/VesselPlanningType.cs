using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// The implicit integers 0 and 1 are each one less than the KeyValues "1" and "2".
    /// </summary>
    public enum VesselPlanningType
    {
        [EnumValueData(Name = "Next Reliever", KeyValue = "1")]
        NextReliever,

        [EnumValueData(Name = "Forward Planning", KeyValue = "2")]
        ForwardPlanning,
        Cargo = 2,
        Commercial = 3,
        Crew = 4,
        General = 5,
        Officer = 6,
        Operational = 7,
        Plan = 8,
        PossibleReliefs = 9,
        Tanker = 10,
    }
}
