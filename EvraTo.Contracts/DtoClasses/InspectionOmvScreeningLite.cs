/*
 * Serializable light record of one screening: company, vessel and inspection ids, screening type,
 * dates, comments, a status flag, a status colour object and a list of reasons. ScreeningDate and
 * IsDeleted are non-nullable, so they fall back to DateTime.MinValue and false when unset, while
 * the other dates, flags, the object and the list stay null.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Inspections;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InspectionOmvScreeningLite
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string OmvScreeningId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string ScreeningTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? ActionDate { get; set; }
        [DataMember]
        public string Comments { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue; ActionDate beside it is nullable.
        /// </summary>
        [DataMember]
        public DateTime ScreeningDate { get; set; }
        /// <summary>
        /// bool?, so true, false and null are three distinct states.
        /// </summary>
        [DataMember]
        public bool? StatusId { get; set; }
        /// <summary>
        /// Typed by a framework model class named by its full global path; null unless set.
        /// </summary>
        [DataMember]
        public global::EvraTo.Framework.Common.Model.KPI ScreeningStatusColor { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CountrytId { get; set; }
        /// <summary>
        /// Plain bool, false when unset.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ScreeningType { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Element type comes from Custom.Inspections; null unless supplied, so check before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<InspectionAttributeDetails> ScreeningReasons { get; set; }
    }
}
