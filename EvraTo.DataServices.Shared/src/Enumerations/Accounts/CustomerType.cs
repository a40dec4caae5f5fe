/*
 * Classifies a customer as a vessel, an entity company, a leisure vessel or an external client,
 * each keyed by one letter.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum CustomerType
    {
        [EnumValueData(Name = "Vessel", KeyValue = "V")]
        Vessel = 0,
        [EnumValueData(Name = "Entity Company", KeyValue = "E")]
        EntityCompany = 1,
        [EnumValueData(Name = "Leisure Vessel", KeyValue = "L")]
        LeisureVessel = 2,
        /// <summary>
        /// ExternalClient is keyed "C". "E" belongs to EntityCompany, so a key letter is not always
        /// the member's initial.
        /// </summary>
        [EnumValueData(Name = "External Client", KeyValue = "C")]
        ExternalClient = 3,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
