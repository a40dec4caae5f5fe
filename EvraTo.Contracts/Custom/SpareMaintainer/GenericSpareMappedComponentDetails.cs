/*
 * Holds one component that a generic spare is mapped to: the VaiId, PtrId and VivId ids, component
 * name, type, maker and system area, the number fitted and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.SpareMaintainer
{
    [DataContract]
    public class GenericSpareMappedComponentDetails
    {
        [DataMember]
        public string VaiId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        /// <summary>
        /// Nullable, so an unknown fitted count arrives as null.
        /// </summary>
        [DataMember]
        public int? NumberFitted { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ComponentMaker { get; set; }
    }
}
