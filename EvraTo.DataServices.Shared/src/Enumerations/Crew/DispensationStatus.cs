/*
 * Dispensation statuses 0 to 7. For the five attributed members the key is the value plus one,
 * e.g. Approved is 2 with key 3, so key and int value must not stand in for each other. Expired,
 * Extended and Pending have no key.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum DispensationStatus : int
    {
        [DataAttributes.EnumValueData(Name = "Requested", KeyValue = "1")]
        Requested = 0,

        [DataAttributes.EnumValueData(Name = "Closed", KeyValue = "2")]
        Closed = 1,

        [DataAttributes.EnumValueData(Name = "Approved", KeyValue = "3")]
        Approved = 2,

        [DataAttributes.EnumValueData(Name = "Rejected", KeyValue = "4")]
        Rejected = 3,

        [DataAttributes.EnumValueData(Name = "Cancelled", KeyValue = "5")]
        Cancelled = 4,
        Expired = 5,
        Extended = 6,
        Pending = 7,
    }
}
