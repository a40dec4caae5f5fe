/*
 * Task states: Completed is 0 and the default; Close is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum MocTaskStatus
    {
        Completed,
        Close,
    }
}
