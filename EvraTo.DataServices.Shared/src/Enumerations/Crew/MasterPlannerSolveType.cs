/*
 * Lists the master planner solve modes, and each one carries a stored key through EnumValueData.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// The keys are offset by one from the values, for example WhatIfScenario = 2 is stored as "3".
    /// </summary>
    public enum MasterPlannerSolveType : int
    {
        [DataAttributes.EnumValueData(Name = "Standard", KeyValue = "1")]
        Standard = 0,

        [DataAttributes.EnumValueData(Name = "Critical Berth", KeyValue = "2")]
        CriticalBerth = 1,

        [DataAttributes.EnumValueData(Name = "What If Scenario", KeyValue = "3")]
        WhatIfScenario = 2,
        /// <summary>
        /// From here the attribute sets only KeyValue and no Name, but the plus-one offset still
        /// holds. For example, WithPredeployment = 7 is stored as "8".
        /// </summary>
        [DataAttributes.EnumValueData(KeyValue = "4")]
        BestEfficientSolution = 3,
        [DataAttributes.EnumValueData(KeyValue = "5")]
        Critical = 4,
        [DataAttributes.EnumValueData(KeyValue = "6")]
        Full = 5,
        [DataAttributes.EnumValueData(KeyValue = "7")]
        Solve = 6,
        [DataAttributes.EnumValueData(KeyValue = "8")]
        WithPredeployment = 7,
    }
}
