/*
 * Has no members, so it serializes as an empty contract carrying no data.
 */
using System.Runtime.Serialization;

namespace Sdcontracts.Custom.VesselStatus
{
    [DataContract]
    public class PortPlanningDetails
    {
    }
}
