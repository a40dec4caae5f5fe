/*
 * Asks for waste tank details for a vessel and for a source given by id and type, across a list of
 * tank types. An absent list deserializes as null, not empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class WasteTankDetailsRequest
    {
        [DataMember]
        public List<TankTypeDetailRequest> TankTypes { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
