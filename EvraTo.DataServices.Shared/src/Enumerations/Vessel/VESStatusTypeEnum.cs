/*
 * VES status: Pending is 0 and the default; Released is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum VESStatusTypeEnum
    {
        Pending,
        Released,
    }
}
