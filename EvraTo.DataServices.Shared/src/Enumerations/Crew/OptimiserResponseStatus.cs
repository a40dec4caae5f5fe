/*
 * Response statuses 0 to 2 whose keys run 1 to 3, one above each value. Pending is 0 and so is the
 * default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum OptimiserResponseStatus : int
    {
        [DataAttributes.EnumValueData(Name = "Pending", KeyValue = "1")]
        Pending = 0,

        [DataAttributes.EnumValueData(Name = "Published", KeyValue = "2")]
        Published = 1,

        [DataAttributes.EnumValueData(Name = "Rejected", KeyValue = "3")]
        Rejected = 2,
    }
}
