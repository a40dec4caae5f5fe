/*
 * Flattens one crew travel record for a planning dashboard into a single serializable row that
 * joins lineup, vessel, port, crew, rank, service and travel booking values. Every member is
 * opt-in through DataMember, so a property added without that attribute will not be serialized.
 * The value-type fields are nullable, so a row with no booking or no service dates carries nulls
 * instead of zero or DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewPlanningDashboardTravelCountDetail
    {
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public string LineupCreatedBy { get; set; }
        /// <summary>
        /// The lineup dates are independent of the service dates SetStartDate and SetEndDate, and
        /// nothing here ties one range to the other.
        /// </summary>
        [DataMember]
        public DateTime? LineupArrivalDate { get; set; }
        [DataMember]
        public DateTime? LineupDepartureDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string PortDescription { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string CmpCellDesc { get; set; }
        [DataMember]
        public string HomeAirportId { get; set; }
        [DataMember]
        public string HomeAirportDescription { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string CsaId { get; set; }
        /// <summary>
        /// SasId is an int? while StsId below is a string, so the two are not interchangeable even
        /// though they sit side by side.
        /// </summary>
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public DateTime? SetStartDate { get; set; }
        [DataMember]
        public DateTime? SetEndDate { get; set; }
        [DataMember]
        public string TravelId { get; set; }
        [DataMember]
        public int? TravelTypeId { get; set; }
        [DataMember]
        public int? TravelStatusId { get; set; }
        [DataMember]
        public string TravelFrom { get; set; }
        [DataMember]
        public string TravelTo { get; set; }
        /// <summary>
        /// Two cost and currency pairs are kept apart, here and at TravelCost, and each amount
        /// should be read with the currency beside it rather than the other pair.
        /// </summary>
        [DataMember]
        public decimal? TravelActCost { get; set; }
        [DataMember]
        public string TravelActCurrency { get; set; }
        [DataMember]
        public string TravelCreatedBy { get; set; }
        [DataMember]
        public DateTime? TravelCreatedOn { get; set; }
        [DataMember]
        public string TravelAcceptedBy { get; set; }
        [DataMember]
        public DateTime? TravelAcceptedOn { get; set; }
        [DataMember]
        public string TravelPersonInCharge { get; set; }
        [DataMember]
        public string TravelPNR { get; set; }
        [DataMember]
        public decimal? TravelCost { get; set; }
        [DataMember]
        public string TravelCurrency { get; set; }
        [DataMember]
        public string TravelBookingStatusDesc { get; set; }
    }
}
