/*
 * Registration statuses whose keys run in a different order from the values: Confirmed is 0 with
 * key 3, Failed is 1 with key 4, Requested is 2 with key 1 and Sent is 3 with key 2.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum PaymentCardRegistrationStatus : int
    {
        [DataAttributes.EnumValueData(Name = "Confirmed", KeyValue = "3")]
        Confirmed = 0,

        [DataAttributes.EnumValueData(Name = "Failed", KeyValue = "4")]
        Failed = 1,

        [DataAttributes.EnumValueData(Name = "Requested", KeyValue = "1")]
        Requested = 2,

        [DataAttributes.EnumValueData(Name = "Sent", KeyValue = "2")]
        Sent = 3,
    }
}
