/*
 * Owner types for purchasing; MarineVessel is the only member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum OwnerType
    {
        MarineVessel,
    }
}
