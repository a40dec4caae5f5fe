/*
 * Holds header fields for a defect: component ids, staff and site type, name, number and priority.
 * All are strings that may be null. DefectDetail carries this object in HeaderDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectHeaderDetail
    {
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string StaffType { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string SiteType { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string SiteTypeId { get; set; }
    }
}
