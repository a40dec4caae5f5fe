/*
 * Four template value types numbered from 1, not 0, so
 * default(CrewTrainingMatrixTemplateValueType) is 0 and matches no member. Keys GLAS00000001 to
 * GLAS00000004 follow the value order.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewTrainingMatrixTemplateValueType : int
    {
        [DataAttributes.EnumValueData(Name = "VESTYPE", KeyValue = "GLAS00000001")]
        VESTYPE = 1,

        [DataAttributes.EnumValueData(Name = "VESGENTYPE", KeyValue = "GLAS00000002")]
        VESGENTYPE = 2,

        [DataAttributes.EnumValueData(Name = "VesManOffType", KeyValue = "GLAS00000003")]
        VesManOffType = 3,

        [DataAttributes.EnumValueData(Name = "DWT", KeyValue = "GLAS00000004")]
        DWT = 4,
    }
}
