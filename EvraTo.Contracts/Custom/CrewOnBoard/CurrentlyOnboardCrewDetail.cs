/*
 * Describes one crew member currently onboard a vessel as a serializable contract. It holds ids,
 * PCN number, names, department, rank, service start and end dates, port, and login email details.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class CurrentlyOnboardCrewDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// CrewIdTemp is carried next to CrewId as a separate identifier.
        /// </summary>
        [DataMember]
        public string CrewIdTemp { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public string PcnNumber { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string Port { get; set; }
        /// <summary>
        /// RankSequenceNumber is nullable here, unlike the plain int in the berth response, so a
        /// missing rank order arrives as null.
        /// </summary>
        [DataMember]
        public int? RankSequenceNumber { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string UnsyncEmailAddress { get; set; }
        [DataMember]
        public string SyncSetId { get; set; }
        [DataMember]
        public string SyncSvlId { get; set; }
        /// <summary>
        /// Score is a plain int set by the producer; nothing in this class computes it.
        /// </summary>
        [DataMember]
        public int Score { get; set; }
        /// <summary>
        /// IsUnsyncEmailUseForLogin defaults to false.
        /// </summary>
        [DataMember]
        public bool IsUnsyncEmailUseForLogin { get; set; }
    }
}
