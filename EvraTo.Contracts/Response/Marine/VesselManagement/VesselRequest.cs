/*
 * Wraps object-typed vessel details with a RefetchAfterSave flag, which stays false unless the
 * sender sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Response.Marine.VesselManagement
{
    [DataContract]
    public class VesselRequest
    {
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public object VesselDetails { get; set; }
    }
}
