/*
 * Lists two closure roles with implicit values: FleetManager is 0 and HSEQManager is 1.
 */
namespace EvraTo.Contracts.Custom.Security
{
    public enum HazOccClosureRoles
    {
        FleetManager,
        HSEQManager,
    }
}
