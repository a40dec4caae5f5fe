/*
 * An empty data contract; it has no data members, so it serializes with no fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    [DataContract]
    public class MOCStatStatus
    {
    }
}
