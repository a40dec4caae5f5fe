/*
 * Port activity summary contract. It holds a nullable PositionListDateStatus and a nullable date
 * for each of EOSP, Faop, berth and unberth, plus charter fields and several TimeSpan durations.
 * It also holds per-fuel totals split into on-berth, in-transit and overall figures, LNG cargo
 * totals, and the date of the last reported event.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortActivityDetails
    {
        /// <summary>
        /// A nullable enum, so null is a state separate from every status value, including the
        /// enum's default.
        /// </summary>
        [DataMember]
        public PositionListDateStatus? EospStatus { get; set; }
        [DataMember]
        public PositionListDateStatus? FaopStatus { get; set; }
        [DataMember]
        public PositionListDateStatus? BerthStatus { get; set; }
        [DataMember]
        public PositionListDateStatus? UnBerthStatus { get; set; }
        [DataMember]
        public string ChtCompany { get; set; }
        [DataMember]
        public string ChtCompanyCode { get; set; }
        [DataMember]
        public string ChtNum { get; set; }
        [DataMember]
        public string ChtType { get; set; }
        [DataMember]
        public string ChtVessel { get; set; }
        [DataMember]
        public string ChtVoyage { get; set; }
        [DataMember]
        public DateTime? EOSP { get; set; }
        [DataMember]
        public DateTime? Berthed { get; set; }
        [DataMember]
        public DateTime? UnBerthed { get; set; }
        [DataMember]
        public DateTime? Faop { get; set; }
        /// <summary>
        /// The class does not derive these durations from the dates above; they carry whatever
        /// values the sender supplied.
        /// </summary>
        [DataMember]
        public TimeSpan? CargoOperationTime { get; set; }
        [DataMember]
        public TimeSpan? BerthTime { get; set; }
        [DataMember]
        public TimeSpan? PortTime { get; set; }
        [DataMember]
        public TimeSpan? OutofserviceTime { get; set; }
        [DataMember]
        public TimeSpan? TotalTime { get; set; }
        /// <summary>
        /// Each fuel has OnBerth, InTransit and plain Total members. No sum is computed or checked
        /// here, so FoTotal is not tied to FoTotalOnBerth plus FoTotalInTransit. Any sum of float
        /// values also carries binary rounding error.
        /// </summary>
        [DataMember]
        public float? FoTotalOnBerth { get; set; }
        [DataMember]
        public float? LsFoTotalOnBerth { get; set; }
        [DataMember]
        public float? GoTotalOnBerth { get; set; }
        [DataMember]
        public float? DoTotalOnBerth { get; set; }
        [DataMember]
        public float? LngTotalOnBerth { get; set; }
        [DataMember]
        public float? FoTotalInTransit { get; set; }
        [DataMember]
        public float? LsFoTotalInTransit { get; set; }
        [DataMember]
        public float? GoTotalInTransit { get; set; }
        [DataMember]
        public float? DoTotalInTransit { get; set; }
        [DataMember]
        public float? LngTotalInTransit { get; set; }
        [DataMember]
        public float? FoTotal { get; set; }
        [DataMember]
        public float? LsFoTotal { get; set; }
        [DataMember]
        public float? GoTotal { get; set; }
        [DataMember]
        public float? DoTotal { get; set; }
        [DataMember]
        public float? LngTotal { get; set; }
        [DataMember]
        public DateTime? LastReportedEvent { get; set; }
        /// <summary>
        /// The LNG cargo totals use the same split as the fuels above: an overall total, on berth
        /// and in transit.
        /// </summary>
        [DataMember]
        public float? LngCargoTotal { get; set; }
        [DataMember]
        public float? LngCargoTotalOnBerth { get; set; }
        [DataMember]
        public float? LngCargoTotalInTransit { get; set; }
    }
}
