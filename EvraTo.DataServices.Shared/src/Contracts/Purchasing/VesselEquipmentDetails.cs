/*
 * Declares an internal class with no members, visible only within its own assembly.
 */
namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    class VesselEquipmentDetails
    {
    }
}
