/*
 * Three report definition kinds whose single-letter member names equal their KeyValue, each with a
 * longer display Name, such as Client for C.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum ReportDefinitionType
    {
        [EnumValueData(Name = "Client", KeyValue = "C")]
        C,
        [EnumValueData(Name = "Std.", KeyValue = "S")]
        S,
        [EnumValueData(Name = "Master", KeyValue = "M")]
        M
    }
}
