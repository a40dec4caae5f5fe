using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningOverviewResponse
    {
        [DataMember]
        public Nullable<bool> HUBPort { get; set; }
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
        public Nullable<DateTime> FromDate { get; set; }
        [DataMember]
        public Nullable<DateTime> ToDate { get; set; }
        [DataMember]
        public Nullable<DateTime> ActivityDate1 { get; set; }
        [DataMember]
        public Nullable<DateTime> ActivityDate2 { get; set; }
        [DataMember]
        public Nullable<DateTime> ActivityDate3 { get; set; }
        [DataMember]
        public Nullable<DateTime> ActivityDate4 { get; set; }
        [DataMember]
        public string ActivityStatus1 { get; set; }
        [DataMember]
        public string ActivityStatus2 { get; set; }
        [DataMember]
        public string ActivityStatus3 { get; set; }
        [DataMember]
        public string ActivityStatus4 { get; set; }
        [DataMember]
        public Nullable<bool> HasPortAgent { get; set; }
        [DataMember]
        public Nullable<int> ExpectedDeliveryCount { get; set; }
        [DataMember]
        public Nullable<int> CertificateOverdueCount { get; set; }
        [DataMember]
        public Nullable<int> CertificateDueNowCount { get; set; }
        [DataMember]
        public Nullable<int> CrewSignOnCount { get; set; }
        [DataMember]
        public Nullable<int> CrewSignOffCount { get; set; }
        [DataMember]
        public Nullable<int> PortActivityCount { get; set; }
        [DataMember]
        public string TechnicalOfficeName { get; set; }
        [DataMember]
        public string TechnicalFleetName { get; set; }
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
        [DataMember]
        public Nullable<bool> PortAlertAdded { get; set; }
        [DataMember]
        public Nullable<bool> PortServiceMapped { get; set; }
        [DataMember]
        public Nullable<bool> PortAgentMapped { get; set; }
        [DataMember]
        public Nullable<bool> CompanyPortMapped { get; set; }
        [DataMember]
        public Nullable<int> TotalRecords { get; set; }
        [DataMember]
        public Nullable<int> VesselAge { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public int PSCRiskScore { get; set; }
        [DataMember]
        public Nullable<DateTime> LastPSCDate { get; set; }
        [DataMember]
        public string VesselFlagName { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        [DataMember]
        public Nullable<bool> AlertAcknowledgementPending { get; set; }
    }
}
