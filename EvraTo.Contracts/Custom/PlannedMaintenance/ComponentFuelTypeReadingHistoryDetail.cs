/*
 * Declares a data contract with no members, which serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentFuelTypeReadingHistoryDetail
    {
    }
}
