/*
 * Search criteria for components: name, top and lower system area ids, component, maker, model and
 * designer ids, criticality and AlternatiiveNumber.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ComponentMaintainer
{
    [DataContract]
    public class GenericComponentSearchRequest
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        /// <summary>
        /// Nullable, so a search can leave it unset rather than forcing true or false.
        /// </summary>
        [DataMember]
        public bool? Criticality { get; set; }
        [DataMember]
        public string AlternatiiveNumber { get; set; }
    }
}
