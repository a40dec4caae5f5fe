/*
 * Request data contract linking or unlinking a HazOccId and a DefectId on one vessel, with
 * IsMapped carrying the wanted state.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.HazOccs
{
    [DataContract]
    public class HazOccMapUnMapRequest
    {
        [DataMember]
        public string DefectId { get; set; }
        [DataMember]
        public string HazOccId { get; set; }
        [DataMember]
        public bool IsMapped { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
