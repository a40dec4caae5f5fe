/*
 * Holds one vessel's mapping to a client: identifiers, master and funding office email addresses,
 * flag, type, country, due-day counts and date ranges. Members are serialized under their property
 * names. The nullable int and DateTime members arrive as null when absent, while IsActive and
 * IsNewMappedVessel default to false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ClientVesselDetail
    {
        [DataMember]
        public string ClientIdentifier { get; set; }
        [DataMember]
        public string ClientVesselMappingId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselIdentifier { get; set; }
        [DataMember]
        public string VesselMasterEmail { get; set; }
        [DataMember]
        public string FundingOfficeEmail { get; set; }
        [DataMember]
        public string FlagIdentifier { get; set; }
        [DataMember]
        public string FlagDescription { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string VesselTypeDescription { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool? IsTimesheetApplicable { get; set; }
        /// <summary>
        /// The three due-day counts are nullable ints, so null (not set) is distinct from 0 days.
        /// </summary>
        [DataMember]
        public int? SendDueDays { get; set; }
        [DataMember]
        public int? ReceiveDueDays { get; set; }
        [DataMember]
        public int? ApproveDueDays { get; set; }
        /// <summary>
        /// A nullable DateTime, so null means no date was supplied; a plain DateTime would default
        /// to DateTime.MinValue instead.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public DateTime? ClientEndDate { get; set; }
        [DataMember]
        public DateTime? ClientStartDate { get; set; }
        [DataMember]
        public bool IsNewMappedVessel { get; set; }
    }
}
