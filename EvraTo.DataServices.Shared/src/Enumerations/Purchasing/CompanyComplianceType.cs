/*
 * Lists three compliance types, each tied by EnumValueData to a display name equal to the
 * upper-case member name and a distinct key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum CompanyComplianceType
    {
        [EnumValueData(Name = "HSEQ", KeyValue = "GLAS00000001")]
        HSEQ,
        [EnumValueData(Name = "PROCUREMENT", KeyValue = "GLAS00000002")]
        PROCUREMENT,
        [EnumValueData(Name = "FINANCE", KeyValue = "GLAS00000003")]
        FINANCE,
    }
}
