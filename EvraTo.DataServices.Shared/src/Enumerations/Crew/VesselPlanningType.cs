/*
 * Declares the vessel planning types, each tagged with an EnumValueData string key and, for the
 * first two only, a display name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Each KeyValue is one more than the member's integer: the implicit 0 and 1 give "1" and "2",
    /// and Crew = 4 gives "5".
    /// </summary>
    public enum VesselPlanningType
    {
        [EnumValueData(Name = "Next Reliever", KeyValue = "1")]
        NextReliever,

        [EnumValueData(Name = "Forward Planning", KeyValue = "2")]
        ForwardPlanning,
        /// <summary>
        /// Members from here on have explicit numbers, so removing an earlier member would not
        /// shift them.
        /// </summary>
        [EnumValueData(KeyValue = "3")]
        Cargo = 2,
        [EnumValueData(KeyValue = "4")]
        Commercial = 3,
        [EnumValueData(KeyValue = "5")]
        Crew = 4,
        [EnumValueData(KeyValue = "6")]
        General = 5,
        [EnumValueData(KeyValue = "7")]
        Officer = 6,
        [EnumValueData(KeyValue = "8")]
        Operational = 7,
        [EnumValueData(KeyValue = "9")]
        Plan = 8,
        [EnumValueData(KeyValue = "10")]
        PossibleReliefs = 9,
        /// <summary>
        /// Tanker carries the highest key, "11".
        /// </summary>
        [EnumValueData(KeyValue = "11")]
        Tanker = 10,
    }
}
