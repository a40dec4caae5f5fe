/*
 * Flat preview row for one CdbId. It shows crew names, PCN and nationality, vessel, rank, a
 * service date range, availability, status and who last changed it, contact details, an attachment
 * count and a lock flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDebriefingPreview
    {
        [DataMember]
        public string CdbId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? AvailabilityDate { get; set; }
        /// <summary>
        /// StatusId is a nullable int, the same type as in CrewDebriefingDetail, and
        /// StatusDescription carries its text.
        /// </summary>
        [DataMember]
        public int? StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// NoOfAttachment is nullable, so null (no count sent) is distinct from 0.
        /// </summary>
        [DataMember]
        public int? NoOfAttachment { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string NationalityDescription { get; set; }
        [DataMember]
        public string SetId { get; set; }
        /// <summary>
        /// The status updater travels as both a user id and a user name, kept as independent
        /// strings.
        /// </summary>
        [DataMember]
        public string StatusUpdatedByUserId { get; set; }
        [DataMember]
        public string StatusUpdatedByUserName { get; set; }
        [DataMember]
        public DateTime? StatusUpdatedOn { get; set; }
        [DataMember]
        public string ContactedBy { get; set; }
        [DataMember]
        public DateTime? ContactedOn { get; set; }
        /// <summary>
        /// IsContactDeleted and IsCrewLock are plain bools, so both read false when the sender
        /// omits them.
        /// </summary>
        [DataMember]
        public bool IsContactDeleted { get; set; }
        [DataMember]
        public bool IsCrewLock { get; set; }
    }
}
