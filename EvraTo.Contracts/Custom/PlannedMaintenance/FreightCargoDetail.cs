/*
 * Describes one cargo line of a freight order: the order number, title and dates, with optional
 * volume, weight and piece counts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class FreightCargoDetail
    {
        /// <summary>
        /// CBM, Weight and Pieces are nullable, so null means the value was not given, while zero
        /// is a real measurement.
        /// </summary>
        [DataMember]
        public decimal? CBM { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public int? Pieces { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
        /// <summary>
        /// OfhId also appears on FreightOrderDetail, which holds a list of these lines. Nothing
        /// here checks that the two values match.
        /// </summary>
        [DataMember]
        public string OfhId { get; set; }
    }
}
