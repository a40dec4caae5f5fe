/*
 * Flattens one crew document record into a single data contract row, together with the crew
 * member, rank, vessel and planning details that go with it. Each [DataMember] property is
 * serialized under its own name, so clients bind to these exact spellings, including CrewPCN and
 * NumberofPlannedRecords. Dates and counts are nullable, so a row can carry a document with no
 * expiry or no planned assignment.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class DocumentExpiryDetails
    {
        [DataMember]
        public DateTime? CrdExpiryDate { get; set; }
        [DataMember]
        public string CrdId { get; set; }
        [DataMember]
        public DateTime? CrdIssuedDate { get; set; }
        [DataMember]
        public string CrdNumber { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string CrewSurName { get; set; }
        [DataMember]
        public string CurrentStatus { get; set; }
        [DataMember]
        public string DocCountryDesc { get; set; }
        [DataMember]
        public string DocCountryId { get; set; }
        [DataMember]
        public string DocDesc { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string DocRef { get; set; }
        [DataMember]
        public string MobCellDesc { get; set; }
        [DataMember]
        public string MobCellId { get; set; }
        [DataMember]
        public string NatId { get; set; }
        /// <summary>
        /// Nullable count; null is distinct from a count of 0 on the wire.
        /// </summary>
        [DataMember]
        public int? NumberofPlannedRecords { get; set; }
        [DataMember]
        public string PlanCellDesc { get; set; }
        [DataMember]
        public string PlanCellId { get; set; }
        [DataMember]
        public DateTime? PlannedStartDate { get; set; }
        [DataMember]
        public string PlannedVesselName { get; set; }
        /// <summary>
        /// PrimaryDocument is a plain bool, so an unset value serializes as false.
        /// </summary>
        [DataMember]
        public bool PrimaryDocument { get; set; }
        [DataMember]
        public string RankDesc { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public DateTime? SetEndDate { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public DateTime? SetStartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// WarningDays is nullable, so a missing warning period stays null and differs from zero
        /// days.
        /// </summary>
        [DataMember]
        public int? WarningDays { get; set; }
    }
}
