/*
 * A serializable record of one service entry for a crew member: assigned status, status text and
 * short code, rank, vessel, type, start and end dates, a day count, an active-status id, a
 * sign-off reason and SetId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewServiceDetail
    {
        [DataMember]
        public string CrewAssignedStatusId { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public string CrewStatusShortCode { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string TypeDecription { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Nullable and stored as given; this class does not compute it from StartDate and EndDate.
        /// </summary>
        [DataMember]
        public int? Days { get; set; }
        /// <summary>
        /// Not nullable, so a missing value reads 0.
        /// </summary>
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public string SignOffReasonShortCode { get; set; }
        [DataMember]
        public string SignOffReason { get; set; }
        [DataMember]
        public string SetId { get; set; }
    }
}
