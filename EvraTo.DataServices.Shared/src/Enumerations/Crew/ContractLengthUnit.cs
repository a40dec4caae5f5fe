using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for Contract Length Unit.    
    /// </summary>
    public enum ContractLengthUnit
    {
        /// <summary>
        /// The days
        /// </summary>
        [EnumValueData(Name = "D", KeyValue = "D")]
        Days =1  ,

        /// <summary>
        /// The weeks
        /// </summary>
        [EnumValueData(Name = "W", KeyValue = "W")]
        Weeks = 7,

        /// <summary>
        /// The months
        /// </summary>
        [EnumValueData(Name = "M", KeyValue = "M")]
        Months = 30,
        DAYS = 31,
        Day = 32,
        Month = 33,
        SERVICE = 34,
        Week = 35,
    }
}
