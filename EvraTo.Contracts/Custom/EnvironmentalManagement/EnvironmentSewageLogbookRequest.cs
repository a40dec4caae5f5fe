/*
 * Holds the parameters for fetching sewage logbook records: vessel, date range, status, discharge
 * type code, print flag, and logbook, user and role context. Its members match
 * EnvironmentORBPartBLogbookReportRequest by name and type. They are declared in a different
 * order, which does not change the serialized element order.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentSewageLogbookRequest
    {
        [DataMember]
        public bool ForPrint { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string LogbookTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VgtId { get; set; }
        /// <summary>
        /// FromDate and ToDate are nullable; a null bound is sent as a nil element, and nothing
        /// here checks their order.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public bool GetDeletedRecords { get; set; }
        [DataMember]
        public string RecordId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// DischargeTypeCode is nullable, so leaving it unset sends null rather than 0.
        /// </summary>
        [DataMember]
        public int? DischargeTypeCode { get; set; }
        [DataMember]
        public EnvironmentalManagerLogbookType? LogbookType { get; set; }
        [DataMember]
        public DateTime? LogbookSignOffDate { get; set; }
        [DataMember]
        public DateTime? LastApprovedCutOffDate { get; set; }
        [DataMember]
        public DateTime? InactiveLogbookStartDate { get; set; }
        [DataMember]
        public string LogbookName { get; set; }
        [DataMember]
        public DateTime? LogbookApplicableDate { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Role { get; set; }
        [DataMember]
        public string ElsId { get; set; }
        [DataMember]
        public string LogbookStatus { get; set; }
        /// <summary>
        /// These three bools cannot be null and are false unless the caller sets them.
        /// </summary>
        [DataMember]
        public bool IsValidateElectronicLogbookDate { get; set; }
        [DataMember]
        public bool IsLogbookActivated { get; set; }
        [DataMember]
        public bool IsVesselLogbookView { get; set; }
    }
}
