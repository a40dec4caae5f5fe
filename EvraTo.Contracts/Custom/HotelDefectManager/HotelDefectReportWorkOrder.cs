/*
 * Carries a hotel defect work order report: identifiers, work-done, due and new due dates, remark,
 * notes and fix type, defect details, the crew member's name, rank and department, and links to a
 * PMS component and a technical defect. It nests lists of HotelDefectWorkOrderCrewList,
 * HotelDefectComponentSpares and HotelDefectWorkOrderTaskBreakdown entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectReportWorkOrder
    {
        /// <summary>
        /// CrewList is null unless the sender creates it, as are RequiredSpares and TaskList at the
        /// end.
        /// </summary>
        [DataMember]
        public List<HotelDefectWorkOrderCrewList> CrewList { get; set; }
        [DataMember]
        public string HrwId { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// WorkDoneDate, DueDate and NewDueDate are separate nullable dates; nothing here derives
        /// NewDueDate from the others.
        /// </summary>
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? NewDueDate { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string FixTypeId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string DefectDescription { get; set; }
        /// <summary>
        /// CrwId and CrwIdTp are two separate string members and serialize independently.
        /// </summary>
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public DateTime? FoundDate { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Priority { get; set; }
        /// <summary>
        /// IsCritical and IsHODApproverRequired are plain bools that read as false when not sent,
        /// as does IsDeleted above.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string PjcId { get; set; }
        [DataMember]
        public bool IsHODApproverRequired { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        /// <summary>
        /// LinkedPmsPtrId with LinkedPmsComponentName, and TechnicalDefectDwoId with
        /// TechnicalDefectNumber, form two id-plus-text links, and each part may be null.
        /// </summary>
        [DataMember]
        public string LinkedPmsPtrId { get; set; }
        [DataMember]
        public string LinkedPmsComponentName { get; set; }
        [DataMember]
        public string TechnicalDefectDwoId { get; set; }
        [DataMember]
        public string TechnicalDefectNumber { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public List<HotelDefectComponentSpares> RequiredSpares { get; set; }
        [DataMember]
        public List<HotelDefectWorkOrderTaskBreakdown> TaskList { get; set; }
    }
}
