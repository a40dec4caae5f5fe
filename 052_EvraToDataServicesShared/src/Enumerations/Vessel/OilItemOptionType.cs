namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum OilItemOptionType
    {
        InternalTransfer,
    }
}
