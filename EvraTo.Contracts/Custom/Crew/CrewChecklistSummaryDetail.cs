/*
 * Flat data contract for one checklist summary row keyed by SetId. It holds crew names, vessel,
 * rank, planned join and relief dates, planning and mobilisation cell details, and acceptance and
 * approval fields. All dates are nullable, so any of them may be absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewChecklistSummaryDetail
    {
        [DataMember]
        public string HeaderStatusId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public DateTime? PlanToJoin { get; set; }
        [DataMember]
        public DateTime? DueRelief { get; set; }
        [DataMember]
        public string CsaId { get; set; }
        /// <summary>
        /// LOC is a nullable int, and its unit travels separately as the LocUnit string.
        /// </summary>
        [DataMember]
        public int? LOC { get; set; }
        [DataMember]
        public string LocUnit { get; set; }
        [DataMember]
        public string StsId { get; set; }
        /// <summary>
        /// SasId is a nullable int, matching the type of SasId in CrewCentralisedRequestDetail.
        /// </summary>
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string ExtId { get; set; }
        [DataMember]
        public DateTime? EstReadiness { get; set; }
        /// <summary>
        /// The planning cell and the mobilisation cell each carry an id, a description and a
        /// manager user name as separate strings.
        /// </summary>
        [DataMember]
        public string PlanningCellId { get; set; }
        [DataMember]
        public string PlanningCellDesc { get; set; }
        [DataMember]
        public string PlanningManagerUsrName { get; set; }
        [DataMember]
        public string MobilisationCellId { get; set; }
        [DataMember]
        public string MobilisationCellDesc { get; set; }
        [DataMember]
        public string MobilisationManagerUsrName { get; set; }
        /// <summary>
        /// The mobiliser and the acceptor are sent as user names only, with no ids beside them.
        /// </summary>
        [DataMember]
        public string MobilisedByUsrName { get; set; }
        [DataMember]
        public string MobilisationAcceptedByUsrName { get; set; }
        [DataMember]
        public DateTime? AcceptedOn { get; set; }
        /// <summary>
        /// ApprovedBy is a string and ApprovedOn a nullable date, so a row with no approval can
        /// carry null in both.
        /// </summary>
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string PCN { get; set; }
    }
}
