/*
 * Holds one crew member's travel record. It covers identity and nationality, rank, line-up and
 * vessel, travel status and route, cost and PNR, and who created and accepted the travel and when.
 * It also carries port, arrival, departure, joining and contract-end dates, serialized as a data
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class MoCrewTravelDetails
    {
        [DataMember]
        public string CrewPcn { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string CrewRankShortCode { get; set; }
        [DataMember]
        public string CrewRankDesc { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string LineupDesc { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? TravelAcceptedOn { get; set; }
        [DataMember]
        public string TravelAcceptedBy { get; set; }
        [DataMember]
        public string TravelId { get; set; }
        /// <summary>
        /// The TravelStatus text sits beside TravelStatusId, a nullable int. For comparison,
        /// ETravelStatus gives Confirmed the value 30 and AwaitingConfirmation 31.
        /// </summary>
        [DataMember]
        public string TravelStatus { get; set; }
        [DataMember]
        public int? TravelStatusId { get; set; }
        [DataMember]
        public string TravelFrom { get; set; }
        [DataMember]
        public string TravelTo { get; set; }
        /// <summary>
        /// TravelCost is a nullable decimal whose currency is the separate TravelCurrency string,
        /// so the two must be read together.
        /// </summary>
        [DataMember]
        public decimal? TravelCost { get; set; }
        [DataMember]
        public string TravelPic { get; set; }
        /// <summary>
        /// The updated, created and accepted times of the travel are all nullable DateTime values,
        /// so each can be absent on its own.
        /// </summary>
        [DataMember]
        public DateTime? TravelUpdatedOn { get; set; }
        [DataMember]
        public string TravelCreatedBy { get; set; }
        [DataMember]
        public DateTime? TravelCreatedOn { get; set; }
        [DataMember]
        public string PnrDetails { get; set; }
        [DataMember]
        public string LineupCreatedBy { get; set; }
        [DataMember]
        public string CMPCellDesc { get; set; }
        [DataMember]
        public string TravelCurrency { get; set; }
        [DataMember]
        public string PortDesc { get; set; }
        [DataMember]
        public DateTime? ArrivalDate { get; set; }
        [DataMember]
        public DateTime? DepartureDate { get; set; }
        /// <summary>
        /// DateOfJoining and EndOfContract are both nullable, so either can be missing without the
        /// other.
        /// </summary>
        [DataMember]
        public DateTime? DateOfJoining { get; set; }
        [DataMember]
        public DateTime? EndOfContract { get; set; }
        /// <summary>
        /// TravelTypeId is a nullable int code and has no description field in this record.
        /// </summary>
        [DataMember]
        public int? TravelTypeId { get; set; }
    }
}
