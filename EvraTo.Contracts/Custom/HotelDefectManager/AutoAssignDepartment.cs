/*
 * Maps an area, group and defect type on a vessel to a department, each as id plus name, with
 * updated-by and updated-on fields and a deletion flag. HaoId and HavId are carried as identifiers
 * alongside the vessel id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class AutoAssignDepartment
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string HaoId { get; set; }
        [DataMember]
        public string HavId { get; set; }
        [DataMember]
        public string AreaId { get; set; }
        [DataMember]
        public string AreaName { get; set; }
        [DataMember]
        public string GroupId { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string DefectTypeId { get; set; }
        [DataMember]
        public string DefectType { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Non-nullable, so a record sent without it reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
