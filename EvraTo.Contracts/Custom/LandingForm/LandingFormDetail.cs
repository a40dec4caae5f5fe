/*
 * Holds the full detail of one landing form. It covers the crew member and rank who landed it, the
 * vessel, landing port and dates, status and type, the landed-with, forwarding, supplier and
 * receiving agents, event strings, and the items on it. It nests a CompanyMain for the forwarding
 * company, two LandingFormCompanyDetail records for the supplier and freight companies, and a list
 * of LandingFormItemDetail entries, so changing any of those types changes this payload too.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class LandingFormDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public DateTime? LandingDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        /// <summary>
        /// TotalPackages is a nullable int, so a form with no package count sends null, not zero.
        /// </summary>
        [DataMember]
        public int? TotalPackages { get; set; }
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
        public string StatusShortCode { get; set; }
        /// <summary>
        /// The status text member is StausDescription here but StatusDescription in
        /// LandingFormDetailResponse. Each is its own wire name, so mapping between the types has
        /// to pair them by hand.
        /// </summary>
        [DataMember]
        public string StausDescription { get; set; }
        [DataMember]
        public string ForwardingAgentName { get; set; }
        [DataMember]
        public string ForwardingAgentCmpId { get; set; }
        [DataMember]
        public string ForwardingAgentCompanyName { get; set; }
        [DataMember]
        public string MlaIdType { get; set; }
        [DataMember]
        public string TypeDescription { get; set; }
        [DataMember]
        public string LandingPortId { get; set; }
        [DataMember]
        public string LandingPortName { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string LandingPortStatus { get; set; }
        [DataMember]
        public DateTime? DateOfArrival { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string LandingFormReferenceNumber { get; set; }
        /// <summary>
        /// ForwardingCompanyDetail uses CompanyMain, while the supplier and freight companies below
        /// use LandingFormCompanyDetail. The forwarding agent is also described by the flat
        /// ForwardingAgent members above.
        /// </summary>
        [DataMember]
        public CompanyMain ForwardingCompanyDetail { get; set; }
        [DataMember]
        public string CancellationRemark { get; set; }
        [DataMember]
        public string SupplierAgentName { get; set; }
        [DataMember]
        public string SupplierAgentCmpId { get; set; }
        [DataMember]
        public string SupplierAgentCompanyName { get; set; }
        [DataMember]
        public string MlaIdLandingType { get; set; }
        [DataMember]
        public string LandingFormType { get; set; }
        /// <summary>
        /// The nine Receiving members match ExpectedReceiveItemResponse by name and type, so values
        /// can be copied across member for member.
        /// </summary>
        [DataMember]
        public string ReceivingAgentCmpId { get; set; }
        [DataMember]
        public string ReceivingAgentCompanyName { get; set; }
        [DataMember]
        public DateTime? ReceivingEtaDate { get; set; }
        [DataMember]
        public string ReceivingPosId { get; set; }
        [DataMember]
        public string ReceivingPortId { get; set; }
        [DataMember]
        public string ReceivingPortName { get; set; }
        [DataMember]
        public string ReceivingCountryName { get; set; }
        [DataMember]
        public string ReceivingPortStatus { get; set; }
        [DataMember]
        public DateTime? ReceivingDateOfArrival { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public LandingFormCompanyDetail SupplierCompanyDetails { get; set; }
        [DataMember]
        public LandingFormCompanyDetail FreightCompanyDetails { get; set; }
        /// <summary>
        /// EventCodes, EventDates and Events are single strings, not lists, so the contract itself
        /// sets no link between a code and a date.
        /// </summary>
        [DataMember]
        public string EventCodes { get; set; }
        [DataMember]
        public string EventDates { get; set; }
        [DataMember]
        public string Events { get; set; }
        /// <summary>
        /// LandingItems is null when omitted, so code that walks the items must check for null
        /// first.
        /// </summary>
        [DataMember]
        public List<LandingFormItemDetail> LandingItems { get; set; }
    }
}
