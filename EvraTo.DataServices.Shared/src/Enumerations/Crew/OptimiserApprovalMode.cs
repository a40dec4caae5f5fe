/*
 * Manual is 0 with key 1 and Auto is 1 with key 2, so key and int value differ by one.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum OptimiserApprovalMode : int
    {
        [DataAttributes.EnumValueData(Name = "Manual", KeyValue = "1")]
        Manual = 0,

        [DataAttributes.EnumValueData(Name = "Auto", KeyValue = "2")]
        Auto = 1,
    }
}
