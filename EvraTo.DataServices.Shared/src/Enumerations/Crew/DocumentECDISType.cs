/*
 * Three ECDIS classifications, values 0 to 2, each key being its value as a string. NotECDIS is 0,
 * so a default value reads as NotECDIS.
 */
using System;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum DocumentECDISType : int
    {
        [DataAttributes.EnumValueData(Name = "Not ECDIS", KeyValue = "0")]
        NotECDIS = 0,

        [DataAttributes.EnumValueData(Name = "Generic ECDIS", KeyValue = "1")]
        GenericECDIS = 1,

        [DataAttributes.EnumValueData(Name = "Type Specific ECDIS", KeyValue = "2")]
        TypeSpecificECDIS = 2,
    }
}
