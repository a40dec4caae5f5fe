/*
 * Lists inspection finding kinds and ties each enum number to a caption and a three-letter key
 * value through EnumValueData.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum InspectionFindingType
    {
        [EnumValueData(Name = "Deficiency", KeyValue = "DEF")]
        Deficiency = 0,
        [EnumValueData(Name = "Non Conform. Report", KeyValue = "NCR")]
        NonConformanceReport = 1,
        [EnumValueData(Name = "Observation", KeyValue = "OBS")]
        Observation = 2,
        [EnumValueData(Name = "Recommendation", KeyValue = "REC")]
        Recommendation = 3,
        [EnumValueData(Name = "Best Practice", KeyValue = "BPC")]
        BestPractice = 4,
        [EnumValueData(Name = "Suggestion For Improvement", KeyValue = "SIM")]
        Improvement = 5,
        /// <summary>
        /// NonConformity has no EnumValueData, unlike NonConformanceReport at 1, so it has no
        /// caption or key value of its own.
        /// </summary>
        NonConformity = 6,
    }
}
