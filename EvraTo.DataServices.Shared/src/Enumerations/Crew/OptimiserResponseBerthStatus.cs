/*
 * Reliever is 0 with key 3 and Recruitment is 1 with key 4, so the keys neither start at 0 nor
 * equal the value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum OptimiserResponseBerthStatus : int
    {
        [DataAttributes.EnumValueData(Name = "Reliever", KeyValue = "3")]
        Reliever = 0,

        [DataAttributes.EnumValueData(Name = "Recruitment", KeyValue = "4")]
        Recruitment = 1,
    }
}
