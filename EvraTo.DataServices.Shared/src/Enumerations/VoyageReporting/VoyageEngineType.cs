/*
 * Engine kinds for voyage data: DG, ME and five numbered gears.
 */
namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    public enum VoyageEngineType
    {
        DG,
        Gear1,
        Gear2,
        Gear3,
        Gear4,
        Gear5,
        ME,
    }
}
