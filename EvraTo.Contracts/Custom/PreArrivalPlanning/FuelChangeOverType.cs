/*
 * Enum of fuel change-over kinds; its one member, ChangeOverAtSea, is value 0 and thus every
 * default.
 */
namespace EvraTo.Contracts.Custom.PreArrivalPlanning
{
    public enum FuelChangeOverType
    {
        ChangeOverAtSea,
    }
}
