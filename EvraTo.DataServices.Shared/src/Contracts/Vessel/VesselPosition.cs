/*
 * Data contract describing a vessel's current voyage leg: the from and to ports with their IDs,
 * the arrival and departure dates, and the activity, berth and voyage references. Each port's
 * position is carried twice, once as nullable degree, minute and indicator parts and once as
 * non-nullable decimal coordinates. Nothing in this class converts between the two forms.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselPosition
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string FromPortId { get; set; }
        [DataMember]
        public string FromPort { get; set; }
        [DataMember]
        public string ToPort { get; set; }
        [DataMember]
        public string ToPortId { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// Both dates are nullable, so either may be absent for a leg.
        /// </summary>
        [DataMember]
        public DateTime? DateOfArrival { get; set; }
        [DataMember]
        public DateTime? DateOfDeparture { get; set; }
        /// <summary>
        /// Counts whole days as an int, so an unset value reads as 0.
        /// </summary>
        [DataMember]
        public int RemainingDaysforArrival { get; set; }
        [DataMember]
        public string Activity { get; set; }
        [DataMember]
        public string PortCode { get; set; }
        [DataMember]
        public string LocationBerth { get; set; }
        [DataMember]
        public string PosId { get; set; }
        /// <summary>
        /// Split latitude of the departure port; these parts are nullable, unlike the combined
        /// coordinates further down.
        /// </summary>
        [DataMember]
        public double? FromPortLatDegree { get; set; }
        [DataMember]
        public double? FromPortLatMin { get; set; }
        /// <summary>
        /// The indicator is a free string, and nothing here limits which values it may hold.
        /// </summary>
        [DataMember]
        public string FromPortLatIndicator { get; set; }
        [DataMember]
        public double? FromPortLongDegree { get; set; }
        [DataMember]
        public double? FromPortLongMin { get; set; }
        [DataMember]
        public string FromPortLongIndicator { get; set; }
        /// <summary>
        /// Null leaves hub status unspecified rather than false.
        /// </summary>
        [DataMember]
        public bool? FromPortIsHub { get; set; }
        [DataMember]
        public double? ToPortLatDegree { get; set; }
        [DataMember]
        public double? ToPortLatMin { get; set; }
        [DataMember]
        public string ToPortLatIndicator { get; set; }
        [DataMember]
        public double? ToPortLongDegree { get; set; }
        [DataMember]
        public double? ToPortLongMin { get; set; }
        [DataMember]
        public string ToPortLongIndicator { get; set; }
        [DataMember]
        public bool? ToPortIsHub { get; set; }
        /// <summary>
        /// Plain doubles, so an unset coordinate reads as 0 and cannot be told apart from a real
        /// zero.
        /// </summary>
        [DataMember]
        public double FromLatitudeCoordinate { get; set; }
        [DataMember]
        public double FromLongitudeCoordinate { get; set; }
        [DataMember]
        public double ToLatitudeCoordinate { get; set; }
        [DataMember]
        public double ToLongitudeCoordinate { get; set; }
        [DataMember]
        public int NumberOfAgents { get; set; }
        [DataMember]
        public string VoyageNumber { get; set; }
        [DataMember]
        public string ChartererReferenceNumber { get; set; }
        /// <summary>
        /// Nullable, so callers must treat null separately from false.
        /// </summary>
        [DataMember]
        public bool? HasPortAlerts { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
    }
}
