/*
 * Request naming one vessel and port call by string ids, plus the ids of several linked records, a
 * StatusId and an IsDeleted flag; all members are serialized by property name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortActivityStatusRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PpaId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string CrtId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        /// <summary>
        /// Plain bool: when a sender leaves it out, it is read as false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
