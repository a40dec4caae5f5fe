/*
 * Locking states 0 to 3. Lock and UnderReview carry keys LOCK and UR, while AlreadyLocked and
 * LOCKED have none.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum OptimiserLockingStatus : int
    {
        [DataAttributes.EnumValueData(Name = "Lock", KeyValue = "LOCK")]
        Lock = 0,

        [DataAttributes.EnumValueData(Name = "Under Review", KeyValue = "UR")]
        UnderReview = 1,
        AlreadyLocked = 2,
        LOCKED = 3,
    }
}
