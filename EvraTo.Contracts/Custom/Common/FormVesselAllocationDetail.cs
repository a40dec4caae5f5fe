/*
 * A plain serializable record of one vessel allocation, holding the allocation and vessel ids plus
 * vessel details. All nine properties carry DataMember, so a DataContractSerializer writes and
 * reads each of them, and the class holds no logic.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class FormVesselAllocationDetail
    {
        [DataMember]
        public string FormVesselAllocationId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Nothing in this class acts on IsDeleted; it defaults to false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VesselImonumber { get; set; }
        [DataMember]
        public string VesselVesFlag { get; set; }
        [DataMember]
        public string VesselVtyId { get; set; }
        [DataMember]
        public string VestypeDesc { get; set; }
        [DataMember]
        public string VesselOwner { get; set; }
    }
}
