/*
 * Lists the two HOB calculation types; by declaration order AndGreater is 0 and DailyAverage is 1.
 */
namespace EvraTo.Contracts.DtoClasses
{
    public enum HOBCalculationType
    {
        AndGreater,
        DailyAverage,
    }
}
