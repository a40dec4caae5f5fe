/*
 * Holds the counts Contain20, Contain40, Contain45 and ReeferPlugs with a deletion flag, and has
 * no id of its own.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselCargoHoldDetail
    {
        [DataMember]
        public int? Contain20 { get; set; }
        [DataMember]
        public int? Contain40 { get; set; }
        [DataMember]
        public int? Contain45 { get; set; }
        [DataMember]
        public int? ReeferPlugs { get; set; }
        /// <summary>
        /// Unlike most IsDeleted members, this one is bool? and can be null.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
