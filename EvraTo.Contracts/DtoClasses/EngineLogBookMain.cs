/*
 * Gathers one engine logbook entry for a vessel and time slot into a data contract. It nests lists
 * of parameter details, remarks, linked drill and event associations, and reported tests. No list
 * has an initializer, so every list on a new instance is null until set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class EngineLogBookMain
    {
        [DataMember]
        public DateTime? LogDate { get; set; }
        [DataMember]
        public string LogId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// When a message omits a list, DataContractSerializer leaves it null, because it runs no
        /// constructors or initializers. Check for null before iterating.
        /// </summary>
        [DataMember]
        public List<ElbLogBookDetail> ElbLogBookDetails { get; set; }
        [DataMember]
        public string TimeSlotId { get; set; }
        [DataMember]
        public List<ElbLogBookRemark> ElbLogBookRemarks { get; set; }
        [DataMember]
        public List<VesModuleAssociationDetail> LinkedDrillDetail { get; set; }
        [DataMember]
        public List<VesModuleAssociationDetail> LinkedEventDetail { get; set; }
        [DataMember]
        public List<ELBReportedTestDetailResponse> ReportedTestDetail { get; set; }
        [DataMember]
        public string EngineRoomConditionId { get; set; }
        [DataMember]
        public string VesselConditionId { get; set; }
    }
}
