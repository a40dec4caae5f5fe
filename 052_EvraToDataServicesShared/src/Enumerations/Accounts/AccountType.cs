using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Stored as one letter, P or S.
    /// </summary>
    public enum AccountType
    {
        [EnumValueData(Name = "Posting", KeyValue = "P")]
        Posting,
        [EnumValueData(Name = "Summary", KeyValue = "S")]
        Summary
    }
}
