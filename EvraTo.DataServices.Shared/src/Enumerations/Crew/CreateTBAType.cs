using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for CreateTBAType.    
    /// </summary>
    public enum CreateTBAType
    {
        /// <summary>
        /// The number of rotation
        /// </summary>
        [EnumValueData(Name = "Number Of Rotation", KeyValue = "1")]
        NumberOfRotation = 0,

        /// <summary>
        /// The plan until
        /// </summary>
        [EnumValueData(Name = "Plan Until", KeyValue = "2")]
        PlanUntil = 1,

        /// <summary>
        /// The start and end date
        /// </summary>
        [EnumValueData(Name = "Start And EndDate", KeyValue = "3")]
        StartAndEndDate = 2
    }
}
