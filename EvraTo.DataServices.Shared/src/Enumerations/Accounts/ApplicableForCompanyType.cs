/*
 * Company types something applies to. KeyValue uses B, V and A, the same letters AccountUsedBy
 * gives for both, vessel and entity.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum ApplicableForCompanyType
    {
        [EnumValueData(Name = "Both", KeyValue = "B")]
        Both,
        [EnumValueData(Name = "Vessel", KeyValue = "V")]
        Vessel,
        [EnumValueData(Name = "Entity", KeyValue = "A")]
        Entity
    }
}
