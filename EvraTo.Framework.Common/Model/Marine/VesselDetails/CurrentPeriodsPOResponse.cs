/*
 * Carries one order row as a data contract: number, date, status, priority, base amount, pieces,
 * TotalCBM and weight. Every number and the date are nullable, so a missing value arrives as null
 * rather than 0.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class CurrentPeriodsPOResponse
    {
        [DataMember]
        public decimal? BaseAmount { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public int? Pieces { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public decimal? TotalCBM { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string Status { get; set; }
    }
}
