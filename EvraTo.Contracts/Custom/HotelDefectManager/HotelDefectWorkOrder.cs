/*
 * Carries a full work order as one serializable graph: the defect's text and ids, dates, flags,
 * the assigned crew member as flat name fields, and three child lists for spares, crew and task
 * steps. The crew and task items each carry their own HdwId, which can hold this order's HdwId to
 * tie them back; nothing in this type fills those in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectWorkOrder
    {
        /// <summary>
        /// CommentList and the single Comment string are separate members; neither is derived from
        /// the other here.
        /// </summary>
        [DataMember]
        public List<HDMWorkorderCommentMApping> CommentList { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string DefectDescription { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string DefectTitle { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DefectTypeId { get; set; }
        [DataMember]
        public string DefectPriorityId { get; set; }
        [DataMember]
        public string PlannedId { get; set; }
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public bool IsSelfAssigned { get; set; }
        /// <summary>
        /// CrwId and the Crew*Name fields describe one crew member directly on the order, apart
        /// from the entries in CrewList.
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
        public bool IsCritical { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public bool IsHodApproverRequired { get; set; }
        [DataMember]
        public bool IsDoNotDisturb { get; set; }
        [DataMember]
        public DateTime? FixAfter { get; set; }
        [DataMember]
        public string DndDescription { get; set; }
        [DataMember]
        public string PassengerName { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string ParentComponentName { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string PmsPtrId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        /// <summary>
        /// The serialized name is the property name exactly as spelled, so renaming
        /// IsTechicalDefect breaks any caller that uses it.
        /// </summary>
        [DataMember]
        public bool IsTechicalDefect { get; set; }
        [DataMember]
        public string ShipContactDetails { get; set; }
        /// <summary>
        /// Lists left unset, or absent from incoming data, are null rather than empty, so readers
        /// must check before iterating.
        /// </summary>
        [DataMember]
        public List<HotelDefectComponentSpares> RequiredSpares { get; set; }
        [DataMember]
        public List<HotelDefectWorkOrderCrewList> CrewList { get; set; }
        [DataMember]
        public List<HotelDefectWorkOrderTaskBreakdown> TaskList { get; set; }
    }
}
