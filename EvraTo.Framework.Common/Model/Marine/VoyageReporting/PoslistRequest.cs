/*
 * Request contract holding an activity id and a vessel id as strings; either may arrive null,
 * since neither member is marked required.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PoslistRequest
    {
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
