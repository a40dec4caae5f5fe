/*
 * Carries the filter and context values a caller sends to ask for ODS logbook records, as a data
 * contract with no behaviour of its own. Every property is a DataMember, so DataContractSerializer
 * writes and reads each one. With no explicit Order, members go on the wire in alphabetical order,
 * not in the order declared here.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentODSLogbookRequest
    {
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string EalIdAnnexure { get; set; }
        [DataMember]
        public string LogbookTypeId { get; set; }
        /// <summary>
        /// VesselId and the VesselID further down differ only in case. DataContractSerializer
        /// treats member names case-sensitively, so they travel as two separate elements, and
        /// setting one leaves the other null.
        /// </summary>
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public bool GetDeletedRecords { get; set; }
        [DataMember]
        public string RecordId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string FleetID { get; set; }
        [DataMember]
        public string VesselID { get; set; }
        [DataMember]
        public string Filter { get; set; }
        [DataMember]
        public string OwnerID { get; set; }
        [DataMember]
        public bool IsValidateElectronicLogbookDate { get; set; }
        [DataMember]
        public EnvironmentalManagerLogbookType? LogbookType { get; set; }
        [DataMember]
        public DateTime? LogbookSignOffDate { get; set; }
        [DataMember]
        public DateTime? LastApprovedCutOffDate { get; set; }
        [DataMember]
        public bool IsLogbookActivated { get; set; }
        [DataMember]
        public DateTime? InactiveLogbookStartDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string Identifier { get; set; }
    }
}
