/*
 * Warning levels run from High (0) to None (3) by position, followed by Error, Success and Warning
 * at 4 to 6, which carry no EnumValueData attribute.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum WarningPriority
    {
        [EnumValueData(Name = "High", KeyValue = "High")]
        High = 0,

        [EnumValueData(Name = "Medium", KeyValue = "Medium")]
        Medium,

        [EnumValueData(Name = "Low", KeyValue = "Low")]
        Low,

        [EnumValueData(Name = "None", KeyValue = "None")]
        None,
        Error = 4,
        Success = 5,
        Warning = 6,
    }
}
