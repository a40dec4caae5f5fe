/*
 * Bundles the filter values for a component search: vessel, system area, top system area, maker
 * and model ids, a component id, name and alternative number, and two flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMSearchComponentsRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// IsCritical is an int rather than a bool, so the contract itself puts no true/false range
        /// on it.
        /// </summary>
        [DataMember]
        public int IsCritical { get; set; }
        [DataMember]
        public bool IsPMSComponentLinked { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
