/*
 * Links a component, named by PgrId and PgrName, to a category and type by the ids CatId, TypId
 * and TcmId, and also nests PTOMCategory and PTOMType objects.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.PTOMMappedVesselComponentTypes;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class PTOMMappedVesselComponent
    {
        [DataMember]
        public string CatId { get; set; }
        /// <summary>
        /// PgrDeleted is non-nullable, so it reads as false when absent.
        /// </summary>
        [DataMember]
        public bool PgrDeleted { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PgrName { get; set; }
        /// <summary>
        /// PTOMCategory and PTOMType declare no data members, so they serialize as empty elements;
        /// only the string ids carry the links.
        /// </summary>
        [DataMember]
        public PTOMCategory PTOMCategory { get; set; }
        [DataMember]
        public PTOMType PTOMType { get; set; }
        [DataMember]
        public string TcmId { get; set; }
        [DataMember]
        public string TypId { get; set; }
    }
}
