/*
 * Remarks recorded for one engine log book time slot: chief engineer, testing and general remarks,
 * creator, log date, ship and engine room condition, and the chief engineer's name parts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class EngineLogBookRemark
    {
        [DataMember]
        public string ChiefEngineerRemarks { get; set; }
        [DataMember]
        public string TimeSlotDisplayText { get; set; }
        [DataMember]
        public string LogBookRemarkId { get; set; }
        [DataMember]
        public string LogBookId { get; set; }
        [DataMember]
        public string TestingRemarks { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string LogBookCreatedBy { get; set; }
        [DataMember]
        public string TimeSlotId { get; set; }
        /// <summary>
        /// Nullable date, unlike LogDate in LogBookWatchDetail.
        /// </summary>
        [DataMember]
        public DateTime? LogDate { get; set; }
        /// <summary>
        /// The name parts arrive separately from ChiefEnggDisplayName, and the class does not build
        /// one from the others.
        /// </summary>
        [DataMember]
        public string ChiefEngineerSurname { get; set; }
        [DataMember]
        public string ChiefEngineerMiddlename { get; set; }
        [DataMember]
        public string ChiefEngineerForename { get; set; }
        [DataMember]
        public string LogBookCreatedById { get; set; }
        [DataMember]
        public string EngineRoomCondition { get; set; }
        [DataMember]
        public string ShipCondition { get; set; }
        [DataMember]
        public string ChiefEnggDisplayName { get; set; }
    }
}
