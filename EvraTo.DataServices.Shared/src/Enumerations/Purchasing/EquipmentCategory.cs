/*
 * Groups equipment into four critical-system categories and an Others catch-all, each tied by
 * EnumValueData to a display name and key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum EquipmentCategory
    {
        /// <summary>
        /// This display name contains an en dash, not a hyphen, so text compared against it must
        /// use the same character.
        /// </summary>
        [EnumValueData(Name = "ISM – Critical Systems", KeyValue = "SYST00000281")]
        IsmCriticalSystems,

        [EnumValueData(Name = "Safety Critical Systems", KeyValue = "SYST00000282")]
        SafetyCriticalSystems,

        [EnumValueData(Name = "Environmentally Critical Systems", KeyValue = "SYST00000283")]
        EnvironmentallyCriticalSystems,

        [EnumValueData(Name = "Business Critical Systems", KeyValue = "SYST00000284")]
        BusinessCriticalSystems,

        [EnumValueData(Name = "Others", KeyValue = "SYST00000285")]
        Others,
    }
}
