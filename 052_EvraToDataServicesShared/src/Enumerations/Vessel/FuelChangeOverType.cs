namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum FuelChangeOverType
    {
        ChangeOverAtSea,
    }
}
