/*
 * Describes one row of hotel defect maintenance history: defect number, description and reference,
 * equipment and cabin, status, priority and fix type, the crew member and rank, departments, and
 * the dates raised, due and closed. Most values arrive as an id with its display text or short
 * code. Two department groups and a separate PMS component pair sit beside the main fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectMaintenanceHistoryResponse
    {
        [DataMember]
        public string CabinName { get; set; }
        /// <summary>
        /// The crew name comes as first, middle and last parts plus CrewId, so a full name has to
        /// be built from the parts.
        /// </summary>
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string DefectDescription { get; set; }
        /// <summary>
        /// DueDate, ClosedDate and DateRaised are all nullable, so any of them may be absent.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string HotelDefectNumber { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// DepartmentName, DepartmentShortCode, DepId and DepartmentId form one group and
        /// DefectDepartmentName and DefectDepartmentShortCode another; this class does not relate
        /// the two.
        /// </summary>
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string HrwId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string CabinId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        /// <summary>
        /// IsCritical is nullable, so it can be absent as well as true or false.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public string DefectFixTypeId { get; set; }
        [DataMember]
        public string DefectFixType { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ReferenceDefectNumber { get; set; }
        [DataMember]
        public string IndicationTypeId { get; set; }
        [DataMember]
        public string HjbId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string ReferenceHotelDefectId { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DefectDepartmentShortCode { get; set; }
        [DataMember]
        public string DefectDepartmentName { get; set; }
        [DataMember]
        public string PriorityDescription { get; set; }
        [DataMember]
        public DateTime? DateRaised { get; set; }
        /// <summary>
        /// PMSPtrId and PMSEquipmentName form a pair kept apart from PtrId and EquipmentName.
        /// </summary>
        [DataMember]
        public string PMSPtrId { get; set; }
        [DataMember]
        public string PMSEquipmentName { get; set; }
    }
}
