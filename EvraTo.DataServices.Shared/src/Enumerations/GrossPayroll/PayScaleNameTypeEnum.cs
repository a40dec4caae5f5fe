/*
 * Pay scale name types: ACCUMULATORS is 0, HOURLY_ACCUMULATOR is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum PayScaleNameTypeEnum
    {
        ACCUMULATORS,
        HOURLY_ACCUMULATOR,
    }
}
