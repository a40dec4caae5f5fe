/*
 * Two override choices whose Names read All and Empty, while their KeyValues repeat the member
 * names.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum UpdateNationalityActions
    {
        [EnumValueData(Name = "All", KeyValue = "OverrideAll")]
        OverrideAll,
        [EnumValueData(Name = "Empty", KeyValue = "OverrideEmpty")]
        OverrideEmpty
    }
}
