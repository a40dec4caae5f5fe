/*
 * Wraps vessel details typed as object, so a serializer must know the concrete runtime type as a
 * known type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Response.Marine.VesselManagement
{
    [DataContract]
    public class VesselDimensionRequest
    {
        [DataMember]
        public object VesselDetails { get; set; }
    }
}
