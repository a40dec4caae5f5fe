/*
 * Which party an account serves. KeyValue is a one-letter code, and A (Entity) and B
 * (EntityAndVessel) are not the members' initials.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum AccountUsedBy
    {
        [EnumValueData(Name = "Entity", KeyValue = "A")]
        Entity,
        [EnumValueData(Name = "None", KeyValue = "X")]
        None,
        [EnumValueData(Name = "Vessel", KeyValue = "V")]
        Vessel,
        [EnumValueData(Name = "Entity and Vessel", KeyValue = "B")]
        EntityAndVessel        
    }
}
