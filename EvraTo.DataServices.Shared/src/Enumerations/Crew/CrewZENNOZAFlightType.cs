using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for ZENNOZA flight type.
    /// </summary>
    public enum CrewZENNOZAFlightType
    {
        /// <summary>
        /// The inbound
        /// </summary>
        [EnumValueData(Name = "Inbound / FDS", KeyValue ="0")]
        Inbound =0,

        /// <summary>
        /// The outbound
        /// </summary>
        [EnumValueData(Name = "Outbound / LDS", KeyValue = "1")]
        Outbound =1,
        Eta = 2,
    }
}
