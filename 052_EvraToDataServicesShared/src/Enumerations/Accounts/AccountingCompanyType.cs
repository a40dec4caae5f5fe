using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{

    /// <summary>
    /// Entity is stored as A, the same letter used by AccountUsedBy and ApplicableForCompanyType.
    /// </summary>
    public enum AccountingCompanyType
    {
        [EnumValueData(Name = "Entity", KeyValue = "A")]
        Entity,
        [EnumValueData(Name = "Vessel", KeyValue = "V")]
        Vessel,
        [EnumValueData(Name = "Leisure", KeyValue = "L")]
        Leisure
    }
}
