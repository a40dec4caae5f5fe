/*
 * Gives one summary row for a landing form. It holds activity, description, port, country and
 * dates, package and item counts, reference number, type, status, the crew member who landed it,
 * and the landed-with and forwarding agents. Many members repeat LandingFormDetail's by name, but
 * this type carries no nested companies, no supplier or receiving agent and no item list.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class LandingFormDetailResponse
    {
        [DataMember]
        public string Activity { get; set; }
        [DataMember]
        public string ActivityShortCode { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? LandingDate { get; set; }
        [DataMember]
        public string LandingPortName { get; set; }
        [DataMember]
        public DateTime? DateOfArrival { get; set; }
        [DataMember]
        public int? TotalPackages { get; set; }
        /// <summary>
        /// TotalPackages and TotalItemsCount are both nullable and held separately; nothing here
        /// derives one from the other.
        /// </summary>
        [DataMember]
        public int? TotalItemsCount { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string MlaIdType { get; set; }
        [DataMember]
        public string LandingType { get; set; }
        [DataMember]
        public string LandingPortId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LandingPortStatus { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string CrewRankId { get; set; }
        [DataMember]
        public string CrewRankDescription { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string LandedWithAgentName { get; set; }
        [DataMember]
        public string LandedWithAgentPosition { get; set; }
        [DataMember]
        public string LandedWithAgentCmpId { get; set; }
        [DataMember]
        public string LandedWithAgentCompanyName { get; set; }
        [DataMember]
        public string ForwardingAgentName { get; set; }
        [DataMember]
        public string ForwardingAgentCmpId { get; set; }
        [DataMember]
        public string ForwardingAgentCompanyName { get; set; }
        /// <summary>
        /// CountReturnToVessel is a plain int that defaults to zero when omitted, while
        /// IsReturnToVesselIscon is a separate bool not derived from the count.
        /// </summary>
        [DataMember]
        public int CountReturnToVessel { get; set; }
        [DataMember]
        public bool IsReturnToVesselIscon { get; set; }
        /// <summary>
        /// MlaIdLandingType and LandingFormType sit beside MlaIdType and LandingType as separate
        /// members, so setting one pair leaves the other unset.
        /// </summary>
        [DataMember]
        public string MlaIdLandingType { get; set; }
        [DataMember]
        public string LandingFormType { get; set; }
    }
}
