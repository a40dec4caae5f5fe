/*
 * Lockable object types: Berth, Crew and Slot carry the keys SVL, CRW and SLOT, while Seafarer (3)
 * has no key.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum OptimiserLockObjectType : int
    {
        [DataAttributes.EnumValueData(Name = "Berth", KeyValue = "SVL")]
        Berth = 0,

        [DataAttributes.EnumValueData(Name = "Crew", KeyValue = "CRW")]
        Crew = 1,

        [DataAttributes.EnumValueData(Name = "Slot", KeyValue = "SLOT")]
        Slot = 2,
        Seafarer = 3,
    }
}
