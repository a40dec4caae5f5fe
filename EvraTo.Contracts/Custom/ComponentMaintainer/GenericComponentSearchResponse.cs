/*
 * One component search hit: ids with display names for the component, its parent, system area,
 * department, designer, maker and type, plus active and critical flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ComponentMaintainer
{
    [DataContract]
    public class GenericComponentSearchResponse
    {
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string PtrParentId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        /// <summary>
        /// Paired with ModelType as an id and its text.
        /// </summary>
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string ModelType { get; set; }
        /// <summary>
        /// IsActive and IsCritical are non-nullable, unlike the request's Criticality, so a result
        /// always carries a definite true or false and defaults to false.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
    }
}
