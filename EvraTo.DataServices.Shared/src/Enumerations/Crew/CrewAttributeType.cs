using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for Attribute Type.    
    /// </summary>
    public enum CrewAttributeType
    {
        /// <summary>
        /// The sop signed
        /// </summary>
        [EnumValueData(Name = "SOP Signed", KeyValue = "STAT00000018")]
        SOPSigned = 0,
    }
}
