/*
 * Describes one failure event on a vessel: whether it was a discharge at sea, when and where it
 * started, remarks, port and berth, and the component, work order and defect it relates to.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class FailureEventDetail
    {
        [DataMember]
        public string EnhId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsDischargeAtSea { get; set; }
        /// <summary>
        /// Unlike most dates in these contracts, StartDate is not nullable, so an unset value is
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        /// <summary>
        /// The start position is stored as nullable degrees and minutes plus a separate direction
        /// string per axis; these fields are independent of one another.
        /// </summary>
        [DataMember]
        public decimal? StartLatitudeDeg { get; set; }
        [DataMember]
        public decimal? StartLatitudeMin { get; set; }
        [DataMember]
        public string StartLatDirection { get; set; }
        [DataMember]
        public decimal? StartLongitudeDeg { get; set; }
        [DataMember]
        public decimal? StartLongitudeMin { get; set; }
        [DataMember]
        public string StartLongDirection { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string BerthName { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
    }
}
