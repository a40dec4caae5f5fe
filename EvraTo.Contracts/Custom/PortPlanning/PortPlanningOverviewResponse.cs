/*
 * One row of the port planning overview, flattening a vessel's port call into a single record. It
 * holds port, country and vessel data, an activity with its dates, four numbered activity date and
 * status slots, and nullable counts of deliveries, certificates, crew changes and port activities.
 * It also holds up to three agents in numbered field groups, mapping flags, vessel and PSC data
 * and alert priority. Because agents and activity slots are fixed numbered members, a fourth of
 * either has no place, and unused slots come through as null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningOverviewResponse
    {
        /// <summary>
        /// Nullable bool, so true, false and not set are three distinct states.
        /// </summary>
        [DataMember]
        public bool? HUBPort { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public string Activity { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// ActivityDate1 to ActivityDate4 and ActivityStatus1 to ActivityStatus4 are independent
        /// members; the type links date N to status N only by the shared suffix.
        /// </summary>
        [DataMember]
        public DateTime? ActivityDate1 { get; set; }
        [DataMember]
        public DateTime? ActivityDate2 { get; set; }
        [DataMember]
        public DateTime? ActivityDate3 { get; set; }
        [DataMember]
        public DateTime? ActivityDate4 { get; set; }
        [DataMember]
        public string ActivityStatus1 { get; set; }
        [DataMember]
        public string ActivityStatus2 { get; set; }
        [DataMember]
        public string ActivityStatus3 { get; set; }
        [DataMember]
        public string ActivityStatus4 { get; set; }
        [DataMember]
        public bool? HasPortAgent { get; set; }
        /// <summary>
        /// The counts are nullable ints, so null and 0 differ: null means no count was supplied.
        /// </summary>
        [DataMember]
        public int? ExpectedDeliveryCount { get; set; }
        [DataMember]
        public int? CertificateOverdueCount { get; set; }
        [DataMember]
        public int? CertificateDueNowCount { get; set; }
        [DataMember]
        public int? CrewSignOnCount { get; set; }
        [DataMember]
        public int? CrewSignOffCount { get; set; }
        [DataMember]
        public int? PortActivityCount { get; set; }
        [DataMember]
        public string TechnicalOfficeName { get; set; }
        [DataMember]
        public string TechnicalFleetName { get; set; }
        /// <summary>
        /// Each agent has the same eight string fields, repeated for Agent1, Agent2 and Agent3; a
        /// reader that needs a list must gather the non-null groups itself.
        /// </summary>
        [DataMember]
        public string Agent1ID { get; set; }
        [DataMember]
        public string Agent1Name { get; set; }
        [DataMember]
        public string Agent1Address { get; set; }
        [DataMember]
        public string Agent1Telephone { get; set; }
        [DataMember]
        public string Agent1Email { get; set; }
        [DataMember]
        public string Agent1Fax { get; set; }
        [DataMember]
        public string Agent1Mobile { get; set; }
        [DataMember]
        public string Agent1Notes { get; set; }
        [DataMember]
        public string Agent2ID { get; set; }
        [DataMember]
        public string Agent2Name { get; set; }
        [DataMember]
        public string Agent2Address { get; set; }
        [DataMember]
        public string Agent2Telephone { get; set; }
        [DataMember]
        public string Agent2Email { get; set; }
        [DataMember]
        public string Agent2Fax { get; set; }
        [DataMember]
        public string Agent2Mobile { get; set; }
        [DataMember]
        public string Agent2Notes { get; set; }
        [DataMember]
        public string Agent3ID { get; set; }
        [DataMember]
        public string Agent3Name { get; set; }
        [DataMember]
        public string Agent3Address { get; set; }
        [DataMember]
        public string Agent3Telephone { get; set; }
        [DataMember]
        public string Agent3Email { get; set; }
        [DataMember]
        public string Agent3Fax { get; set; }
        [DataMember]
        public string Agent3Mobile { get; set; }
        [DataMember]
        public string Agent3Notes { get; set; }
        /// <summary>
        /// The four mapping flags are nullable bools, so a reader must handle null as well as true
        /// and false.
        /// </summary>
        [DataMember]
        public bool? PortAlertAdded { get; set; }
        [DataMember]
        public bool? PortServiceMapped { get; set; }
        [DataMember]
        public bool? PortAgentMapped { get; set; }
        [DataMember]
        public bool? CompanyPortMapped { get; set; }
        /// <summary>
        /// TotalRecords is nullable and sits on each row rather than on a wrapper around the list.
        /// </summary>
        [DataMember]
        public int? TotalRecords { get; set; }
        [DataMember]
        public int? VesselAge { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        /// <summary>
        /// PSCRiskScore is a plain int, unlike the nullable counts above. An unset score therefore
        /// reads as 0 and cannot be told from a real score of zero, while LastPSCDate stays null
        /// instead.
        /// </summary>
        [DataMember]
        public int PSCRiskScore { get; set; }
        [DataMember]
        public DateTime? LastPSCDate { get; set; }
        [DataMember]
        public string VesselFlagName { get; set; }
        /// <summary>
        /// Priority text and PriorityId are carried together, with no link between them enforced
        /// here.
        /// </summary>
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        /// <summary>
        /// Nullable bool, so a row can leave the pending state unknown instead of reporting false.
        /// </summary>
        [DataMember]
        public bool? AlertAcknowledgementPending { get; set; }
    }
}
