/*
 * Returns one logbook type's setup for a vessel: its name and annexure, sort and display order,
 * pending and approval-pending counts, start date, the user, role and rank tied to it, a storage
 * path for PDFs, and activation and selection flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentLogbookSetupDetailResponse
    {
        [DataMember]
        public string LogbookTypeId { get; set; }
        [DataMember]
        public string LogbookTypeName { get; set; }
        [DataMember]
        public string AnnexureId { get; set; }
        /// <summary>
        /// SortOrder is a nullable decimal while DisplayOrder is a plain int, so only SortOrder can
        /// be absent.
        /// </summary>
        [DataMember]
        public decimal? SortOrder { get; set; }
        [DataMember]
        public int DisplayOrder { get; set; }
        /// <summary>
        /// Counts are plain ints and read 0 when omitted.
        /// </summary>
        [DataMember]
        public int PendingCount { get; set; }
        [DataMember]
        public int ApprovalPendingCount { get; set; }
        [DataMember]
        public DateTime? LogbookStartDate { get; set; }
        [DataMember]
        public string UserFirstName { get; set; }
        [DataMember]
        public string UserLastName { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string PrimaryRole { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string PathToStorePDF { get; set; }
        [DataMember]
        public bool IsActivated { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsLogbookSelected { get; set; }
    }
}
