/*
 * Pairs a general vessel type identifier and description with a loosely typed list of vessel
 * types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class VesselGeneralTypeDetails
    {
        [DataMember]
        public string VgtId { get; set; }
        /// <summary>
        /// The element type is object, so the data contract serializer must know each element's
        /// concrete type to round-trip it.
        /// </summary>
        [DataMember]
        public List<object> Vestypes { get; set; }
        [DataMember]
        public string VgtDesc { get; set; }
    }
}
